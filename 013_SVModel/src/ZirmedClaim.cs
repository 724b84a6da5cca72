/*
 * Holds fill-in templates for an ANSI X12 837 professional claim file (005010X222A1). Each
 * template string marks its variable spots with %TOKEN% placeholders and is paired with a string
 * array that lists its tokens. X12 needs the filled pieces in envelope order: ISA/GS, the ST
 * header, the billing provider, then the per-customer, claim and service-line blocks, then SE, GE
 * and IEA. The delimiters come from the ISA segment: * separates elements, : separates components,
 * ^ marks repetitions and ~ ends each segment.
 */
namespace SVModel
{
  public class ZirmedClaim
    {
        public ZirmedClaim()
        {

        }

        /// <summary>
        /// Interchange control header: ISA*00*          *00*          *30*%ISA06%*30*%ISA08%*%ISA09%*%ISA10%*^*00501*%ISA13%*0*%ISA15%*:~
        /// Group header will be          GS*HC*%GS02%*%GS03%*%GS04%*%GS05%*%GS06%*X*005010X222A1~
        /// </summary>
        public static readonly string INTERCHANGE_CONTROL_FUNCTIONAL_GROUP_HEADER = "ISA*00*          *00*          *30*%ISA06%*30*%ISA08%*%ISA09%*%ISA10%*^*00501*%ISA13%*0*%ISA15%*:~\r\n" +
                                            "GS*HC*%GS02%*%GS03%*%GS04%*%GS05%*%GS06%*X*005010X222A1~\r\n";

        /// <summary>
        /// ISA is fixed width. ISA02 and ISA04 are written as ten spaces, and values for %ISA06%
        /// and %ISA08% must be padded to 15 characters. %ISA09% is YYMMDD and %ISA10% is HHMM.
        /// IEA02 must repeat %ISA13%, and GE02 must repeat %GS06%.
        /// </summary>
        public static readonly string[] INTERCHANGE_CONTROL_FUNCTIONAL_GROUP_SEGMENT_IDS = { "%ISA06%", "%ISA08%", "%ISA09%", "%ISA10%", "%ISA13%", "%ISA15%","%GS02%", "%GS03%", "%GS04%", "%GS05%", "%GS06%" };

        /// <summary>
        /// Transaction set header is  ST*837*%ST02%*005010X222A1~\r\n
        /// BHT*0019*00*%BHT03%*%BHT04%*%BHT05%*CH~\r\n
        /// NM1*41*2*%NM103%*****46*%NM109%~\r\n
        /// PER*IC*%PER02%*TE*%PER04%~\r\n
        /// NM1*40*2*%NM103a%*****46*%NM103b%~\r\n
        /// </summary>
        public static readonly string TRANSACTION_SET_HEADER = "ST*837*%ST02%*005010X222A1~\r\n" +
                                                                "BHT*0019*00*%BHT03%*%BHT04%*%BHT05%*CH~\r\n" +
                                                                "NM1*41*2*%NM103%*****46*%NM109%~\r\n" +
                                                                "PER*IC*%PER02%*TE*%PER04%~\r\n" +
                                                                "NM1*40*2*%NM103a%*****46*%NM103b%~\r\n";

        /// <summary>
        /// ST02 must equal SE02. The closing % keeps a replacement of %NM103% from touching
        /// %NM103a% or %NM103b%. Ordinal replacement is case-sensitive, so %NM103A% in another
        /// template stays distinct.
        /// </summary>
        public static readonly string[] TRANSACTION_SET_HEADER_SEGMENT_IDS = { "%ST02%", "%BHT03%", "%BHT04%", "%BHT05%", "%NM103%","%NM103a%", "%NM109%", "%PER02%", "%PER04%", "%NM103b%" };

        //Billing Provider Hierarchically

        /// <summary>
        /// For each customer build 
        /// HL*%HL01%*1*22*0~\r\n   
        /// SBR*P*18**%GROUP%*****CI~\r\n
        /// NM1*IL*1*%NM103B%*%NM104%*%NM105%***MI*%NM109B%~\r\n
        /// N3*%HOMEADDRESS%~\r\n
        /// N4*%HOMECITY%*%HOMESTATE%*%HOMEZIP%~\r\n
        /// DMG*D8*%DMG02%*%DMG03%~\r\n
        /// NM1*PR*2*%NM103%*****PI*%NM109%~\r\n
        /// N3*%PAYERADDRESS%~\r\n
        /// N4*%PAYERCITY%*%PAYERSTATE%*%PAYERZIP%~\r\n
        /// REF*G2*%LEGACYPROVIDERNUM%~\r\n
        /// </summary> 
        public static readonly string BILLING_PROVIDER_PER_CUSTOMER =
                                       "HL*%HL01%*1*22*0~\r\n" +
                                       "SBR*P*18**%GROUP%*****CI~\r\n" +
                                       "NM1*IL*1*%NM103B%*%NM104%*%NM105%***MI*%NM109B%~\r\n" +
                                       "N3*%HOMEADDRESS%~\r\n" +
                                       "N4*%HOMECITY%*%HOMESTATE%*%HOMEZIP%~\r\n" +
                                       "DMG*D8*%DMG02%*%DMG03%~\r\n" +
                                       "NM1*PR*2*%NM103%*****PI*%NM109%~\r\n" +
                                       "N3*%PAYERADDRESS%~\r\n" +
                                       "N4*%PAYERCITY%*%PAYERSTATE%*%PAYERZIP%~\r\n" +
                                       "REF*G2*%LEGACYPROVIDERNUM%~\r\n";
        /// <summary>
        /// HL*%HL01%*1*22*0 puts each customer at subscriber level 22 under parent 1, the billing
        /// provider, with no children. HL01 must be unique, so with the provider at 1 the first
        /// customer gets 2 and the second gets 3. In this block %NM103% is the payer name, not the
        /// value from the transaction header.
        /// </summary>
        public static string[] BILLING_PROVIDER_PER_CUSTOMER_SEGMENT_IDS = {"%HL01%", "%NM103B%", "%NM104%", "%NM103%", "%NM105%", "%NM109%", "%LEGACYPROVIDERNUM%", "%NM109B%", "%DMG02%", "%DMG03%", "%HOMEADDRESS%", "%HOMECITY%", "%HOMESTATE%", "%HOMEZIP%", "%PAYERADDRESS%", "%PAYERCITY%", "%PAYERSTATE%", "%PAYERZIP%", "%QUAL%", "%PROVIDERID%","%GROUP%"};

        /// <summary>
        /// This is the 2000A  billout transportation mode of "NEW PROVIDER", in theory we would have one provider per taxon
        /// HL*1**20*1~\r\n
        /// PRV*BI*PXC*%TAXON%~\r\n
        /// NM1*85*2*%NM103A%*****XX*%NM108%~\r\n
        /// N3*%N301%~\r\n
        /// N4*%N401%*%N402%*%N403%~\r\n
        /// REF*EI*%TAXID%~\r\n
        /// </summary>
        public static readonly string BILLING_PROVIDER1 =
                                          "HL*1**20*1~\r\n" +
                                          "PRV*BI*PXC*%TAXON%~\r\n" +
                                          "NM1*85*2*%NM103A%*****XX*%NM108%~\r\n" +
                                          "N3*%N301%~\r\n" +
                                          "N4*%N401%*%N402%*%N403%~\r\n" +
                                          "REF*EI*%TAXID%~\r\n";

        /// <summary>
        /// HL*1**20*1 hard-codes the billing provider as level 1 with no parent, which is the id
        /// the customer blocks name as their parent. %NM108% falls after the XX qualifier, so it
        /// fills NM109.
        /// </summary>
        public static string[] BILLING_PROVIDER1_SEGMENT_IDS = { "%TAXON%", "%NM103A%", "%N301%", "%N401%", "%N402%", "%N403%", "%TAXID%", "%NM108%" };
        /// <summary>
        /// This is the claim level information for each customer
        /// CLM*%CLM01%*%CLM02%***%POS%:B:1*Y*A*Y*Y~\r\n
        /// %AUTH%CR1****D*DH*%MILES%***NONEMERGENCY TRANSPORT~\r\n
        /// CRC*07*Y*09~\r\n
        /// HI*%ICDQUAL%:%HI01-2%~\r\n
        /// %DRINFO%NM1*PW*2~\r\n
        /// N3*%N301%~\r\n
        /// N4*%N401%*%N402%*%N403%~\r\n
        /// NM1*82*2*%CONAME%~\r\n
        /// REF*G2*%LEGID%~\r\n
        /// NM1*45*2~\r\n
        /// N3*%N301D%~\r\n
        /// N4*%N401D%*%N402D%*%N403D%~\r\n
        /// %CHARGELINES%
        /// </summary>
        public static readonly string CLIAM_INFORMATION =
                                          "CLM*%CLM01%*%CLM02%***%POS%:B:1*Y*A*Y*Y~\r\n" +
                                          "%AUTH%CR1****D*DH*%MILES%***NONEMERGENCY TRANSPORT~\r\n" +
                                          "CRC*07*Y*09~\r\n" +
                                          "HI*%ICDQUAL%:%HI01-2%~\r\n" +
                                          "%DRINFO%NM1*PW*2~\r\n" +
                                          "N3*%N301%~\r\n" +
                                          "N4*%N401%*%N402%*%N403%~\r\n" +
                                          "NM1*82*2*%CONAME%~\r\n" +
                                          "REF*G2*%LEGID%~\r\n" +
                                          "NM1*45*2~\r\n" +
                                          "N3*%N301D%~\r\n" +
                                          "N4*%N401D%*%N402D%*%N403D%~\r\n" +
                                          "%CHARGELINES%";

        /// <summary>
        /// Matches the claim block above but without the CR1 and CRC segments, so it has 10 fixed
        /// segments instead of 12 and no %MILES% spot.
        /// </summary>
        public static readonly string CLAIM_INFORMATION_WITHOUT_AMBULANCE_INFO =
                                          "CLM*%CLM01%*%CLM02%***%POS%:B:1*Y*A*Y*Y~\r\n" +
                                          "%AUTH%" +
                                          "HI*%ICDQUAL%:%HI01-2%~\r\n" +
                                          "%DRINFO%NM1*PW*2~\r\n" +
                                          "N3*%N301%~\r\n" +
                                          "N4*%N401%*%N402%*%N403%~\r\n" +
                                          "NM1*82*2*%CONAME%~\r\n" +
                                          "REF*G2*%LEGID%~\r\n" +
                                          "NM1*45*2~\r\n" +
                                          "N3*%N301D%~\r\n" +
                                          "N4*%N401D%*%N402D%*%N403D%~\r\n" +
                                          "%CHARGELINES%";

        /// <summary>
        /// %AUTH%, %DRINFO% and %CHARGELINES% have no ~ of their own, so each value must be empty
        /// or made of whole segments ending in ~\r\n. A bare value in %AUTH% would merge into the
        /// CR1 segment. %POS% is the first part of the CLM05 composite, followed by B and frequency
        /// code 1.
        /// </summary>
        public static readonly string[] CLIAM_INFORMATION_SEGMENT_IDS = { "%LEGID%", "%AUTH%", "%CONAME%", "%POS%","%CLM01%", "%CLM02%", "%AMT02%", "%REF02%", "%K301%", "%K301A%", "%HI01-2%", "%N301%", "%N401%", "%N402%", "%N403%", "%NM103%","%N301D%", "%N401D%",  "%N402D%",  "%N403D%", "%CHARGELINES%","%MILES%","%ICDQUAL%","%DRINFO%" };

        /// <summary>
        /// This is the per charge line, going to have to loop
        /// LX*%LX01%~\r\n
        /// SV1*HC:%SV101-2%*%SV102%*UN*%SV104%***1~\r\n
        /// %EXTRACR1FORILMED%
        /// DTP*472*D8*%DTP03%~\r\n
        /// </summary>

        public static readonly string SERVICE_LINE_NUMBER =
                                                            "LX*%LX01%~\r\n" +
                                                            "SV1*HC:%SV101-2%*%SV102%*UN*%SV104%***1~\r\n" +
                                                            "%EXTRACR1FORILMED%" +
                                                            "DTP*472*D8*%DTP03%~\r\n";


        /// <summary>
        /// One block per charge line. LX01 numbers the lines within a claim starting at 1, SV102 is
        /// the charge, SV104 the unit count and DTP03 a CCYYMMDD service date. %EXTRACR1FORILMED%
        /// has no terminator, so its value must be empty or whole segments.
        /// </summary>
        public static readonly string[] SERVICE_LINE_NUMBER_SEGMENT_IDS = { "%LX01%", "%SV101-2%", "%SV102%", "%SV104%","%DTP03%","%EXTRACR1FORILMED%" };

        /// <summary>
        /// SE*%SE01%*%SE02%~
        /// </summary>
        public static readonly string TRANSACTION_SET_TRAILER = "SE*%SE01%*%SE02%~\r\n";

        /// <summary>
        /// SE01 counts the segments from ST to SE inclusive. For example, 5 header, 6 provider and
        /// 10 customer segments, 12 claim segments with empty %AUTH% and %DRINFO%, one 3-segment
        /// service line and SE itself give SE01 = 37.
        /// </summary>
        public static readonly string[] TRANSACTION_SET_TRAILER_SEGMENT_IDS = { "%SE01%", "%SE02%" };

        /// <summary>
        /// Interchange control trailer
        /// GE*%GE01%*%GE02%~\r\n
        /// IEA*%IEA01%*%IEA02%~
        /// </summary> 

        public static readonly string INTERCHANGE_CONTROL_FOOTER = "GE*%GE01%*%GE02%~\r\n" +
                                                                   "IEA*%IEA01%*%IEA02%~";

        /// <summary>
        /// GE01 counts the ST transactions in the group, and IEA01 counts the GS groups. IEA ends
        /// without \r\n, unlike every other segment in these templates.
        /// </summary>
        public static readonly string[] INTERCHANGE_CONTROL_FOOTER_SEGMENT_IDS = { "%GE01%", "%GE02%", "%IEA01%", "%IEA02%" };

    }
}

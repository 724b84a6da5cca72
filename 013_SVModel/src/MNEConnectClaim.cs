/*
 * Keeps text templates for an X12 837 professional claim file (005010X222A1), split into blocks
 * that run from the outer ISA/GS envelope through the ST transaction header, billing provider,
 * per-customer subscriber and payer, claim and service line, to the SE, GE and IEA trailers. Each
 * block holds tokens written as %NAME%, and each has a companion array listing token names for
 * that block. In X12, * separates elements and ~ ends a segment, while the ISA line sets : as the
 * sub-element separator, which is why the SV1 and CLM codes use it.
 */
namespace SVModel {
    public class MNEConnectClaim {
        /// <summary>
        /// ISA fields are fixed width, so the two runs of ten spaces must keep their length; ISA13
        /// is the interchange control number that IEA02 has to repeat, and GS06 is the group number
        /// that GE02 repeats.
        /// </summary>
        public static readonly string INTERCHANGE_CONTROL_FUNCTIONAL_GROUP_HEADER =
@"ISA*00*          *00*          *30*%ISA06%*30*%ISA08%*%ISA09%*%ISA10%*^*00501*%ISA13%*0*%ISA15%*:~
GS*HC*%GS02%*%GS03%*%GS04%*%GS05%*%GS06%*X*005010X222A1~
";

        public static readonly string[] INTERCHANGE_CONTROL_FUNCTIONAL_GROUP_SEGMENT_IDS =
            new[] { "%ISA06%", "%ISA08%", "%ISA09%", "%ISA10%", "%ISA13%", "%ISA15%", 
            "%GS02%", "%GS03%", "%GS04%", "%GS05%", "%GS06%" };

        

        public static readonly string TRANSACTION_SET_HEADER = 
@"ST*837*%ST02%*005010X222A1~
BHT*0019*00*%BHT03%*%BHT04%*%BHT05%*CH~
NM1*41*2*%NM103%*****46*%NM109%~
PER*IC*%PER02%*TE*%PER04%~
NM1*40*2*%NM103a%*****46*%NM103b%~
";

        public static readonly string[] TRANSACTION_SET_HEADER_SEGMENT_IDS =
            new[] { "%ST02%", "%BHT03%", "%BHT04%", "%BHT05%", 
            "%NM103%", "%NM103a%", "%NM109%", 
            "%PER02%", "%PER04%",
            "%NM103b%"};

        //BILLING_PROVIDER_PER_CUSTOMER only runs once per transaction when there is at least one trip for the customer
        public static readonly string BILLING_PROVIDER_PER_CUSTOMER =
@"HL*%HL01%*1*22*0~
SBR*P*18*******CI~
NM1*IL*1*%NM103B%*%NM104%*%NM105%***MI*%NM109B%~
N3*%HOMEADDRESS%~
N4*%HOMECITY%*%HOMESTATE%*%HOMEZIP%~
DMG*D8*%DMG02%*%DMG03%~
NM1*PR*2*%NM103%*****PI*%NM109%~
N3*%PAYERADDRESS%~
N4*%PAYERCITY%*%PAYERSTATE%*%PAYERZIP%~
REF*%QUAL%*%PROVIDERID%~
";

        /// <summary>
        /// The HL line in the block above names level 1, the billing provider's HL*1 from
        /// BILLING_PROVIDER1, as its parent, and its trailing 0 says it has no child levels.
        /// </summary>
        public static string[] BILLING_PROVIDER_PER_CUSTOMER_SEGMENT_IDS =
            new[] { "%HL01%", "%NM103B%", "%NM104%", "%NM103%", "%NM105%", "%NM109%", "%NM109B%",
            "%DMG02%", "%DMG03%", "%HOMEADDRESS%", "%HOMECITY%", "%HOMESTATE%", "%HOMEZIP%",
            "%PAYERADDRESS%", "%PAYERCITY%", "%PAYERSTATE%", "%PAYERZIP%", "%QUAL%", "%PROVIDERID%"};


        //BILLING_PROVIDER1 only run once per file
        public static readonly string BILLING_PROVIDER1 =
@"HL*1**20*1~
PRV*BI*PXC*%TAXON%~
NM1*85*2*%NM103A%~
N3*%N301%~
N4*%N401%*%N402%*%N403%~
REF*EI*%TAXID%~
";
        public static string[] BILLING_PROVIDER1_SEGMENT_IDS =
            new[] { "%TAXON%", "%NM103A%", "%N301%", "%N401%", "%N402%", "%N403%", "%TAXID%" };

        public static readonly string CLIAM_INFORMATION =
@"CLM*%CLM01%*%CLM02%***%POS%:B:1*Y*A*Y*Y~
CR1****D*DH*%MILES%***NONEMERGENCY TRANSPORT~
CRC*07*Y*09~
HI*BK:%HI01-2%~
NM1*82*2*%CONAME%~
REF*G2*%LEGID%~
N3*%N301%~
N4*%N401%*%N402%*%N403%~
NM1*45*2~
N3*%N301D%~
N4*%N401D%*%N402D%*%N403D%~
%CHARGELINES%";

        public static readonly string[] CLIAM_INFORMATION_SEGMENT_IDS =
            new[] { "%LEGID%", "%CONAME%", "%POS%", "%CLM01%", "%CLM02%", "%AMT02%", "%REF02%",
            "%K301%", "%K301A%", "%HI01-2%", "%N301%", "%N401%", "%N402%", "%N403%",
            "%NM103%", "%N301D%", "%N401D%", "%N402D%", "%N403D%", "%CHARGELINES%", "%MILES%" };

        public static readonly string SERVICE_LINE_NUMBER =
@"LX*%LX01%~
SV1*HC:%SV101-2%*%SV102%*UN*%SV104%***1~
DTP*472*D8*%DTP03%~
NTE*%AUTH%~
";

        public static readonly string[] SERVICE_LINE_NUMBER_SEGMENT_IDS =
            new[] { "%LX01%", "%SV101-2%", "%SV102%", "%SV104%", "%DTP03%", "%AUTH%" };

        /// <summary>
        /// SE01 counts the segments from ST to SE inclusive, and SE02 must equal the ST02 control
        /// number.
        /// </summary>
        public static readonly string TRANSACTION_SET_TRAILER =
@"SE*%SE01%*%SE02%~
";
        public static readonly string[] TRANSACTION_SET_TRAILER_SEGMENT_IDS =
            new[] { "%SE01%", "%SE02%" };

        public static readonly string INTERCHANGE_CONTROL_FOOTER =
@"GE*%GE01%*%GE02%~
IEA*%IEA01%*%IEA02%~";
        public static readonly string[] INTERCHANGE_CONTROL_FOOTER_SEGMENT_IDS =
            new[] { "%GE01%", "%GE02%", "%IEA01%", "%IEA02%" };
    }
}

/*
 * Builds a sample billing sheet filled with fixed test data, so the active billing-sheet layout
 * can be previewed, and handles several controls on the Reports page. GetBillingSheetTestPage
 * creates a BillingSheetPrintPage1 from filter values and totals. It then builds one SchTrip with
 * pickup and dropoff events, charge lines and a payment entry, adds it as a row, and wraps the
 * page in a white Border sized to the layout's orientation. The event handlers pass work on to
 * ClearResults, RefreshBillingDataGrid and CreateGPSMapLayer; the style radios first change the
 * shared log-sheet style. UserLookingAtStandardTab reports whether the selected tab's header reads
 * "STANDARD".
 */
using CymeVel.Model;
using CymeVel.Tools;
using CymeVel.User_Controls;
using SchAlgoLib.Model;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SVModel;
using System.Windows.Media;

namespace CymeVel.Views
{
    /// <summary>
    /// Interaction logic for Reports.xaml
    /// </summary>
    public partial class Reports : Page
    {
        #region Testing Pages
        /// <summary>
        /// Returns a ready-to-show preview of one billing sheet page built from hard-coded data.
        /// Nothing is read from storage; the only live inputs are the private-comment checkbox and
        /// TripSheetColDefTool.CurActiveBillingSheetDef. That definition object is read three
        /// times, for the page content and for the border's width and height, so orientation and
        /// columns come from the same shared setting. The method has no other side effects on the
        /// page and can be called repeatedly, each call producing a fresh Border and
        /// BillingSheetPrintPage1.
        /// </summary>
        private Border GetBillingSheetTestPage()
        {
            // Integer amount later used as the payment in the billing history. It equals the
            // trip's TripCharge of 42 and the sum of the two charge lines, 30 + 12.
            int tripCharge = 42;

            // Sample customer used both as the filter customer shown in the sheet header and as
            // the trip's customer, so both places show the same person.
            Customer tripCustomer1 = new Customer
            {
                Address = "123 Main St",
                Address1 = "Apt A",
                City = "Anytown",
                ClientCode = "A121113",
                State = "AZ",
                Zip = "85002",
                LastName = "Brown",
                FirstName = "Jackie",
                MiddleName = "R",
                DateOfBirth = new DateTime(1956, 3, 12),
                Phone = "313-111-1111"
            };
            // NameSummary is not derived automatically here, so it is composed by hand in "Last,
            // First Middle" form, for example "Doe, John Q". It is set before the customer goes
            // into the page constructor.
            tripCustomer1.NameSummary = tripCustomer1.LastName + ", " + tripCustomer1.FirstName + " " + tripCustomer1.MiddleName;
            // Both range ends are today, so the sample sheet covers a one-day service period
            // matching the trip's ServiceDate.
            DateTime FromServiceDate = DateTime.Today;
            DateTime ThroughDate = DateTime.Today;

            // filterCustomer refers to the same Customer object as tripCustomer1, not a copy, so
            // later changes to tripCustomer1 are seen through filterCustomer too.
            Customer filterCustomer = tripCustomer1;
            FundingSource filterSource = new FundingSource { Name = "MEDICAL INSURANCE CO", AccountNumber = "22322234" };
            // Plain integer transport mode passed straight to the page constructor; its meaning is
            // defined by BillingSheetPrintPage1.
            int filterTransportMode = 2;
            // The four totals are passed in ready-made rather than summed from the rows, so the
            // footer shows these figures regardless of what AddRow receives.
            decimal SumOfTotalMileageAmounts = Convert.ToDecimal(12);
            decimal SumOfTotalTripCharges = Convert.ToDecimal(12);
            decimal SumOfTotalTripPaid = Convert.ToDecimal(42);
            decimal SumOfTotalBalanceRemaining = Convert.ToDecimal(42);

            // The page is constructed before any trip exists and rows are added afterwards through
            // AddRow. The nullable IsChecked of the private-comment checkbox is collapsed with ??
            // false, so an indeterminate or unset box counts as unchecked. Argument order matters:
            // the dates, customer, funding source, mode, the four totals, the flag and the active
            // column definition must follow the constructor's positional parameters.
            BillingSheetPrintPage1 bsp = new BillingSheetPrintPage1(FromServiceDate, ThroughDate, filterCustomer, filterSource, filterTransportMode, SumOfTotalMileageAmounts, SumOfTotalTripCharges, SumOfTotalTripPaid, SumOfTotalBalanceRemaining, checkBoxIncludePrivateComment.IsChecked ?? false, TripSheetColDefTool.CurActiveBillingSheetDef);

            // One sample trip that exercises most printable fields: run and vehicle details,
            // authorization number, both events with times, locations, odometer and signature
            // stroke collections, distances, charge and customer.
            SchTrip tripToAdd = new SchTrip
            {
                TripRun = new SchRun { RunName = "101", VehicleLPNum = "LP1211-1", VehicleVIN = "AASD098098778675575", VehicleName = "101" },
                PerformedByVehicleVIN = "AASD098098778675575",
                RunName = "101",
                AuthorizationNumber = "1221122-A",
                DropoffEvent = new SchEvent
                {
                    NoLaterThan = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 8, 30, 0),
                    ArriveDateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 8, 36, 0),
                    PerformDateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 8, 38, 0),
                    EventLocation = new NAddressLocation
                    {
                        LocationName = "Big City Rehab",
                        Address = "12302 Boarwalk Ave",
                        Address1 = "Suite 2201",
                        City = "Anytowm",
                        State = "AZ",
                        Zip = "85255"
                    },
                    EventType = RunEventEnum.RunEventType.Dropoff,
                    Phone = "517-233-02322",
                    Comment = "Wait for someone to come out",
                    Odometer = 102142,
                    SignatureStrokes = "<StrokeCollection xmlns='http://schemas.microsoft.com/client/2007'>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='397' Y='122' />        <StylusPoint X='393' Y='99' />        <StylusPoint X='418' Y='56' />        <StylusPoint X='446' Y='34' />        <StylusPoint X='500' Y='18' />        <StylusPoint X='512' Y='19' />        <StylusPoint X='518' Y='23' />        <StylusPoint X='514' Y='31' />        <StylusPoint X='450' Y='65' />        <StylusPoint X='364' Y='95' />        <StylusPoint X='318' Y='107' />        <StylusPoint X='244' Y='130' />        <StylusPoint X='225' Y='137' />        <StylusPoint X='206' Y='141' />        <StylusPoint X='205' Y='141' />        <StylusPoint X='222' Y='134' />        <StylusPoint X='286' Y='113' />        <StylusPoint X='337' Y='104' />        <StylusPoint X='420' Y='90' />        <StylusPoint X='439' Y='87' />        <StylusPoint X='447' Y='85' />        <StylusPoint X='448' Y='85' />        <StylusPoint X='411' Y='102' />        <StylusPoint X='375' Y='120' />        <StylusPoint X='293' Y='161' />        <StylusPoint X='262' Y='176' />        <StylusPoint X='228' Y='192' />        <StylusPoint X='224' Y='195' />        <StylusPoint X='226' Y='195' />        <StylusPoint X='340' Y='146' />        <StylusPoint X='401' Y='116' />        <StylusPoint X='401' Y='116' />      </Stroke.StylusPoints>    </Stroke>  </StrokeCollection>",
                    DriverSignatureStrokes = "<StrokeCollection xmlns='http://schemas.microsoft.com/client/2007'>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='41' Y='65' />        <StylusPoint X='45' Y='81' />        <StylusPoint X='52' Y='117' />        <StylusPoint X='58' Y='147' />        <StylusPoint X='64' Y='177' />        <StylusPoint X='72' Y='220' />        <StylusPoint X='72' Y='239' />        <StylusPoint X='70' Y='257' />        <StylusPoint X='65' Y='301' />        <StylusPoint X='62' Y='313' />        <StylusPoint X='60' Y='316' />        <StylusPoint X='59' Y='316' />        <StylusPoint X='57' Y='316' />        <StylusPoint X='31' Y='271' />        <StylusPoint X='26' Y='249' />        <StylusPoint X='23' Y='228' />        <StylusPoint X='22' Y='194' />        <StylusPoint X='24' Y='157' />        <StylusPoint X='38' Y='123' />        <StylusPoint X='56' Y='81' />        <StylusPoint X='66' Y='67' />        <StylusPoint X='87' Y='51' />        <StylusPoint X='104' Y='43' />        <StylusPoint X='123' Y='38' />        <StylusPoint X='132' Y='39' />        <StylusPoint X='148' Y='47' />        <StylusPoint X='159' Y='65' />        <StylusPoint X='151' Y='113' />        <StylusPoint X='123' Y='152' />        <StylusPoint X='99' Y='188' />        <StylusPoint X='84' Y='216' />        <StylusPoint X='83' Y='217' />        <StylusPoint X='83' Y='219' />        <StylusPoint X='84' Y='220' />        <StylusPoint X='123' Y='212' />        <StylusPoint X='144' Y='205' />        <StylusPoint X='156' Y='200' />        <StylusPoint X='163' Y='199' />        <StylusPoint X='166' Y='200' />        <StylusPoint X='167' Y='205' />        <StylusPoint X='163' Y='212' />        <StylusPoint X='150' Y='225' />        <StylusPoint X='118' Y='248' />        <StylusPoint X='73' Y='268' />        <StylusPoint X='39' Y='278' />        <StylusPoint X='14' Y='286' />        <StylusPoint X='-6' Y='290' />        <StylusPoint X='-6' Y='290' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='208' Y='171' />        <StylusPoint X='209' Y='179' />        <StylusPoint X='209' Y='186' />        <StylusPoint X='212' Y='197' />        <StylusPoint X='219' Y='199' />        <StylusPoint X='243' Y='190' />        <StylusPoint X='268' Y='176' />        <StylusPoint X='276' Y='171' />        <StylusPoint X='285' Y='164' />        <StylusPoint X='285' Y='162' />        <StylusPoint X='282' Y='162' />        <StylusPoint X='252' Y='173' />        <StylusPoint X='229' Y='185' />        <StylusPoint X='189' Y='217' />        <StylusPoint X='182' Y='224' />        <StylusPoint X='180' Y='226' />        <StylusPoint X='179' Y='230' />        <StylusPoint X='181' Y='232' />        <StylusPoint X='188' Y='231' />        <StylusPoint X='235' Y='216' />        <StylusPoint X='273' Y='190' />        <StylusPoint X='288' Y='183' />        <StylusPoint X='288' Y='183' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='282' Y='155' />        <StylusPoint X='293' Y='162' />        <StylusPoint X='296' Y='164' />        <StylusPoint X='302' Y='168' />        <StylusPoint X='305' Y='173' />        <StylusPoint X='303' Y='185' />        <StylusPoint X='300' Y='195' />        <StylusPoint X='297' Y='198' />        <StylusPoint X='297' Y='199' />        <StylusPoint X='297' Y='198' />        <StylusPoint X='302' Y='191' />        <StylusPoint X='330' Y='158' />        <StylusPoint X='352' Y='135' />        <StylusPoint X='352' Y='135' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='398' Y='125' />        <StylusPoint X='397' Y='131' />        <StylusPoint X='388' Y='143' />        <StylusPoint X='380' Y='155' />        <StylusPoint X='366' Y='168' />        <StylusPoint X='358' Y='172' />        <StylusPoint X='355' Y='175' />        <StylusPoint X='352' Y='181' />        <StylusPoint X='355' Y='193' />        <StylusPoint X='363' Y='197' />        <StylusPoint X='371' Y='199' />        <StylusPoint X='375' Y='199' />        <StylusPoint X='377' Y='199' />        <StylusPoint X='380' Y='199' />        <StylusPoint X='384' Y='198' />        <StylusPoint X='386' Y='197' />        <StylusPoint X='389' Y='195' />        <StylusPoint X='392' Y='189' />        <StylusPoint X='391' Y='186' />        <StylusPoint X='389' Y='182' />        <StylusPoint X='385' Y='177' />        <StylusPoint X='380' Y='172' />        <StylusPoint X='375' Y='168' />        <StylusPoint X='375' Y='168' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='456' Y='133' />        <StylusPoint X='453' Y='152' />        <StylusPoint X='445' Y='173' />        <StylusPoint X='437' Y='181' />        <StylusPoint X='435' Y='184' />        <StylusPoint X='430' Y='196' />        <StylusPoint X='425' Y='203' />        <StylusPoint X='424' Y='207' />        <StylusPoint X='425' Y='203' />        <StylusPoint X='438' Y='188' />        <StylusPoint X='459' Y='159' />        <StylusPoint X='472' Y='139' />        <StylusPoint X='480' Y='133' />        <StylusPoint X='497' Y='113' />        <StylusPoint X='502' Y='109' />        <StylusPoint X='506' Y='108' />        <StylusPoint X='506' Y='110' />        <StylusPoint X='505' Y='116' />        <StylusPoint X='498' Y='139' />        <StylusPoint X='491' Y='157' />        <StylusPoint X='482' Y='171' />        <StylusPoint X='482' Y='177' />        <StylusPoint X='482' Y='177' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='539' Y='120' />        <StylusPoint X='533' Y='138' />        <StylusPoint X='531' Y='147' />        <StylusPoint X='530' Y='159' />        <StylusPoint X='530' Y='163' />        <StylusPoint X='537' Y='170' />        <StylusPoint X='537' Y='170' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='590' Y='112' />        <StylusPoint X='584' Y='120' />        <StylusPoint X='571' Y='134' />        <StylusPoint X='568' Y='139' />        <StylusPoint X='565' Y='149' />        <StylusPoint X='565' Y='156' />        <StylusPoint X='567' Y='158' />        <StylusPoint X='578' Y='163' />        <StylusPoint X='597' Y='167' />        <StylusPoint X='607' Y='166' />        <StylusPoint X='607' Y='166' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='650' Y='136' />        <StylusPoint X='643' Y='136' />        <StylusPoint X='638' Y='136' />        <StylusPoint X='633' Y='134' />        <StylusPoint X='633' Y='134' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='655' Y='147' />        <StylusPoint X='655' Y='147' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='162' Y='-36' />        <StylusPoint X='162' Y='-36' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='587' Y='-30' />      </Stroke.StylusPoints>    </Stroke>  </StrokeCollection>",
                },
                PickupEvent = new SchEvent
                {
                    ReqTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 8, 00, 0),
                    ArriveDateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 7, 55, 0),
                    PerformDateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 8, 02, 0),
                    EventLocation = new NAddressLocation
                    {
                        Address = "123 Main St",
                        Address1 = "Unit #1",
                        City = "Anytowm",
                        State = "AZ",
                        Zip = "85255"
                    },
                    EventType = RunEventEnum.RunEventType.Pickup,
                    Comment = "Go around back, gate code 13323",
                    Phone = "517-322-3221",
                    Odometer = 102112,
                    SignatureStrokes = "<StrokeCollection xmlns='http://schemas.microsoft.com/client/2007'>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='171' Y='189' />        <StylusPoint X='179' Y='183' />        <StylusPoint X='239' Y='162' />        <StylusPoint X='275' Y='155' />        <StylusPoint X='312' Y='148' />        <StylusPoint X='379' Y='138' />        <StylusPoint X='416' Y='130' />        <StylusPoint X='424' Y='129' />        <StylusPoint X='432' Y='129' />        <StylusPoint X='421' Y='139' />        <StylusPoint X='398' Y='154' />        <StylusPoint X='350' Y='176' />        <StylusPoint X='325' Y='183' />        <StylusPoint X='292' Y='193' />        <StylusPoint X='283' Y='196' />        <StylusPoint X='276' Y='198' />        <StylusPoint X='275' Y='197' />        <StylusPoint X='283' Y='189' />        <StylusPoint X='338' Y='142' />        <StylusPoint X='401' Y='98' />        <StylusPoint X='423' Y='87' />        <StylusPoint X='437' Y='80' />        <StylusPoint X='440' Y='80' />        <StylusPoint X='440' Y='81' />        <StylusPoint X='402' Y='113' />        <StylusPoint X='315' Y='158' />        <StylusPoint X='271' Y='175' />        <StylusPoint X='208' Y='187' />        <StylusPoint X='197' Y='188' />        <StylusPoint X='194' Y='182' />        <StylusPoint X='208' Y='161' />        <StylusPoint X='267' Y='100' />        <StylusPoint X='292' Y='81' />        <StylusPoint X='309' Y='70' />        <StylusPoint X='316' Y='66' />        <StylusPoint X='312' Y='69' />        <StylusPoint X='312' Y='69' />      </Stroke.StylusPoints>    </Stroke>  </StrokeCollection>",
                    DriverSignatureStrokes = "<StrokeCollection xmlns='http://schemas.microsoft.com/client/2007'>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='249' Y='-30' />        <StylusPoint X='249' Y='-30' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='303' Y='80' />        <StylusPoint X='307' Y='91' />        <StylusPoint X='307' Y='91' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='290' Y='47' />        <StylusPoint X='288' Y='52' />        <StylusPoint X='285' Y='73' />        <StylusPoint X='284' Y='102' />        <StylusPoint X='284' Y='120' />        <StylusPoint X='285' Y='135' />        <StylusPoint X='285' Y='155' />        <StylusPoint X='290' Y='186' />        <StylusPoint X='291' Y='188' />        <StylusPoint X='291' Y='188' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='292' Y='57' />        <StylusPoint X='286' Y='60' />        <StylusPoint X='268' Y='73' />        <StylusPoint X='243' Y='99' />        <StylusPoint X='225' Y='112' />        <StylusPoint X='219' Y='116' />        <StylusPoint X='204' Y='128' />        <StylusPoint X='198' Y='132' />        <StylusPoint X='195' Y='135' />        <StylusPoint X='194' Y='135' />        <StylusPoint X='193' Y='136' />        <StylusPoint X='195' Y='136' />        <StylusPoint X='200' Y='135' />        <StylusPoint X='219' Y='136' />        <StylusPoint X='234' Y='138' />        <StylusPoint X='263' Y='142' />        <StylusPoint X='276' Y='143' />        <StylusPoint X='276' Y='143' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='330' Y='95' />        <StylusPoint X='329' Y='91' />        <StylusPoint X='329' Y='90' />        <StylusPoint X='337' Y='88' />        <StylusPoint X='364' Y='84' />        <StylusPoint X='396' Y='88' />        <StylusPoint X='421' Y='99' />        <StylusPoint X='425' Y='104' />        <StylusPoint X='400' Y='162' />        <StylusPoint X='505' Y='143' />        <StylusPoint X='505' Y='143' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='244' Y='233' />        <StylusPoint X='239' Y='230' />        <StylusPoint X='237' Y='230' />        <StylusPoint X='235' Y='230' />        <StylusPoint X='234' Y='231' />        <StylusPoint X='234' Y='231' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='253' Y='207' />        <StylusPoint X='248' Y='207' />        <StylusPoint X='213' Y='218' />        <StylusPoint X='175' Y='240' />        <StylusPoint X='155' Y='263' />        <StylusPoint X='140' Y='295' />        <StylusPoint X='136' Y='305' />        <StylusPoint X='136' Y='329' />        <StylusPoint X='161' Y='344' />        <StylusPoint X='167' Y='343' />        <StylusPoint X='206' Y='329' />        <StylusPoint X='223' Y='310' />        <StylusPoint X='228' Y='304' />        <StylusPoint X='243' Y='282' />        <StylusPoint X='254' Y='261' />        <StylusPoint X='257' Y='257' />        <StylusPoint X='258' Y='256' />        <StylusPoint X='259' Y='258' />        <StylusPoint X='259' Y='263' />        <StylusPoint X='265' Y='320' />        <StylusPoint X='274' Y='342' />        <StylusPoint X='280' Y='344' />        <StylusPoint X='280' Y='344' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='348' Y='111' />        <StylusPoint X='338' Y='162' />        <StylusPoint X='331' Y='191' />        <StylusPoint X='321' Y='221' />        <StylusPoint X='309' Y='250' />        <StylusPoint X='308' Y='252' />        <StylusPoint X='307' Y='255' />        <StylusPoint X='311' Y='251' />        <StylusPoint X='333' Y='222' />        <StylusPoint X='356' Y='202' />        <StylusPoint X='362' Y='203' />        <StylusPoint X='369' Y='206' />        <StylusPoint X='377' Y='214' />        <StylusPoint X='381' Y='223' />        <StylusPoint X='380' Y='247' />        <StylusPoint X='366' Y='265' />        <StylusPoint X='357' Y='273' />        <StylusPoint X='338' Y='287' />        <StylusPoint X='330' Y='292' />        <StylusPoint X='306' Y='303' />        <StylusPoint X='302' Y='304' />        <StylusPoint X='301' Y='304' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='464' Y='202' />        <StylusPoint X='459' Y='207' />        <StylusPoint X='428' Y='244' />        <StylusPoint X='419' Y='260' />        <StylusPoint X='412' Y='278' />        <StylusPoint X='410' Y='286' />        <StylusPoint X='417' Y='301' />        <StylusPoint X='421' Y='305' />        <StylusPoint X='439' Y='305' />        <StylusPoint X='448' Y='302' />        <StylusPoint X='470' Y='281' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='433' Y='241' />        <StylusPoint X='428' Y='242' />        <StylusPoint X='428' Y='243' />        <StylusPoint X='431' Y='243' />        <StylusPoint X='455' Y='238' />        <StylusPoint X='508' Y='195' />        <StylusPoint X='512' Y='189' />        <StylusPoint X='530' Y='153' />        <StylusPoint X='533' Y='149' />        <StylusPoint X='534' Y='149' />        <StylusPoint X='534' Y='152' />        <StylusPoint X='532' Y='161' />        <StylusPoint X='515' Y='211' />        <StylusPoint X='515' Y='239' />        <StylusPoint X='510' Y='274' />        <StylusPoint X='510' Y='274' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='599' Y='-52' />      </Stroke.StylusPoints>    </Stroke>  </StrokeCollection>",
                    SpaceType = "WCH"
                },
                EstimatedDistance = 12,
                RoutedDistance = 12,
                TripCharge = 42,
                TripCustomer = tripCustomer1,
                ServiceDate = DateTime.Today
            };

            // The charge collection is created here before adding lines; adding to TripCharges
            // without assigning it first would depend on whatever default SchTrip gives it.
            tripToAdd.TripCharges = new ObservableCollection<TripCharge>();
            // ExtAmount is supplied directly, not computed from Qty × Rate; here it agrees with
            // them, 1 × 30 = 30.
            tripToAdd.TripCharges.Add(new TripCharge
            {
                AuthNo = "ADAA131",
                ExtAmount = Convert.ToDecimal(30),
                Description = "Pickup Charge",
                Qty = 1,
                Rate = Convert.ToDecimal(30),
                Unit = "UNIT",
                ProcedureCode = "A00120"
            });
            // Mileage line: 6 × 2 = 12, matching ExtAmount. Together with the pickup line the
            // charges total 30 + 12 = 42, the same as TripCharge.
            tripToAdd.TripCharges.Add(new TripCharge
            {
                AuthNo = "ADAA131",
                ExtAmount = Convert.ToDecimal(12),
                Description = "Mileage",
                Qty = 6,
                Rate = Convert.ToDecimal(2),
                Unit = "Mileage",
                ProcedureCode = "A00121"
            });

            // Billing history is also created fresh before use. The single entry is a full payment
            // of 42 dated ten days before today, so the trip appears as paid against its 42
            // charge.
            tripToAdd.TripBillingHistory = new ObservableCollection<TripBillingHistory>();
            tripToAdd.TripBillingHistory.Add(new TripBillingHistory
            {
                Amount = tripCharge,
                CreDateTime = DateTime.Today.AddDays(-10),
                Note = "Payment by check 101005",
                Type = TripBillingHistory.BillingHistoryType.FullPayment,
            });

            // tripToAdd.TripCustomer is tripCustomer1, so this writes the same "Last, First
            // Middle" value into the same object that was set above.
            tripToAdd.TripCustomer.NameSummary = tripToAdd.TripCustomer.LastName + ", " + tripToAdd.TripCustomer.FirstName + " " + tripToAdd.TripCustomer.MiddleName;
            // DriverUMPI is assigned after the initializer, but still before AddRow, so the row
            // sees it.
            tripToAdd.DriverUMPI = "Test UMPI Value";
            // AddRow is called last, once every field of the trip is set, and receives the trip
            // object itself.
            bsp.AddRow(tripToAdd);


            // 816 and 1056 are 8.5 and 11 inches at 96 device-independent units per inch, so the
            // border matches a letter page. Portrait gives 816 wide by 1056 tall; landscape swaps
            // them to 1056 by 816.
            return new Border
            {
                Width = TripSheetColDefTool.CurActiveBillingSheetDef.IsPortrait ? 816 : 1056,
                Height = TripSheetColDefTool.CurActiveBillingSheetDef.IsPortrait ? 1056 : 816,
                Background = new SolidColorBrush(Colors.White),
                Child = bsp 
            };
        }
        #endregion
        #region events
        /// <summary>
        /// Selecting this radio sets the shared log-sheet style option to AHCCCSArizona, then calls
        /// ClearResults. The order means anything ClearResults triggers already sees the new style.
        /// </summary>
        private void radioAHCCCS_Checked(object sender, RoutedEventArgs e)
        {
            TripSheetDisplayOptions.LogisticareLogSheetStyle = TripSheetDisplayOptions.LogisticareStyle.AHCCCSArizona;

            ClearResults();
        }
        /// <summary>
        /// Same pattern as the handler above, choosing AHCCCSArizona2 instead; the style is a
        /// single shared value, so whichever radio was checked last wins.
        /// </summary>
        private void radioAHCCCSNew_Checked(object sender, RoutedEventArgs e)
        {
            TripSheetDisplayOptions.LogisticareLogSheetStyle = TripSheetDisplayOptions.LogisticareStyle.AHCCCSArizona2;

            ClearResults();
        }

        /// <summary>
        /// Any change in the GPS grid's selection, including clearing it, rebuilds the map layer
        /// through CreateGPSMapLayer.
        /// </summary>
        private void dgGPS_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CreateGPSMapLayer();
        }
        /// <summary>
        /// Both the Checked and Unchecked handlers call RefreshBillingDataGrid, so the billing grid
        /// is reloaded on every toggle of the include-cancel box.
        /// </summary>
        private void checkBoxBillingIncludeCancel_Checked(object sender, RoutedEventArgs e)
        {
            RefreshBillingDataGrid();
        }
        private void checkBoxBillingIncludeCancel_Unchecked(object sender, RoutedEventArgs e)
        {
            RefreshBillingDataGrid();
        }
        #endregion
        #region methods
        /// <summary>
        /// Returns true only when the selected tab item's header text, upper-cased, equals
        /// "STANDARD"; for example a header of "Standard" gives true and "Billing" gives false.
        /// </summary>
        private bool UserLookingAtStandardTab()
        {
            try
            {
                // The as cast yields null when nothing is selected or the selected item is not a
                // TabItem. Dereferencing that null, or a null Header, throws, and the catch below
                // turns that into false.
                TabItem tab = tabControlTripSheet.SelectedItem as TabItem;
                return tab.Header.ToString().ToUpper().Equals("STANDARD") ? true : false;
            }
            catch
            {
                // Any exception, such as no selection or a missing header, is reported as not
                // looking at the standard tab instead of being passed on to the caller.
                return false;
            }
        }
        #endregion
    }
}

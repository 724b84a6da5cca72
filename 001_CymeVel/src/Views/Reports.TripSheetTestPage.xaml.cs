/*
 * Builds one fixed trip sheet page from literal values and wraps it in a white, page-sized Border
 * for the Reports page to display. The active trip sheet definition from TripSheetColDefTool does
 * two jobs: it supplies the column template passed into TripSheetPrintPage1, and its portrait or
 * landscape setting sizes the Border. A single SchTrip is assembled with a pickup event, a dropoff
 * event, a customer and a run, then handed to the page through AddRow just before the Border is
 * returned. The only values not written in as literals are today's date, the provider name from
 * GetProviderName and the current trip sheet definition.
 */
using System;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Security;
using System.Timers;
using System.Web.UI.WebControls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Maps.MapControl.WPF;
using Microsoft.Win32;
using CymeVel;
using CymeVel.Model;
using CymeVel.Tools;
using CymeVel.User_Controls;
using CymeVel.Views;
using RestSharp;
using SchAlgoLib;
using SchAlgoLib.Model;
using SVModel;

namespace CymeVel.Views
{
	public partial class Reports : Page
	{
		/// <summary>
		/// Returns a new Border on each call and stores nothing on the Reports instance, so the
		/// caller owns the returned element and can place it in a visual tree. Because the page and
		/// the trip are rebuilt every time, a change to CurActiveTripSheetDef between calls shows
		/// up on the next call. CurActiveTripSheetDef must be non-null here, because its IsPortrait
		/// property is read when the Border is sized at the end.
		/// </summary>
		private Border GetTripSheetTestPage()
		{
			// The definition captured in this local goes to the page constructor. The Border size
			// at the end reads CurActiveTripSheetDef again instead of this local. Both reads
			// return the same object unless the static property is reassigned while this method is
			// running.
			TripSheetDef curTemplate = CymeVel.Tools.TripSheetColDefTool.CurActiveTripSheetDef;

			// The page constructor receives today's date twice, the provider name, two literal
			// header strings and an EmployeeTrips carrying vehicle details and a signature. It
			// also gets the clock times "6:34 AM" and "4:50 PM" as plain text rather than DateTime
			// values, the captured template, and null as the last argument. Each SignatureStrokes
			// literal is a StrokeCollection in XAML form. Every stroke holds a DrawingAttributes
			// element (black, width and height 3) and a list of StylusPoint X/Y coordinates.
			TripSheetPrintPage1 tsp = new TripSheetPrintPage1(DateTime.Today, DateTime.Today,
				GetProviderName(), "Frank Driver 0012211333", "0000000000 / A3213331", new EmployeeTrips() {
				SignatureStrokes = @"<StrokeCollection xmlns='http://schemas.microsoft.com/client/2007'>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='423' Y='216' />        <StylusPoint X='417' Y='217' />        <StylusPoint X='368' Y='226' />        <StylusPoint X='345' Y='228' />        <StylusPoint X='306' Y='235' />        <StylusPoint X='273' Y='237' />        <StylusPoint X='226' Y='233' />        <StylusPoint X='200' Y='227' />        <StylusPoint X='155' Y='213' />        <StylusPoint X='112' Y='186' />        <StylusPoint X='82' Y='165' />        <StylusPoint X='65' Y='145' />        <StylusPoint X='56' Y='130' />        <StylusPoint X='55' Y='121' />        <StylusPoint X='57' Y='117' />        <StylusPoint X='77' Y='104' />        <StylusPoint X='93' Y='102' />        <StylusPoint X='138' Y='104' />        <StylusPoint X='180' Y='111' />        <StylusPoint X='221' Y='118' />        <StylusPoint X='259' Y='124' />        <StylusPoint X='303' Y='137' />        <StylusPoint X='338' Y='154' />        <StylusPoint X='358' Y='165' />        <StylusPoint X='365' Y='168' />        <StylusPoint X='374' Y='175' />        <StylusPoint X='380' Y='193' />        <StylusPoint X='377' Y='204' />        <StylusPoint X='371' Y='210' />        <StylusPoint X='353' Y='219' />        <StylusPoint X='317' Y='225' />        <StylusPoint X='270' Y='225' />        <StylusPoint X='211' Y='217' />        <StylusPoint X='161' Y='196' />        <StylusPoint X='119' Y='171' />        <StylusPoint X='89' Y='146' />        <StylusPoint X='74' Y='124' />        <StylusPoint X='69' Y='108' />        <StylusPoint X='69' Y='90' />        <StylusPoint X='71' Y='84' />        <StylusPoint X='83' Y='71' />        <StylusPoint X='92' Y='66' />        <StylusPoint X='134' Y='59' />        <StylusPoint X='178' Y='65' />        <StylusPoint X='215' Y='71' />        <StylusPoint X='227' Y='74' />        <StylusPoint X='267' Y='83' />        <StylusPoint X='326' Y='110' />        <StylusPoint X='349' Y='120' />        <StylusPoint X='376' Y='140' />        <StylusPoint X='390' Y='158' />        <StylusPoint X='393' Y='167' />        <StylusPoint X='391' Y='178' />        <StylusPoint X='386' Y='188' />        <StylusPoint X='367' Y='204' />        <StylusPoint X='341' Y='211' />        <StylusPoint X='293' Y='216' />        <StylusPoint X='236' Y='210' />        <StylusPoint X='175' Y='196' />        <StylusPoint X='121' Y='174' />        <StylusPoint X='78' Y='152' />        <StylusPoint X='41' Y='125' />        <StylusPoint X='29' Y='116' />        <StylusPoint X='11' Y='89' />        <StylusPoint X='-3' Y='70' />        <StylusPoint X='-3' Y='70' />      </Stroke.StylusPoints>    </Stroke>  </StrokeCollection>",
				VehicleName = "101",
				CapacityType = "MINI",
				DriverLicenceNumber = "0012211333",
				LicencePlateNum = "LP1211-1",
				VIN = "AASD098098778675575"
			},
				"6:34 AM", "4:50 PM",
				curTemplate, null);

			// The trip starts with only its authorization number and is filled in by separate
			// statements. Each event gets its own initializer, and the customer's NameSummary has
			// to wait until the name parts it reads are already assigned.
			SchTrip trip = new SchTrip() {AuthorizationNumber = "1221122-A"};

			// Each dropoff time is built from today's year, month and day plus a fixed hour and
			// minute, so the row always falls on the current date, matching ServiceDate and the
			// page dates. With NoLaterThan 8:30, ArriveDateTime 8:36 and PerformDateTime 8:38,
			// arrival is six minutes past NoLaterThan and the dropoff is performed two minutes
			// after arrival. Odometer 102142 is 30 above the pickup's 102112. This event sets
			// NoLaterThan and a LocationName, which the pickup does not; any SchEvent property not
			// named keeps its default value.
			trip.DropoffEvent = new SchEvent() {
				SignatureStrokes = @"<StrokeCollection xmlns='http://schemas.microsoft.com/client/2007'>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='397' Y='122' />        <StylusPoint X='393' Y='99' />        <StylusPoint X='418' Y='56' />        <StylusPoint X='446' Y='34' />        <StylusPoint X='500' Y='18' />        <StylusPoint X='512' Y='19' />        <StylusPoint X='518' Y='23' />        <StylusPoint X='514' Y='31' />        <StylusPoint X='450' Y='65' />        <StylusPoint X='364' Y='95' />        <StylusPoint X='318' Y='107' />        <StylusPoint X='244' Y='130' />        <StylusPoint X='225' Y='137' />        <StylusPoint X='206' Y='141' />        <StylusPoint X='205' Y='141' />        <StylusPoint X='222' Y='134' />        <StylusPoint X='286' Y='113' />        <StylusPoint X='337' Y='104' />        <StylusPoint X='420' Y='90' />        <StylusPoint X='439' Y='87' />        <StylusPoint X='447' Y='85' />        <StylusPoint X='448' Y='85' />        <StylusPoint X='411' Y='102' />        <StylusPoint X='375' Y='120' />        <StylusPoint X='293' Y='161' />        <StylusPoint X='262' Y='176' />        <StylusPoint X='228' Y='192' />        <StylusPoint X='224' Y='195' />        <StylusPoint X='226' Y='195' />        <StylusPoint X='340' Y='146' />        <StylusPoint X='401' Y='116' />        <StylusPoint X='401' Y='116' />      </Stroke.StylusPoints>    </Stroke>  </StrokeCollection>",
				DriverSignatureStrokes = @"<StrokeCollection xmlns='http://schemas.microsoft.com/client/2007'>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='41' Y='65' />        <StylusPoint X='45' Y='81' />        <StylusPoint X='52' Y='117' />        <StylusPoint X='58' Y='147' />        <StylusPoint X='64' Y='177' />        <StylusPoint X='72' Y='220' />        <StylusPoint X='72' Y='239' />        <StylusPoint X='70' Y='257' />        <StylusPoint X='65' Y='301' />        <StylusPoint X='62' Y='313' />        <StylusPoint X='60' Y='316' />        <StylusPoint X='59' Y='316' />        <StylusPoint X='57' Y='316' />        <StylusPoint X='31' Y='271' />        <StylusPoint X='26' Y='249' />        <StylusPoint X='23' Y='228' />        <StylusPoint X='22' Y='194' />        <StylusPoint X='24' Y='157' />        <StylusPoint X='38' Y='123' />        <StylusPoint X='56' Y='81' />        <StylusPoint X='66' Y='67' />        <StylusPoint X='87' Y='51' />        <StylusPoint X='104' Y='43' />        <StylusPoint X='123' Y='38' />        <StylusPoint X='132' Y='39' />        <StylusPoint X='148' Y='47' />        <StylusPoint X='159' Y='65' />        <StylusPoint X='151' Y='113' />        <StylusPoint X='123' Y='152' />        <StylusPoint X='99' Y='188' />        <StylusPoint X='84' Y='216' />        <StylusPoint X='83' Y='217' />        <StylusPoint X='83' Y='219' />        <StylusPoint X='84' Y='220' />        <StylusPoint X='123' Y='212' />        <StylusPoint X='144' Y='205' />        <StylusPoint X='156' Y='200' />        <StylusPoint X='163' Y='199' />        <StylusPoint X='166' Y='200' />        <StylusPoint X='167' Y='205' />        <StylusPoint X='163' Y='212' />        <StylusPoint X='150' Y='225' />        <StylusPoint X='118' Y='248' />        <StylusPoint X='73' Y='268' />        <StylusPoint X='39' Y='278' />        <StylusPoint X='14' Y='286' />        <StylusPoint X='-6' Y='290' />        <StylusPoint X='-6' Y='290' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='208' Y='171' />        <StylusPoint X='209' Y='179' />        <StylusPoint X='209' Y='186' />        <StylusPoint X='212' Y='197' />        <StylusPoint X='219' Y='199' />        <StylusPoint X='243' Y='190' />        <StylusPoint X='268' Y='176' />        <StylusPoint X='276' Y='171' />        <StylusPoint X='285' Y='164' />        <StylusPoint X='285' Y='162' />        <StylusPoint X='282' Y='162' />        <StylusPoint X='252' Y='173' />        <StylusPoint X='229' Y='185' />        <StylusPoint X='189' Y='217' />        <StylusPoint X='182' Y='224' />        <StylusPoint X='180' Y='226' />        <StylusPoint X='179' Y='230' />        <StylusPoint X='181' Y='232' />        <StylusPoint X='188' Y='231' />        <StylusPoint X='235' Y='216' />        <StylusPoint X='273' Y='190' />        <StylusPoint X='288' Y='183' />        <StylusPoint X='288' Y='183' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='282' Y='155' />        <StylusPoint X='293' Y='162' />        <StylusPoint X='296' Y='164' />        <StylusPoint X='302' Y='168' />        <StylusPoint X='305' Y='173' />        <StylusPoint X='303' Y='185' />        <StylusPoint X='300' Y='195' />        <StylusPoint X='297' Y='198' />        <StylusPoint X='297' Y='199' />        <StylusPoint X='297' Y='198' />        <StylusPoint X='302' Y='191' />        <StylusPoint X='330' Y='158' />        <StylusPoint X='352' Y='135' />        <StylusPoint X='352' Y='135' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='398' Y='125' />        <StylusPoint X='397' Y='131' />        <StylusPoint X='388' Y='143' />        <StylusPoint X='380' Y='155' />        <StylusPoint X='366' Y='168' />        <StylusPoint X='358' Y='172' />        <StylusPoint X='355' Y='175' />        <StylusPoint X='352' Y='181' />        <StylusPoint X='355' Y='193' />        <StylusPoint X='363' Y='197' />        <StylusPoint X='371' Y='199' />        <StylusPoint X='375' Y='199' />        <StylusPoint X='377' Y='199' />        <StylusPoint X='380' Y='199' />        <StylusPoint X='384' Y='198' />        <StylusPoint X='386' Y='197' />        <StylusPoint X='389' Y='195' />        <StylusPoint X='392' Y='189' />        <StylusPoint X='391' Y='186' />        <StylusPoint X='389' Y='182' />        <StylusPoint X='385' Y='177' />        <StylusPoint X='380' Y='172' />        <StylusPoint X='375' Y='168' />        <StylusPoint X='375' Y='168' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='456' Y='133' />        <StylusPoint X='453' Y='152' />        <StylusPoint X='445' Y='173' />        <StylusPoint X='437' Y='181' />        <StylusPoint X='435' Y='184' />        <StylusPoint X='430' Y='196' />        <StylusPoint X='425' Y='203' />        <StylusPoint X='424' Y='207' />        <StylusPoint X='425' Y='203' />        <StylusPoint X='438' Y='188' />        <StylusPoint X='459' Y='159' />        <StylusPoint X='472' Y='139' />        <StylusPoint X='480' Y='133' />        <StylusPoint X='497' Y='113' />        <StylusPoint X='502' Y='109' />        <StylusPoint X='506' Y='108' />        <StylusPoint X='506' Y='110' />        <StylusPoint X='505' Y='116' />        <StylusPoint X='498' Y='139' />        <StylusPoint X='491' Y='157' />        <StylusPoint X='482' Y='171' />        <StylusPoint X='482' Y='177' />        <StylusPoint X='482' Y='177' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='539' Y='120' />        <StylusPoint X='533' Y='138' />        <StylusPoint X='531' Y='147' />        <StylusPoint X='530' Y='159' />        <StylusPoint X='530' Y='163' />        <StylusPoint X='537' Y='170' />        <StylusPoint X='537' Y='170' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='590' Y='112' />        <StylusPoint X='584' Y='120' />        <StylusPoint X='571' Y='134' />        <StylusPoint X='568' Y='139' />        <StylusPoint X='565' Y='149' />        <StylusPoint X='565' Y='156' />        <StylusPoint X='567' Y='158' />        <StylusPoint X='578' Y='163' />        <StylusPoint X='597' Y='167' />        <StylusPoint X='607' Y='166' />        <StylusPoint X='607' Y='166' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='650' Y='136' />        <StylusPoint X='643' Y='136' />        <StylusPoint X='638' Y='136' />        <StylusPoint X='633' Y='134' />        <StylusPoint X='633' Y='134' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='655' Y='147' />        <StylusPoint X='655' Y='147' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='162' Y='-36' />        <StylusPoint X='162' Y='-36' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='587' Y='-30' />      </Stroke.StylusPoints>    </Stroke>  </StrokeCollection>",
				NoLaterThan = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 8, 30, 0),
				ArriveDateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 8, 36, 0),
				PerformDateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 8, 38, 0),
				EventLocation =
					new NAddressLocation() {
						LocationName = "Big City Rehab",
						Address = "12302 Boarwalk Ave", Address1 = "Suite 2201",
						City = "Anytowm",
						State = "AZ",
						Zip = "85255"
					},
				EventType = RunEventEnum.RunEventType.Dropoff,
				Phone = "555-010-0100",
				Comment = "Wait for someone to come out",
				Odometer = 102142,
			};

			// The pickup has ReqTime 8:00, ArriveDateTime 7:55 and PerformDateTime 8:02, so
			// arrival is five minutes before the requested time and the pickup is performed seven
			// minutes after arriving. The dropoff is then performed 36 minutes after the pickup
			// (8:02 to 8:38). This event sets ReqTime and SpaceType instead of NoLaterThan. Its
			// EventLocation has only street, unit, city, state and zip, with no LocationName. The
			// two events are told apart by EventType and stored on the separate PickupEvent and
			// DropoffEvent properties.
			trip.PickupEvent = new SchEvent() {
				SignatureStrokes = @"<StrokeCollection xmlns='http://schemas.microsoft.com/client/2007'>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='171' Y='189' />        <StylusPoint X='179' Y='183' />        <StylusPoint X='239' Y='162' />        <StylusPoint X='275' Y='155' />        <StylusPoint X='312' Y='148' />        <StylusPoint X='379' Y='138' />        <StylusPoint X='416' Y='130' />        <StylusPoint X='424' Y='129' />        <StylusPoint X='432' Y='129' />        <StylusPoint X='421' Y='139' />        <StylusPoint X='398' Y='154' />        <StylusPoint X='350' Y='176' />        <StylusPoint X='325' Y='183' />        <StylusPoint X='292' Y='193' />        <StylusPoint X='283' Y='196' />        <StylusPoint X='276' Y='198' />        <StylusPoint X='275' Y='197' />        <StylusPoint X='283' Y='189' />        <StylusPoint X='338' Y='142' />        <StylusPoint X='401' Y='98' />        <StylusPoint X='423' Y='87' />        <StylusPoint X='437' Y='80' />        <StylusPoint X='440' Y='80' />        <StylusPoint X='440' Y='81' />        <StylusPoint X='402' Y='113' />        <StylusPoint X='315' Y='158' />        <StylusPoint X='271' Y='175' />        <StylusPoint X='208' Y='187' />        <StylusPoint X='197' Y='188' />        <StylusPoint X='194' Y='182' />        <StylusPoint X='208' Y='161' />        <StylusPoint X='267' Y='100' />        <StylusPoint X='292' Y='81' />        <StylusPoint X='309' Y='70' />        <StylusPoint X='316' Y='66' />        <StylusPoint X='312' Y='69' />        <StylusPoint X='312' Y='69' />      </Stroke.StylusPoints>    </Stroke>  </StrokeCollection>",
				DriverSignatureStrokes = @"<StrokeCollection xmlns='http://schemas.microsoft.com/client/2007'>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='249' Y='-30' />        <StylusPoint X='249' Y='-30' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='303' Y='80' />        <StylusPoint X='307' Y='91' />        <StylusPoint X='307' Y='91' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='290' Y='47' />        <StylusPoint X='288' Y='52' />        <StylusPoint X='285' Y='73' />        <StylusPoint X='284' Y='102' />        <StylusPoint X='284' Y='120' />        <StylusPoint X='285' Y='135' />        <StylusPoint X='285' Y='155' />        <StylusPoint X='290' Y='186' />        <StylusPoint X='291' Y='188' />        <StylusPoint X='291' Y='188' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='292' Y='57' />        <StylusPoint X='286' Y='60' />        <StylusPoint X='268' Y='73' />        <StylusPoint X='243' Y='99' />        <StylusPoint X='225' Y='112' />        <StylusPoint X='219' Y='116' />        <StylusPoint X='204' Y='128' />        <StylusPoint X='198' Y='132' />        <StylusPoint X='195' Y='135' />        <StylusPoint X='194' Y='135' />        <StylusPoint X='193' Y='136' />        <StylusPoint X='195' Y='136' />        <StylusPoint X='200' Y='135' />        <StylusPoint X='219' Y='136' />        <StylusPoint X='234' Y='138' />        <StylusPoint X='263' Y='142' />        <StylusPoint X='276' Y='143' />        <StylusPoint X='276' Y='143' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='330' Y='95' />        <StylusPoint X='329' Y='91' />        <StylusPoint X='329' Y='90' />        <StylusPoint X='337' Y='88' />        <StylusPoint X='364' Y='84' />        <StylusPoint X='396' Y='88' />        <StylusPoint X='421' Y='99' />        <StylusPoint X='425' Y='104' />        <StylusPoint X='400' Y='162' />        <StylusPoint X='505' Y='143' />        <StylusPoint X='505' Y='143' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='244' Y='233' />        <StylusPoint X='239' Y='230' />        <StylusPoint X='237' Y='230' />        <StylusPoint X='235' Y='230' />        <StylusPoint X='234' Y='231' />        <StylusPoint X='234' Y='231' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='253' Y='207' />        <StylusPoint X='248' Y='207' />        <StylusPoint X='213' Y='218' />        <StylusPoint X='175' Y='240' />        <StylusPoint X='155' Y='263' />        <StylusPoint X='140' Y='295' />        <StylusPoint X='136' Y='305' />        <StylusPoint X='136' Y='329' />        <StylusPoint X='161' Y='344' />        <StylusPoint X='167' Y='343' />        <StylusPoint X='206' Y='329' />        <StylusPoint X='223' Y='310' />        <StylusPoint X='228' Y='304' />        <StylusPoint X='243' Y='282' />        <StylusPoint X='254' Y='261' />        <StylusPoint X='257' Y='257' />        <StylusPoint X='258' Y='256' />        <StylusPoint X='259' Y='258' />        <StylusPoint X='259' Y='263' />        <StylusPoint X='265' Y='320' />        <StylusPoint X='274' Y='342' />        <StylusPoint X='280' Y='344' />        <StylusPoint X='280' Y='344' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='348' Y='111' />        <StylusPoint X='338' Y='162' />        <StylusPoint X='331' Y='191' />        <StylusPoint X='321' Y='221' />        <StylusPoint X='309' Y='250' />        <StylusPoint X='308' Y='252' />        <StylusPoint X='307' Y='255' />        <StylusPoint X='311' Y='251' />        <StylusPoint X='333' Y='222' />        <StylusPoint X='356' Y='202' />        <StylusPoint X='362' Y='203' />        <StylusPoint X='369' Y='206' />        <StylusPoint X='377' Y='214' />        <StylusPoint X='381' Y='223' />        <StylusPoint X='380' Y='247' />        <StylusPoint X='366' Y='265' />        <StylusPoint X='357' Y='273' />        <StylusPoint X='338' Y='287' />        <StylusPoint X='330' Y='292' />        <StylusPoint X='306' Y='303' />        <StylusPoint X='302' Y='304' />        <StylusPoint X='301' Y='304' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='464' Y='202' />        <StylusPoint X='459' Y='207' />        <StylusPoint X='428' Y='244' />        <StylusPoint X='419' Y='260' />        <StylusPoint X='412' Y='278' />        <StylusPoint X='410' Y='286' />        <StylusPoint X='417' Y='301' />        <StylusPoint X='421' Y='305' />        <StylusPoint X='439' Y='305' />        <StylusPoint X='448' Y='302' />        <StylusPoint X='470' Y='281' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='433' Y='241' />        <StylusPoint X='428' Y='242' />        <StylusPoint X='428' Y='243' />        <StylusPoint X='431' Y='243' />        <StylusPoint X='455' Y='238' />        <StylusPoint X='508' Y='195' />        <StylusPoint X='512' Y='189' />        <StylusPoint X='530' Y='153' />        <StylusPoint X='533' Y='149' />        <StylusPoint X='534' Y='149' />        <StylusPoint X='534' Y='152' />        <StylusPoint X='532' Y='161' />        <StylusPoint X='515' Y='211' />        <StylusPoint X='515' Y='239' />        <StylusPoint X='510' Y='274' />        <StylusPoint X='510' Y='274' />      </Stroke.StylusPoints>    </Stroke>    <Stroke>      <Stroke.DrawingAttributes>        <DrawingAttributes Color='#FF000000' OutlineColor='#00000000' Width='3' Height='3' />      </Stroke.DrawingAttributes>      <Stroke.StylusPoints>        <StylusPoint X='599' Y='-52' />      </Stroke.StylusPoints>    </Stroke>  </StrokeCollection>",
				SpaceType = "WCH",
				ReqTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 8, 0, 0),
				ArriveDateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 7, 55, 0),
				PerformDateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 8, 2, 0),
				EventLocation =
					new NAddressLocation() {
						Address = "123 Main St", Address1 = "Unit #1",
						City = "Anytowm", State = "AZ",
						Zip = "85255"
					},
				EventType = RunEventEnum.RunEventType.Pickup,
				Comment = "Go around back, gate code 13323",
				Phone = "555-010-0101",
				Odometer = 102112,
			};

			// EstimatedDistance 12.3 and RoutedDistance 10.2 differ by 2.1, while the two odometer
			// readings differ by 30. None of these figures is computed from another in this
			// method; each is assigned on its own.
			trip.EstimatedDistance = 12.3;
			trip.RoutedDistance = 10.2;
			// TripCharge gets the whole-number literal 35. It is set directly and is not derived
			// from either distance or from the odometer readings.
			trip.TripCharge = 35;
			// The initializer sets the last, first and middle name and a client code, but leaves
			// out NameSummary, which the next statement builds from these parts.
			trip.TripCustomer = new Customer() {
				LastName = "Doe",
				FirstName = "Jane",
				MiddleName = "Q",
				ClientCode = "AN1120011"
			};
			// NameSummary is assigned after the initializer because an object initializer cannot
			// read properties it is still setting. The result is LastName, a comma and space,
			// FirstName, a space, then MiddleName. For example, parts "A", "B" and "C" give "A, B
			// C". No part is checked, so an empty MiddleName would leave a trailing space.
			trip.TripCustomer.NameSummary = trip.TripCustomer.LastName + ", " + trip.TripCustomer.FirstName + " " +
			                                trip.TripCustomer.MiddleName;

			// TripRun repeats the vehicle name, plate and VIN given to the page's EmployeeTrips.
			// RunName is also "101", the same string as VehicleName.
			trip.TripRun = new SchRun() {
				RunName = "101",
				VehicleLPNum = "LP1211-1",
				VehicleVIN = "AASD098098778675575",
				VehicleName = "101",
			};
			// PerformedByVehicleVIN matches the run's VehicleVIN and the EmployeeTrips VIN, so
			// every VIN on the page names the same vehicle.
			trip.PerformedByVehicleVIN = "AASD098098778675575";
			// ServiceDate is DateTime.Today, which is midnight of the current date. That is the
			// same date part used for every event time and for both page dates.
			trip.ServiceDate = DateTime.Today;

			// AddRow is called once, so the page gets exactly one trip row. The call comes after
			// every trip property is assigned, so everything AddRow reads from the trip is already
			// in place.
			tsp.AddRow(trip); 

			// The page is 816 by 1056 in portrait and swapped to 1056 by 816 in landscape. At
			// WPF's 96 device-independent units per inch, 816 / 96 = 8.5 and 1056 / 96 = 11, so
			// the Border is an 8.5 by 11 inch sheet turned to match IsPortrait. The white brush
			// gives the page an opaque background, since a Border paints none by default. The trip
			// sheet page is the Border's only child.
			return new Border() {
				Width = CymeVel.Tools.TripSheetColDefTool.CurActiveTripSheetDef.IsPortrait ? 816 : 1056,
					Height = CymeVel.Tools.TripSheetColDefTool.CurActiveTripSheetDef.IsPortrait ? 1056 : 816,

					Background = new SolidColorBrush(Colors.White),
					Child = tsp
			}; 
		}
	}
}

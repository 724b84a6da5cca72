/*
 * Holds one fleet vehicle as bindable properties and writes it out as CSV, each setter storing the
 * value and then raising PropertyChanged with the property's name. ExcelHeaderRow and ToExcelRow
 * must stay in step: the header names thirteen columns and ToExcelRow builds thirteen values in
 * the same order, with the group name passed in because the vehicle holds only VehicleGroupId. The
 * other properties, such as the Logisticare details, inspection templates and last reported
 * position, are stored but not exported.
 */
using System;
using System.Collections.Generic;
using SchAlgoLib.Model;
using System.ComponentModel;

namespace SVModel
{
    /// <summary>
    /// A vehicle of the fleet. Setters raise PropertyChanged after storing the value.
    /// </summary>
    public class Vehicle : INotifyPropertyChanged
    {
        private int _VehicleId;
        public int VehicleId { get { return _VehicleId; } set { _VehicleId = value; OnPropertyChanged("VehicleId"); } }
        private string _Name;
        public string Name { get { return _Name; } set { _Name = value; OnPropertyChanged("Name"); } }
        private string _VIN;
        public string VIN { get { return _VIN; } set { _VIN = value; OnPropertyChanged("VIN"); } }
        private string _LicencePlate;
        public string LicencePlate { get { return _LicencePlate; } set { _LicencePlate = value; OnPropertyChanged("LicencePlate"); } }
        private string _Make;
        public string Make { get { return _Make; } set { _Make = value; OnPropertyChanged("Make"); } }
        private string _Model;
        public string Model { get { return _Model; } set { _Model = value; OnPropertyChanged("Model"); } }
        private int? _Year;
        public int? Year { get { return _Year; } set { _Year = value; OnPropertyChanged("Year"); } }
        private string _Color;
        public string Color { get { return _Color; } set { _Color = value; OnPropertyChanged("Color"); } }
        /// <summary>
        /// CapacityType and TheCapacityType are set independently; the CSV export writes only the
        /// string CapacityType.
        /// </summary>
        private string _CapacityType;
        public string CapacityType { get { return _CapacityType; } set { _CapacityType = value; OnPropertyChanged("CapacityType"); } }
        private NCapcityType _TheCapacityType;
        public NCapcityType TheCapacityType { get { return _TheCapacityType; } set { _TheCapacityType = value; OnPropertyChanged("TheCapacityType"); } }
        private string _VehicleType;
        public string VehicleType { get { return _VehicleType; } set { _VehicleType = value; OnPropertyChanged("VehicleType"); } }
        private Guid? _VehicleGroupId;
        public Guid? VehicleGroupId { get { return _VehicleGroupId; } set { _VehicleGroupId = value; OnPropertyChanged("VehicleGroupId"); } }
        private bool _Inactive;
        public bool Inactive { get { return _Inactive; } set { _Inactive = value; OnPropertyChanged("Inactive"); } }
        private string _Comment;
        public string Comment { get { return _Comment; } set { _Comment = value; OnPropertyChanged("Comment"); } }
        private string _MDCLogin;
        public string MDCLogin { get { return _MDCLogin; } set { _MDCLogin = value; OnPropertyChanged("MDCLogin"); } }
        private string _ImageURL;
        public string ImageURL { get { return _ImageURL; } set { _ImageURL = value; OnPropertyChanged("ImageURL"); } }
        private string _ClientDefined1;
        public string ClientDefined1 { get { return _ClientDefined1; } set { _ClientDefined1 = value; OnPropertyChanged("ClientDefined1"); } }
        private string _MASRegId;
        public string MASRegId { get { return _MASRegId; } set { _MASRegId = value; OnPropertyChanged("MASRegId"); } }
        private DateTime? _MASExpDate;
        public DateTime? MASExpDate { get { return _MASExpDate; } set { _MASExpDate = value; OnPropertyChanged("MASExpDate"); } }
        /// <summary>
        /// The Logisticare values are separate properties; IsLogisticareMatch is not computed from
        /// LogisticareID here.
        /// </summary>
        private string _LogisticareID;
        public string LogisticareID { get { return _LogisticareID; } set { _LogisticareID = value; OnPropertyChanged("LogisticareID"); } }
        private bool _IsLogisticareMatch;
        public bool IsLogisticareMatch { get { return _IsLogisticareMatch; } set { _IsLogisticareMatch = value; OnPropertyChanged("IsLogisticareMatch"); } }
        private string _LogisticareCredentialingStatus;
        public string LogisticareCredentialingStatus { get { return _LogisticareCredentialingStatus; } set { _LogisticareCredentialingStatus = value; OnPropertyChanged("LogisticareCredentialingStatus"); } }
        /// <summary>
        /// Replacing either list raises PropertyChanged, but changing its contents in place does
        /// not; both stay null until assigned.
        /// </summary>
        private List<string> _LogisticareLevelsOfService;
        public List<string> LogisticareLevelsOfService { get { return _LogisticareLevelsOfService; } set { _LogisticareLevelsOfService = value; OnPropertyChanged("LogisticareLevelsOfService"); } }
        private List<SVModel.VehicleInspection.InspectionTemplate> _InspectionTemplates;
        public List<SVModel.VehicleInspection.InspectionTemplate> InspectionTemplates { get { return _InspectionTemplates; } set { _InspectionTemplates = value; OnPropertyChanged("InspectionTemplates"); } }
        /// <summary>
        /// A stored flag; nothing here derives it from InspectionTemplates.
        /// </summary>
        private bool _IsWithFailure;
        public bool IsWithFailure { get { return _IsWithFailure; } set { _IsWithFailure = value; OnPropertyChanged("IsWithFailure"); } }
        private DateTime? _LastPingDateTime;
        public DateTime? LastPingDateTime { get { return _LastPingDateTime; } set { _LastPingDateTime = value; OnPropertyChanged("LastPingDateTime"); } }
        /// <summary>
        /// The last-position values are each nullable and set separately, so one can hold a value
        /// while another is null.
        /// </summary>
        private double? _LastLatitude;
        public double? LastLatitude { get { return _LastLatitude; } set { _LastLatitude = value; OnPropertyChanged("LastLatitude"); } }
        private double? _LastLongitude;
        public double? LastLongitude { get { return _LastLongitude; } set { _LastLongitude = value; OnPropertyChanged("LastLongitude"); } }
        private int? _LastAltitude;
        public int? LastAltitude { get { return _LastAltitude; } set { _LastAltitude = value; OnPropertyChanged("LastAltitude"); } }
        private int? _LastSpeed;
        public int? LastSpeed { get { return _LastSpeed; } set { _LastSpeed = value; OnPropertyChanged("LastSpeed"); } }
        private string _LastDirection;
        public string LastDirection { get { return _LastDirection; } set { _LastDirection = value; OnPropertyChanged("LastDirection"); } }

        /// <summary>
        /// Column names of the CSV export, in the order ToExcelRow writes them, ending with a line break.
        /// </summary>
        public static string ExcelHeaderRow()
        {
            // Every name is quoted and the row ends with CRLF to match ToExcelRow; adding a column
            // means changing both methods at the same position.
            return "\"Name\",\"VIN\",\"License Plate\",\"Make\",\"Model\",\"Year\",\"Color\",\"Capacity Type\",\"Vehicle Type\",\"Group\",\"MDC Login\",\"Inactive\",\"Comment\"\r\n";
        }

        /// <summary>
        /// One CSV line for this vehicle, with the given group name; every field is quoted and ends with a
        /// line break.
        /// </summary>
        public string ToExcelRow(string groupName)
        {
            // Apart from Inactive, Year is the only non-string value: null becomes an empty
            // string, and Inactive is written as True or False by bool.ToString().
            string[] values = { Name, VIN, LicencePlate, Make, Model, Year.HasValue ? Year.Value.ToString() : string.Empty, Color, CapacityType, VehicleType, groupName, MDCLogin, Inactive.ToString(), Comment };
            // Each value has null turned into empty, inner quotes doubled, and CR and LF each
            // replaced by a space, then is wrapped in quotes, so one vehicle always yields one
            // line; for example a Comment of a "b" plus CRLF plus c is written as "a ""b""  c"
            // with two spaces.
            return string.Join(",", Array.ConvertAll(values, v => "\"" + (v ?? string.Empty).Replace("\"", "\"\"").Replace("\r", " ").Replace("\n", " ") + "\"")) + "\r\n";
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The handler is read once into a local so an unsubscribe from another thread between the
        /// null test and the call cannot leave it null; nothing is raised when no one subscribes.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}

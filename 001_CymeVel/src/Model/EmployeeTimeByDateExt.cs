/*
 * Wraps one employee's day record for display and CSV export. The constructor derives the shift
 * length, total break time and break start/end text from the wrapped record once, and does not
 * recompute them if that record changes later. Setting SignatureAddress starts a SignatureCreator
 * whose callback fills SignatureImage and raises a change notification, so a bound view can show
 * the image when it arrives. GetExcelHeader and ToExcelRow produce matching comma-separated lines
 * ending in CRLF. GetBreakDetailReport pairs GetExcelHeaderBreakDetail with one row per break.
 * Time text uses the format string held by the running App.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SVModel;
using System.ComponentModel;
using CymeVel.Tools;
using System.Windows;
using System.Windows.Media.Imaging;

namespace CymeVel.Model
{
    /// <summary>
    /// Each notifying setter raises PropertyChanged even when the new value equals the old one,
    /// because no setter compares values first.
    /// </summary>
    public class EmployeeTimeByDateExt : INotifyPropertyChanged
    {
        private TimeSpan _TotalShiftTime;
        public TimeSpan TotalShiftTime
        {
            get { return _TotalShiftTime; }
            set { _TotalShiftTime = value; OnPropertyChanged("TotalShiftTime"); }
        }

        private TimeSpan _TotalBreakTime;
        public TimeSpan TotalBreakTime
        {
            get { return _TotalBreakTime; }
            set { _TotalBreakTime = value; OnPropertyChanged("TotalBreakTime"); }
        }

        public EmployeeTimeByDate EmpTimeByDate { get; set; }

        private WriteableBitmap _sigImage;
        public WriteableBitmap SignatureImage
        {
            get { return _sigImage; }
        }

        public object DataContext { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // The delegate is copied to a local before the null check, so a subscriber removed
            // between the check and the call cannot leave a null to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="empTimeByDate"></param>
        public EmployeeTimeByDateExt(SVModel.EmployeeTimeByDate empTimeByDate)
        {
            // The constructor reads the record directly, so passing null throws at the first
            // member access.
            this.EmpTimeByDate = empTimeByDate;
            // Shift length is end minus start. For example, 08:00 to 16:30 gives 8:30, which
            // ToExcelRow prints as 8.50 hours; an end earlier than the start yields a negative
            // span.
            this.TotalShiftTime = empTimeByDate.ShiftEnd - empTimeByDate.ShiftStart;

            // A null break list leaves TotalBreakTime at zero and leaves both break texts null.
            if (empTimeByDate.BreakList != null)
            {
                // calculate a total for the array of breaks
                foreach (EmployeeBreak eb in empTimeByDate.BreakList)
                {
                    // The total accumulates from the zero default, and each addition goes through
                    // the notifying setter. For example, breaks of 12:00–12:30 and 15:00–15:15 sum
                    // to 45 minutes, exported as 0.75 hours.
                    TotalBreakTime += (eb.BreakEnd - eb.BreakStart);
                }

                // also if we have one break then show that break
                if (empTimeByDate.BreakList.Count == 1)
                {
                    // BreakStart and BreakEnd stay null unless exactly one break exists; an empty
                    // list leaves them and both texts unset.
                    this.BreakStart = empTimeByDate.BreakList[0].BreakStart;
                    this.BreakEnd = empTimeByDate.BreakList[0].BreakEnd;
                    // Reading .Value is safe here because BreakStart was just assigned. The cast
                    // assumes the running Application is the App class.
                    BreakStartText = BreakStart.Value.ToString(((App)Application.Current).TimeFormatString);
                    BreakEndText = BreakEnd.Value.ToString(((App)Application.Current).TimeFormatString);
                }
                else if (empTimeByDate.BreakList.Count > 1)
                {
                    // With several breaks, the row only carries the totals; per-break times come
                    // from GetBreakDetailReport.
                    BreakStartText = "(multiple)";
                    BreakEndText = "(multiple)";
                }
            }

            // Every instance begins building its signature image during construction.
            // Notifications raised inside the constructor reach no one, because no subscriber can
            // have attached yet.
            this.SignatureAddress = this.EmpTimeByDate.SignatureAddress;
        }

        /// <summary>
        /// This property is write-only: the address is not stored, only handed to a new
        /// SignatureCreator on each set.
        /// </summary>
        public String SignatureAddress
        {
            set
            {
                SignatureCreator sigCreator = new SignatureCreator(value);
                // The callback is attached before CreateSignature, so it still runs if the creator
                // reports completion during that call.
                sigCreator.OnSignatureCreated += new SignatureCreator.SignatureCreated(sigCreator_OnSignatureCreated);
                sigCreator.CreateSignature();
                OnPropertyChanged("SignatureAddress");
            }
        }

        private String _BreakStartText;
        public String BreakStartText
        {
            get { return _BreakStartText; }
            set { _BreakStartText = value; OnPropertyChanged("BreakStartText"); }
        }

        private String _BreakEndText;
        public String BreakEndText
        {
            get { return _BreakEndText; }
            set { _BreakEndText = value; OnPropertyChanged("BreakEndText"); }
        }

        private DateTime? _BreakStart;
        public DateTime? BreakStart
        {
            get { return _BreakStart; }
            set { 
                _BreakStart = value; 
                OnPropertyChanged("BreakStart");
            }
        }

        private DateTime? _BreakEnd;
        public DateTime? BreakEnd
        {
            get { return _BreakEnd; }
            set { 
                _BreakEnd = value; 
                OnPropertyChanged("BreakEnd");                
            }
        }

        /// <summary>
        /// SignatureImage has no setter, so this callback is its only writer; it stores the
        /// creator's image and then notifies the view.
        /// </summary>
        private void sigCreator_OnSignatureCreated(object sender)
        {
            _sigImage = (sender as SignatureCreator).SignatureImage;
            OnPropertyChanged("SignatureImage");
        }

        /// <summary>
        /// The column order must stay aligned with the field order in ToExcelRow. Each header
        /// passes through the same SchTrip.FormatCSVField as the data.
        /// </summary>
        public static string GetExcelHeader()
        {
            List<String> sList = new List<string>();
            sList.Add(SchTrip.FormatCSVField("Date"));
            sList.Add(SchTrip.FormatCSVField("Employee Name"));
            sList.Add(SchTrip.FormatCSVField("Start Shift"));
            sList.Add(SchTrip.FormatCSVField("Start Break"));
            sList.Add(SchTrip.FormatCSVField("End Break"));
            sList.Add(SchTrip.FormatCSVField("End Shift"));
            sList.Add(SchTrip.FormatCSVField("Shift Time"));
            sList.Add(SchTrip.FormatCSVField("Break Time"));
            sList.Add(SchTrip.FormatCSVField("Confirmation Message"));
            sList.Add(SchTrip.FormatCSVField("Driver Comment"));
            sList.Add(SchTrip.FormatCSVField("Num Trips"));
            sList.Add(SchTrip.FormatCSVField("Run"));
            sList.Add(SchTrip.FormatCSVField("Signature Address"));

            StringBuilder strBldr = new System.Text.StringBuilder();
            strBldr.Append(string.Join(",", sList.ToArray())).Append("\r\n");

            return strBldr.ToString();
        }

        /// <summary>
        /// Writes 13 fields in header order. The break columns use the text properties, so a day
        /// with several breaks shows (multiple) and a day with no breaks passes null text.
        /// </summary>
        public string ToExcelRow()
        {
            List<String> sList = new List<string>();
            sList.Add(SchTrip.FormatCSVField(this.EmpTimeByDate.Date.ToShortDateString()));
            sList.Add(SchTrip.FormatCSVField(this.EmpTimeByDate.EmployeeName));
            sList.Add(SchTrip.FormatCSVField(this.EmpTimeByDate.ShiftStart.ToString(((App)Application.Current).TimeFormatString)));
            sList.Add(SchTrip.FormatCSVField(this.BreakStartText));
            sList.Add(SchTrip.FormatCSVField(this.BreakEndText));
            sList.Add(SchTrip.FormatCSVField(this.EmpTimeByDate.ShiftEnd.ToString(((App)Application.Current).TimeFormatString)));
            // f2 prints hours to two decimals; for example, 7 h 20 min becomes 7.33.
            sList.Add(SchTrip.FormatCSVField(this.TotalShiftTime.TotalHours.ToString("f2")));
            sList.Add(SchTrip.FormatCSVField(this.TotalBreakTime.TotalHours.ToString("f2")));
            sList.Add(SchTrip.FormatCSVField(this.EmpTimeByDate.ConfirmationMessage));
            sList.Add(SchTrip.FormatCSVField(this.EmpTimeByDate.DriverComment));
            sList.Add(SchTrip.FormatCSVField(this.EmpTimeByDate.NumberOfTrips.ToString()));
            sList.Add(SchTrip.FormatCSVField(this.EmpTimeByDate.Run));
            sList.Add(SchTrip.FormatCSVField(this.EmpTimeByDate.SignatureAddress));

            StringBuilder strBldr = new System.Text.StringBuilder();
            strBldr.Append(string.Join(",", sList.ToArray())).Append("\r\n");

            return strBldr.ToString();
        }

        public string GetBreakDetailReport()
        {
            // The report always starts with its own header, so a null or empty break list returns
            // a header-only string.
            string returnString = GetExcelHeaderBreakDetail();

            if (this.EmpTimeByDate.BreakList == null)
                return returnString;
            
            foreach (EmployeeBreak eb in this.EmpTimeByDate.BreakList)
            {
                List<String> sList = new List<string>();
                sList.Add(SchTrip.FormatCSVField(this.EmpTimeByDate.Date.ToShortDateString()));
                sList.Add(SchTrip.FormatCSVField(this.EmpTimeByDate.EmployeeName));
                sList.Add(SchTrip.FormatCSVField(eb.BreakStart.ToString(((App)Application.Current).TimeFormatString)));
                sList.Add(SchTrip.FormatCSVField(eb.BreakEnd.ToString(((App)Application.Current).TimeFormatString)));

                StringBuilder strBldr = new System.Text.StringBuilder();
                strBldr.Append(string.Join(",", sList.ToArray())).Append("\r\n");

                returnString += strBldr.ToString();
            }

            return returnString;
        }

        /// <summary>
        /// Produces four columns, matching the per-break rows built in GetBreakDetailReport.
        /// </summary>
        internal static string GetExcelHeaderBreakDetail()
        {
            List<String> sList = new List<string>();
            sList.Add(SchTrip.FormatCSVField("Date"));
            sList.Add(SchTrip.FormatCSVField("Employee Name"));
            sList.Add(SchTrip.FormatCSVField("Start Break"));
            sList.Add(SchTrip.FormatCSVField("End Break"));

            StringBuilder strBldr = new System.Text.StringBuilder();
            strBldr.Append(string.Join(",", sList.ToArray())).Append("\r\n");

            return strBldr.ToString();
        }
    }
}

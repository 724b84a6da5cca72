/*
 * Lets the user pick a CSV or tab-separated file of trip authorizations, finds the row holding the
 * expected column headers and turns each later row into a TripAuthorization for the window's
 * funding source. The rows are then matched to customers by client code, and afterwards uploaded,
 * each as a chain of asynchronous service calls that handles one row at a time. Each completion
 * handler starts the next call. The two chains share _tripAuths and the _tripAuthIndx cursor.
 * Upload is enabled only after a matching pass in which every row found a customer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using CymeVel.ReportService;
using System.Windows.Controls.DataVisualization.Charting;
using CymeVel.SVServiceReference;
using SVModel;
using Microsoft.Win32;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Media;
using System.Windows;
using CymeVel.Tools;


namespace CymeVel.PopupWindows
{
    public partial class AuthUploadChildWindow1 : Window
    {
        /// <summary>
        /// Counts rows whose client code lookup failed or returned nothing; reset before each
        /// matching pass and used to decide whether upload may be enabled.
        /// </summary>
        private int _numNoMatch = 0;
        /// <summary>
        /// Index of the row whose service call is in flight, read by both completion handlers to
        /// know which row the result belongs to and which row comes next.
        /// </summary>
        private int _tripAuthIndx = 0;

        public string FundingSourceName { get; set; }
        public int FundingSourceId { get; set; }
        private string _importMessage = string.Empty;

        private List<TripAuthorization> _tripAuths;

        public AuthUploadChildWindow1()
        {
            InitializeComponent();

            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            this.Closed += new System.EventHandler(this.AuthUploadChildWindow1_Closed);
        }
 
        private void AuthUploadChildWindow1_Closed(object sender, System.EventArgs e)
        {
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void btnSelectFile_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "CSV Files (*.csv)|*.csv";

            bool? dialogResult = dlg.ShowDialog();
            string strFileContents = string.Empty;
            if (dialogResult != null && dialogResult == true) //if there is a file choosen by the user
            {
                try
                {
                    FileInfo fileInfo = new FileInfo(dlg.FileName);
                    using (StreamReader sr = fileInfo.OpenText())
                    {
                        strFileContents = sr.ReadToEnd();
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message);
                    return;
                }
            }
            else
            {
                return;
            }    
            
            // ReadFile reports problems as a returned message rather than throwing; an empty
            // string means parsing succeeded and matching has started.
            string errorMsg = ReadFile(strFileContents);
            if (!string.IsNullOrEmpty(errorMsg))
            {
                MessageBox.Show(errorMsg);
            } 
        }

        private string ReadFile(string strFileContents)
        {
            _tripAuths = new List<TripAuthorization>();

            // Splitting on '\n' alone leaves a trailing '\r' on Windows line endings, which is
            // stripped from each line before parsing.
            string[] lines = strFileContents.Split('\n');
            // A usable file needs at least a header row and one data row.
            if (lines.Length < 2)
            {
                return "Incompatable format.";
            }

            try
            {
                // Both buttons stay disabled until the matching chain finishes; if parsing throws,
                // only file selection is enabled again.
                btnSelectFile.IsEnabled = false;
                btnUploadAuths.IsEnabled = false;

                string[] headers = new string[] { "ClientID", "AuthNumber", "ClientFullName", "ProcedureCode", "Procedure", "AuthStartDate", "AuthEndDate", "Units", "CareManager", "Frequency", "CMU" };
                for (int j = 0; j < lines.Length; j++)
                {
                    string line = lines[j].Replace('\r',' ').Trim();
                    // Every line is tested as a possible header row; the test passes when all
                    // eleven expected names are among its fields, so extra columns and any column
                    // order are accepted.
                    List<string> headerFields = ParseLine(line);
   
                    //find the line that holds all expected headers
                    if (headers.Where(x => !headerFields.Contains(x)).Count() == 0)
                    {
                        //exact match
                        for (int i = (j+1); i < lines.Length; i++)
                        {
                            TripAuthorization tripAuth = new TripAuthorization();
                            tripAuth.FundingSourceId = FundingSourceId;
                            tripAuth.FundingSourceName = FundingSourceName;

                            // Values are mapped by position against the header row's fields, so a
                            // column's place in the file decides which property it fills.
                            var fields = ParseLine(lines[i].TrimEnd('\r'));

                            // A blank line parses to a single empty field, so against an 11-column
                            // header it is skipped here rather than failing.
                            if (fields.Count != headerFields.Count) //incorrect field count, skip
                                continue;

                            //parse fields
                            for(int k = 0; k < headerFields.Count; k++)
                            {
                                string header = headerFields[k];
                                // Quotes, stray carriage returns and surrounding spaces are
                                // removed before the value is stored or parsed.
                                string headerValue = fields[k].Replace("\"",string.Empty).Replace("\r",string.Empty).Trim();
                                // Columns with names not listed below fall through the switch and
                                // are ignored.
                                switch (header)
                                {
                                    case "ClientID": tripAuth.CreBy = headerValue; break;
                                    case "AuthNumber": tripAuth.AuthNo = headerValue; break;
                                    case "ClientFullName": tripAuth.CustomerName = headerValue; break;
                                    case "ProcedureCode": tripAuth.ProcedureCode = headerValue; break;
                                    case "Procedure": tripAuth.Description = headerValue; break;
                                    // A date or unit count that fails to parse throws, which
                                    // aborts the whole file through the catch below before the
                                    // grid is filled.
                                    case "AuthStartDate": tripAuth.FromDate = DateTime.Parse(headerValue); break;
                                    case "AuthEndDate": tripAuth.ToDate = DateTime.Parse(headerValue); break;
                                    case "Units": tripAuth.NumTrip = int.Parse(headerValue); break;
                                    case "CareManager": tripAuth.CaseManagerName = headerValue; break;
                                    case "Frequency":
                                        // Any value other than exactly "Monthly", including an
                                        // empty one, counts the trips over the whole range.
                                        if (headerValue == "Monthly")
                                            tripAuth.CountInterval = TripAuthorization.TripCountInterval.Monthly;
                                        else
                                            tripAuth.CountInterval = TripAuthorization.TripCountInterval.Total;
                                        break;
                                    case "CMU": tripAuth.Comment = headerValue; break;
                                }
                            }

                            _tripAuths.Add(tripAuth);
                        }
                    }
                }

                dataGridAuths.ItemsSource = _tripAuths;

                _numNoMatch = 0;
                // Starts the matching chain at row 0; each lookup's completion handler advances to
                // the next row.
                MatchCustomer(0);
                
                return string.Empty;
            }
            catch (Exception ex)
            {
                btnSelectFile.IsEnabled = true;
                return ex.Message;
            }
        }

        private void MatchCustomer(int idx)
        {
            // Reaching the list's end finishes matching; upload is enabled only if no row failed,
            // and the status turns red otherwise.
            if (idx == _tripAuths.Count)
            {
                textBlockStatus.Text = "Done matching. " + _numNoMatch.ToString() + " Customers Client Codes did not match.";
                btnUploadAuths.IsEnabled = (_numNoMatch == 0);
                btnSelectFile.IsEnabled = true;
                
                textBlockStatus.Foreground = (_numNoMatch == 0 ? new SolidColorBrush(Colors.Black) : new SolidColorBrush(Colors.Red));
                return;
            }

            textBlockStatus.Text = "Matching customer " + (idx + 1) .ToString()+ " of " + _tripAuths.Count().ToString() + " ("+ _numNoMatch.ToString() +")";
            
            // Only one lookup is outstanding at a time, so storing the index here lets the
            // completion handler attach the result to the right row.
            _tripAuthIndx = idx;
            TripAuthorization tripAuth = _tripAuths[idx];

            ReportingServiceClient getCustProxy = ((App)Application.Current).GetReportServiceClient();
            getCustProxy.GetCustomerByClientCodeCompleted += new EventHandler<GetCustomerByClientCodeCompletedEventArgs>(getCustProxy_GetCustomerByClientCodeCompleted);
            // The ClientID column, stored in CreBy, is the code looked up for the current user's
            // SVClientId.
            getCustProxy.GetCustomerByClientCodeAsync(((App)Application.Current).User.SVClientId, tripAuth.CreBy);
        }

        void getCustProxy_GetCustomerByClientCodeCompleted(object sender, GetCustomerByClientCodeCompletedEventArgs e)
        {
            // A service error and a null result both count as no match, and CustomerId is left
            // unchanged.
            if (e.Error == null && e.Result != null)
            {
                _tripAuths[_tripAuthIndx].CustomerId = e.Result.CustomerId;
            }
            else
            {
                _numNoMatch++;
            }

            // Continues the chain whether or not this row matched, so every row is tried and
            // failures are only counted.
            MatchCustomer(_tripAuthIndx + 1);
        }

        /// <summary>
        /// A line containing a tab is split on tabs; otherwise the regex takes either the text
        /// between quotes followed by a comma or line end, or a run without commas or quotes. For
        /// a,"b,c",d this yields a, b,c and d, with the quotes dropped.
        /// </summary>
        protected List<string> ParseLine(string sLine)
        {
            List<string> fields = new List<string>();

            if (sLine.Contains('\t'))
            {
                fields = sLine.Split('\t').ToList();
            }
            else
            {
                Regex CSVParser = new Regex("((?<=\")[^\"]*(?=\"(,|$)+)|(?<=,|^)[^,\"]*(?=,|$))");
                foreach (object part in CSVParser.Matches(sLine))
                {
                    fields.Add(part.ToString());
                }
            }

            return fields;
        }

        private void btnUploadAuths_Click(object sender, RoutedEventArgs e)
        {
            // Both buttons are disabled while rows are sent, so a second upload cannot start in
            // parallel.
            btnUploadAuths.IsEnabled = false;
            btnSelectFile.IsEnabled = false;
            this._importMessage = string.Empty;
            // Uploading always restarts from row 0, including after a failed run.
            UploadAuth(0);
        }

        private void UploadAuth(int idx)
        {
            // After all rows are sent the upload button stays disabled; only a new file with a
            // clean matching pass enables it again.
            if (idx == _tripAuths.Count)
            {
                textBlockStatus.Text = "Done uploading.";
                btnUploadAuths.IsEnabled = false;
                btnSelectFile.IsEnabled = true;
                if(!string.IsNullOrEmpty(_importMessage))
                {
                    MessageBox.Show(_importMessage);           
                }
                return;
            }

            textBlockStatus.Text = "Uploading " + (idx + 1).ToString() + " of " + _tripAuths.Count().ToString();

            _tripAuthIndx = idx;
            TripAuthorization tripAuth = _tripAuths[idx];

            var addTripAuthProxy = ((App)Application.Current).GetSVServiceClient();
            addTripAuthProxy.AddNewTripAutorizationCompleted += new EventHandler<AddNewTripAutorizationCompletedEventArgs>(addTripAuthProxy_AddNewTripAutorizationCompleted);
            // Each row is sent with the session token, the client id and the user's email; the
            // completion handler decides whether to continue.
            addTripAuthProxy.AddNewTripAutorizationAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, tripAuth, ((App)Application.Current).User.Email);         
        }

        void addTripAuthProxy_AddNewTripAutorizationCompleted(object sender, AddNewTripAutorizationCompletedEventArgs e)
        {
            // A transport or service fault stops the chain at this row and re-enables both
            // buttons; pressing upload again resends from the first row.
            if (e.Error != null)
            {
                textBlockStatus.Text = string.Empty;
                btnUploadAuths.IsEnabled = true;
                btnSelectFile.IsEnabled = true;
                MessageBox.Show(e.Error.Message);
            }
            else if (string.IsNullOrEmpty(e.errorMsg))
            {
                UploadAuth(_tripAuthIndx + 1);
            }
            else
            {
                // Any error other than an "Existing" one stops the chain at this row: the
                // remaining rows are not sent and the buttons are enabled again.
                if (!e.errorMsg.StartsWith("Existing"))
                {
                    textBlockStatus.Text = string.Empty;
                    btnUploadAuths.IsEnabled = true;
                    btnSelectFile.IsEnabled = true;
                    MessageBox.Show(e.errorMsg);
                }
                else
                {
                    // Messages starting with "Existing" are concatenated with no separator and
                    // shown together once the last row is done, while uploading continues.
                    _importMessage += e.errorMsg;
                    UploadAuth(_tripAuthIndx + 1);
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Tints the other windows while this one is open; the Closed handler below removes the
            // tint.
            WindowAnimationTool.TintWindows();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }
    }
}

/*
 * Shows a pricing agreement in a popup, fills its HTML template with the client's details and new
 * prices, and records whether the user agrees or names someone authorized to sign. Window_Loaded
 * sizes the window and then calls InitializeWindow, which computes NewPricePerTrip, fills the
 * price text blocks and renders the filled HTML, keeping it in htmlContent. Both PDF paths render
 * from htmlContent, so what is saved matches what was displayed. The Closing handler decides the
 * outcome: it may cancel the close, set Agrees and upload a PDF, or store the contact details. The
 * not-authorized button switches the form into contact mode by setting Unauthorized, which the
 * Closing handler checks first.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using Microsoft.Win32;
using iText.Html2pdf;
using iText.Kernel.Pdf;
using CymeVel.SVServiceReference;
using SVInfrastructure.SvShared;

namespace CymeVel.PopupWindows
{
    public partial class AgreementWindow : Window
    {
        /// <summary>
        /// Per-trip threshold in cents. Below it a price gets INCREASE_VALUE added, and only prices
        /// strictly above it get the monthly-minimum layout.
        /// </summary>
        private const int TEST_VALUE = 35;
        /// <summary>
        /// Cents added to a per-trip price below TEST_VALUE, so 30 becomes 35.
        /// </summary>
        private const int INCREASE_VALUE = 5;

        private SVModel.Agreements _agreement;
        /// <summary>
        /// Shown as the new minimum and substituted for ${MinimumPerMonth}. The decimal keeps its
        /// two-digit scale, so "${0}" formats it as "$150.00".
        /// </summary>
        private const decimal MONTHLY_MINIMUM = 150.00M;

        public SVModel.Agreements agreements
        {
            get {  return _agreement; }
        }

        public bool Agrees { get; set; }

        public bool Unauthorized { get; set; }

        public bool CanBypass { get; set; }

        public string AuthorizedUserFirstName { get; private set; }

        public string AuthorizedUserLastName { get; private set; }

        public string AuthorizedUserEmail { get; private set; } 

        public int NewPricePerTrip { get; set; }  //need to show agreement price in agreement window

        /// <summary>
        /// Read once, when the window is created. ReplacePlaceholders and SavePDFToBlobStorage use
        /// it, while InitializeWindow reads prices from ClientInfo.ClientData.
        /// </summary>
        private SVModel.SVClient client = ((App)Application.Current).ClientData;
        /// <summary>
        /// Empty until InitializeWindow runs, so a PDF made before Window_Loaded would render an
        /// empty string.
        /// </summary>
        private string htmlContent = string.Empty;
        public AgreementWindow(SVModel.Agreements agreement)
        {
            InitializeComponent();
            _agreement = agreement;
            this.Closing += new System.ComponentModel.CancelEventHandler(AgreementWindow_Closing);
            // CanBypass is set only when the cut-off date is strictly after today. With no date,
            // or a date of today or earlier, the user must decide before the window can close.
            if (agreement.DisableAccessAfter.HasValue)  //if we have a termination date for this agreement
            {
                if (agreement.DisableAccessAfter.Value > DateTime.Now.Date)  //if the termination date is in the future
                {
                    CanBypass = true;  //we can just cancel out
                }
            }
        }

        /// <summary>
        /// check email for reasonable correct for email
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        private bool IsValidEmail(string email)
        {
            string pattern = @"^([a-zA-Z0-9_\-\.]+)@([a-zA-Z0-9_\-]+)(\.[a-zA-Z0-9_\-]+)*(\.[a-zA-Z]{2,})$";
            return Regex.IsMatch(email, pattern);
        }

        private void InitializeWindow()
        {
            SVModel.SVClient client = ((App)Application.Current).ClientInfo.ClientData;

            // Worked cases: a TripCost of 30 becomes 35 with the per-trip layout; 35 stays 35 and
            // still gets the per-trip layout, because the layout test below is strictly greater;
            // 40 stays 40 with the minimum-only layout.
            int priceInCents = client.TripCost;   //current price per trip in cents
            if (priceInCents >= TEST_VALUE)  //prices at or above the test value stay as they are
            {
                NewPricePerTrip = priceInCents;
            }
            else  //lower prices are increased
            {
                NewPricePerTrip = priceInCents + INCREASE_VALUE;  //newly increased price
            }
            decimal minimum = (decimal)client.MinimumCost;  //current monthly minimum of the client
            
            if (priceInCents > TEST_VALUE)  //if the customer's price is over the TEST_VALUE, they have a minimum and do not pay per trip
            {
                tbCol2A.Text = "Former Monthly Minimum";
                // "{0}.00" appends fixed cents, so a minimum of 100 shows as "$100.00 a month".
                tbCol2B.Text = string.Format("${0}.00 a month", minimum);
                tbCol2C.Text = "New Monthly Minimum";
                tbCol2D.Text = string.Format("${0} a month", MONTHLY_MINIMUM);
            }
            else  //prices up to the test value are shown per trip and with a minimum
            {
                tbCol1A.Text = "Former Price Per Trip";
                tbCol1B.Text = string.Format("{0} Cents", priceInCents);
                tbCol1C.Text = "New Price Per Trip";
                tbCol1D.Text = string.Format("{0} Cents", NewPricePerTrip);
                tbCol3A.Text = "Former Monthly Minimum";
                tbCol3B.Text = string.Format("${0}.00 a month", minimum);
                tbCol3C.Text = "New Monthly Minimum";
                tbCol3D.Text = string.Format("${0} a month", MONTHLY_MINIMUM);
            }


            // NewPricePerTrip must already be set here because ReplacePlaceholders writes it into
            // the template.
            htmlContent = ReplacePlaceholders(_agreement.HtmlBody);
            webBrowser.NavigateToString(htmlContent);
        }

        /// <summary>
        /// replace predefined placeholders with real time information
        /// </summary>
        /// <param name="agreement"></param>
        /// <returns></returns>
        private string ReplacePlaceholders(string agreement)
        {
            //replace names for pro-rating information box
            agreement = agreement.Replace(@"${CustomerName}", client.Name)
                .Replace(@"${BusinessName}", client.CompanyName)
                .Replace(@"${BusinessAddress}", (client.MailingAddress.Address + " " + client.MailingAddress.Address1).Trim())
                .Replace(@"${BusinessCity}", client.MailingAddress.City)
                .Replace(@"${BusinessState}", client.MailingAddress.State)
                .Replace(@"${BusinessZip}", client.MailingAddress.Zip)
                .Replace(@"${AgreeChecked}", "CHECKED")
                .Replace(@"${Date}", DateTime.Now.Date.ToShortDateString())
                .Replace(@"${PricePerTrip}", string.Format("$0.{0}", NewPricePerTrip))
                .Replace(@"${MinimumPerMonth}", string.Format("${0}", MONTHLY_MINIMUM));
            // Each token is replaced wherever it occurs, and tokens absent from the template are
            // ignored. The price is written as "$0." plus the cents, so 35 becomes "$0.35". The
            // two address lines are joined with a space and trimmed, so a blank second line leaves
            // no trailing space.
            return agreement;
        }

        /// <summary>
        /// save the current generated PDF to blob storage
        /// </summary>
        private void SavePDFToBlobStorage()
        {
            Service1Client sv = ((App)Application.Current).GetSVServiceClient();
            

            // A relative path resolves against the working directory, and FileMode.Create
            // overwrites any earlier file.
            string filePath = "agreement.pdf"; 

            using (FileStream fileStream = new FileStream(filePath, FileMode.Create))
            using (PdfWriter pdfWriter = new PdfWriter(fileStream))
            {
                // The using blocks dispose the writer and stream before the file is read back, so
                // the bytes read are the finished PDF.
                HtmlConverter.ConvertToPdf(htmlContent, pdfWriter);
            }


            byte[] pdfBytes = File.ReadAllBytes(filePath);

            // Uploads the PDF bytes with the session token, client id, employee id and a fixed
            // period label.
            sv.SavePDFToBlobStorage(((App)Application.Current).WCFToken, client.ScheduleViewerClientId, ((App)Application.Current).User.EmployeeId,"September-2023", pdfBytes);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            double width = SystemParameters.PrimaryScreenWidth;
            double height = SystemParameters.PrimaryScreenHeight;

            // The window takes 75% of the primary screen and is centred: on 1920x1080 it is
            // 1440x810 at left 240, top 135.
            this.Width = width * .75;
            this.Height = height * .75;
            this.Left = (width - this.Width) / 2;
            this.Top = (height - this.Height) / 2;

            // Runs after sizing, once the named controls and the browser exist.
            InitializeWindow();
        }

        
        private void AgreementWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (Unauthorized)
            {
                // A blank email passes this step, because only non-empty text is format-checked.
                bool isValidEmail = IsValidEmail(textBoxEmail.Text.Trim());
                if (!string.IsNullOrEmpty(textBoxEmail.Text.Trim()) && !isValidEmail)
                {
                    // The button pressed is ignored; either choice keeps the window open and
                    // clears the email.
                    MessageBox.Show("Not a valid Email address.", "Invalid Email", MessageBoxButton.OKCancel, MessageBoxImage.Warning);
                    e.Cancel = true;
                    textBoxEmail.Text = string.Empty;
                    textBoxEmail.Focus();
                    return;
                }
                // The untrimmed text is tested, so whitespace-only input passes and is then stored
                // as empty. The last name is optional.
                if (String.IsNullOrEmpty(textBoxFirstName.Text) || String.IsNullOrEmpty(textBoxEmail.Text)) //Can't be blank
                {
                    if (!CanBypass)  //if there is no automated bypass
                    {
                        MessageBox.Show("GalbeVan needs to know who to contact for these pricing chages.", "Contact Information Required", MessageBoxButton.OKCancel, MessageBoxImage.Warning);
                        e.Cancel = true;
                        return;
                    }
                }
                AuthorizedUserEmail = textBoxEmail.Text.Trim();
                AuthorizedUserFirstName = textBoxFirstName.Text.Trim();
                AuthorizedUserLastName = textBoxLastName.Text.Trim();
                return;
            }


            // Exactly one box checked blocks the close.
            if ((checkBoxAgree.IsChecked == true && checkBoxAttest.IsChecked == false) || (checkBoxAgree.IsChecked == false && checkBoxAttest.IsChecked == true))  //if they checked the agreement but not the Attest check box
            {
                MessageBox.Show("You must check both the agreement and attestation check boxes.", "Must check both check boxes", MessageBoxButton.OK, MessageBoxImage.Warning);
                e.Cancel = true;
            }
            else if (checkBoxAgree.IsChecked != true && checkBoxAttest.IsChecked != true)  //if they don't agree 
            {
                if (!CanBypass)
                {
                    // Answering Yes lets the window close with Agrees still false.
                    if ((MessageBox.Show("Are you sure? You will no longer be able to use GalbeVan unless you agree", "Are You Sure?", MessageBoxButton.YesNo, MessageBoxImage.Question)).Equals(MessageBoxResult.No))
                    {
                        e.Cancel = true;
                    }
                    return;
                }
                // With a bypass available, declining is recorded as Unauthorized and the close
                // goes ahead.
                Unauthorized = true;
            }
            else //they agree to the new terms
            {
                this.Agrees = true;
                // The upload happens inside Closing, so the window stays open until it returns.
                SavePDFToBlobStorage();
            }
        }

        private void buttonContinue_Click(object sender, RoutedEventArgs e)
        {
            // All validation happens in the Closing handler that Close raises.
            Close();
        }

        private void buttonNotAuthorized_Click(object sender, RoutedEventArgs e)  //changes the UI so that users can enter user information to let us know who to send contracts to
        {
            // Unchecking and hiding both boxes leaves only the contact fields, and the
            // Unauthorized flag makes the Closing handler take its contact branch first.
            checkBoxAgree.IsChecked = false;
            checkBoxAttest.IsChecked = false;
            checkBoxAgree.Visibility = Visibility.Collapsed;
            checkBoxAttest.Visibility = Visibility.Collapsed;
            textBoxFirstName.Text = string.Empty;
            textBoxLastName.Text = string.Empty;
            textBoxEmail.Text = string.Empty;
            stackPanelAuthorizedUser.Visibility = Visibility.Visible;
            buttonDownloadPDF.Visibility = Visibility.Collapsed;
            buttonNotAuthorized.Visibility = Visibility.Collapsed;
            Unauthorized = true;
        }

        private void buttonDownloadPDF_Click(object sender, RoutedEventArgs e)
        {
            // Renders the same htmlContent as the upload. If the dialog is cancelled, nothing is
            // written.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "PDF Files (*.pdf)|*.pdf";
            saveFileDialog.FileName = "GalbeVan_2023.pdf";
            if (saveFileDialog.ShowDialog() == true)
            {
                using (FileStream fileStream = new FileStream(saveFileDialog.FileName, FileMode.Create))
                using (PdfWriter pdfWriter = new PdfWriter(fileStream))
                {
                    HtmlConverter.ConvertToPdf(htmlContent, pdfWriter);
                }
            }
        }
    }
}

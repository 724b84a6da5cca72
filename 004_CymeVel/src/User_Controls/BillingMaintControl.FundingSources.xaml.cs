/*
 * Maintains funding sources and their billing items in the billing control. Funding sources are
 * loaded asynchronously, narrowed to the user's allowed ids and shown in a grid filtered by the
 * inactive and payee/payor toggles. Selecting exactly one row enables the billing-item buttons and
 * loads that source's items into separate trip and run grids. Popup windows edit copies that are
 * sent to the service when the window closes, and completion handlers reload the grids; edits made
 * directly on loaded objects are pushed through PropertyChanged handlers. The shared fields are
 * _bIgnoreFundingSourceBillingItemPropChange, which mutes saves while the grids refill, and
 * updatedFundingSourceId, which carries an edited id from the save call to its completion handler.
 */
using CymeVel.PopupWindows;
using CymeVel.SVServiceReference;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for BillingMaintControl.xaml
    /// </summary>
    public partial class BillingMaintControl : UserControl {

        /// <summary>
        /// Splits the fetched billing items between the two grids. Items with an empty or "Trip"
        /// ChargeContext go to the trip grid and "Run" items go to the run grid. Unless
        /// show-expired is checked, an item is kept only if its ToDate falls today or later; for
        /// example, an item that ended yesterday is dropped while the box is unchecked.
        /// </summary>
        private void client_GetFundingSourceBillingItemsCompleted(object sender, GetFundingSourceBillingItemsCompletedEventArgs e)
        {
            // While this flag is set, fsbi_PropertyChanged ignores every change, so notifications
            // raised while the items are bound are not sent back to the service. It is cleared
            // only after both grids and the header are set.
            _bIgnoreFundingSourceBillingItemPropChange = true;
            // Each returned item gets the save handler, so a later toggle of its IsDefault flag is
            // written to the service at once.
            foreach (FundingSourceBillingItem fsbi in e.Result)
                fsbi.PropertyChanged +=
                    new PropertyChangedEventHandler(fsbi_PropertyChanged);
            dgFundingSourceBillingItems.ItemsSource =
                new ListCollectionView(e.Result.Where(x => (string.IsNullOrEmpty(x.ChargeContext) || x.ChargeContext == "Trip") && (checkBoxShowExpired.IsChecked.GetValueOrDefault() || x.ToDate.Date >= DateTime.Today.Date)).ToList());
            dgFundingSourceBillingItemsRun.ItemsSource =
                new ListCollectionView(e.Result.Where(x => x.ChargeContext == "Run" && (checkBoxShowExpired.IsChecked.GetValueOrDefault() || x.ToDate.Date >= DateTime.Today.Date)).ToList());
            // The count applies only the expiry filter, not the ChargeContext filter, so it can
            // include items that appear in neither grid. For example, with 4 Trip items, 2 Run
            // items and 1 expired item while the box is unchecked, the header reads "Billing Items
            // (5)".
            tiFundingSourceBillingItems.Header = "Billing Items (" + e.Result.Where(x => checkBoxShowExpired.IsChecked.GetValueOrDefault() || x.ToDate.Date >= DateTime.Today.Date).Count().ToString() + ")";
            _bIgnoreFundingSourceBillingItemPropChange = false;
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Only a change to IsDefault is saved, and only outside a grid refill. The update call is
        /// fired without a completion handler, so the grid is not reloaded and no error is shown
        /// here.
        /// </summary>
        private void fsbi_PropertyChanged(object sender,
            PropertyChangedEventArgs e)
        {
            if (!_bIgnoreFundingSourceBillingItemPropChange)
            {
                FundingSourceBillingItem fsbi = (FundingSourceBillingItem)sender;
                if (e.PropertyName == "IsDefault")
                    App.Current.GetSVServiceClient().
                        UpdateFundingSourceBillingItemAsync(App.Current.WCFToken, App.Current.User.SVClientId,
                        fsbi, App.Current.User.Email);
            }
        }

        /// <summary>
        /// Clears updatedFundingSourceId and starts the async fetch. The completion handler
        /// restores the arrow cursor and rebuilds the grid through SetupFundingSource.
        /// </summary>
        protected void BindFundingSourceGrid()
        {
            updatedFundingSourceId = null;
            Service1Client client = App.Current.GetSVServiceClient();
            client.GetFundingSourcesCompleted +=
                new EventHandler<GetFundingSourcesCompletedEventArgs>(client_GetFundingSourcesCompleted);
            client.GetFundingSourcesAsync(App.Current.WCFToken, App.Current.User.SVClientId);
            this.Cursor = Cursors.Wait;
        }

        /// <summary>
        /// Stores the fetched list in App.Current.FundingSourceList, narrowed to the user's ids
        /// when the user has any.
        /// </summary>
        private void client_GetFundingSourcesCompleted(object sender,
            GetFundingSourcesCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;

            // If the user has neither funding-source ids nor payee ids, the full result is used
            // unfiltered.
            if (((App)(Application.Current)).User.FundingSourceIds.Count > 0 || ((App)(Application.Current)).User.PayeeIds.Count > 0)
            {
                List<FundingSource> theList = new List<FundingSource>();
                if (((App)(Application.Current)).User.FundingSourceIds.Count > 0)
                {
                    theList = (from f in e.Result where ((App)Application.Current).User.FundingSourceIds.Contains(f.FundingSourceId) select f).ToList();
                }

                if (((App)(Application.Current)).User.PayeeIds.Count > 0)
                {
                    // Payee ids are also matched against FundingSourceId, and the matches are
                    // appended to the first list. An id present in both lists therefore appears
                    // twice; for example, FundingSourceIds {5} and PayeeIds {5, 9} give entries 5,
                    // 5, 9.
                    var payeeList = (from f in e.Result where ((App)Application.Current).User.PayeeIds.Contains(f.FundingSourceId) select f).ToList();
                    theList.AddRange(payeeList);
                }
                ((App)(Application.Current)).FundingSourceList = theList.ToObservableCollection();
            }
            else
            {
                ((App)(Application.Current)).FundingSourceList = e.Result;
            }


            // Runs only after the cached list has been replaced, because SetupFundingSource reads
            // it.
            SetupFundingSource();
        }

        /// <summary>
        /// Attaches the save handler to every cached funding source, then binds the grid to a
        /// filtered copy. Inactive entries appear only when the inactive box is checked, entries
        /// named exactly "[BRK]" never appear, and the radio buttons choose payees or payors. For
        /// example, an active payee is hidden while radioPayors is checked.
        /// </summary>
        protected void SetupFundingSource()
        {
            foreach (FundingSource fs in ((App)Application.Current).FundingSourceList)
                fs.PropertyChanged +=
                    new PropertyChangedEventHandler(fs_PropertyChanged);
            dgFundingSources.ItemsSource =
                (from x in ((App)Application.Current).FundingSourceList
                 where ((checkBoxFundingSourceDisplayInactive.IsChecked.HasValue && checkBoxFundingSourceDisplayInactive.IsChecked.Value) || !x.Inactive)
                    && x.Name != "[BRK]"
                    && ((radioPayees.IsChecked.GetValueOrDefault() && x.IsPayee) || (radioPayors.IsChecked.GetValueOrDefault() && !x.IsPayee))
                 select x).ToList();
            // Adding a billing item stays disabled until dgFundingSources_SelectionChanged sees
            // exactly one selected row.
            btnAddNewFundingSourceBillingItem.IsEnabled = false;
            ObservableCollection<FundingSource> sortingFsList = new ObservableCollection<FundingSource>();
            sortingFsList.Add(new FundingSource { Name = "(all)", FundingSourceId = 0 });
            sortingFsList.Add(new FundingSource { Name = "(none)", FundingSourceId = Int32.MaxValue });
            foreach (FundingSource fs in dgFundingSources.ItemsSource)
            {
                sortingFsList.Add(fs);
            }
        }

        /// <summary>
        /// Any property change except BrokerageAPIKeys sends the whole funding source to the
        /// service. No completion handler is attached, so the grid does not reload and no error
        /// message follows.
        /// </summary>
        private void fs_PropertyChanged(object sender,
            PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "BrokerageAPIKeys")
            {
                App.Current.GetSVServiceClient()
                    .UpdateFundingSourceAsync(App.Current.WCFToken, App.Current.User.SVClientId,
                      (FundingSource)sender, App.Current.User.Email);
            }
        }

        /// <summary>
        /// Sends the changed zip code to the service as soon as any of its properties changes,
        /// without waiting for the result.
        /// </summary>
        private void zip_PropertyChanged(object sender,
            PropertyChangedEventArgs e)
        {
            App.Current.GetSVServiceClient()
                    .UpdateZipCodeAsync(App.Current.WCFToken, App.Current.User.SVClientId,
                     (ZipCode)sender);
        }

        /// <summary>
        /// Only wires each returned text-box position for saving; the result is not bound to any
        /// control here.
        /// </summary>
        private void client_GetHICFTextBoxPositionsCompleted(object sender,
            GetHICFTextBoxPositionsCompletedEventArgs e)
        {
            foreach (HICFATextBoxPos tbPos in e.Result)
                tbPos.PropertyChanged += new PropertyChangedEventHandler(tbPos_PropertyChanged);
        }

        /// <summary>
        /// Any property change on a position sends the whole position record, so moving a box along
        /// both axes produces one call per changed property.
        /// </summary>
        private void tbPos_PropertyChanged(object sender,
            PropertyChangedEventArgs e)
        {
            HICFATextBoxPos pos = (HICFATextBoxPos)sender;
            App.Current.GetSVServiceClient().
                UpdateHICFTextBoxPositionAsync(App.Current.WCFToken, App.Current.User.SVClientId,
                pos);
        }

        /// <summary>
        /// Binds the company selector and selects the first entry, so the result is expected to
        /// hold at least one item.
        /// </summary>
        private void client_GetHICFAValuesCompleted(object sender,
            GetHICFAValuesCompletedEventArgs e)
        {
            cboCompanySelection.ItemsSource = e.Result;
            cboCompanySelection.SelectedItem = e.Result[0];
        }

        /// <summary>
        /// Copies a HICFA values record into the form. The employment, auto-accident and
        /// other-accident pairs are set as opposites from a single flag; for example,
        /// AutoAccidentNo false leaves No unchecked and Yes checked. Null strings become empty
        /// text, but Address itself is dereferenced, so the record needs a non-null Address.
        /// </summary>
        private void SetHICFVals(
            HICFAValues primaryValues)
        {
            checkBoxAcceptAssignment.IsChecked =
                primaryValues.AcceptAssignmentYes;
            checkBoxAmountPaid0.IsChecked =
                primaryValues.IncludeAmmountPaid0;
            checkBoxBallanceDue.IsChecked =
                primaryValues.IncludeBallanceDue;
            if (primaryValues.IncludeEmployementNo)
            {
                checkBoxEmployementNo.IsChecked = true;
                checkBoxEmployementYes.IsChecked = false;
            }
            else
            {
                checkBoxEmployementNo.IsChecked = false;
                checkBoxEmployementYes.IsChecked = true;
            }
            if (primaryValues.AutoAccidentNo)
            {
                checkBoxAutoAccidentNo.IsChecked = true;
                checkBoxAutoAccidentYes.IsChecked = false;
            }
            else
            {
                checkBoxAutoAccidentNo.IsChecked = false;
                checkBoxAutoAccidentYes.IsChecked = true;
            }
            if (primaryValues.OtherAccidentNo)
            {
                checkBoxOtherAccidentNo.IsChecked = true;
                checkBoxOtherAccidentYes.IsChecked = false;
            }
            else
            {
                checkBoxOtherAccidentNo.IsChecked = false;
                checkBoxOtherAccidentYes.IsChecked = true;
            }
            checkBoxDateOfBirth2.IsChecked = primaryValues.IncludeDOB2;
            checkBoxGender.IsChecked = primaryValues.IncludeGender;
            checkBoxIncludeInsuranceOnLeft.IsChecked =
                primaryValues.InsuranceOnLeft;
            checkBoxOther.IsChecked = primaryValues.MedicaidOther;
            checkBoxPatientAccountNo.IsChecked =
                primaryValues.IncludePatientId;
            checkBoxPatientRelationship.IsChecked =
                primaryValues.PatientRelationshipSelf;
            textBoxIplexusUserName.Text = string.IsNullOrEmpty(primaryValues.IPlexusFTPUserName) ? string.Empty : primaryValues.IPlexusFTPUserName;
            textBoxIplexusPassword.Text = string.IsNullOrEmpty(primaryValues.IPlexusFTPPassword) ? string.Empty : primaryValues.IPlexusFTPPassword;
            textAccessNumber.Text = primaryValues.AccessNum == null ? string.Empty : primaryValues.AccessNum;
            textBoxCoName.Text = primaryValues.CompanyName == null ? string.Empty : primaryValues.CompanyName;
            textBoxFedTaxId.Text = primaryValues.FederalTaxId == null ? string.Empty : primaryValues.FederalTaxId;
            textBoxNPI.Text = primaryValues.NPI == null ? string.Empty : primaryValues.NPI;
            textBoxPhone.Text = primaryValues.Address.Phone == null ? string.Empty : primaryValues.Address.Phone;
            textBoxAddress.Text = primaryValues.Address.Address == null ? string.Empty : primaryValues.Address.Address;
            textBoxAddress1.Text = primaryValues.Address.Address1 == null ? string.Empty : primaryValues.Address.Address1;
            textBoxCity.Text = primaryValues.Address.City == null ? string.Empty : primaryValues.Address.City;
            textBoxState.Text = primaryValues.Address.State == null ? string.Empty : primaryValues.Address.State;
            textBoxZip.Text = primaryValues.Address.Zip == null ? string.Empty : primaryValues.Address.Zip;
            // A non-empty signature is kept in _currentImageInBytes and decoded into a BitmapImage
            // from a stream over that array. A null or empty array clears the image instead.
            if (primaryValues.SignatueImageBytes != null && primaryValues.SignatueImageBytes.Length > 0)
            {
                _currentImageInBytes = primaryValues.SignatueImageBytes;

                //Convert the byte array to the Image format
                BitmapImage bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.StreamSource = new MemoryStream(_currentImageInBytes);
                bitmap.EndInit();
                imgSinature.Source = bitmap;
            }
            else
            {
                imgSinature.Source = null;
            }
        }

        /// <summary>
        /// Refused when "Funding Sources" appears in _unEditableLinks in any letter case. Otherwise
        /// a blank source is opened with AtLeast distance mode and an empty address object for the
        /// dialog to bind. Its FundingSourceId stays 0, which makes fsWindow_Closed take the add
        /// path.
        /// </summary>
        private void btnAddFundingSource_Click(object sender,
            RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have access to add funding sources.");
                return;
            }
            FundingSourceWindow fsWindow = new FundingSourceWindow(
                new FundingSource
                {
                    DistChargeCalcMode = FundingSource.DistanceChargeCalcMode.AtLeast,
                    AddressLocation = new NAddressLocation()
                });
            // The handler is attached before ShowDialog so it runs once the modal window closes.
            fsWindow.Closed += new EventHandler(fsWindow_Closed);
            fsWindow.ShowDialog();
        }

        /// <summary>
        /// Shared by the add and edit dialogs, and acts only when DialogResult is true. It trims
        /// the name, then uses FundingSourceId to choose: 0 adds a new source, any other value
        /// updates the existing one.
        /// </summary>
        private void fsWindow_Closed(object sender, EventArgs e)
        {
            FundingSourceWindow window = (FundingSourceWindow)sender;
            FundingSource fs = window.DataContext as FundingSource;
            if (window.DialogResult.HasValue)
                if (window.DialogResult.Value)
                {
                    fs.Name = fs.Name.Trim();
                    Service1Client client = App.Current.GetSVServiceClient();
                    if (fs.FundingSourceId == 0)
                    {
                        client.AddNewFundingSourceCompleted +=
                            new EventHandler<AddNewFundingSourceCompletedEventArgs>(
                                Client_AddNewFundingSourceCompleted);
                        client.AddNewFundingSourceAsync(App.Current.WCFToken,
                            App.Current.User.SVClientId, fs,
                            App.Current.User.Email);
                    }
                    else
                    {
                        // The address summary is rebuilt only on the update path. The id is kept
                        // in updatedFundingSourceId so that the completion handler can publish the
                        // update message for the right record.
                        UpdateAddressSummary(fs);
                        updatedFundingSourceId = fs.FundingSourceId;
                        client.UpdateFundingSourceCompleted +=
                            new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(client_UpdateFundingSourceCompleted);
                        client.UpdateFundingSourceAsync(App.Current.WCFToken,
                            App.Current.User.SVClientId, fs,
                            App.Current.User.Email);
                    }
                }
        }

        /// <summary>
        /// Publishes a "Create" message carrying the id the service assigned, clears the cached
        /// list and reloads it, so the new source appears in the grid.
        /// </summary>
        private void Client_AddNewFundingSourceCompleted(object sender, AddNewFundingSourceCompletedEventArgs e)
        {
            _localServiceBusTool.SendFundingSourceMessage(e.Result.FundingSourceId, "Create");
            ((App)Application.Current).FundingSourceList = null;
            BindFundingSourceGrid();
        }

        /// <summary>
        /// Joins the non-empty address parts with ", ". For example, "12 Main", an empty Address1,
        /// "Reno", "NV" and "89501" give "12 Main, Reno, NV, 89501". When Address is empty the
        /// summary starts with the separator, as in ", Reno".
        /// </summary>
        protected void UpdateAddressSummary(FundingSource fs)
        {
            fs.AddressLocation.AddressSummary = fs.AddressLocation.Address != null && fs.AddressLocation.Address.Length > 0 ? fs.AddressLocation.Address : string.Empty;
            fs.AddressLocation.AddressSummary += fs.AddressLocation.Address1 != null && fs.AddressLocation.Address1.Length > 0 ? ", " + fs.AddressLocation.Address1 : string.Empty;
            fs.AddressLocation.AddressSummary += fs.AddressLocation.City != null && fs.AddressLocation.City.Length > 0 ? ", " + fs.AddressLocation.City : string.Empty;
            fs.AddressLocation.AddressSummary += fs.AddressLocation.State != null && fs.AddressLocation.State.Length > 0 ? ", " + fs.AddressLocation.State : string.Empty;
            fs.AddressLocation.AddressSummary += fs.AddressLocation.Zip != null && fs.AddressLocation.Zip.Length > 0 ? ", " + fs.AddressLocation.Zip : string.Empty;
        }

        /// <summary>
        /// On error it shows the message and leaves the grid as it is. On success it publishes
        /// "Update" with updatedFundingSourceId before reloading; this order matters because
        /// BindFundingSourceGrid clears that field.
        /// </summary>
        private void client_UpdateFundingSourceCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            Exception er = e.Error;
            if (er != null)
            {
                MessageBox.Show(er.Message);
            }
            else
            {
                _localServiceBusTool.SendFundingSourceMessage(updatedFundingSourceId.Value, "Update");
                BindFundingSourceGrid();
            }
        }

        /// <summary>
        /// Checking or unchecking the box refetches the whole list from the service rather than
        /// re-filtering the cached copy.
        /// </summary>
        private void checkBoxFundingSourceDisplayInactive_Checked(object sender,
            RoutedEventArgs e)
        {
            BindFundingSourceGrid();
        }

        private void checkBoxFundingSourceDisplayInactive_Unchecked(object sender,
            RoutedEventArgs e)
        {
            BindFundingSourceGrid();
        }

        /// <summary>
        /// Selection events that bubble up from controls inside the grid are ignored by comparing
        /// OriginalSource. With exactly one row selected, the source is remembered, three buttons
        /// are enabled and its billing items are loaded.
        /// </summary>
        private void dgFundingSources_SelectionChanged(object sender,
            SelectionChangedEventArgs e)
        {
            if (e.OriginalSource != dgFundingSources)
                return;
            if (dgFundingSources.SelectedItems.Count == 1)
            {
                _lastSelectedFundingSource =
                    (FundingSource)dgFundingSources.SelectedItem;
                btnAddNewFundingSourceBillingItem.IsEnabled = btnSyncCalendarCharges.IsEnabled = buttonUpdateTripChargesFundingSource.IsEnabled = true;
                BindFundingSourceBillingItemGrid();
            }
            else
            {
                if (e.AddedItems.Count >= 0)
                {
                    // With zero rows or several rows selected, both item grids are emptied, the
                    // count is dropped from the header and both name labels explain the state.
                    btnAddNewFundingSourceBillingItem.IsEnabled = btnSyncCalendarCharges.IsEnabled = buttonUpdateTripChargesFundingSource.IsEnabled = false;
                    dgFundingSourceBillingItems.ItemsSource = null;
                    dgFundingSourceBillingItemsRun.ItemsSource = null;
                    tiFundingSourceBillingItems.Header = "Billing Items";
                    textBlockFundingSourceNameTripAuth.Text =
                        tblkFundingSourceName.Text =
                        dgFundingSources.SelectedItems.Count > 1 ? "(multiple selected)" : "(none selected)";
                }
            }
        }

        /// <summary>
        /// Refused for restricted users in the same way as adding. The dialog edits a
        /// field-by-field copy, so cancelling leaves the grid row untouched, and saved changes
        /// reach the grid only through the reload after the update. A property left out of this
        /// copy is sent to the service with its default value when the dialog is saved.
        /// AddressLocation.AddressSummary is not copied because UpdateAddressSummary rebuilds it on
        /// save.
        /// </summary>
        private void buttonEditFundingSource_Click(object sender,
            RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have access to edit Funding Sources");
                return;
            }
            FundingSource fsModel = (FundingSource)((Button)sender).DataContext;
            // Trimming is done on the grid's own object before the copy is made, so the dialog
            // opens with the trimmed name.
            fsModel.Name = fsModel.Name.Trim();
            FundingSourceWindow fsWindow =
                new FundingSourceWindow(new FundingSource
                {
                    AccountNumber = fsModel.AccountNumber,
                    AddlCoRowId = fsModel.AddlCoRowId,
                    AddressLocation = new NAddressLocation()
                    {
                        Address = fsModel.AddressLocation.Address,
                        Address1 = fsModel.AddressLocation.Address1,
                        City = fsModel.AddressLocation.City,
                        Latitude = fsModel.AddressLocation.Latitude,
                        LocationName = fsModel.AddressLocation.LocationName,
                        Longitude = fsModel.AddressLocation.Longitude,
                        Phone = fsModel.AddressLocation.Phone,
                        State = fsModel.AddressLocation.State,
                        Zip = fsModel.AddressLocation.Zip
                    },
                    AllowDupeAuthPerFundingSource = fsModel.AllowDupeAuthPerFundingSource,
                    Comment = fsModel.Comment,
                    Contact1FirstName = fsModel.Contact1FirstName,
                    Contact1LastName = fsModel.Contact1LastName,
                    Contact1MiddleName = fsModel.Contact1MiddleName,
                    Contact2FirstName = fsModel.Contact2FirstName,
                    Contact2LastName = fsModel.Contact2LastName,
                    Contact2MiddleName = fsModel.Contact2MiddleName,
                    CopyClientCodeToAuth = fsModel.CopyClientCodeToAuth,
                    DefaultPOS = fsModel.DefaultPOS,
                    DefaultProcedureCode = fsModel.DefaultProcedureCode,
                    DeleteChargesUponDriverCancel = fsModel.DeleteChargesUponDriverCancel,
                    DisableSmartphoneDisplay = fsModel.DisableSmartphoneDisplay,
                    DistChargeCalcMode = fsModel.DistChargeCalcMode,
                    EDIClearingHouseId = fsModel.EDIClearingHouseId,
                    EDIExcludeAmbulanceInfo = fsModel.EDIExcludeAmbulanceInfo,
                    EDIExcludeHospitalToDate = fsModel.EDIExcludeHospitalToDate,
                    EDIIncludeUMPI = fsModel.EDIIncludeUMPI,
                    EDIKnownAsName = fsModel.EDIKnownAsName,
                    EDIOrgName = fsModel.EDIOrgName,
                    EDIPayerName = fsModel.EDIPayerName,
                    EDIProviderPayerId = fsModel.EDIProviderPayerId,
                    EDIQualifier = fsModel.EDIQualifier,
                    EDIOneLinePerTrip = fsModel.EDIOneLinePerTrip,
                    Email = fsModel.Email,
                    Fax = fsModel.Fax,
                    FundingSourceId = fsModel.FundingSourceId,
                    ImportCalcPickupTime = fsModel.ImportCalcPickupTime,
                    ImportPickupTimeOffset = fsModel.ImportPickupTimeOffset,
                    ImportReturnTripDoNotAllowWillCall = fsModel.ImportReturnTripDoNotAllowWillCall,
                    ImportReturnTripMakeAllWillCall = fsModel.ImportReturnTripMakeAllWillCall,
                    ImportReturnTripTimeOffsetFromAppt = fsModel.ImportReturnTripTimeOffsetFromAppt,
                    Inactive = fsModel.Inactive,
                    Latitude = fsModel.Latitude,
                    Longitude = fsModel.Longitude,
                    MailingAddressAttn = fsModel.MailingAddressAttn,
                    MailingAddressName = fsModel.MailingAddressName,
                    Name = fsModel.Name,
                    Phone = fsModel.Phone,
                    AddressSummary = fsModel.AddressSummary,
                    RequireAuthorization = fsModel.RequireAuthorization,
                    RequireDriverSignature = fsModel.RequireDriverSignature,
                    RequireDriverSignatureDropoff = fsModel.RequireDriverSignatureDropoff,
                    RequireSignatureDropoff = fsModel.RequireSignatureDropoff,
                    RequiresOdometer = fsModel.RequiresOdometer,
                    RequiresSignature = fsModel.RequiresSignature,
                    ShortName = fsModel.ShortName,
                    ShowDriverCharges = fsModel.ShowDriverCharges,
                    UseSecondaryTaxId = fsModel.UseSecondaryTaxId,
                    ATMSAPIKey = fsModel.ATMSAPIKey,
                    ATMSStateAbbr = fsModel.ATMSStateAbbr,
                    ATMSUserName = fsModel.ATMSUserName,
                    PassengerAgreement = fsModel.PassengerAgreement,
                    ViolationSetId = fsModel.ViolationSetId,
                    UseATMSNewApi = fsModel.UseATMSNewApi,
                    Brokerage = fsModel.Brokerage,
                    IsPayee = fsModel.IsPayee,
                    BrokerageAPIKeys = fsModel.BrokerageAPIKeys,
                    AllowProximityAlerts = fsModel.AllowProximityAlerts,
                    DsaSigned = fsModel.DsaSigned,
                    DsaSignedBy = fsModel.DsaSignedBy,
                    DsaSignedDate = fsModel.DsaSignedDate,
                    RequiresIdScan = fsModel.RequiresIdScan,
                    VectorcareFacilityId = fsModel.VectorcareFacilityId,
                    TimeZoneId = fsModel.TimeZoneId
                });
            // Uses the same close handler as adding; the copied nonzero id sends it down the
            // update path.
            fsWindow.Closed += new EventHandler(fsWindow_Closed);
            fsWindow.ShowDialog();
        }

        /// <summary>
        /// Refused for restricted users and for logins with HideChargeInfo set. The new item starts
        /// today, has no end (DateTime.MaxValue) and belongs to the one selected source. The tab
        /// index picks its context: index 0 gives "Trip", any other index gives "Run".
        /// </summary>
        private void btnAddNewFundingSourceBillingItem_Click(object sender,
            RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have access to add Funding source Billing Item.");
                return;
            }
            if (!((App)Application.Current).User.HideChargeInfo)
            {
                // Index 0 is valid because the button is enabled only while exactly one row is
                // selected.
                FundingSource fs = (FundingSource)dgFundingSources.SelectedItems[0];
                FundingSourceBillingItemWindow.ChargeType chargeType = tabControlFundingSourceBillingItems.SelectedIndex == 0 ? FundingSourceBillingItemWindow.ChargeType.Trip : FundingSourceBillingItemWindow.ChargeType.Run;
                FundingSourceBillingItemWindow fsbiWindow =
                    new FundingSourceBillingItemWindow(
                        fs, chargeType)
                    {
                        DataContext = new FundingSourceBillingItem
                        {
                            FromDate = DateTime.Today,
                            ToDate = DateTime.MaxValue,
                            FundingSourceId = fs.FundingSourceId,
                            ChargeContext = chargeType.ToString()
                        }
                    };
                fsbiWindow.Closed += new EventHandler(fsbiWindow_Closed);
                fsbiWindow.ShowDialog();
            }
            else
            {
                MessageBox.Show("Your login has the option 'Hide Charge Info' selected and therefore you do not have the rights to edit charge information.");
            }
        }

        private void fsbiWindow_Closed(object sender, EventArgs e)
        {
            FundingSourceBillingItemWindow window =
                (FundingSourceBillingItemWindow)sender;
            if (window.DialogResult.HasValue)
                if (window.DialogResult.Value)
                {
                    FundingSourceBillingItem fsbiModel =
                        (FundingSourceBillingItem)window.DataContext;

                    // A true result with an existing id sends an update and shows the wait cursor
                    // until the completion handler runs. A true result with id 0 only reloads the
                    // grid.
                    if (fsbiModel.FundingSourceBillingItemId != 0)
                    {
                        Service1Client client = App.Current.GetSVServiceClient();
                        client.UpdateFundingSourceBillingItemAsync(App.Current.WCFToken,
                            App.Current.User.SVClientId, fsbiModel,
                            App.Current.User.Email);
                        client.UpdateFundingSourceBillingItemCompleted +=
                            new EventHandler<UpdateFundingSourceBillingItemCompletedEventArgs>
                            (client_UpdateFundingSourceBillingItemCompleted);
                        this.Cursor = Cursors.Wait;
                    }
                    else
                    {
                        BindFundingSourceBillingItemGrid();
                    }
                }
            // A dialog closed without any result also reloads the grid, while a false result
            // leaves it unchanged.
            if (!window.DialogResult.HasValue)
            {
                BindFundingSourceBillingItemGrid();
            }
        }

        /// <summary>
        /// Reloads the grid even when the update failed, then shows the service's error text if
        /// Result is false.
        /// </summary>
        private void client_UpdateFundingSourceBillingItemCompleted(object sender, UpdateFundingSourceBillingItemCompletedEventArgs e)
        {
            BindFundingSourceBillingItemGrid();
            this.Cursor = Cursors.Arrow;

            if (!e.Result)
            {
                MessageBox.Show(e.errorMessage);
            }
        }

        /// <summary>
        /// Refused for restricted users. Otherwise the user confirms with OK or Cancel after a
        /// warning that trips using the item will have it removed and their totals recalculated; OK
        /// deletes the item by id.
        /// </summary>
        private void btnDeleteFundingSourceBillingItem_Click(object sender,
            RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have permission delete billing item.");
                return;
            }
            FundingSourceBillingItem fsbi =
                (FundingSourceBillingItem)((Button)sender).DataContext;
            if (MessageBox.Show("Delete " + fsbi.Description + " " + fsbi.SpaceType + "? Any existing trips that use this charge item will " +
                "be modified by having the charge item removed and the total charge recalculated.",
                "Billing Item Delete", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                this.Cursor = Cursors.Wait;

                Service1Client client = App.Current.GetSVServiceClient();
                client.DeleteFundingSourceBillingItemCompleted += new EventHandler<DeleteFundingSourceBillingItemCompletedEventArgs>(client_DeleteFundingSourceBillingItemCompleted);
                client.DeleteFundingSourceBillingItemAsync(App.Current.WCFToken, App.Current.User.SVClientId,
                    fsbi.FundingSourceBillingItemId, App.Current.User.Email);
            }
        }

        /// <summary>
        /// Result is the number of trips affected by the delete; it is reported to the user and
        /// then the item grid is reloaded.
        /// </summary>
        private void client_DeleteFundingSourceBillingItemCompleted(object sender, DeleteFundingSourceBillingItemCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            MessageBox.Show("Billing item deleted affecting " + e.Result.ToString() + " trips.");
            BindFundingSourceBillingItemGrid();
        }
    }
}

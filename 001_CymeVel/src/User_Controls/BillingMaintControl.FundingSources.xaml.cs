/*
 * Part of the billing maintenance control that lists funding sources and their billing items,
 * edits them through modal popup windows, and fills in the 1500 claim form settings. Each load or
 * save goes to the WCF service client from the App asynchronously. The matching Completed handler
 * then refreshes the App-wide FundingSourceList and rebinds the grid through SetupFundingSource.
 * PropertyChanged handlers attached to loaded objects send each later change straight back to the
 * service. Every edit action first checks the user's _unEditableLinks list for the relevant
 * section name. If a match is found, it shows a message and stops.
 */
using CymeVel.PopupWindows;
using CymeVel.SVServiceReference;
using SchAlgoLib.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using SVModel;

namespace CymeVel.User_Controls
{
	/// <summary>
	/// Interaction logic for BillingMaintControl.xaml
	/// </summary>
	public partial class BillingMaintControl : UserControl
	{
		#region "event handlers"

		/// <summary>
		/// Pushes a billing item back to the service when its IsDefault flag changes; other
		/// property changes are ignored here. While _bIgnoreFundingSourceBillingItemPropChange is
		/// set, even IsDefault changes are not sent, so code can change items without causing
		/// service calls. The whole item is sent, not just the changed flag.
		/// </summary>
		private void fsbi_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (!_bIgnoreFundingSourceBillingItemPropChange)
			{
				var fsbi = (FundingSourceBillingItem) sender;

				if (e.PropertyName == "IsDefault")
				{
					((App)System.Windows.Application.Current).GetSVServiceClient().UpdateFundingSourceBillingItemAsync(
						((App)System.Windows.Application.Current).WCFToken,
						((App)System.Windows.Application.Current).User.SVClientId,
						fsbi,
						((App)System.Windows.Application.Current).User.Email);
				}
			}
		}

		#endregion

		#region "methods"

		/// <summary>
		/// Starts the asynchronous load of all funding sources for the user's client id. The grid
		/// is only filled later, in client_GetFundingSourcesCompleted. The wait cursor set here is
		/// reset to the arrow at the start of that handler.
		/// </summary>
		protected void BindFundingSourceGrid()
		{
			Service1Client client = ((App) System.Windows.Application.Current).GetSVServiceClient();
			client.GetFundingSourcesCompleted += client_GetFundingSourcesCompleted;
			client.GetFundingSourcesAsync(((App) System.Windows.Application.Current).WCFToken, ((App) System.Windows.Application.Current).User.SVClientId);
			this.Cursor = Cursors.Wait;
		}

        /// <summary>
        /// Narrows the service result to the sources this user may see, stores it as the App-wide
        /// FundingSourceList, then rebinds the grid. If the user has no FundingSourceIds and no
        /// PayeeIds, every returned source is kept.
        /// </summary>
        private void client_GetFundingSourcesCompleted(object sender,
            GetFundingSourcesCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;

            // Both id lists are matched against FundingSourceId. For example, FundingSourceIds {3}
            // and PayeeIds {7} keep sources 3 and 7. A source whose id is in both lists is added
            // twice.
            if (((App)(Application.Current)).User.FundingSourceIds.Count > 0 || ((App)(Application.Current)).User.PayeeIds.Count > 0)
            {
                List<FundingSource> theList = new List<FundingSource>();
                if (((App)(Application.Current)).User.FundingSourceIds.Count > 0)
                {
                    theList = (from f in e.Result where ((App)Application.Current).User.FundingSourceIds.Contains(f.FundingSourceId) select f).ToList();
                }

                if (((App)(Application.Current)).User.PayeeIds.Count > 0)
                {
                    var payeeList = (from f in e.Result where ((App)Application.Current).User.PayeeIds.Contains(f.FundingSourceId) select f).ToList();
                    theList.AddRange(payeeList);
                }
                ((App)(Application.Current)).FundingSourceList = theList.ToObservableCollection();
            }
            else
            {
                ((App)(Application.Current)).FundingSourceList = e.Result;
            }


            // Must run after FundingSourceList is assigned, because SetupFundingSource reads it
            // back from the App.
            SetupFundingSource();
        }

		/// <summary>
		/// Attaches the auto-save handler to every cached source and fills dgFundingSources with
		/// the filtered subset. It also disables the add-billing-item button until a single row is
		/// selected again.
		/// </summary>
		protected void SetupFundingSource()
		{
			foreach (FundingSource fs in ((App) System.Windows.Application.Current).FundingSourceList)
			{
				// From here on, a change to any property of a listed source except
				// BrokerageAPIKeys is sent to the service by fs_PropertyChanged.
				fs.PropertyChanged += fs_PropertyChanged;
			}

			// A row is shown only if it meets three conditions. It must be active or "display
			// inactive" must be checked. Its name must not be exactly "[BRK]". It must match the
			// payee/payor radio choice. For example, with "Payees" selected and inactive hidden,
			// an active source with IsPayee true is shown, while an active payor is not. If
			// neither radio button is checked, the grid is empty.
			dgFundingSources.ItemsSource = ((App) System.Windows.Application.Current).FundingSourceList.Where(x => (checkBoxFundingSourceDisplayInactive.IsChecked == true || !x.Inactive) && x.Name != "[BRK]" && ((radioPayees.IsChecked == true && x.IsPayee) || (radioPayors.IsChecked == true && !x.IsPayee))).ToList();

			btnAddNewFundingSourceBillingItem.IsEnabled = false;

			// Builds a selector-style list: "(all)" with id 0, then "(none)" with id
			// Int32.MaxValue, then each source now shown in the grid, in grid order.
			var userBillingFundingSourceRelations = new ObservableCollection<FundingSource>();
			userBillingFundingSourceRelations.Add(new FundingSource { Name = "(all)", FundingSourceId = 0 });
			userBillingFundingSourceRelations.Add(new FundingSource { Name = "(none)", FundingSourceId = Int32.MaxValue });
			foreach (FundingSource payee in dgFundingSources.ItemsSource)
			{
				userBillingFundingSourceRelations.Add(payee);
			}
		}

		/// <summary>
		/// Sends the whole FundingSource to the service on every property change except
		/// BrokerageAPIKeys. This means edits made directly on a grid row are saved immediately,
		/// one call per change.
		/// </summary>
		private void fs_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName != "BrokerageAPIKeys")
			{
				((App) System.Windows.Application.Current).GetSVServiceClient().UpdateFundingSourceAsync(((App) System.Windows.Application.Current).WCFToken, ((App) System.Windows.Application.Current).User.SVClientId, (FundingSource) sender, ((App) System.Windows.Application.Current).User.Email);
			}
		}

		/// <summary>
		/// Sends the ZipCode object to the service on any property change, with no filtering by
		/// property name.
		/// </summary>
		private void zip_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			((App) System.Windows.Application.Current).GetSVServiceClient().UpdateZipCodeAsync(((App) System.Windows.Application.Current).WCFToken, ((App) System.Windows.Application.Current).User.SVClientId, (ZipCode) sender);
		}

		/// <summary>
		/// Subscribes to each returned 1500 text box position so that later moves or edits are
		/// saved one by one. The result itself is not bound to any control here.
		/// </summary>
		private void client_GetHICFTextBoxPositionsCompleted(object sender, GetHICFTextBoxPositionsCompletedEventArgs e)
		{
			foreach (HICFATextBoxPos tbPos in e.Result)
			{
				tbPos.PropertyChanged += new PropertyChangedEventHandler(tbPos_PropertyChanged);
			}
		}

		/// <summary>
		/// Saves one text box position whenever any of its properties changes, sending the whole
		/// object.
		/// </summary>
		private void tbPos_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var pos = (HICFATextBoxPos) sender;

			((App) System.Windows.Application.Current).GetSVServiceClient().UpdateHICFTextBoxPositionAsync(((App) System.Windows.Application.Current).WCFToken, ((App) System.Windows.Application.Current).User.SVClientId, pos);
		}

		/// <summary>
		/// Fills the company selector and selects the first entry, so the result must hold at least
		/// one item.
		/// </summary>
		private void client_GetHICFAValuesCompleted(object sender, GetHICFAValuesCompletedEventArgs e)
		{
			cboCompanySelection.ItemsSource = e.Result;
			cboCompanySelection.SelectedItem = e.Result[0];
		}

        /// <summary>
        /// Copies stored 1500/HICF settings into the form controls. Null strings become empty text.
        /// Each Yes/No pair is set from a single boolean, so exactly one box of each pair ends up
        /// checked.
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
            // When IncludeEmployementNo is false, Yes is checked, so "no value" and "Yes" look the
            // same on the form. The same holds for the two accident pairs below.
            if (primaryValues.IncludeEmployementNo)
            {
                // Setting No to true raises checkBoxEmployementNo_Checked, which also sets Yes to
                // false; setting a box to a value it already has raises no event, so the pair
                // settles without looping.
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
            // Requires primaryValues.Address to be non-null; only its individual fields are
            // checked for null.
            textBoxPhone.Text = primaryValues.Address.Phone == null ? string.Empty : primaryValues.Address.Phone;
            textBoxAddress.Text = primaryValues.Address.Address == null ? string.Empty : primaryValues.Address.Address;
            textBoxAddress1.Text = primaryValues.Address.Address1 == null ? string.Empty : primaryValues.Address.Address1;
            textBoxCity.Text = primaryValues.Address.City == null ? string.Empty : primaryValues.Address.City;
            textBoxState.Text = primaryValues.Address.State == null ? string.Empty : primaryValues.Address.State;
            textBoxZip.Text = primaryValues.Address.Zip == null ? string.Empty : primaryValues.Address.Zip;
            // Signature bytes are kept in _currentImageInBytes, the same field
            // btnUploadImage_Click fills. The image is shown only when the array is non-null and
            // not empty; otherwise the image control is cleared.
            if (primaryValues.SignatueImageBytes != null && primaryValues.SignatueImageBytes.Length > 0)
            {
                _currentImageInBytes = primaryValues.SignatueImageBytes;

                //Convert the byte array to the Image format
                BitmapImage bitmap = new BitmapImage();
                // StreamSource must be set between BeginInit and EndInit for BitmapImage to decode
                // from the byte stream.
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
        /// These eight handlers keep each Yes/No pair mutually exclusive. Checking one box unchecks
        /// its partner, and unchecking one checks its partner. For example, unchecking
        /// AutoAccidentNo checks AutoAccidentYes. That in turn raises AutoAccidentYes_Checked,
        /// which sets No to false, a value it already has, so the chain stops there.
        /// </summary>
        private void checkBoxAutoAccidentNo_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.checkBoxAutoAccidentYes.IsChecked = false;
        }

        private void checkBoxAutoAccidentNo_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.checkBoxAutoAccidentYes.IsChecked = true;
        }

        private void checkBoxAutoAccidentYes_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.checkBoxAutoAccidentNo.IsChecked = false;
        }

        private void checkBoxAutoAccidentYes_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.checkBoxAutoAccidentNo.IsChecked = true;
        }

        private void checkBoxEmployementNo_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.checkBoxEmployementYes.IsChecked = false;
        }

        private void checkBoxEmployementNo_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.checkBoxEmployementYes.IsChecked = true;
        }

        private void checkBoxEmployementYes_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.checkBoxEmployementNo.IsChecked = false;
        }

        private void checkBoxEmployementYes_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.checkBoxEmployementNo.IsChecked = true;
        }

        private void checkBoxOtherAccidentNo_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.checkBoxOtherAccidentYes.IsChecked = false;
        }

        private void checkBoxOtherAccidentNo_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.checkBoxOtherAccidentYes.IsChecked = true;
        }

        private void checkBoxOtherAccidentYes_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.checkBoxOtherAccidentNo.IsChecked = false;
        }

        private void checkBoxOtherAccidentYes_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.checkBoxOtherAccidentNo.IsChecked = true;
        }

		#endregion

		#region "funding sources"

        /// <summary>
        /// Opens the funding source window for a new record unless the "Funding Sources" section is
        /// listed in _unEditableLinks, compared case-insensitively.
        /// </summary>
        private void btnAddFundingSource_Click(object sender,
            RoutedEventArgs e)
        {
            if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You do not have access to add funding sources.");
                return;
            }
            // The new source starts with estimated distance charging and an empty address.
            // FundingSourceId is not set here, and fsWindow_Closed sends any source whose id is 0
            // as a new one.
            FundingSourceWindow fsWindow = new FundingSourceWindow(
                new FundingSource
                {
                    DistChargeCalcMode = FundingSource.DistanceChargeCalcMode.Estimated,
                    AddressLocation = new NAddressLocation()
                });
            fsWindow.Closed += new EventHandler(fsWindow_Closed);
            fsWindow.ShowDialog();
        }

        /// <summary>
        /// Shared close handler for both the add and edit windows. Only a DialogResult of true
        /// saves; false or no result does nothing. An id of 0 goes to AddNewFundingSource, while
        /// any other id goes to UpdateFundingSource.
        /// </summary>
        private void fsWindow_Closed(object sender, EventArgs e)
        {
            FundingSourceWindow window = (FundingSourceWindow)sender;
            FundingSource fs = window.DataContext as FundingSource;
            if (window.DialogResult.HasValue)
                if (window.DialogResult.Value)
                {
                    // Name must be non-null here, or Trim throws.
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
                        // Only the update path rebuilds AddressSummary before sending; the add
                        // path sends the source as the window left it.
                        UpdateAddressSummary(fs);
                        // The update completion event carries no id, so the id is kept in this
                        // field. client_UpdateFundingSourceCompleted reads it to announce which
                        // source changed.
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
        /// Announces the new source's id with a "Create" message, then clears the cached list and
        /// reloads it so the new row appears with its server-assigned id.
        /// </summary>
        private void Client_AddNewFundingSourceCompleted(object sender, AddNewFundingSourceCompletedEventArgs e)
        {
            _localServiceBusTool.SendFundingSourceMessage(e.Result.FundingSourceId, "Create");
            ((App)Application.Current).FundingSourceList = null;
            BindFundingSourceGrid();
        }

		/// <summary>
		/// Joins the non-empty address parts with ", " in the order Address, Address1, City, State,
		/// Zip. For example, "12 Main St", empty, "Springfield", "IL", null gives "12 Main St,
		/// Springfield, IL". Null and empty parts are both skipped.
		/// </summary>
		protected void UpdateAddressSummary(FundingSource fs)
		{
			fs.AddressLocation.AddressSummary = (fs.AddressLocation.Address != null && fs.AddressLocation.Address.Length > 0) ? fs.AddressLocation.Address : string.Empty;
			fs.AddressLocation.AddressSummary += (fs.AddressLocation.Address1 != null && fs.AddressLocation.Address1.Length > 0) ? ", " + fs.AddressLocation.Address1 : string.Empty;
			fs.AddressLocation.AddressSummary += (fs.AddressLocation.City != null && fs.AddressLocation.City.Length > 0) ? ", " + fs.AddressLocation.City : string.Empty;
			fs.AddressLocation.AddressSummary += (fs.AddressLocation.State != null && fs.AddressLocation.State.Length > 0) ? ", " + fs.AddressLocation.State : string.Empty;
			fs.AddressLocation.AddressSummary += (fs.AddressLocation.Zip != null && fs.AddressLocation.Zip.Length > 0) ? ", " + fs.AddressLocation.Zip : string.Empty;
		}

        /// <summary>
        /// On a service error, shows the message and leaves the grid as it was. On success,
        /// announces an "Update" for the stored id and reloads the list.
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
		/// Clears the cached list and reloads it from the service without sending any message.
		/// </summary>
		private void client_AddNewFundingSourceCompleted(object sender, AsyncCompletedEventArgs e)
		{
			((App) System.Windows.Application.Current).FundingSourceList = null;
			BindFundingSourceGrid();
		}

		/// <summary>
		/// Both handlers reload from the service rather than only re-filtering, so toggling the
		/// inactive filter also picks up changes made elsewhere.
		/// </summary>
		private void checkBoxFundingSourceDisplayInactive_Checked(object sender, RoutedEventArgs e)
		{
			BindFundingSourceGrid();
		}

		private void checkBoxFundingSourceDisplayInactive_Unchecked(object sender, RoutedEventArgs e)
		{
			BindFundingSourceGrid();
		}

		/// <summary>
		/// Only exactly one selected source enables the trip-charge, add-billing-item and
		/// calendar-sync buttons and loads its billing items. Any other count disables them and
		/// clears both billing item grids.
		/// </summary>
		private void dgFundingSources_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// SelectionChanged is a bubbling routed event, so selections in nested selectors
			// inside the grid also reach this handler. They are ignored here.
			if (e.OriginalSource != dgFundingSources)
			{
				return;
			}

			if (dgFundingSources.SelectedItems.Count == 1)
			{
				_lastSelectedFundingSource = (FundingSource) dgFundingSources.SelectedItem;
				buttonUpdateTripChargesFundingSource.IsEnabled = btnAddNewFundingSourceBillingItem.IsEnabled = btnSyncCalendarCharges.IsEnabled = true;
				BindFundingSourceBillingItemGrid();
			}
			else if (e.AddedItems.Count >= 0)
			{
				buttonUpdateTripChargesFundingSource.IsEnabled = btnAddNewFundingSourceBillingItem.IsEnabled = btnSyncCalendarCharges.IsEnabled = false;
				dgFundingSourceBillingItems.ItemsSource = null;
				dgFundingSourceBillingItemsRun.ItemsSource = null;
				tiFundingSourceBillingItems.Header = "Billing Items";
				// Both name labels show "(multiple selected)" for two or more rows and "(none
				// selected)" for zero.
				textBlockFundingSourceNameTripAuth.Text = tblkFundingSourceName.Text = dgFundingSources.SelectedItems.Count > 1 ? "(multiple selected)" : "(none selected)";
			}
		}

        /// <summary>
        /// Edits a field-by-field copy of the clicked row rather than the row itself. Because each
        /// listed source saves on every property change through fs_PropertyChanged, editing the
        /// copy means nothing is sent until the dialog is confirmed, and a cancelled dialog leaves
        /// the grid object unchanged. Any new FundingSource property must be added to this copy or
        /// it will be lost on save.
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
            // Trims the grid's own object before copying, so the copy and the original share the
            // trimmed name.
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
            fsWindow.Closed += new EventHandler(fsWindow_Closed);
            fsWindow.ShowDialog();
        }

		/// <summary>
		/// Opens a new billing item window for the selected source, unless the section is locked or
		/// the user has HideChargeInfo set.
		/// </summary>
		private void btnAddNewFundingSourceBillingItem_Click(object sender, RoutedEventArgs e)
		{
			if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
			{
				MessageBox.Show("You do not have access to add Funding source Billing Item.");
				return;
			}

			if (!((App) System.Windows.Application.Current).User.HideChargeInfo)
			{
				// The add button is only enabled when exactly one source is selected (see
				// dgFundingSources_SelectionChanged), so index 0 is that source.
				FundingSource fs = (FundingSource) dgFundingSources.SelectedItems[0];
				// The first billing tab means trip charges and any other tab means run charges.
				// That choice sets both the window mode and the item's ChargeContext text.
				FundingSourceBillingItemWindow.ChargeType ct = (tabControlFundingSourceBillingItems.SelectedIndex == 0) ? FundingSourceBillingItemWindow.ChargeType.Trip : FundingSourceBillingItemWindow.ChargeType.Run;
				var window = new FundingSourceBillingItemWindow(fs, ct)
				{
					DataContext = new FundingSourceBillingItem
					{
						FromDate = DateTime.Today,
						ToDate = DateTime.MaxValue,
						FundingSourceId = fs.FundingSourceId,
						ChargeContext = ct.ToString()
					}
				};
				window.Closed += fsbiWindow_Closed;
				window.ShowDialog();
			}
			else
			{
				MessageBox.Show("Your login has the option 'Hide Charge Info' selected and therefore you do not have the rights to edit charge information.");
			}
		}

		/// <summary>
		/// Close handler for both add and edit billing item windows. If confirmed with an existing
		/// id, it sends an update and waits for the result. If confirmed with id 0, or closed with
		/// no result, it only reloads the billing item grid. A result of false does nothing.
		/// </summary>
		private void fsbiWindow_Closed(object sender, EventArgs e)
		{
			var window = (FundingSourceBillingItemWindow) sender;

			if (window.DialogResult.HasValue)
			{
				if (window.DialogResult.Value)
				{
					var fsbi = (FundingSourceBillingItem) window.DataContext;
					if (fsbi.FundingSourceBillingItemId != 0)
					{
						Service1Client client = ((App) System.Windows.Application.Current).GetSVServiceClient();
						client.UpdateFundingSourceBillingItemAsync(((App) System.Windows.Application.Current).WCFToken, ((App) System.Windows.Application.Current).User.SVClientId, fsbi, ((App) System.Windows.Application.Current).User.Email);
						client.UpdateFundingSourceBillingItemCompleted += client_UpdateFundingSourceBillingItemCompleted;
						this.Cursor = Cursors.Wait;
					}
					else
					{
						BindFundingSourceBillingItemGrid();
					}
				}
			}
			else
			{
				if (!window.DialogResult.HasValue)
				{
					BindFundingSourceBillingItemGrid();
				}
			}
		}

		/// <summary>
		/// Reloads the billing items, restores the cursor, and shows the server's error message
		/// when the update reports false.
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
		/// Asks for confirmation and deletes the billing item by id only when OK is chosen. The
		/// warning explains that existing trips lose this charge and have their totals
		/// recalculated.
		/// </summary>
		private void btnDeleteFundingSourceBillingItem_Click(object sender, RoutedEventArgs e)
		{
			if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
			{
				MessageBox.Show("You do not have permission delete billing item.");
				return;
			}

			var bi = (FundingSourceBillingItem) ((Button) sender).DataContext;
			if (MessageBox.Show("Delete " + bi.Description + " " + bi.SpaceType + "? Any existing trips that use this charge item will be modified by having the charge item removed and the total charge recalculated.", "Billing Item Delete", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
			{
				this.Cursor = Cursors.Wait;
				Service1Client client = ((App) System.Windows.Application.Current).GetSVServiceClient();
				client.DeleteFundingSourceBillingItemCompleted += client_DeleteFundingSourceBillingItemCompleted;
				client.DeleteFundingSourceBillingItemAsync(
					((App) System.Windows.Application.Current).WCFToken,
					((App) System.Windows.Application.Current).User.SVClientId,
					bi.FundingSourceBillingItemId,
					((App) System.Windows.Application.Current).User.Email);
			}
		}

		/// <summary>
		/// e.Result is the count of trips changed by the delete, shown to the user before the grid
		/// reloads.
		/// </summary>
		private void client_DeleteFundingSourceBillingItemCompleted(object sender, DeleteFundingSourceBillingItemCompletedEventArgs e)
		{
			this.Cursor = Cursors.Arrow;
			MessageBox.Show("Billing item deleted affecting " + e.Result + " trips.");
			BindFundingSourceBillingItemGrid();
		}

		/// <summary>
		/// Edits a copy of the clicked billing item, so cancelling leaves the grid item untouched.
		/// The save path is the same as for adding, through fsbiWindow_Closed, which takes the
		/// update branch because the copied id is not 0.
		/// </summary>
		private void btnEditFundingSourceBillingItem_Click(object sender, RoutedEventArgs e)
		{
			if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
			{
				MessageBox.Show("You do not have permission edit billing item.");
				return;
			}

			// Requires charge info to be visible and at least one source selected; if either
			// fails, the HideChargeInfo message is shown.
			if (!((App) System.Windows.Application.Current).User.HideChargeInfo && dgFundingSources.SelectedItems.Count > 0)
			{
				FundingSource fs = (FundingSource) dgFundingSources.SelectedItems[0];
				FundingSourceBillingItem fsbi = (FundingSourceBillingItem) ((Button) sender).DataContext;
				FundingSourceBillingItemWindow.ChargeType ct = (tabControlFundingSourceBillingItems.SelectedIndex == 0) ? FundingSourceBillingItemWindow.ChargeType.Trip : FundingSourceBillingItemWindow.ChargeType.Run;
				var window = new FundingSourceBillingItemWindow(fs, ct)
				{
					DataContext = new FundingSourceBillingItem
					{
						BillingItemId = fsbi.BillingItemId,
						ChargeContext = fsbi.ChargeContext,
						ChargeFromTime = fsbi.ChargeFromTime,
						ChargeToTime = fsbi.ChargeToTime,
						Description = fsbi.Description,
						FreeQty = fsbi.FreeQty,
						FromDate = fsbi.FromDate,
						FundingSourceBillingItemId = fsbi.FundingSourceBillingItemId,
						FundingSourceId = fsbi.FundingSourceId,
						IsDefault = fsbi.IsDefault,
						IsDriverCancelCharge = fsbi.IsDriverCancelCharge,
						MaxCharge = fsbi.MaxCharge,
						MaxQty = fsbi.MaxQty,
						MinCharge = fsbi.MinCharge,
						MinQty = fsbi.MinQty,
						ProcedureCode = fsbi.ProcedureCode,
						Rate = fsbi.Rate,
						SpaceType = fsbi.SpaceType,
						ToDate = fsbi.ToDate,
						Unit = fsbi.Unit,
						MileageRoundingDecimalPrecision = fsbi.MileageRoundingDecimalPrecision
					}
				};
				window.Closed += fsbiWindow_Closed;
				window.ShowDialog();
			}
			else
			{
				MessageBox.Show("Your login has the option 'Hide Charge Info' selected and therefore you do not have the rights to edit charge information.");
			}
		}

		// Signature Rectangle Functions
		private void imgSinature_MouseEnter(object sender, MouseEventArgs e)
		{
			rectangleSignature.Visibility = Visibility.Visible;
			StoryboardRectSig.Begin();
		}

		private void imgSinature_MouseLeave(object sender, MouseEventArgs e)
		{
			rectangleSignature.Visibility = Visibility.Collapsed;
		}

		// Setting the visibility of 1500 form rectangles for textboxes
		private void textBoxCoName_GotFocus(object sender, RoutedEventArgs e)
		{
			Set1500FormRectVisibility((TextBox) sender, Visibility.Visible);
		}

		private void textBoxCoName_LostFocus(object sender, RoutedEventArgs e)
		{
			Set1500FormRectVisibility((TextBox) sender, Visibility.Collapsed);
		}

		/// <summary>
		/// Shows or hides the form rectangles that belong to the focused text box. Animations start
		/// only when showing. Company name, phone and all address boxes share the single address
		/// rectangle. Any other text box changes nothing.
		/// </summary>
		private void Set1500FormRectVisibility(TextBox tb, Visibility vis)
		{
			if (tb == textAccessNumber)
			{
				rectangleAccessNum2.Visibility = rectangleAccessNum3.Visibility = rectangleAccessNum1.Visibility = vis;
				if (vis == Visibility.Visible)
				{
					StoryboardRectAccessNum.Begin();
				}
			}
			else if (tb == textBoxFedTaxId)
			{
				rectangleFedId.Visibility = vis;
				if (vis == Visibility.Visible)
				{
					StoryboardRectFedTaxId.Begin();
				}
			}
			else if (tb == textBoxNPI)
			{
				rectangleNPI2.Visibility = rectangleAccessNPI3.Visibility = rectangleNPI1.Visibility = vis;
				if (vis == Visibility.Visible)
				{
					StoryboardRectNPI.Begin();
				}
			}
			else if (tb == textBoxAddress || tb == textBoxAddress1 || tb == textBoxCity || tb == textBoxCoName || tb == textBoxPhone || tb == textBoxState || tb == textBoxZip)
			{
				rectangleAddress.Visibility = vis;
				if (vis == Visibility.Visible)
				{
					StoryboardRectAddress.Begin();
				}
			}
		}

		/// <summary>
		/// Lets the user pick a JPEG or PNG file, keeps its raw bytes in _currentImageInBytes and
		/// shows it as the signature. The bytes are not sent to the service here. The "1500
		/// HICF/EDI Setup" section lock blocks the upload.
		/// </summary>
		private void btnUploadImage_Click(object sender, RoutedEventArgs e)
		{
			if (_unEditableLinks.Any(a => string.Equals(a, "1500 HICF/EDI Setup", StringComparison.InvariantCultureIgnoreCase)))
			{
				MessageBox.Show("You do not have permission to upload the image.");
				return;
			}

			var OpenFileDialog1 = new Microsoft.Win32.OpenFileDialog();

			// Only Interested for JPG and PNg for the time being
			OpenFileDialog1.Filter = "All supported graphics|*.jpg;*.jpeg;*.png|" +
															 "JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|" +
															 "Portable Network Graphic (*.png)|*.png";
			// ShowDialog returns a nullable bool; only an explicit true, meaning a file was
			// chosen, loads the image.
			if (OpenFileDialog1.ShowDialog().Value == true)
			{
				// Replaces the previously loaded signature bytes, whether they came from
				// SetHICFVals or an earlier upload.
				_currentImageInBytes = File.ReadAllBytes(OpenFileDialog1.FileName);

				BitmapImage bitmap = new BitmapImage();
				bitmap.BeginInit();
				bitmap.StreamSource = new MemoryStream(_currentImageInBytes);
				bitmap.EndInit();

				imgSinature.Source = bitmap;
			}
		}

		#endregion

	}
}

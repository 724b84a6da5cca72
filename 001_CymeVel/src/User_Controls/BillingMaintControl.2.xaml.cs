using CymeVel.PopupWindows;
using CymeVel.SVServiceReference;
using SchAlgoLib.Model;
using System;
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

		private void fsbi_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// While this flag is set, IsDefault changes are not sent to the service, so code can
			// set the flag to change items without saving each one.
			if (!_bIgnoreFundingSourceBillingItemPropChange)
			{
				var fsbi = (FundingSourceBillingItem) sender;

				// Only IsDefault changes are saved from here; edits to other fields go through the
				// billing item window and fsbiWindow_Closed.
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

		protected void BindFundingSourceGrid()
		{
			Service1Client client = ((App) System.Windows.Application.Current).GetSVServiceClient();
			client.GetFundingSourcesCompleted += client_GetFundingSourcesCompleted;
			client.GetFundingSourcesAsync(((App) System.Windows.Application.Current).WCFToken, ((App) System.Windows.Application.Current).User.SVClientId);
			this.Cursor = Cursors.Wait;
		}

		private void client_GetFundingSourcesCompleted(object sender, GetFundingSourcesCompletedEventArgs e)
		{
			this.Cursor = Cursors.Arrow;
			// An empty FundingSourceIds list puts no limit on the user, so every funding source
			// returned is kept. A non-empty list keeps only the sources whose ids it contains.
			if (((App) System.Windows.Application.Current).User.FundingSourceIds.Count > 0)
			{
				((App) System.Windows.Application.Current).FundingSourceList = e.Result.Where(f => ((App) System.Windows.Application.Current).User.FundingSourceIds.Contains(f.FundingSourceId)).ToObservableCollection();
			}
			else
			{
				((App) System.Windows.Application.Current).FundingSourceList = e.Result;
			}

			SetupFundingSource();
		}

		protected void SetupFundingSource()
		{
			foreach (FundingSource fs in ((App) System.Windows.Application.Current).FundingSourceList)
			{
				fs.PropertyChanged += fs_PropertyChanged;
			}

			// Rows named "[BRK]" are always left out; otherwise a row shows when it is active or
			// inactive rows are requested, and when its IsPayee flag matches the chosen radio
			// button.
			dgFundingSources.ItemsSource = ((App) System.Windows.Application.Current).FundingSourceList.Where(x => (checkBoxFundingSourceDisplayInactive.IsChecked == true || !x.Inactive) && x.Name != "[BRK]" && ((radioPayees.IsChecked == true && x.IsPayee) || (radioPayors.IsChecked == true && !x.IsPayee))).ToList();

			btnAddNewFundingSourceBillingItem.IsEnabled = false;

			var userBillingFundingSourceRelations = new ObservableCollection<FundingSource>();
			// Id 0 stands for "(all)" and Int32.MaxValue for "(none)", so neither can match a real
			// funding source id in the list.
			userBillingFundingSourceRelations.Add(new FundingSource { Name = "(all)", FundingSourceId = 0 });
			userBillingFundingSourceRelations.Add(new FundingSource { Name = "(none)", FundingSourceId = Int32.MaxValue });
			foreach (FundingSource payee in dgFundingSources.ItemsSource)
			{
				userBillingFundingSourceRelations.Add(payee);
			}
		}

		private void fs_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Changes to BrokerageAPIKeys are not saved from here; any other property change sends
			// the whole funding source to the service at once.
			if (e.PropertyName != "BrokerageAPIKeys")
			{
				((App) System.Windows.Application.Current).GetSVServiceClient().UpdateFundingSourceAsync(((App) System.Windows.Application.Current).WCFToken, ((App) System.Windows.Application.Current).User.SVClientId, (FundingSource) sender, ((App) System.Windows.Application.Current).User.Email);
			}
		}

		private void zip_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			((App) System.Windows.Application.Current).GetSVServiceClient().UpdateZipCodeAsync(((App) System.Windows.Application.Current).WCFToken, ((App) System.Windows.Application.Current).User.SVClientId, (ZipCode) sender);
		}

		private void client_GetHICFTextBoxPositionsCompleted(object sender, GetHICFTextBoxPositionsCompletedEventArgs e)
		{
			// Each position saves itself to the service as soon as any of its properties changes.
			foreach (HICFATextBoxPos tbPos in e.Result)
			{
				tbPos.PropertyChanged += new PropertyChangedEventHandler(tbPos_PropertyChanged);
			}
		}

		private void tbPos_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var pos = (HICFATextBoxPos) sender;

			((App) System.Windows.Application.Current).GetSVServiceClient().UpdateHICFTextBoxPositionAsync(((App) System.Windows.Application.Current).WCFToken, ((App) System.Windows.Application.Current).User.SVClientId, pos);
		}

		private void client_GetHICFAValuesCompleted(object sender, GetHICFAValuesCompletedEventArgs e)
		{
			cboCompanySelection.ItemsSource = e.Result;
			// This takes the first company as the default; an empty result would throw here.
			cboCompanySelection.SelectedItem = e.Result[0];
		}

		private void SetHICFVals(HICFAValues primaryValues)
		{
			checkBoxAcceptAssignment.IsChecked = primaryValues.AcceptAssignmentYes;
			checkBoxAmountPaid0.IsChecked = primaryValues.IncludeAmmountPaid0;
			checkBoxBallanceDue.IsChecked = primaryValues.IncludeBallanceDue;
			checkBoxAutoAccidentNo.IsChecked = primaryValues.AutoAccidentNo;
			checkBoxDateOfBirth2.IsChecked = primaryValues.IncludeDOB2;
			checkBoxEmployementNo.IsChecked = primaryValues.IncludeEmployementNo;
			checkBoxGender.IsChecked = primaryValues.IncludeGender;
			checkBoxIncludeInsuranceOnLeft.IsChecked = primaryValues.InsuranceOnLeft;
			checkBoxOther.IsChecked = primaryValues.MedicaidOther;
			checkBoxOtherAccidentNo.IsChecked = primaryValues.OtherAccidentNo;
			checkBoxPatientAccountNo.IsChecked = primaryValues.IncludePatientId;
			checkBoxPatientRelationship.IsChecked = primaryValues.PatientRelationshipSelf;

			// Null or empty values are shown as empty text.
			textBoxIplexusUserName.Text = string.IsNullOrEmpty(primaryValues.IPlexusFTPUserName) ? string.Empty : primaryValues.IPlexusFTPUserName;
			textBoxIplexusPassword.Text = string.IsNullOrEmpty(primaryValues.IPlexusFTPPassword) ? string.Empty : primaryValues.IPlexusFTPPassword;
			textAccessNumber.Text = primaryValues.AccessNum == null ? string.Empty : primaryValues.AccessNum;
			textBoxCoName.Text = primaryValues.CompanyName == null ? string.Empty : primaryValues.CompanyName;
			textBoxFedTaxId.Text = primaryValues.FederalTaxId == null ? string.Empty : primaryValues.FederalTaxId;
			textBoxNPI.Text = primaryValues.NPI == null ? string.Empty : primaryValues.NPI;
			// Address must not be null; only the fields inside it are checked for null.
			textBoxPhone.Text = primaryValues.Address.Phone == null ? string.Empty : primaryValues.Address.Phone;
			textBoxAddress.Text = primaryValues.Address.Address == null ? string.Empty : primaryValues.Address.Address;
			textBoxAddress1.Text = primaryValues.Address.Address1 == null ? string.Empty : primaryValues.Address.Address1;
			textBoxCity.Text = primaryValues.Address.City == null ? string.Empty : primaryValues.Address.City;
			textBoxState.Text = primaryValues.Address.State == null ? string.Empty : primaryValues.Address.State;
			textBoxZip.Text = primaryValues.Address.Zip == null ? string.Empty : primaryValues.Address.Zip;

			// The bytes are kept in _currentImageInBytes for saving. With no image, the picture is
			// cleared, so a company without a signature does not show the previous company's
			// image.
			if (primaryValues.SignatueImageBytes != null && primaryValues.SignatueImageBytes.Length != 0)
			{
				_currentImageInBytes = primaryValues.SignatueImageBytes;

				BitmapImage bitmap = new BitmapImage();
				bitmap.BeginInit();
				// The stream is not closed after EndInit; it stays open, backing the bitmap.
				bitmap.StreamSource = new MemoryStream(_currentImageInBytes);
				bitmap.EndInit();

				imgSinature.Source = bitmap;
			}
			else
			{
				// reset it
				imgSinature.Source = null;
			}
		}

		#endregion

		#region "funding sources"

		private void btnAddFundingSource_Click(object sender, RoutedEventArgs e)
		{
			// Access is refused when the user's uneditable links contain "Funding Sources",
			// matched without regard to case.
			if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
			{
				MessageBox.Show("You do not have access to add funding sources.");
				return;
			}

			// A new source starts with an empty address and the WeekdayNightTelecare distance
			// mode; fsWindow_Closed sees its id of 0 and adds it.
			var window = new FundingSourceWindow(new FundingSource { DistChargeCalcMode = FundingSource.DistanceChargeCalcMode.WeekdayNightTelecare, AddressLocation = new NAddressLocation() });
			window.Closed += fsWindow_Closed;
			window.ShowDialog();
		}

		private void fsWindow_Closed(object sender, EventArgs e)
		{
			var window = (FundingSourceWindow) sender;
			var fs = window.DataContext as FundingSource;

			if (window.DialogResult.HasValue)
			{
				if (window.DialogResult.Value)
				{
					// Surrounding spaces are trimmed before saving; Name must not be null here or
					// Trim throws.
					fs.Name = fs.Name.Trim();
					Service1Client client = ((App) System.Windows.Application.Current).GetSVServiceClient();

					// An id of 0 marks a new source from btnAddFundingSource_Click, so it is
					// added; any other id was copied from an existing row and is updated.
					if (fs.FundingSourceId == 0)
					{
						client.AddNewFundingSourceCompleted += client_AddNewFundingSourceCompleted;
						client.AddNewFundingSourceAsync(((App) System.Windows.Application.Current).WCFToken, ((App) System.Windows.Application.Current).User.SVClientId, fs, ((App) System.Windows.Application.Current).User.Email);
					}
					else
					{
						// The summary is rebuilt only on update, so it matches the address fields
						// edited in the window. Example: Address "12 Main", City "Avon", Zip
						// "01234", all other fields empty, gives "12 Main, Avon, 01234".
						UpdateAddressSummary(fs);
						client.UpdateFundingSourceCompleted += client_UpdateFundingSourceCompleted;
						client.UpdateFundingSourceAsync(((App) System.Windows.Application.Current).WCFToken, ((App) System.Windows.Application.Current).User.SVClientId, fs, ((App) System.Windows.Application.Current).User.Email);
					}
				}
			}
		}

		/// <summary>
		/// Parts that are null or empty are skipped, and a ", " goes only before the later parts,
		/// so no separator is doubled. If Address is empty, the summary starts with ", " before the
		/// next part.
		/// </summary>
		protected void UpdateAddressSummary(FundingSource fs)
		{
			fs.AddressLocation.AddressSummary = (fs.AddressLocation.Address != null && fs.AddressLocation.Address.Length > 0) ? fs.AddressLocation.Address : string.Empty;
			fs.AddressLocation.AddressSummary += (fs.AddressLocation.Address1 != null && fs.AddressLocation.Address1.Length > 0) ? ", " + fs.AddressLocation.Address1 : string.Empty;
			fs.AddressLocation.AddressSummary += (fs.AddressLocation.City != null && fs.AddressLocation.City.Length > 0) ? ", " + fs.AddressLocation.City : string.Empty;
			fs.AddressLocation.AddressSummary += (fs.AddressLocation.State != null && fs.AddressLocation.State.Length > 0) ? ", " + fs.AddressLocation.State : string.Empty;
			fs.AddressLocation.AddressSummary += (fs.AddressLocation.Zip != null && fs.AddressLocation.Zip.Length > 0) ? ", " + fs.AddressLocation.Zip : string.Empty;
		}

		private void client_UpdateFundingSourceCompleted(object sender, AsyncCompletedEventArgs e)
		{
			Exception error = e.Error;
			if (error != null)
			{
				MessageBox.Show(error.Message);
			}
			else
			{
				BindFundingSourceGrid();
			}
		}

		private void client_AddNewFundingSourceCompleted(object sender, AsyncCompletedEventArgs e)
		{
			((App) System.Windows.Application.Current).FundingSourceList = null;
			BindFundingSourceGrid();
		}

		private void checkBoxFundingSourceDisplayInactive_Checked(object sender, RoutedEventArgs e)
		{
			BindFundingSourceGrid();
		}

		private void checkBoxFundingSourceDisplayInactive_Unchecked(object sender, RoutedEventArgs e)
		{
			BindFundingSourceGrid();
		}

		private void dgFundingSources_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// SelectionChanged bubbles up from child controls such as combo boxes inside the rows;
			// events that did not start on this grid are ignored.
			if (e.OriginalSource != dgFundingSources)
			{
				return;
			}

			// Billing items can be edited for exactly one selected source. With none or several
			// selected, the buttons are disabled and the item grids are cleared.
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
				textBlockFundingSourceNameTripAuth.Text = tblkFundingSourceName.Text = dgFundingSources.SelectedItems.Count > 1 ? "(multiple selected)" : "(none selected)";
			}
		}

		private void buttonEditFundingSource_Click(object sender, RoutedEventArgs e)
		{
			if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
			{
				MessageBox.Show("You do not have access to edit Funding Sources");
				return;
			}

			var fs = (FundingSource) ((Button) sender).DataContext;
			fs.Name = fs.Name.Trim();
			// The dialog edits a field-by-field copy, so Cancel leaves the row in the grid
			// unchanged. A property added to FundingSource must be added here too, or it will be
			// saved with its default value. AddressSummary is not copied into the nested address;
			// fsWindow_Closed rebuilds it.
			var fundingSource = new FundingSource
														{
															AccountNumber = fs.AccountNumber,
															AddlCoRowId = fs.AddlCoRowId,
															AddressLocation = new NAddressLocation
															{
																Address = fs.AddressLocation.Address,
																Address1 = fs.AddressLocation.Address1,
																City = fs.AddressLocation.City,
																Latitude = fs.AddressLocation.Latitude,
																LocationName = fs.AddressLocation.LocationName,
																Longitude = fs.AddressLocation.Longitude,
																Phone = fs.AddressLocation.Phone,
																State = fs.AddressLocation.State,
																Zip = fs.AddressLocation.Zip
															},
															AllowDupeAuthPerFundingSource = fs.AllowDupeAuthPerFundingSource,
															Comment = fs.Comment,
															Contact1FirstName = fs.Contact1FirstName,
															Contact1LastName = fs.Contact1LastName,
															Contact1MiddleName = fs.Contact1MiddleName,
															Contact2FirstName = fs.Contact2FirstName,
															Contact2LastName = fs.Contact2LastName,
															Contact2MiddleName = fs.Contact2MiddleName,
															CopyClientCodeToAuth = fs.CopyClientCodeToAuth,
															DefaultPOS = fs.DefaultPOS,
															DefaultProcedureCode = fs.DefaultProcedureCode,
															DeleteChargesUponDriverCancel = fs.DeleteChargesUponDriverCancel,
															DisableSmartphoneDisplay = fs.DisableSmartphoneDisplay,
															DistChargeCalcMode = fs.DistChargeCalcMode,
															EDIClearingHouseId = fs.EDIClearingHouseId,
															EDIExcludeAmbulanceInfo = fs.EDIExcludeAmbulanceInfo,
															EDIExcludeHospitalToDate = fs.EDIExcludeHospitalToDate,
															EDIIncludeUMPI = fs.EDIIncludeUMPI,
															EDIKnownAsName = fs.EDIKnownAsName,
															EDIOrgName = fs.EDIOrgName,
															EDIPayerName = fs.EDIPayerName,
															EDIProviderPayerId = fs.EDIProviderPayerId,
															EDIQualifier = fs.EDIQualifier,
															EDIOneLinePerTrip = fs.EDIOneLinePerTrip,
															Email = fs.Email,
															Fax = fs.Fax,
															FundingSourceId = fs.FundingSourceId,
															ImportCalcPickupTime = fs.ImportCalcPickupTime,
															ImportPickupTimeOffset = fs.ImportPickupTimeOffset,
															ImportReturnTripDoNotAllowWillCall = fs.ImportReturnTripDoNotAllowWillCall,
															ImportReturnTripMakeAllWillCall = fs.ImportReturnTripMakeAllWillCall,
															ImportReturnTripTimeOffsetFromAppt = fs.ImportReturnTripTimeOffsetFromAppt,
															Inactive = fs.Inactive,
															Latitude = fs.Latitude,
															Longitude = fs.Longitude,
															MailingAddressAttn = fs.MailingAddressAttn,
															MailingAddressName = fs.MailingAddressName,
															Name = fs.Name,
															Phone = fs.Phone,
															AddressSummary = fs.AddressSummary,
															RequireAuthorization = fs.RequireAuthorization,
															RequireDriverSignature = fs.RequireDriverSignature,
															RequireDriverSignatureDropoff = fs.RequireDriverSignatureDropoff,
															RequireSignatureDropoff = fs.RequireSignatureDropoff,
															RequiresOdometer = fs.RequiresOdometer,
															RequiresSignature = fs.RequiresSignature,
															ShortName = fs.ShortName,
															ShowDriverCharges = fs.ShowDriverCharges,
															UseSecondaryTaxId = fs.UseSecondaryTaxId,
															ATMSAPIKey = fs.ATMSAPIKey,
															ATMSStateAbbr = fs.ATMSStateAbbr,
															ATMSUserName = fs.ATMSUserName,
															PassengerAgreement = fs.PassengerAgreement,
															ViolationSetId = fs.ViolationSetId,
															UseATMSNewApi = fs.UseATMSNewApi,
															Brokerage = fs.Brokerage,
															IsPayee = fs.IsPayee,
															BrokerageAPIKeys = fs.BrokerageAPIKeys,
															AllowProximityAlerts = fs.AllowProximityAlerts,
															DsaSigned = fs.DsaSigned,
															DsaSignedBy = fs.DsaSignedBy,
															DsaSignedDate = fs.DsaSignedDate
														};
			var window = new FundingSourceWindow(fundingSource);
			window.Closed += fsWindow_Closed;
			window.ShowDialog();
		}

		private void btnAddNewFundingSourceBillingItem_Click(object sender, RoutedEventArgs e)
		{
			if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
			{
				MessageBox.Show("You do not have access to add Funding source Billing Item.");
				return;
			}

			// Users with HideChargeInfo set cannot open the billing item editor, even when the
			// "Funding Sources" link is editable for them.
			if (!((App) System.Windows.Application.Current).User.HideChargeInfo)
			{
				// The button is enabled only when exactly one source is selected, so index 0 is
				// that source.
				FundingSource fs = (FundingSource) dgFundingSources.SelectedItems[0];
				// Tab 0 is trip charges; any other tab gives calendar charges.
				FundingSourceBillingItemWindow.ChargeType ct = (tabControlFundingSourceBillingItems.SelectedIndex == 0) ? FundingSourceBillingItemWindow.ChargeType.Trip : FundingSourceBillingItemWindow.ChargeType.Calendar;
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

		private void fsbiWindow_Closed(object sender, EventArgs e)
		{
			var window = (FundingSourceBillingItemWindow) sender;

			if (window.DialogResult.HasValue)
			{
				if (window.DialogResult.Value)
				{
					var fsbi = (FundingSourceBillingItem) window.DataContext;
					// A non-zero id means an existing item, which is saved here. An item with id 0
					// is new, so the grid is only reloaded, without a save call from this control.
					if (fsbi.FundingSourceBillingItemId != 0)
					{
						Service1Client client = ((App) System.Windows.Application.Current).GetSVServiceClient();
						client.UpdateFundingSourceBillingItemAsync(((App) System.Windows.Application.Current).WCFToken, ((App) System.Windows.Application.Current).User.SVClientId, fsbi, ((App) System.Windows.Application.Current).User.Email);
						// The cursor stays as Wait until this completion handler runs and resets
						// it to Arrow.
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
				// This test is always true in this branch, so closing without a result reloads the
				// grid.
				if (!window.DialogResult.HasValue)
				{
					BindFundingSourceBillingItemGrid();
				}
			}
		}

		private void client_UpdateFundingSourceBillingItemCompleted(object sender, UpdateFundingSourceBillingItemCompletedEventArgs e)
		{
			BindFundingSourceBillingItemGrid();
			this.Cursor = Cursors.Arrow;
			// The service reports failure by a false result together with errorMessage, so the
			// grid is reloaded either way before the message is shown.
			if (!e.Result)
			{
				MessageBox.Show(e.errorMessage);
			}
		}

		private void btnDeleteFundingSourceBillingItem_Click(object sender, RoutedEventArgs e)
		{
			if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
			{
				MessageBox.Show("You do not have permission delete billing item.");
				return;
			}

			var bi = (FundingSourceBillingItem) ((Button) sender).DataContext;
			// Deleting also removes this charge from existing trips and recalculates their totals,
			// so it asks for confirmation first. The completion handler reports how many trips
			// were affected.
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

		private void client_DeleteFundingSourceBillingItemCompleted(object sender, DeleteFundingSourceBillingItemCompletedEventArgs e)
		{
			this.Cursor = Cursors.Arrow;
			MessageBox.Show("Billing item deleted affecting " + e.Result + " trips.");
			BindFundingSourceBillingItemGrid();
		}

		private void btnEditFundingSourceBillingItem_Click(object sender, RoutedEventArgs e)
		{
			if (_unEditableLinks.Any(a => string.Equals(a, "Funding Sources", StringComparison.InvariantCultureIgnoreCase)))
			{
				MessageBox.Show("You do not have permission edit billing item.");
				return;
			}

			// With nothing selected in the sources grid, this falls through to the Hide Charge
			// Info message.
			if (!((App) System.Windows.Application.Current).User.HideChargeInfo && dgFundingSources.SelectedItems.Count > 0)
			{
				FundingSource fs = (FundingSource) dgFundingSources.SelectedItems[0];
				FundingSourceBillingItem fsbi = (FundingSourceBillingItem) ((Button) sender).DataContext;
				FundingSourceBillingItemWindow.ChargeType ct = (tabControlFundingSourceBillingItems.SelectedIndex == 0) ? FundingSourceBillingItemWindow.ChargeType.Trip : FundingSourceBillingItemWindow.ChargeType.Calendar;
				// The window gets a copy of the item, so Cancel leaves the row unchanged. A new
				// FundingSourceBillingItem field must be copied here too, or it is lost on save.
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
		/// The highlight rectangles mark where each field prints on the 1500 form. Every address
		/// text box, and the company name, share one rectangle.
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

		private void btnUploadImage_Click(object sender, RoutedEventArgs e)
		{
			// The signature belongs to the "1500 HICF/EDI Setup" screen, so that link is checked
			// rather than "Funding Sources".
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
			// The picture is shown and kept in memory here; it is saved only with the other
			// company values.
			if (OpenFileDialog1.ShowDialog().Value == true)
			{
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

/*
 * Add/update dialog for a Vehicle given as the DataContext. Loaded fills the vehicle type combo,
 * titles the window from VehicleId, remembers that id, and moves MASREGID and MASEXPDATE entries
 * out of ClientDefined1 into their own properties. OK checks the login box and name uniqueness
 * against the dictionary set through ExisitngVehicleNamesAndIds. It then asks the service which
 * vehicle owns the login, and the completion handler decides DialogResult. Closing re-checks the
 * required fields before an accepted dialog may close. The image button re-encodes a file as JPEG,
 * then either uploads it for a saved vehicle and shows the returned URL, or keeps it as base64 in
 * LastDirection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using BitMiracle.LibJpeg;
using SchAlgoLib.Model;
using SVModel;




namespace CymeVel.PopupWindows
{
	public partial class NewVehicleWindows : Window
	{
		/// <summary>
		/// The setter replaces the held dictionary. It first clears the old one, which also empties
		/// that instance for any other holder of it.
		/// </summary>
		public Dictionary<int, string> ExisitngVehicleNamesAndIds
		{
			set
			{
				if (this._existingVehicleNames.Count > 0)
				{
					this._existingVehicleNames.Clear();
				}

				this._existingVehicleNames = value;
			}
		}

		/// <summary>
		/// Keys are vehicle ids and values are names. While this is empty, the duplicate-name check
		/// in OKButton_Click is skipped.
		/// </summary>
		private Dictionary<int, string> _existingVehicleNames = new Dictionary<int, string>();
		/// <summary>
		/// Vehicle id as it was on load, where 0 means a new vehicle. It is used to exclude the
		/// vehicle's own entry from the name check and in the login acceptance rule.
		/// </summary>
		private int existingVehicleId;




		public NewVehicleWindows()
		{
			this.InitializeComponent();
			this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
			this.Loaded += new RoutedEventHandler(NewVehicleWindows_Loaded);
			this.Closing += new System.ComponentModel.CancelEventHandler(NewVehicleWindows_Closing);
			this.Closed += new System.EventHandler(this.NewVehicleWindows_Closed);

		}
		private void NewVehicleWindows_Closed(object sender, System.EventArgs e)
		{

		}
		/// <summary>
		/// Index 0 is the placeholder that cboVehicleType_SelectionChanged turns into a null
		/// VehicleType. The other strings are matched against VehicleType when Loaded selects an
		/// item.
		/// </summary>
		private void LoadVehicleTypes()
		{
			if (cboVehicleType.Items.Count > 0)
			{
				cboVehicleType.Items.Clear();
			}
			cboVehicleType.Items.Add("(Not Selected)");
			cboVehicleType.Items.Add("Livery");
			cboVehicleType.Items.Add("Ambulance");
			cboVehicleType.Items.Add("Personal Car");
			cboVehicleType.Items.Add("Specialty");
			cboVehicleType.Items.Add("Stretcher");
			cboVehicleType.Items.Add("Taxi");
			cboVehicleType.Items.Add("Wheelchair");
		}
		private void NewVehicleWindows_Loaded(object sender, RoutedEventArgs e)
		{
			SVModel.Vehicle myVehic = (SVModel.Vehicle)this.DataContext;

			LoadVehicleTypes();

			this.Title = myVehic.VehicleId == 0 ? "Add Vehicle" : "Update Vehicle";
			this.existingVehicleId = myVehic.VehicleId;

			// Registration id and expiration date may arrive packed in ClientDefined1; move them into
			// their own properties so the dialog shows them.
			if (!string.IsNullOrEmpty(myVehic.ClientDefined1) && myVehic.ClientDefined1.ToUpper().Contains("MASREGID"))
			{
				try
				{
					// Example: "MASREGID=AB12,other" splits into "MASREGID=AB12" and "other". The
					// first sets MASRegId to "AB12", and removing "MASREGID=AB12," leaves
					// ClientDefined1 as "other".
					foreach (string cdItem in myVehic.ClientDefined1.Split(new char[] { ',' }))
					{
						// Only the first MASREGID entry is used, and none at all if MASRegId is
						// already set. The value is taken from index 1 of the '=' split, so text
						// after a second '=' is dropped.
						if (string.IsNullOrEmpty(myVehic.MASRegId) &&
							cdItem.Trim().StartsWith("MASREGID=", StringComparison.OrdinalIgnoreCase))
						{
							string[] allMedlineIdParts = cdItem.Split(new char[] { '=' });
							myVehic.MASRegId = allMedlineIdParts[1].Trim();
							myVehic.ClientDefined1 = myVehic.ClientDefined1.Replace(string.Format("{0},", cdItem), string.Empty);
							continue;
						}
						if (!myVehic.MASExpDate.HasValue &&
							cdItem.Trim().StartsWith("MASEXPDATE=", StringComparison.OrdinalIgnoreCase))
						{
							string[] myParts = cdItem.Split(new char[] { '=' });

							DateTime expDate = DateTime.MinValue;
							// A value that does not parse leaves expDate at MinValue, so
							// MASExpDate stays unset and the entry stays in ClientDefined1. A
							// parsed entry is removed without its comma.
							DateTime.TryParse(myParts[1].Trim(), out expDate);

							if (expDate != DateTime.MinValue)
							{
								myVehic.MASExpDate = expDate;
								myVehic.ClientDefined1 = myVehic.ClientDefined1.Replace(cdItem, string.Empty);
							}
						}
					}
				}
				catch
				{ }
			}

			if (!string.IsNullOrEmpty(myVehic.VehicleType))
			{
				// Setting the selection raises cboVehicleType_SelectionChanged, which writes the
				// choice back to the vehicle; index 0 writes null.
				cboVehicleType.SelectedItem = myVehic.VehicleType;
			}
			else
			{
				cboVehicleType.SelectedIndex = 0;
			}

			// A vehicle with no expiry date is shown today's date.
			this.dpMASExpDate.SelectedDate = myVehic.MASExpDate == null ? DateTime.Now : myVehic.MASExpDate.Value;
		}




		/// <summary>
		/// Runs only for an accepted close. CapacityType is first taken from the selected
		/// TheCapacityType, or set empty when none is selected. Name, capacity type and login are
		/// then required in that order, and the first one missing cancels the close with a message.
		/// </summary>
		private void NewVehicleWindows_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this.DialogResult != null)
			{
				if ((bool)this.DialogResult == true)
				{
					var newVehic = (SVModel.Vehicle)this.DataContext;

					newVehic.CapacityType = newVehic.TheCapacityType == null ? string.Empty : newVehic.TheCapacityType.CapacityType;

					if (string.IsNullOrEmpty(newVehic.Name))
					{
						MessageBox.Show("Vehicle Name is required");
						e.Cancel = true;
						return;
					}
					if (string.IsNullOrEmpty(newVehic.CapacityType))
					{
						MessageBox.Show("Vehicle Capacity Type is required");
						e.Cancel = true;
						return;
					}

					if (string.IsNullOrEmpty(newVehic.MDCLogin))
					{
						MessageBox.Show("A unique smartphone login is required", "Smartphone Login Required", MessageBoxButton.OK, MessageBoxImage.Exclamation);
						e.Cancel = true;
						return;
					}

				}
			}
		}

		private void OKButton_Click(object sender, RoutedEventArgs e)
		{
			// This is checked on the text box before any other validation or service call.
			if (string.IsNullOrEmpty(this.txtMDCLogin.Text))
			{
				MessageBox.Show("A unique smartphone login is required", "Smartphone Login Required", MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return;
			}

			// Check for duplicates.
			if (this._existingVehicleNames.Count > 0)
			{
				SVModel.Vehicle myVehic = (SVModel.Vehicle)this.DataContext;

				string theMatchingName = string.Empty;
				// For a new vehicle, any case-insensitive name match counts as a duplicate. When
				// editing, the entry with the vehicle's own id is excluded. Example: editing id 7
				// named "Van 1" against {7:"Van 1"} finds no match, but a new vehicle named "van
				// 1" matches.
				if (this.existingVehicleId.Equals(0))
				{
					theMatchingName = _existingVehicleNames.Where(v => v.Value.Equals(myVehic.Name, System.StringComparison.InvariantCultureIgnoreCase))
						.Select(v => v.Value).FirstOrDefault();
				}
				else
				{
					theMatchingName = _existingVehicleNames.Where(v => v.Value.Equals(myVehic.Name, System.StringComparison.InvariantCultureIgnoreCase) &&
										v.Key != this.existingVehicleId)
										.Select(v => v.Value).FirstOrDefault();
				}

				if (!string.IsNullOrEmpty(theMatchingName))
				{
					MessageBox.Show(@"A vehicle with the name of """ + theMatchingName.Trim() + @""" already exists.

A unique vehicle name is required.", "Unique Vehicle Name Required", MessageBoxButton.OK, MessageBoxImage.Exclamation);
					return;
				}
			}

			// The lookup is asynchronous, so this handler returns with the window still open, and
			// only the completion handler sets DialogResult. The login is sent trimmed.
			SVServiceReference.Service1Client svc = (Application.Current as App).GetSVServiceClient();
			svc.GetVehicleForMDCLoginCompleted += new EventHandler<SVServiceReference.GetVehicleForMDCLoginCompletedEventArgs>(Svc_GetVehicleForMDCLoginCompleted);
			svc.GetVehicleForMDCLoginAsync((Application.Current as App).WCFToken, (Application.Current as App).User.SVClientId, this.txtMDCLogin.Text.Trim());
		}



		private void Svc_GetVehicleForMDCLoginCompleted(object sender, SVServiceReference.GetVehicleForMDCLoginCompletedEventArgs e)
		{
			// On a service error the dialog stays open so the user can retry.
			if (e.Error != null)
			{
				MessageBox.Show(e.Error.Message, "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
				return;
			}

			// A null result means no vehicle holds this login, so the dialog is accepted.
			if (e.Result == null)
			{
				this.DialogResult = true;
				return;
			}

			SVModel.Vehicle thisVehicle = (SVModel.Vehicle)this.DataContext;
			// When some vehicle owns the login, the licence plate and MASRegId are synced first.
			// The plate wins when it is set; otherwise MASRegId is copied into the plate.
			if (!string.IsNullOrEmpty(thisVehicle.LicencePlate))
			{
				thisVehicle.MASRegId = thisVehicle.LicencePlate;
			}
			else if (!string.IsNullOrEmpty(thisVehicle.MASRegId))
			{
				thisVehicle.LicencePlate = thisVehicle.MASRegId;
			}

			// The login is also accepted when the owning vehicle is this one, judged by id, or
			// when an existing vehicle is being edited.
			if (thisVehicle.VehicleId == e.Result.VehicleId ||
			    (!this.existingVehicleId.Equals(0) && thisVehicle.VehicleId.Equals(this.existingVehicleId)))
			{
				this.DialogResult = true;
			}
			else
			{
				// Reached only for a new vehicle whose login belongs to another vehicle. The
				// dialog stays open for a different login.
				MessageBox.Show(string.Format(@"The Mobile Device Login you entered already belongs to vehicle ""{0}.""

Please enter a different login.", e.Result.Name), "Login Already Exists", MessageBoxButton.OK, MessageBoxImage.Exclamation);
			}
		}

		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}

		private void cboCapType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			SVModel.Vehicle theVehic = (SVModel.Vehicle)this.DataContext;
		}

		private void buttonUploadVehicPic_Click(object sender, RoutedEventArgs e)
		{
			this.tbImageLoading.Visibility = Visibility.Visible;
			var findFiles = new Microsoft.Win32.OpenFileDialog();
			findFiles.Multiselect = false;
			findFiles.Filter = "All files (*.*)|*.*|PNG Images (*.png)|*.png"; 

			bool? dlgResult = findFiles.ShowDialog();

			if (dlgResult == true)
			{
				// This buffer holds the re-encoded JPEG. It supplies both the base64 text and the
				// local preview source for a new vehicle.
				MemoryStream stream = new MemoryStream();
				string b64Img;
				try
				{
					FileInfo fi = new FileInfo(findFiles.FileName);
					// The chosen file is read as JPEG and re-encoded; a file that cannot be read
					// is reported and nothing is saved.
					JpegImage myJpegImage = new JpegImage(fi.OpenRead());

					myJpegImage.WriteJpeg(stream);
					b64Img = Convert.ToBase64String(stream.ToArray());
				}
				catch (Exception ex)
				{
					this.tbImageLoading.Visibility = Visibility.Collapsed;
					MessageBox.Show(ex.Message);
					return;
				}
				var vehic = (SVModel.Vehicle)this.DataContext;

				// A saved vehicle (id above 0) uploads right away. A new one has no id yet, so the
				// base64 image is kept in LastDirection and previewed locally.
				if (vehic.VehicleId > 0)
				{
					ReportService.ReportingServiceClient saveSCImg = (Application.Current as App).GetReportServiceClient();
					saveSCImg.SaveVehicleImageCompleted +=
						new EventHandler<CymeVel.ReportService.SaveVehicleImageCompletedEventArgs>(saveImageProxy_SaveVehicleImageCompleted);
					saveSCImg.SaveVehicleImageAsync((Application.Current as App).User.SVClientId, vehic.VehicleId, b64Img);
				}
				else
				{
					vehic.LastDirection = b64Img;
					BitmapImage bitImg = new BitmapImage();
					bitImg.StreamSource = stream;
					imageVehic.Source = bitImg;
					this.tbImageLoading.Visibility = Visibility.Collapsed;
				}

			}
		}

		/// <summary>
		/// errorMessageOrImageUrl carries the error text when Result is false and the image URL
		/// when it is true. On success the URL is stored in ImageURL and downloaded for display.
		/// </summary>
		private void saveImageProxy_SaveVehicleImageCompleted(object sender, ReportService.SaveVehicleImageCompletedEventArgs e)
		{
			this.Cursor = System.Windows.Input.Cursors.Arrow;

			if (e.Error != null)
			{
				this.tbImageLoading.Visibility = Visibility.Collapsed;
				MessageBox.Show(e.Error.Message);
				return;
			}
			if (!e.Result)
			{
				this.tbImageLoading.Visibility = Visibility.Collapsed;
				MessageBox.Show(e.errorMessageOrImageUrl);
				return;
			}

			((SVModel.Vehicle)this.DataContext).ImageURL = e.errorMessageOrImageUrl;

			WebClient wc = new WebClient();
			wc.OpenReadCompleted += new OpenReadCompletedEventHandler(myClient_OpenReadCompleted);
			wc.OpenReadAsync(new Uri(e.errorMessageOrImageUrl));

		}

		private void myClient_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
		{
			// The loading text is hidden before decoding, so it clears even when the download or
			// decode fails. On failure the empty catch leaves the previous image in place.
			tbImageLoading.Visibility = Visibility.Collapsed;
			try
			{
				// The download stream cannot seek or report its length, so it is copied first.
				MemoryStream buffer = new MemoryStream();
				e.Result.CopyTo(buffer);
				buffer.Position = 0;
				BitmapImage bmpImage = new BitmapImage();
				bmpImage.BeginInit();
				bmpImage.StreamSource = buffer;
				bmpImage.EndInit();
				WriteableBitmap bmp = new WriteableBitmap(bmpImage);
				imageVehic.Source = bmp;
			}
			catch
			{

			}
		}

		private void btnClearVehicleGroup_Click(object sender, RoutedEventArgs e)
		{
			SVModel.Vehicle vehic = (SVModel.Vehicle)this.DataContext;
			// Handles a missing DataContext; otherwise the vehicle is simply left without a group.
			if (vehic != null)
			{
				if (vehic.VehicleGroupId != null)
				{
					vehic.VehicleGroupId = null;
				}
			}
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// Tints windows through WindowAnimationTool while this dialog is open; Window_Closed
			// undoes it.
			CymeVel.Tools.WindowAnimationTool.TintWindows();
		}

		private void Window_Closed(object sender, EventArgs e)
		{
			CymeVel.Tools.WindowAnimationTool.UntintWindows();
		}

		private void dpMASExpDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
		{
			((SVModel.Vehicle)this.DataContext).MASExpDate = this.dpMASExpDate.SelectedDate;
		}

		private void cboVehicleType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			SVModel.Vehicle vehic = (SVModel.Vehicle)this.DataContext;
			if (vehic == null)
			{
				return;
			}

			// Index 0 is the "(Not Selected)" placeholder, stored as null rather than as its text.
			if (this.cboVehicleType.SelectedIndex == 0)
			{
				vehic.VehicleType = null;
				return;
			}

			vehic.VehicleType = this.cboVehicleType.SelectedItem.ToString();
		}
	}
}

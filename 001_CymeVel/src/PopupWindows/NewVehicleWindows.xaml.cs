/*
 * Edits a Vehicle supplied through DataContext, where a VehicleId of 0 marks a new vehicle. OK
 * first asks the service which vehicle already uses the typed smartphone login. It closes only
 * when no vehicle does or when it is this one, and then Closing checks the name, capacity type and
 * login. A picked picture is re-encoded as JPEG and Base64. An existing vehicle uploads it and
 * shows the image downloaded from the returned URL, while a new one keeps the data on the vehicle
 * and previews it locally.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using BitMiracle.LibJpeg;
using CymeVel.ReportService;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
using SchAlgoLib.Model;
using SVModel;

namespace CymeVel.PopupWindows
{
    public partial class NewVehicleWindows
    {
        public NewVehicleWindows()
        {
            InitializeComponent();
            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
          
            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            Loaded += NewVehicleWindows_Loaded;
            Closing += NewVehicleWindows_Closing;
            Closed += NewVehicleWindows_Closed;
        }

        void NewVehicleWindows_Closed(object sender, EventArgs e)
        {
            
        }

        void NewVehicleWindows_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // The caller must set DataContext to a Vehicle before the window loads, or this cast
            // throws.
            Title = (((Vehicle)DataContext).VehicleId == 0) ? "Add Vehicle" : "Update Vehicle";
        }

        private void NewVehicleWindows_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult != null && DialogResult.Value)
            {
                var vehicle = (Vehicle)DataContext;
                // CapacityType is copied from the selected capacity object first, so no selection
                // becomes an empty string and fails the check below.
                vehicle.CapacityType = vehicle.TheCapacityType == null ? string.Empty : vehicle.TheCapacityType.CapacityType;

                // The checks stop at the first failure, so each attempt shows only one message;
                // e.Cancel keeps the window open.
                if (string.IsNullOrEmpty(vehicle.Name))
                {
                    MessageBox.Show("Vehicle Name is required");
                    e.Cancel = true;
                    return;
                }

                if (string.IsNullOrEmpty(vehicle.CapacityType))
                {
                    MessageBox.Show("Vehicle Capacity Type is required");
                    e.Cancel = true;
                    return;
                }

                if (string.IsNullOrEmpty(vehicle.MDCLogin))
                {
                    MessageBox.Show("A unique smartphone login is required", "Smartphone login Required",
                                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Cancel = true;
                    return;
                }
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Catches an empty login before the service round trip. DialogResult stays unset, so
            // the window remains open.
            if (string.IsNullOrEmpty(txtMDCLogin.Text))
            {
                MessageBox.Show("A unique smartphone login is required", "Smartphone login Required",
                                MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            Service1Client svc = ((App) Application.Current).GetSVServiceClient();
            svc.GetVehicleForMDCLoginCompleted += svc_GetVehicleForMDCLoginCompleted;
            // The lookup is asynchronous, so the completed handler decides whether the window
            // closes.
            svc.GetVehicleForMDCLoginAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, txtMDCLogin.Text.Trim());
        }

        void svc_GetVehicleForMDCLoginCompleted(object sender, GetVehicleForMDCLoginCompletedEventArgs e)
        {
            // A service error leaves the window open, so the user can press OK again.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Error!", MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            // No vehicle uses this login, so it is free.
            if (e.Result == null)
            {
                DialogResult = true;
                return;
            }

            // Ownership is decided by the vehicle id, so a vehicle keeps its own login when edited.
            if (((Vehicle)DataContext).VehicleId == e.Result.VehicleId)
            {
                DialogResult = true;
                return;
            }

            // The login belongs to another vehicle, and DialogResult stays unset so the user can
            // enter a different one.
            MessageBox.Show(
                string.Format(
                    "The Mobile Device Login you entered already belongs to vehicle \"{0}.\"\r\n\r\nPlease enter a different login.",
                    e.Result.Name), "Login Already Exists", MessageBoxButton.OK, MessageBoxImage.Warning);
            
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void cboCapType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            Vehicle vehicle = (Vehicle)DataContext;
        }

        private void buttonUploadVehicPic_Click(object sender, RoutedEventArgs e)
        {
            // A cancelled dialog or a failed read hides this text again below, while an upload
            // leaves that to the completion handlers.
            tbImageLoading.Visibility = Visibility.Visible; 
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();

            openFileDialog.Multiselect = false;
            openFileDialog.Filter = "All files (*.*)|*.*|PNG Images (*.png)|*.png";

            Nullable<bool> dialogOK = openFileDialog.ShowDialog();
            if (dialogOK != null)
            {
                if (dialogOK.Value == true)
                {
                    MemoryStream ms = new MemoryStream();
                    string data;
                    try
                    {
                        FileInfo tempFileInfo = new FileInfo(openFileDialog.FileName);
                        // WriteJpeg re-encodes whatever LibJpeg decodes into ms. A file it cannot
                        // read lands in the catch, which reports the error and hides the loading
                        // text.
                        JpegImage img = new JpegImage(tempFileInfo.OpenRead());

                        img.WriteJpeg(ms);
                        data = Convert.ToBase64String(ms.ToArray());
                    }
                    catch (Exception ex)
                    {
                        tbImageLoading.Visibility = Visibility.Collapsed;
                        MessageBox.Show(ex.Message);
                        return;
                    }

                    // Only a saved vehicle has an id to store the image under on the server. A new
                    // one (id 0) keeps the Base64 data on LastDirection instead.
                    if (((Vehicle) DataContext).VehicleId > 0)
                    {
                        ReportingServiceClient proxy = ((App) Application.Current).GetReportServiceClient();
                        proxy.SaveVehicleImageCompleted += saveImageProxy_SaveVehicleImageCompleted;
                        proxy.SaveVehicleImageAsync(((App) Application.Current).User.SVClientId,
                                                    ((Vehicle) DataContext).VehicleId,
                                                    data);
                    }
                    else
                    {
                        ((Vehicle) DataContext).LastDirection = data;
                        // WriteJpeg leaves ms at its end, so it is rewound for the bitmap to read
                        // from the first byte.
                        ms.Position = 0;
                        BitmapImage image = new BitmapImage();
                        image.BeginInit();
                        image.StreamSource = ms;
                        image.EndInit();
                        imageVehic.Source = image;
                        tbImageLoading.Visibility = Visibility.Collapsed; 
                    }
                }
                else
                {
                    tbImageLoading.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// When Result is false, errorMessageOrImageUrl holds the server's message. When it is
        /// true, the same field holds the saved image's URL, which is stored on the vehicle and
        /// downloaded to refresh the preview.
        /// </summary>
        void saveImageProxy_SaveVehicleImageCompleted(object sender, SaveVehicleImageCompletedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
            if (e.Error != null)
            {
                tbImageLoading.Visibility = Visibility.Collapsed;
                MessageBox.Show(e.Error.Message);
                return;
            }
            if(!e.Result)
            {
                tbImageLoading.Visibility = Visibility.Collapsed; 
                MessageBox.Show(e.errorMessageOrImageUrl);
                return;
            }

            ((Vehicle)DataContext).ImageURL = e.errorMessageOrImageUrl;

            System.Net.WebClient myClient = new System.Net.WebClient();
            myClient.OpenReadCompleted += new System.Net.OpenReadCompletedEventHandler(myClient_OpenReadCompleted);
            myClient.OpenReadAsync(new Uri(e.errorMessageOrImageUrl));
        }

        void myClient_OpenReadCompleted(object sender, System.Net.OpenReadCompletedEventArgs e)
        {
            // This is hidden first so the loading text goes away even on failure. Reading e.Result
            // after a failed download throws, and the empty catch then leaves the previous picture
            // in place.
            tbImageLoading.Visibility = Visibility.Collapsed; 
            try
            {
                // The download stream cannot seek or report its length, so it is copied first.
                MemoryStream bytes = new MemoryStream();
                e.Result.CopyTo(bytes);
                bytes.Position = 0;
              
                BitmapImage bmp = new BitmapImage();
                bmp.BeginInit();
                bmp.StreamSource = bytes;
                bmp.EndInit();
                WriteableBitmap wbitmap = new WriteableBitmap(bmp);
                imageVehic.Source = wbitmap;
              
            }
            catch
            {
            }
            
        }

        private void btnClearVehicleGroup_Click(object sender, RoutedEventArgs e)
        {
            Vehicle vehicle = (Vehicle) DataContext;

            // Nothing changes when there is no vehicle or no group set.
            if(vehicle != null && vehicle.VehicleGroupId != null)
                vehicle.VehicleGroupId = null;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        { WindowAnimationTool.TintWindows(); }

        private void Window_Closed(object sender, EventArgs e)
        { WindowAnimationTool.UntintWindows(); }
    }

    /// <summary>
    /// Exposes the application-wide capacity type list through a parameterless class and reads it
    /// from App on each access instead of holding a copy.
    /// </summary>
    public class CapacityTypeProvider
    {
        public System.Collections.ObjectModel.ObservableCollection<NCapcityType> CapacityTypeList
        {
            get { return ((App)System.Windows.Application.Current).CapacityTypeList; }
        }
    }
}

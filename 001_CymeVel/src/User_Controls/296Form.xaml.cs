/*
 * Fills a second trip form from the trip and the optional company values. It shows the customer's
 * birth date split into separate month, day and year boxes, the company's address, NPI and name,
 * and an optional signature decoded from raw bytes. A pair of mutually exclusive attendant
 * indicators is driven by the additional-passenger count.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CymeVel.Model;
using SVModel;
using System.Windows.Media.Imaging;
using System.IO;

namespace CymeVel.User_Controls
{
    public partial class _296Form : UserControl
    {

        public _296Form(SchTrip trip, HICFAValues hicfValues)
        {
            InitializeComponent();
            if (trip.TripCustomer.DateOfBirth.HasValue)
            {
                // MM/dd/yy gives month, day and year in that order, so index 1 feeds the day box
                // and index 0 the month box.
                string[] dob = trip.TripCustomer.DateOfBirth.Value.ToString("MM/dd/yy").Split('/');
                tbDOBDD.Text = dob[1];
                tbDOBMM.Text = dob[0];
                tbDOBYY.Text = dob[2];
            }
            if (hicfValues != null)
            {
                tbCoAddress.Text = hicfValues.Address.Address;
                tbTranspoCoCity.Text = hicfValues.Address.City;
                tbTranspoCoState.Text = hicfValues.Address.State;
                tbTranspoCoZip.Text = hicfValues.Address.Zip;
                tbTranspoCodeNum.Text = hicfValues.NPI;
                tbTanspCoName.Text = hicfValues.CompanyName;
                // Null or empty bytes skip the image, so this code gives boderTranspCoSig no
                // child.
                if (hicfValues.SignatueImageBytes != null && hicfValues.SignatueImageBytes.Length > 0)
                {
                    var img = new Image();
                    MemoryStream ms = new MemoryStream(hicfValues.SignatueImageBytes);
                    var bi = new BitmapImage();
                    bi.BeginInit();
                    // OnLoad decodes the whole image at EndInit, so the bitmap does not keep
                    // reading from the stream afterwards.
                    bi.CacheOption = BitmapCacheOption.OnLoad;
                    bi.StreamSource = ms;
                    bi.EndInit();
                    img.Source = bi;
                    boderTranspCoSig.Child = img;
                }

            }
            
            // if there is at least one additional passenger, then is attendant, should always be yes..
            tbIsAttendant.Visibility = trip.NumAdditionalPassengers > 0 ? Visibility.Visible : Visibility.Collapsed;
            // A null count compares as false, so null and zero both show tbNotIsAttendant. After
            // this runs, exactly one of the two blocks is visible.
            tbNotIsAttendant.Visibility = trip.NumAdditionalPassengers > 0 ? Visibility.Collapsed : Visibility.Visible;
        }
    }
}

/*
 * Edits the NAddressLocation held in DataContext and shows it on a map. The find button sends the
 * address fields to the Bing Maps geocoder, writes the first match back in upper case with its
 * coordinates, and pins it with a tooltip. When the checkbox sets the pen cursor, a click on the
 * map moves the coordinates to the clicked point instead. The cursor works as the mode flag.
 * myMap_Loaded must run first, since it stores the map in myMapCust, sets its credentials and
 * draws the initial pin.
 */
using BingMapsRESTToolkit;
using CymeVel.Tools;
using Microsoft.Maps.MapControl.WPF;
using SchAlgoLib.Model;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Location = Microsoft.Maps.MapControl.WPF.Location;

namespace CymeVel.User_Controls
{
    public partial class AddressControl : UserControl
    {
        public AddressControl()
        {
            InitializeComponent();       
        }

        private void btnFindAddress_Click_1(object sender, RoutedEventArgs e)
        {
            var address = DataContext as NAddressLocation;
            // Fields are joined with commas, and a null field becomes an empty piece between the
            // commas. Up to five results are requested, but only the first is used.
            string selectedValue = address.Address + "," + address.City + "," + address.State + "," + address.Zip;

            GeocodeRequest request = new GeocodeRequest()
            {
                Query = selectedValue,
                IncludeIso2 = true,
                IncludeNeighborhood = true,
                MaxResults = 5,
                BingMapsKey = (System.Windows.Application.Current as App).BingMapKey               
            };

            ProcessGeoRequest(request);
        }

        /// <summary>
        /// Because this method is async void, every failure has to be handled inside it. Any
        /// exception ends in a single error box, and the return keeps the "not found" message from
        /// showing as well.
        /// </summary>
        private async void ProcessGeoRequest(BaseRestRequest request)
        {
            try
            {
                Response response = await ServiceManager.GetResponseAsync(request);

                // A match counts only with HTTP 200 and at least one resource in the first set.
                // Otherwise control falls through to "Address not found."
                if (response.StatusCode == 200 &&
                    response.ResourceSets.Count() > 0 &&
                    response.ResourceSets[0].Resources.Count() > 0)
                {
                    // The first resource is taken as the best match. Address parts that are null
                    // become empty strings rather than nulls, and the Coordinates array is read as
                    // latitude first, then longitude.
                    var location = response.ResourceSets[0].Resources[0] as BingMapsRESTToolkit.Location;
                    var address = DataContext as NAddressLocation;
                    address.Address = location.Address.AddressLine == null ? string.Empty: location.Address.AddressLine.ToUpper();
                    address.City = location.Address.Locality == null ? string.Empty : location.Address.Locality.ToUpper();
                    address.State = location.Address.AdminDistrict == null ? string.Empty : location.Address.AdminDistrict.ToUpper();
                    address.Zip = location.Address.PostalCode == null ? string.Empty : UtilTool.ParsePostalCode(location.Address.PostalCode);
                    address.Latitude = location.Point.Coordinates[0];
                    address.Longitude = location.Point.Coordinates[1];
                    UpdateMap(location.Address.FormattedAddress);
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Geocode Error", MessageBoxButton.OK);
                return;
            }
            MessageBox.Show("Address not found.", "Address Control", MessageBoxButton.OK);
        }

        public void UpdateMap(string displayName)
        {
            var address = DataContext as NAddressLocation;
            // A zero-size rectangle on the point centres the map on the new pin.
            LocationRect r = new LocationRect(new Location { Latitude = address.Latitude, Longitude = address.Longitude }, new Location { Latitude = address.Latitude, Longitude = address.Longitude });
            Button btnPin = DisplayMapAddress(true, r);
            if (btnPin != null)
            {
                Border border = new Border();
                border.CornerRadius = new CornerRadius(5);
                TextBlock textBlock = new TextBlock();
                textBlock.Margin = new Thickness(4);
                textBlock.Text = displayName;
                border.Child = textBlock;
                // The tooltip shows the geocoder's formatted address in a rounded border. No
                // tooltip is set when no pin was drawn.
                ToolTipService.SetToolTip(btnPin, border);
            }
        }

        private Button DisplayMapAddress(bool bMoveMap, LocationRect lr)
        {
            var address = DataContext as NAddressLocation;
            if (address == null) return null;

            // This expects the map's first child to be the pin layer. Clearing it keeps exactly
            // one pin on screen.
            MapLayer pinLayer = myMapCust.Children[0] as MapLayer;
            pinLayer.Children.Clear();

            // A latitude of zero is treated as "no location yet": no pin is drawn and null is
            // returned.
            if (address.Latitude != 0)
            {
                Location location = new Location(address.Latitude, address.Longitude);
                Button btnPin = new Button();
                btnPin.Style = Application.Current.Resources["RoundButtonSmallBlue"] as Style;
                pinLayer.AddChild(btnPin, location, PositionOrigin.Center);

                // Clicks pass false here, so the view does not jump while the user places the pin.
                if (bMoveMap)
                {
                    if (lr == null)
                    {
                        LocationRect r = new LocationRect(new Location { Latitude = location.Latitude, Longitude = location.Longitude }, new Location { Latitude = location.Latitude, Longitude = location.Longitude });
                        myMapCust.SetView(r);
                    }
                    else
                    {
                        myMapCust.SetView(lr);
                    }
                }
                return btnPin;
            }
            return null;
        }

        private void cbMouseGeocode_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // The pen cursor also tells the mouse handler that click-to-locate is on.
                myMapCust.Cursor = Cursors.Pen;
            }
            catch { }
        }

        private void cbMouseGeocode_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                myMapCust.Cursor = Cursors.Arrow;
            }
            catch { }
        }

        private void myMapCust_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The click point is taken relative to the inner map and converted to a geographic
                // location. Errors are swallowed, so a failed click leaves the address unchanged.
                if (myMapCust.Cursor == Cursors.Pen)
                {
                    NavigableMap map = sender as NavigableMap;
                    System.Windows.Point mousePosition = e.GetPosition(map.mapMain);
                    Location locationClickPoint = map.mapMain.ViewportPointToLocation(mousePosition);
                    var address = DataContext as NAddressLocation;
                    address.Latitude = locationClickPoint.Latitude;
                    address.Longitude = locationClickPoint.Longitude;
                    DisplayMapAddress(false, null);
                }
            }
            catch { }
        }

        private void myMap_Loaded(object sender, RoutedEventArgs e)
        {
            // In the designer the map is left without credentials and no pin is drawn.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            myMapCust = sender as NavigableMap;
            // A new provider is built from the ApplicationId of the app-wide MapCredentials
            // resource.
            ApplicationIdCredentialsProvider provider = new ApplicationIdCredentialsProvider(
                (((System.Windows.Application.Current as App).Resources["MapCredentials"] as ApplicationIdCredentialsProvider).ApplicationId));
            myMapCust.CredentialsProvider = provider;
            DisplayMapAddress(true, null);
        }
    }
}

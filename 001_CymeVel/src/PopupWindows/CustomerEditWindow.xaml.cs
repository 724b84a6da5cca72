/*
 * Edits the Customer held in DataContext. On load, the customer's address fields are copied into a
 * new NAddressLocation for _addressControl, and the funding-source combo is filled from the
 * application's ActiveFundingSourceList with the customer's current source selected. Picking a
 * funding source writes its id and name straight onto the customer. Closing copies the address
 * fields back from the address control's context. That copy runs on every close, Cancel included,
 * so the customer's address takes any edits either way.
 */
using SVModel;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using CymeVel.Tools;
using CymeVel.SVServiceReference;
using System.Media;
using System.ComponentModel.DataAnnotations;
using SchAlgoLib.Model;


namespace CymeVel.PopupWindows
{
    public partial class CustomerEditWindow : Window
    {
        public CustomerEditWindow()
        {
            // These handlers are attached before InitializeComponent, so they are in place before
            // the window can load.
            this.Closing += (new System.ComponentModel.CancelEventHandler(this.CustomerEditWindow_Closing));
            this.Loaded += new RoutedEventHandler(CustomerEditWindow_Loaded);
            this.Closed += new EventHandler(CustomerEditWindow_Closed);
            this.InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        private void CustomerEditWindow_Closed(object sender, EventArgs e)
        {
           
        }

        //Note: Address controll does not support data binding and does the binding in an manual manner.
        //we have to do the same with binding we provided to this control here
        private void CustomerEditWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Seven fields are copied back; the LocationName and Phone given to the address
            // control are not written to the customer.
            NAddressLocation adrLoc = (NAddressLocation)this._addressControl.DataContext;
            Customer currCustomer = (Customer)this.DataContext;
            currCustomer.Address = adrLoc.Address;
            currCustomer.Address1 = adrLoc.Address1;
            currCustomer.Latitude = adrLoc.Latitude;
            currCustomer.Longitude = adrLoc.Longitude;
            currCustomer.City = adrLoc.City;
            currCustomer.State = adrLoc.State;
            currCustomer.Zip = adrLoc.Zip;
        }       

        private void CustomerEditWindow_Loaded(object sender, RoutedEventArgs e)
        {
            //Setup Populate Funding Source
            Customer cust = (Customer)this.DataContext;
            
            //Setup Location and Address
            _addressControl.DataContext = new NAddressLocation
            {
                Address = cust.Address,            
                Address1 = cust.Address1,            
                City = cust.City,          
                Latitude = cust.Latitude,        
                Longitude = cust.Longitude,          
                LocationName = string.Empty,
                Phone = cust.Phone,          
                State = cust.State,
                Zip = cust.Zip

            };
            cboFundingCustomerSource.ItemsSource = ((App)Application.Current).ActiveFundingSourceList;
            // If no active source has the customer's id, FirstOrDefault gives null and the combo
            // is left with no selection.
            FundingSource FundingSource = (from x in ((App)Application.Current).ActiveFundingSourceList where x.FundingSourceId == cust.FundingSourceId select x).FirstOrDefault();
            cboFundingCustomerSource.SelectedItem = FundingSource;

        }

        /// <summary>
        /// On error the method returns and leaves both lists and the combo unchanged. A user with
        /// any FundingSourceIds sees only those sources, and an empty id list means the full result
        /// is used.
        /// </summary>
        void client_GetFundingSourcesCompleted(object sender, GetFundingSourcesCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                return;
            }
            //Filter Funding Source
            if (((App)Application.Current).User.FundingSourceIds.Count > 0)
            {
                ((App)Application.Current).FundingSourceList = CollectionUtils.ToObservableCollection<FundingSource>((from f in e.Result where ((App)Application.Current).User.FundingSourceIds.Contains(f.FundingSourceId) select f));
            }
            else
            {
                ((App)Application.Current).FundingSourceList = e.Result;
            }
            SetupFundingSource();
        }
        
        /// <summary>
        /// This binds FundingSourceList, not ActiveFundingSourceList, and selects the customer's
        /// source only when its id is positive.
        /// </summary>
        protected void SetupFundingSource()
        {
                        

            cboFundingCustomerSource.ItemsSource = ((App)Application.Current).FundingSourceList;
            Customer cust = (Customer)this.DataContext;
            if (cust.FundingSourceId != null && cust.FundingSourceId > 0)
            {
                try
                {
                    // First throws when no source has the id; the catch then leaves the combo with
                    // no selection.
                    cboFundingCustomerSource.SelectedItem = ((App)Application.Current).FundingSourceList.Where(x => x.FundingSourceId == cust.FundingSourceId).First();
                }
                catch
                {
                    //Direct to default item
                }
            }
        }

        #region :: Events ::
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }        

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void cboFundingSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Setting ItemsSource or clearing the selection raises this with a null SelectedItem,
            // which is ignored.
            FundingSource fs = (FundingSource)((ComboBox)sender).SelectedItem;
            if (fs == null)
            {
                return;
            }
            Customer cust = (Customer)this.DataContext;
            // The customer is changed at selection time, so it already holds the new source before
            // OK or Cancel is pressed.
            cust.FundingSourceId = fs.FundingSourceId;
            cust.FundingSourceName = fs.Name;
        }
        #endregion

        #region Map
        
        private void btnFindAddress_Click_1(object sender, RoutedEventArgs e)
        {
          
        }

        private void cbMouseGeocode_Checked(object sender, RoutedEventArgs e)
        {
           
        }

        private void cbMouseGeocode_Unchecked(object sender, RoutedEventArgs e)
        {          
        }

        private void myMap_MouseClick(object sender, MouseEventArgs e)
        {
        }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            WindowAnimationTool.TintWindows();
        }

        void Window_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }
                
        private void myMap_Loaded(object sender, RoutedEventArgs e)
        {
          
        }

        #endregion
                       
    }
}

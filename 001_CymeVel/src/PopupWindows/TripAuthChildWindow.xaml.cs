/*
 * Edits one TripAuthorization held in the window's DataContext, which the caller sets before the
 * window loads. On load, the controls are filled from that authorization: customer name or lookup,
 * trip-limit fields, count interval and funding source. For a saved authorization, a
 * report-service call also fetches the trips already counted against it. The checkbox, radio,
 * combo and lookup handlers write the user's choices straight back into the same object. OK and
 * Cancel set DialogResult, and the Closing handler validates the object on OK.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SVModel;
using CymeVel.ReportService;
using System.ComponentModel;
using CymeVel.Tools;
namespace CymeVel.PopupWindows;

public partial class TripAuthChildWindow : Window
{
    /// <summary>
    /// Write-only; the value is passed on to the customer lookup control rather than stored here.
    /// </summary>
    public int FundingSourceId
    {
        set { custLookupControl.FundingSourceId = value; }
    }
    public TripAuthChildWindow()
    {
        this.InitializeComponent();
        WindowStartupLocation = WindowStartupLocation.CenterScreen;
        this.Loaded += new RoutedEventHandler(TripAuthChildWindow_Loaded);
        custLookupControl.OnCustomerSelected += custLookupControl_OnCustomerSelected;
        this.Closing += TripAuthChildWindow_Closing;
        this.Closed += new EventHandler(TripAuthChildWindow_Closed);
    }
    void TripAuthChildWindow_Loaded(object sender, RoutedEventArgs e)
    {
        _textBlockTripsAssociated.Text = string.Empty;
        TripAuthorization tripAuth = (TripAuthorization)this.DataContext;
        // A customer id of zero means none is chosen yet, so the lookup control replaces the fixed
        // name; otherwise only the name shows.
        textBlockCustName.Visibility = (tripAuth.CustomerId == 0) ? Visibility.Collapsed : Visibility.Visible;
        custLookupControl.Visibility = (tripAuth.CustomerId == 0) ? Visibility.Visible : Visibility.Collapsed;
        // A NumTrip of zero stands for unlimited trips, so the allowed and remaining fields show
        // only for a positive limit and the Unlimited box is ticked for zero.
        _tbAllowedTrips.Visibility = _textBlockRemaining.Visibility = _textBoxTripRemaining.Visibility = (tripAuth.NumTrip > 0 ? Visibility.Visible : Visibility.Collapsed);
        _checkBoxUnlimited.IsChecked = (tripAuth.NumTrip == 0);
        // Any interval other than Total or Monthly leaves both radio buttons as they are in the
        // markup.
        switch(tripAuth.CountInterval)
        {
            case TripAuthorization.TripCountInterval.Total:
                radioTotal.IsChecked = true;
                break;
            case TripAuthorization.TripCountInterval.Monthly:
                radioMonth.IsChecked = true;
                break;
        }
        // Only a saved authorization has a non-empty AuthId, so a new one skips the count of trips
        // already booked against it.
        if (tripAuth.AuthId != Guid.Empty )
        {
            App app = ((App)Application.Current);
            ReportingServiceClient getTripsAssociatedProxy = ((App)Application.Current).GetReportServiceClient();
            getTripsAssociatedProxy.NumTripCountedAgainstAuthCompleted += getTripsAssociatedProxy_NumTripCountedAgainstAuthCompleted;
            getTripsAssociatedProxy.NumTripCountedAgainstAuthAsync(app.User.SVClientId, tripAuth.AuthId);

        }
        // Only active funding sources that require authorization are offered; if the
        // authorization's source is not among them, SelectedItem becomes null, which the
        // SelectionChanged handler ignores.
        cboFundingCustomerSource.ItemsSource = ((App)Application.Current).ActiveFundingSourceList.Where(x => x.RequireAuthorization).ToList();
        cboFundingCustomerSource.SelectedItem = ((App)Application.Current).ActiveFundingSourceList.Where(x => x.RequireAuthorization && x.FundingSourceId == tripAuth.FundingSourceId).FirstOrDefault();
    }

    /// <summary>
    /// On error or cancel the text stays empty and every field stays editable. With a result of 3
    /// the text reads "3 total trips associated", the text fields turn read-only and the start date
    /// is disabled, but admins keep allowed trips and miles editable.
    /// </summary>
    private void getTripsAssociatedProxy_NumTripCountedAgainstAuthCompleted(object? sender, NumTripCountedAgainstAuthCompletedEventArgs e)
    {
        if (e.Error != null || e.Cancelled)
        {
            return;
        }
        _textBlockTripsAssociated.Text = e.Result.ToString() + " total trips associated";
        if (e.Result > 0)
        {
            _tbDescription.IsReadOnly = _tbProcCode.IsReadOnly = _tbAllowedMiles.IsReadOnly = _tbAllowedTrips.IsReadOnly = _tbAuth.IsReadOnly = _tbCaseManager.IsReadOnly = _tbCaseManagerNumber.IsReadOnly = _tbComment.IsReadOnly = true;
            _datePickerFromDate.IsEnabled=false;
            if(((App)Application.Current).IsAdmin)
            {
                _tbAllowedTrips.IsReadOnly=_tbAllowedMiles.IsReadOnly = false;
            }
        }
    }

    void custLookupControl_OnCustomerSelected(object sender)
    {
        // The lookup control exposes the chosen customer through its DataContext; only its id is
        // copied onto the authorization.
        SVModel.Customer customer = (SVModel.Customer)custLookupControl.DataContext;
        TripAuthorization tripAuth = (TripAuthorization)this.DataContext;
        tripAuth.CustomerId = customer.CustomerId;
    }

    void TripAuthChildWindow_Closed(object sender, EventArgs e)
    {
        
    }
    /// <summary>
    /// Setting DialogResult in the button handlers closes the window and raises this event.
    /// Validation runs only for an OK result. The checks run in order, and the first failure shows
    /// its message and cancels the close, so later fields are reported only after the earlier one
    /// is fixed.
    /// </summary>
    void TripAuthChildWindow_Closing(object? sender, System.ComponentModel.CancelEventArgs e)
    {
        if (this.DialogResult is not null)
        {
            if (this.DialogResult.Value == true)
            {
                TripAuthorization tripAuth = (TripAuthorization)this.DataContext;
                // Both the id and the name are required; the funding source combo handler sets
                // them together.
                if (tripAuth.FundingSourceId == 0 || string.IsNullOrEmpty(tripAuth.FundingSourceName))
                {
                    MessageBox.Show("A Funding Source must be selected.");
                    e.Cancel = true;
                    return;
                }
                if (tripAuth.CustomerId == 0)
                {
                    MessageBox.Show("A Customer must be selected.");
                    e.Cancel = true;
                    return;
                }
                if (string.IsNullOrEmpty(tripAuth.Description))
                {
                    MessageBox.Show("'Description' is required");
                    e.Cancel = true;
                    return;
                }
                if (string.IsNullOrEmpty(tripAuth.AuthNo))
                {
                    MessageBox.Show("'Authorization Number' is required");
                    e.Cancel = true;
                    return;
                }
            }
        }
    }
    private void OKButton_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = true;
    }
    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = false;
    }

    private void radioTotal_Checked(object sender, RoutedEventArgs e)
    {
        TripAuthorization tripAuth = (TripAuthorization)this.DataContext;
        tripAuth.CountInterval = TripAuthorization.TripCountInterval.Total;
    }

    private void radioMonth_Checked(object sender, RoutedEventArgs e)
    {
        TripAuthorization tripAuth = (TripAuthorization)this.DataContext;
        tripAuth.CountInterval = TripAuthorization.TripCountInterval.Monthly;
    }

    /// <summary>
    /// Checking Unlimited zeroes the limit, matching the zero-means-unlimited rule used on load;
    /// any exception is swallowed.
    /// </summary>
    private void _checkBoxUnlimited_Checked(object sender, RoutedEventArgs e)
    {
        try
        {
            TripAuthorization tripAuth = (TripAuthorization)this.DataContext;
            tripAuth.NumTrip = 0;
            _textBlockRemaining.Visibility = _tbAllowedTrips.Visibility = _textBoxTripRemaining.Visibility = Visibility.Collapsed;
        }
        catch { }
    }

    private void _checkBoxUnlimited_Unchecked(object sender, RoutedEventArgs e)
    {
        try
        {
            TripAuthorization tripAuth = (TripAuthorization)this.DataContext;
            _textBlockRemaining.Visibility = _tbAllowedTrips.Visibility = _textBoxTripRemaining.Visibility = Visibility.Visible;
        }
        catch { }
    }

    private void cboFundingCustomerSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        try
        {
            FundingSource fundingSource = (FundingSource)((ComboBox)sender).SelectedItem;
            TripAuthorization tripAuth = (TripAuthorization)this.DataContext;
            if (fundingSource is not null && tripAuth is not null) 
            { 
                tripAuth.FundingSourceId = fundingSource.FundingSourceId; 
                tripAuth.FundingSourceName = fundingSource.Name; 
            }
        }
        catch { }
    }

    /// <summary>
    /// Tints the other application windows while this dialog is open; Window_Closed reverses it.
    /// </summary>
    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        WindowAnimationTool.TintWindows();
    }

    private void Window_Closed(object sender, EventArgs e)
    {
        WindowAnimationTool.UntintWindows();
    }
}

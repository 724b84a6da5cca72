/*
 * Expires a batch of trip authorizations by setting each one's ToDate to ExpireDate and sending
 * the updates to the service one at a time. The caller must set AuthList and ExpireDate before the
 * window loads, because the Loaded handler reads both. ExpireAuth sends one update, and its
 * completion handler starts the next, with _authIndex carrying the position between them. The run
 * stops at the end of the list or at the first failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SVModel;
using CymeVel.SVServiceReference;
using CymeVel.Tools;
namespace CymeVel.PopupWindows;

public partial class TripAuthExpireChildWindow1 : Window
{
    public List<TripAuthorization> AuthList { get; set; }
    public DateTime ExpireDate { get; set; }
    /// <summary>
    /// Index of the next authorization to send, which is also the 1-based number of the one in
    /// flight.
    /// </summary>
    private int _authIndex;
    public TripAuthExpireChildWindow1()
    {
        InitializeComponent();
        WindowStartupLocation = WindowStartupLocation.CenterScreen;
        Loaded += new RoutedEventHandler(TripAuthExpireChildWindow1_Loaded);
        Closed += new EventHandler(TripAuthExpireChildWindow1_Closed);
    }

    void TripAuthExpireChildWindow1_Closed(object sender, EventArgs e)
    {
        
    }

    void TripAuthExpireChildWindow1_Loaded(object sender, RoutedEventArgs e)
    {
        txtBlockMsg.Text = "Expire " + AuthList.Count.ToString() + " Authorizations on " + ExpireDate.ToShortDateString();
    }

    private void OKButton_Click(object sender, RoutedEventArgs e)
    {
        this.DialogResult = true;
    }
    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
        this.DialogResult = false;
    }

    private void btnExpire_Click(object sender, RoutedEventArgs e)
    {
        ExpireAuth(0);
    }

    private void ExpireAuth(int idx)
    {
        // Ends the chain once every item has been sent; an empty list sends nothing.
        if (idx == AuthList.Count)
        {
            return;
        }
        txtBlockMsg.Text = "Updating " + (idx + 1).ToString() + " of " + AuthList.Count.ToString();
        // For idx 0 in a list of 3, the message reads "Updating 1 of 3" and _authIndex becomes 1,
        // so the completion handler reports item 1 on failure and otherwise sends index 1 next.
        _authIndex = idx + 1;
        TripAuthorization tripAuth = AuthList[idx];
        tripAuth.ToDate = ExpireDate;

        CymeVel.SVServiceReference.Service1Client updateTripAuthProxy = ((App)Application.Current).GetSVServiceClient();
        updateTripAuthProxy.UpdateNewTripAutorizationCompleted += new EventHandler<CymeVel.SVServiceReference.UpdateNewTripAutorizationCompletedEventArgs>(updateTripAuthProxy_UpdateNewTripAutorizationCompleted);
        updateTripAuthProxy.UpdateNewTripAutorizationAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, tripAuth, ((App)Application.Current).User.Email);
    }



    void updateTripAuthProxy_UpdateNewTripAutorizationCompleted(object sender, CymeVel.SVServiceReference.UpdateNewTripAutorizationCompletedEventArgs e)
    {
        // A failed or cancelled update is reported and stops the run; otherwise it moves on to the next item.
        if (e.Error != null || e.Cancelled)
        {
            txtBlockMsg.Text = "Update failed on " + _authIndex.ToString() + " of " + AuthList.Count.ToString() + (e.Error != null ? ": " + e.Error.Message : "");
            return;
        }
        ExpireAuth(_authIndex);
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        WindowAnimationTool.TintWindows();
    }

    private void Window_Closed(object sender, EventArgs e)
    {
        WindowAnimationTool.UntintWindows();
    }
}

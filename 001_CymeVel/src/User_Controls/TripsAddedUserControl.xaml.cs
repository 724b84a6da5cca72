/*
 * Tracks the Guids of trips that were added or changed, split by whether the message came from the
 * API or from other users, and shows their counts in a tooltip on the incoming-changes button.
 * Outside code calls TripAdded or TripChanged, which record the Guid and rebuild the tooltip
 * through UpdateTripsAddedUI and AddToolTipRow. Clicking the button either opens a modal
 * IncommingChangesWindow, whose chosen view picks one list to raise through OnShowSpecificTrips,
 * or, when a chosen list is already shown, raises OnAllTripsRefresh to go back. The button text
 * doubles as the flag for which of these a click does.
 */
namespace CymeVel.User_Controls
{
    using CymeVel.PopupWindows;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using CymeVel.Tools;

    /// <summary>
    ///   Interaction logic for TripsAddedUserControl.xaml
    /// </summary>
    public partial class TripsAddedUserControl : UserControl
    {
        /// <summary>
        /// Raised with this control as sender when the user leaves a chosen list and returns to all
        /// trips.
        /// </summary>
        public delegate void AllTripsRefresh(object sender);
        public delegate void ShowSpecificTrips(object sender);  // Inputs will be List<Guid>  (of trips added/changed by other users)

        /// <summary>
        /// Each tracking list holds a Guid at most once, because TripAdded and TripChanged check
        /// Contains before adding; the getters return the live list, so changes made through them
        /// are counted on the next tooltip rebuild.
        /// </summary>
        private List<Guid> _tripsAddedByOthersList = new List<Guid>();
        public List<Guid> TripsAddedByOthersList
        {
            get { return _tripsAddedByOthersList; }
        }

        private List<Guid> _tripsChangedByOthersList = new List<Guid>();
        public List<Guid> TripsChangedByOthersList
        {
            get { return _tripsChangedByOthersList; }
        }

        private List<Guid> _tripsAddedThroughAPI = new List<Guid>();
        public List<Guid> TripsAddedThroughAPI
        {
            get { return _tripsAddedThroughAPI; }
        }

        private List<Guid> _tripsChangedThroughAPI = new List<Guid>();
        public List<Guid> TripsChangedThroughAPI
        {
            get { return _tripsChangedThroughAPI; }
        }

        /// <summary>
        /// Returned for the dialog's AllChangesFromAPI view; it gets no row in the tooltip.
        /// </summary>
        private List<Guid> _allTripsChangedThroughAPI = new List<Guid>();
        public List<Guid> AllTripsChangedThroughAPI
        {
            get { return _allTripsChangedThroughAPI; }
        }

        /// <summary>
        /// Set true once a list chosen in the dialog is shown, and false when the button switches
        /// back to all trips.
        /// </summary>
        public bool ShowingSpecificTrips { get; internal set; }

        public event AllTripsRefresh OnAllTripsRefresh;
        public event ShowSpecificTrips OnShowSpecificTrips;

        // used to store the list that is currently being displayed
        public List<Guid> CurrentSpecificTripsList { get; private set; }
        

        /// <summary>
        /// Called by someone else, adds the trip to either the other user/api list, then updates UI
        /// </summary>
        /// <param name="tripGUID"></param>
        /// <param name="msgSource"></param>
        public void TripAdded(Guid tripGUID, TripMsgInfo.MsgSource msgSource)
        {
            // Any source other than API counts as another user's. The Contains check keeps repeats
            // out, so adding the same trip twice from the API leaves that count at 1 and the
            // tooltip shows distinct trips.
            if (msgSource == TripMsgInfo.MsgSource.API)
            {
                if(TripsAddedThroughAPI.Contains(tripGUID) == false)
                {
                    TripsAddedThroughAPI.Add(tripGUID);
                }
            }
            else
            {
                if(!TripsAddedByOthersList.Contains(tripGUID))
                {
                    TripsAddedByOthersList.Add(tripGUID);
                }
            }

            // Rebuilt after every call, even when the Guid was already present.
            UpdateTripsAddedUI();
        }

        /// <summary>
        /// Called by someone else, adds the trip to either the other user/api list, then updates UI
        /// </summary>
        /// <param name="tripGUID"></param>
        /// <param name="msgSource"></param>
        public void TripChanged(Guid tripGUID, TripMsgInfo.MsgSource msgSource)
        {
            // Changes go to lists separate from additions, so one trip can be counted both as
            // added and as changed.
            if (msgSource == TripMsgInfo.MsgSource.API)
            {
                if (TripsChangedThroughAPI.Contains(tripGUID) == false)
                {
                    TripsChangedThroughAPI.Add(tripGUID);
                }
            }
            else
            {
                if (!TripsChangedByOthersList.Contains(tripGUID))
                {
                    TripsChangedByOthersList.Add(tripGUID);
                }
            }

            UpdateTripsAddedUI();
        }

        public TripsAddedUserControl()
        {
            this.InitializeComponent();
        }

        private void ResetTripsAddedUI()
        {
        }

        /// <summary>
        /// Builds the tool tip and shows the incoming changes button with different styling base on whether changes/additions have occurred
        /// </summary>
        private void UpdateTripsAddedUI()
        {
            // A new two-column grid is built on each call and replaces the old tooltip, so counts
            // stay current and rows for lists that are now empty drop out.
            Grid toolTipGrid = new Grid();
            toolTipGrid.ColumnDefinitions.Add(new ColumnDefinition());
            toolTipGrid.ColumnDefinitions.Add(new ColumnDefinition());

            // The order of these calls sets the row order in the tooltip.
            AddToolTipRow(toolTipGrid, _tripsAddedByOthersList, "Trips added by others");
            AddToolTipRow(toolTipGrid, _tripsChangedByOthersList, "Trips changed by others");
            AddToolTipRow(toolTipGrid, _tripsAddedThroughAPI, "Trips added through API");
            AddToolTipRow(toolTipGrid, _tripsChangedThroughAPI, "Trips changed through API");

            // If every list is empty, the tooltip is an empty grid.
            tbIncomingChanges.ToolTip = toolTipGrid;
        }

        private void AddToolTipRow(Grid toolTipGrid, List<Guid> tripList, string lable)
        {
            // Empty lists add no row, so the row indexes of the rows that are shown stay
            // contiguous.
            if (tripList.Count > 0)
            {
                TextBlock tolTipLabel = new TextBlock();
                tolTipLabel.Margin = new Thickness(2, 2, 2, 2);
                tolTipLabel.Text = lable;

                TextBlock tolTipValue = new TextBlock();
                tolTipValue.Margin = new Thickness(2, 2, 2, 2);
                tolTipValue.Text = tripList.Count.ToString();

                // The row is added before it is indexed, so Count - 1 is the new row. For example,
                // the second non-empty list lands in row 1, with its label in the default column 0
                // and its count in column 1.
                toolTipGrid.RowDefinitions.Add(new RowDefinition());

                tolTipLabel.SetValue(Grid.RowProperty, (toolTipGrid.RowDefinitions.Count - 1));
                tolTipValue.SetValue(Grid.RowProperty, (toolTipGrid.RowDefinitions.Count - 1));
                tolTipValue.SetValue(Grid.ColumnProperty, 1);

                toolTipGrid.Children.Add(tolTipLabel);
                toolTipGrid.Children.Add(tolTipValue);
            }
        }

        /// <summary>
        /// Builds the tooltip on load, so trips recorded before the control appeared are counted.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateTripsAddedUI();
        }

        private void BtnTripChanges_Click(object sender, RoutedEventArgs e)
        {
            // The button text works as its mode: "Previous List" means a chosen list is shown and
            // a click returns to all trips, while any other text opens the dialog.
            if(tbIncomingChanges.Text == "Previous List")
            {
                tbIncomingChanges.Foreground = new SolidColorBrush(System.Windows.Media.Colors.White);
                borderChangeText.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(183, 15, 10));
                
                ShowingSpecificTrips = false;
                // The null-conditional skips the call when no handler is attached.
                OnAllTripsRefresh?.Invoke(this);
                tbIncomingChanges.Text = "Incoming Changes...";
            }
            else
            {
                // show popup list
                IncommingChangesWindow changesWin = new IncommingChangesWindow();
                // Closed is hooked before ShowDialog, which blocks until the window closes, so the
                // handler runs before this method returns.
                changesWin.Closed += IncomingChangeWindow_Closed;
                changesWin.TripsAddedUserControl = this;
                changesWin.ShowDialog();
            }
        }

        private void IncomingChangeWindow_Closed(object sender, EventArgs e)
        {
            IncommingChangesWindow incomingChanges = (IncommingChangesWindow)sender;

            // A cancelled dialog (DialogResult false or null) leaves the mode unchanged, but the
            // tooltip is still rebuilt below.
            if(incomingChanges.DialogResult == true)
            {
                List<Guid> tripList = null;
                
                // If SelectedView matches no case, tripList stays null, and that null is stored
                // and sent to subscribers.
                switch (incomingChanges.SelectedView)
                {
                    case IncommingChangesWindow.WhatToView.TripsAddedByAPI:

                        tripList = TripsAddedThroughAPI;

                        break;
                    case IncommingChangesWindow.WhatToView.TripsAddedByOthers:

                        tripList = TripsAddedByOthersList;

                        break;
                    case IncommingChangesWindow.WhatToView.TripsChangedByOthers:

                        tripList = TripsChangedByOthersList;

                        break;
                    case IncommingChangesWindow.WhatToView.TripsChangedByAPI:

                        tripList = TripsChangedThroughAPI;

                        break;
                    case IncommingChangesWindow.WhatToView.AllChangesFromAPI:
                        tripList = AllTripsChangedThroughAPI;

                        break;
                }

                // Stores the list object itself rather than a copy, so trips added to that list
                // later also appear through this property.
                CurrentSpecificTripsList = tripList;

                // The chosen list is passed in the sender argument.
                OnShowSpecificTrips?.Invoke(tripList);
                
                tbIncomingChanges.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Black);
                borderChangeText.Background = new SolidColorBrush(System.Windows.Media.Colors.LightGreen);
                tbIncomingChanges.Text = "Previous List";

                ShowingSpecificTrips = true;
            }

            // Runs whatever the dialog result was.
            UpdateTripsAddedUI();
        }

    }
}

/*
 * Renders one trip as a row of the six-row trip sheet, reading everything from the SchTrip set as
 * DataContext. SetUI runs in the constructor and again on Loaded. With the parameterless
 * constructor and no DataContext, it does nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace CymeVel.User_Controls {
	/// <summary>
	/// Interaction logic for MTMTexasTripSheetRow.xaml
	/// </summary>
	public partial class MTMTexasTripSheetRow : UserControl {
		public MTMTexasTripSheetRow(Model.SchTrip trip) {
			this.InitializeComponent();
			this.DataContext = trip;
			SetUI();
			Loaded += MTMTexasTripSheetRow_Loaded;
		}


		public MTMTexasTripSheetRow() {
			this.InitializeComponent();
			Loaded += MTMTexasTripSheetRow_Loaded;
		}

		void MTMTexasTripSheetRow_Loaded(object sender, RoutedEventArgs e) {
			SetUI();
		}

		void SetUI() {
			Model.SchTrip trip = (Model.SchTrip)this.DataContext;
			if (trip == null)
				return;

			// The pickup signature is preferred over the dropoff one. With neither, the signature
			// border keeps its current content.
			Image img = new Image();
			if (trip.PickupEvent.SignatureImage != null)
				img.SetValue(Image.SourceProperty, trip.PickupEvent.SignatureImage);
			else if (trip.DropoffEvent.SignatureImage != null)
				img.SetValue(Image.SourceProperty, trip.DropoffEvent.SignatureImage);
			else
				img = null;
			if (img != null)
				borderClientSig.Child = img;

			// A dropoff deadline marks the trip as leg "A". The time goes in the PM column when
			// its hour is 12 or later, and in the AM column otherwise.
			if (trip.DropoffEvent.NoLaterThan != null) {
				textBlockLeg.Text = "A";
				if (((DateTime)trip.DropoffEvent.NoLaterThan).Hour >= 12) // PM
					textBlockApptTimePM.Text = ((DateTime)trip.DropoffEvent.NoLaterThan).ToString(((App)Application.Current).TimeFormatString);
				else // AM
					textBlockApptTimeAM.Text = ((DateTime)trip.DropoffEvent.NoLaterThan).ToString(((App)Application.Current).TimeFormatString);
			} else {
				// Without a deadline the trip is leg "B", and the PM column shows the fixed text
				// "11:59".
				textBlockApptTimePM.Text = "11:59";
				textBlockLeg.Text = "B";
			}
			// A dry run is marked as a no-show. Otherwise the trip counts as completed only when
			// both the dropoff and the pickup have a perform or arrive time.
			if (trip.IsDryRun)
				textBoxNoShowCheck.Text = "X";
			else if (trip.DropoffEvent.PerformDateTime != null || trip.DropoffEvent.ArriveDateTime != null) {
				if (trip.PickupEvent.PerformDateTime != null || trip.PickupEvent.ArriveDateTime != null) {
					textBoxCompletedCheck.Text = "X";
				}
			}
		}
	}
}

/*
 * Lays out a weekly trip sheet as a grid. The header is filled once in the constructor, and each
 * trip becomes its own 13-column child grid in gridContent. AddRow ties the trip's pickup and
 * dropoff events back to that child grid. When either event raises PropertyChanged, the whole row
 * is rebuilt from the trip, so the cells follow later edits. The driver signature is watched the
 * same way and is redrawn whenever SignatureImage changes.
 */
using CymeVel.Model;
using CymeVel.Tools;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CymeVel.User_Controls {
	/// <summary>
	/// Interaction logic for LogisticareTripSheetVA.xaml
	/// </summary>
	public partial class LogisticareTripSheetVA : System.Windows.Controls.UserControl {
		public LogisticareTripSheetVA() {
			this.InitializeComponent();
		}

		public LogisticareTripSheetVA(DateTime sheetDate, DateTime sheetDateTo, string strProvider, string driverName, string vin, EmployeeTrips driverSig, string fundingSourceAccountNum, string runPullOutTime, string runPullInTime) {
			this.InitializeComponent();

			// Saturday is DayOfWeek 6, so this moves the date forward to the Saturday of its own
			// week. For example, a Wednesday (3) gets 3 days added, a Saturday gets 0 and a Sunday
			// (0) gets 6.
			int diffDay = 6 - (int)sheetDateTo.DayOfWeek;
			this.textBlockLastDayBilled.Text = sheetDateTo.AddDays(diffDay).ToShortDateString();
			this.textBlockVIN.Text = vin;
			// The chained assignment writes the same driver name into both text blocks.
			this._textBlockDriverName2.Text = this.textBlockDriver.Text = driverName;
			this.textBlockProviderName.Text = strProvider;
			this.textBoxFundingSourceAccountNum.Text = fundingSourceAccountNum;
			this._tbRunPullOutTime.Text = runPullOutTime;
			this._tbRunPullInTime.Text = runPullInTime;

			// The subscription lets a signature captured after the sheet is built still appear on
			// it.
			if (driverSig != null) {
				driverSig.PropertyChanged += driverSig_PropertyChanged;
				DrawDriverSignature(driverSig);
			}
		}

		void driverSig_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			if (e.PropertyName == "SignatureImage")
				DrawDriverSignature((EmployeeTrips)sender);
		}

		/// <summary>
		/// A null SignatureImage leaves whatever the border already shows. Otherwise the border's
		/// child is replaced with a new Image.
		/// </summary>
		void DrawDriverSignature(EmployeeTrips driverSig) {
			if (driverSig.SignatureImage != null) {
				Image imgDriver = new Image();
				imgDriver.SetValue(Image.SourceProperty, driverSig.SignatureImage);
				imgDriver.SetValue(Image.MinHeightProperty, 40.0);
				this.borderDriverSigImage.Child = imgDriver;
			}
		}

		/// <summary>
		/// There is one width per column, and both row builders loop exactly 13 times over this
		/// array. Index 12 is the wide client-signature column.
		/// </summary>
		readonly double[] _colWidth = new double[13] { 75.0, 100.0, 130.0, 30.0, 30.0, 70.0, 70.0, 70.0, 55.0, 55.0, 70.0, 70.0, 150.0 };
		/// <summary>
		/// Fills a row with empty bordered cells so the sheet can be padded out to a fixed size.
		/// </summary>
		public void AddBlankRow(int height) {
			Grid gridRow = new Grid();
			gridRow.Height = height;
			for (int index = 0; index < 13; index++) {
				ColumnDefinition col = new ColumnDefinition();
				col.Width = new GridLength(_colWidth[index]);
				gridRow.ColumnDefinitions.Add(col);

				Border border = new Border();
				border.SetValue(Border.BorderBrushProperty, new SolidColorBrush(Colors.Black));
				border.SetValue(Border.BorderThicknessProperty, new Thickness(1, 1, 1, 1));
				border.SetValue(Grid.ColumnProperty, index);
				gridRow.Children.Add(border);
			}

			this.gridContent.RowDefinitions.Add(new RowDefinition());
			// The row index is the current child count. It lines up with the RowDefinition just
			// added only while every row contributes exactly one child.
			gridRow.SetValue(Grid.RowProperty, this.gridContent.Children.Count);
			this.gridContent.Children.Add(gridRow);
		}

		public void AddRow(SchTrip trip) {
			Grid gridRow = new Grid();
			gridRow.DataContext = trip;
			// Pointing each event's DataContext at the row grid is what lets
			// SchEvent_PropertyChanged find the grid, and through the grid's DataContext, the
			// trip.
			trip.PickupEvent.DataContext = gridRow;
			trip.DropoffEvent.DataContext = gridRow;
			trip.PickupEvent.PropertyChanged += SchEvent_PropertyChanged;
			trip.DropoffEvent.PropertyChanged += SchEvent_PropertyChanged;

			RowDefinition rowDef = new RowDefinition();
			// The configured row height is used only when it lies between 15 and 150 inclusive;
			// anything else falls back to 35. For example, 10 gives 35 and 60 gives 60.
			GridLength height = new GridLength((TripSheetDisplayOptions.LogisticareStandardHeader.RowHeight >= 15 && TripSheetDisplayOptions.LogisticareStandardHeader.RowHeight <= 150) ? TripSheetDisplayOptions.LogisticareStandardHeader.RowHeight : 35);
			rowDef.Height = height;

			PopulateGridRow(gridRow, trip);

			this.gridContent.RowDefinitions.Add(rowDef);
			gridRow.SetValue(Grid.RowProperty, this.gridContent.Children.Count);
			this.gridContent.Children.Add(gridRow);
		}

		/// <summary>
		/// Any property change on either event rebuilds the whole row, not only the cell that
		/// changed.
		/// </summary>
		void SchEvent_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			Grid grid = (Grid)((SchEvent)sender).DataContext;
			SchTrip trip = (SchTrip)grid.DataContext;

			PopulateGridRow(grid, trip);
		}

		/// <summary>
		/// The row is cleared first, so calling this again on a populated row rebuilds it instead
		/// of stacking duplicate cells. Every column gets a bordered TextBlock except column 12,
		/// which gets an Image.
		/// </summary>
		void PopulateGridRow(Grid gridRow, SchTrip trip) {
			gridRow.ColumnDefinitions.Clear();
			gridRow.Children.Clear();

			for (int index = 0; index < 13; index++) {
				ColumnDefinition col = new ColumnDefinition();
				col.Width = new GridLength(_colWidth[index]);
				gridRow.ColumnDefinitions.Add(col);

				TextBlock tb = null;
				Image imgSig = null;
				if (index != 12) {// need to handle image for clent sig
					tb = new TextBlock();
					tb.SetValue(TextBlock.MarginProperty, new Thickness(4, 4, 4, 4));
					tb.TextWrapping = TextWrapping.Wrap;
					tb.VerticalAlignment = VerticalAlignment.Top;
					tb.HorizontalAlignment = HorizontalAlignment.Left;
				} else
					imgSig = new Image();

				Border border = new Border();
				border.SetValue(Border.BorderBrushProperty, new SolidColorBrush(Colors.Black));
				border.SetValue(Border.BorderThicknessProperty, new Thickness(1, 1, 1, 1));
				border.SetValue(Grid.ColumnProperty, index);
				String fmt = UtilTool.GetMileagePrecisionToString();

				switch (index) {
					case 0: tb.Text = trip.ServiceDate.ToShortDateString();
						break;
					case 1: tb.Text = trip.AuthorizationNumber;
						break;

					case 2: tb.Text = trip.TripCustomer.NameSummary;
						break;
					// Takes the first character of the space type; an empty or missing SpaceType
					// shows nothing.
					case 3: tb.Text = string.IsNullOrEmpty(trip.PickupEvent.SpaceType) ? string.Empty : trip.PickupEvent.SpaceType.Substring(0, 1);
						break;
					case 4: tb.Text = trip.IsDryRun ? "X" : string.Empty;
						break;
					case 5: tb.Text = trip.PickupEvent.PerformDateTime == null ?
							string.Empty :
							((DateTime)trip.PickupEvent.PerformDateTime).ToString(((App)Application.Current).TimeFormatString);
						break;

					case 6: tb.Text = trip.DropoffEvent.PerformDateTime == null ?
							string.Empty :
							((DateTime)trip.DropoffEvent.PerformDateTime).ToString(((App)Application.Current).TimeFormatString);
						break;

					case 7: tb.Text = trip.WillCallTime == null ?
							string.Empty :
							((DateTime)trip.WillCallTime).ToString(((App)Application.Current).TimeFormatString);
						break;

					case 8: tb.Text = trip.ImportedDistance.ToString(fmt);
						break;

					// Column 9 is always left blank.
					case 9: tb.Text = string.Empty;
						break;

					// The charge is hidden when the current user has HideChargeInfo set or the
					// trip has no charge. Otherwise Decimal.Round keeps 2 places with banker's
					// rounding, so 12.345 shows as 12.34.
					case 10: tb.Text = ((App)Application.Current).User.HideChargeInfo
							|| trip.TripCharge == null ?
							string.Empty :
							System.Decimal.Round((decimal)trip.TripCharge, 2).ToString();
						break;

					case 11: tb.Text = trip.AdditionalPassengers;
						break;

					case 12: //client sig, could be on either the pu or do
						// The pickup signature wins over the dropoff one. With neither present,
						// the image is dropped and the cell is left as an empty border.
						if (trip.PickupEvent.SignatureImage != null)
							imgSig.SetValue(Image.SourceProperty, trip.PickupEvent.SignatureImage);
						else if (trip.DropoffEvent.SignatureImage != null)
							imgSig.SetValue(Image.SourceProperty, trip.DropoffEvent.SignatureImage);
						else
							imgSig = null;
						break;
				}

				if (tb != null)
					border.Child = tb;
				else if (imgSig != null)
					border.Child = imgSig;

				gridRow.Children.Add(border);
			}
		}

		/// <summary>
		/// Removes the most recently added child of gridContent, which is the last row grid added
		/// by AddRow or AddBlankRow.
		/// </summary>
		public void RemoveLastRow() {
			this.gridContent.Children.RemoveAt(this.gridContent.Children.Count - 1);
		}
	}
}

using CymeVel.Model;
using CymeVel.Tools;
using SchAlgoLib.Model;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace CymeVel.User_Controls
{
	public partial class TripLegsReportPage : UserControl
	{
		public TripLegsReportPage(bool includeFundingSourceWithComment, double printableWidth)
		{
			this._includeFundingSourceWithComment = includeFundingSourceWithComment;
			this.InitializeComponent();
			this.gridContent.Width = printableWidth - 40.0;
			this.gridHeader.Width = printableWidth - 40.0;
			this.gridCOntent1.Width = printableWidth - 40.0;
		}

		public void SetHeaderAndFooter(string header, string footer, int pageNum)
		{
			this.textBlockHeader.Text = header;
			this.footerTextBlock.Text = footer;
			this.textBlockPageNum.Text = "Page " + pageNum.ToString();
		}

		public void AddRow(SchTrip trip)
		{
			Grid grid = new Grid
			{
				Height = 75.0
			};
			double[] columnWidths = new double[]
			{
				75.0,
				60.0,
				40.0,
				50.0,
				75.0,
				120.0,
				120.0,
				40.0
			};
			string mileagePrecisionToString = UtilTool.GetMileagePrecisionToString();
			for (int i = 0; i < 9; i++)
			{
				grid.ColumnDefinitions.Add(new ColumnDefinition
				{
					Width = ((i < 8) ? new GridLength(columnWidths[i]) : new GridLength(100.0, GridUnitType.Star))
				});
				TextBlock textBlock = new TextBlock();
				textBlock.SetValue(FrameworkElement.MarginProperty, new Thickness(4.0, 4.0, 4.0, 4.0));
				textBlock.TextWrapping = TextWrapping.Wrap;
				textBlock.VerticalAlignment = VerticalAlignment.Top;
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				Border border = new Border();
				border.SetValue(Border.BorderBrushProperty, new SolidColorBrush(Colors.Black));
				border.SetValue(Border.BorderThicknessProperty, new Thickness(1.0));
				border.SetValue(Grid.ColumnProperty, i);
				switch (i)
				{
				case 0:
					textBlock.Text = trip.RunName;
					break;
				case 1:
				{
					DateTime dateTime = DateTime.MinValue;
					if (trip.PickupEvent.ReqTime != null)
					{
						dateTime = trip.PickupEvent.ReqTime.Value;
					}
					else if (trip.PickupEvent.NoSoonerThan != null)
					{
						dateTime = trip.PickupEvent.NoSoonerThan.Value;
					}
					else if (trip.DropoffEvent.ReqTime != null)
					{
						dateTime = trip.DropoffEvent.ReqTime.Value;
					}
					else if (trip.DropoffEvent.NoSoonerThan != null)
					{
						dateTime = trip.DropoffEvent.NoSoonerThan.Value;
					}
					else if (trip.DropoffEvent.NoLaterThan != null)
					{
						dateTime = trip.DropoffEvent.NoLaterThan.Value;
					}
					textBlock.Text = dateTime.ToShortTimeString();
					break;
				}
				case 2:
					textBlock.Text = ((trip.TheTripType == RunEventEnum.TripType.Appointment) ? "A" : "R");
					break;
				case 3:
					textBlock.Text = trip.PickupEvent.SpaceType;
					break;
				case 4:
					textBlock.Text = trip.TripCustomer.NameSummary;
					break;
				case 5:
					textBlock.Text = trip.PickupEvent.EventLocation.AddressSummary + (string.IsNullOrEmpty(trip.PickupEvent.Phone) ? string.Empty : (" " + trip.PickupEvent.Phone));
					textBlock.FontSize = 9.25;
					break;
				case 6:
					textBlock.Text = trip.DropoffEvent.EventLocation.AddressSummary + (string.IsNullOrEmpty(trip.DropoffEvent.Phone) ? string.Empty : (" " + trip.DropoffEvent.Phone));
					textBlock.FontSize = 9.25;
					break;
				case 7:
					textBlock.Text = trip.EstimatedDistance.ToString(mileagePrecisionToString);
					break;
				case 8:
				{
					string fundingSourceName = (this._includeFundingSourceWithComment && trip.FundingSource != null) ? trip.FundingSource.Name : string.Empty;
					string comments = (trip.PickupEvent.Comment + "\n" + trip.DropoffEvent.Comment).Trim();
					textBlock.TextWrapping = TextWrapping.Wrap;
					textBlock.Text = ((!string.IsNullOrEmpty(fundingSourceName)) ? (fundingSourceName + ((!string.IsNullOrEmpty(comments.Trim())) ? "\n" : string.Empty)) : string.Empty) + ((!string.IsNullOrEmpty(comments.Trim())) ? comments.Trim() : string.Empty);
					break;
				}
				}
				border.Child = textBlock;
				grid.Children.Add(border);
			}
			this.gridContent.RowDefinitions.Add(new RowDefinition());
			grid.SetValue(Grid.RowProperty, this.gridContent.Children.Count);
			this.gridContent.Children.Add(grid);
		}

		public void RemoveLastRow()
		{
			this.gridContent.Children.RemoveAt(this.gridContent.Children.Count - 1);
		}

		private bool _includeFundingSourceWithComment;
	}
}

/*
 * Draws a location marker ellipse that takes an optional fill colour and can pulse. Both FillColor
 * and DoPulse are read only in the Loaded handler, so they must be set before the control loads.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace CymeVel.User_Controls {
	/// <summary>
	/// Interaction logic for MapLocControl1.xaml
	/// </summary>
	public partial class MapLocControl1 : UserControl {
		Storyboard Storyboard1;
		public bool DoPulse { get; set; }
		public SolidColorBrush FillColor { get; set; }
		public MapLocControl1() {
			this.InitializeComponent();
			Loaded += MapLocControl1_Loaded;
		}

		void MapLocControl1_Loaded(object sender, RoutedEventArgs e) {
			if (FillColor != null)
				this.ellipseLoc.Fill = FillColor;

			// Pulsing shrinks the ellipse to 5 by 4 and runs the "Storyboard1" resource,
			// auto-reversed, for 30 repetitions. If the resource is not found, no animation runs.
			if (DoPulse) {
				ellipseLoc.Height = 5;
				ellipseLoc.Width = 4;
				Storyboard1 = ((Storyboard)(this.TryFindResource("Storyboard1")));
				if (Storyboard1 != null) {
					Storyboard1.AutoReverse = true;
					Storyboard1.RepeatBehavior = new RepeatBehavior(30.0);
					Storyboard1.Begin();
				}
			}
		}
	}
}

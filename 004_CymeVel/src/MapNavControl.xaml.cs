#if NATION
using DaltaLio;
#endif
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CymeVel
{
	public partial class MapNavControl : UserControl
	{
		public MapNavControl()
		{
			this.InitializeComponent();
			
			RoadButton.TextDecorations = System.Windows.TextDecorations.Underline;
			RoadButton.FontWeight = System.Windows.FontWeights.Bold;
		}

		private void buttonCollapse_Click(object sender, RoutedEventArgs e)
		{
			((System.Windows.Media.Animation.Storyboard)this.TryFindResource("StoryboardColapse")).Begin();
		}

		private void button_Click(object sender, RoutedEventArgs e)
		{

		}

		private void buttonExpand_Click(object sender, RoutedEventArgs e)
		{
			((System.Windows.Media.Animation.Storyboard)this.TryFindResource("StoryboardExpand")).Begin();
		}
		
		private void zoomslider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			if (SliderChanged != null)
			{
				SliderChanged(sender, e.NewValue);
			}
		}

		public event MouseButtonEventHandler RoadClick;
		public event MouseButtonEventHandler AerialClick;

		public event EventHandler<double> SliderChanged;

		private void AerialButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			AerialButton.TextDecorations = System.Windows.TextDecorations.Underline;
			AerialButton.FontWeight = System.Windows.FontWeights.Bold;
			RoadButton.TextDecorations = null;
			RoadButton.FontWeight = System.Windows.FontWeights.Normal;
			if (AerialClick != null)
			{
				AerialClick(sender, e);
			}
		}

		private void RoadButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			RoadButton.TextDecorations = System.Windows.TextDecorations.Underline;
			RoadButton.FontWeight = System.Windows.FontWeights.Bold;
			AerialButton.TextDecorations = null;
			AerialButton.FontWeight = System.Windows.FontWeights.Normal;
			if (RoadClick != null)
			{
				RoadClick(sender, e);
			}
		}
	}
}

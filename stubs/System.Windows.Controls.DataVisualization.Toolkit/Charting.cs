// Stand-in for the WPF Toolkit's charts: a chart shows its title and each series as a plain list of
// "independent value: dependent value" rows read through the series' value paths; it draws no plot.
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.Windows.Markup;

namespace System.Windows.Controls.DataVisualization.Charting
{
    [ContentProperty("Series")]
    public class Chart : ContentControl
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title", typeof(object), typeof(Chart), new PropertyMetadata(null));

        private readonly ObservableCollection<DataPointSeries> _series = new ObservableCollection<DataPointSeries>();

        public Chart()
        {
            StackPanel panel = new StackPanel();
            TextBlock title = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center, FontWeight = FontWeights.Bold };
            title.SetBinding(TextBlock.TextProperty, new Binding("Title") { Source = this });
            panel.Children.Add(title);
            _series.CollectionChanged += (s, e) =>
            {
                if (e.NewItems != null)
                {
                    foreach (DataPointSeries series in e.NewItems)
                    {
                        panel.Children.Add(series);
                    }
                }
                if (e.OldItems != null)
                {
                    foreach (DataPointSeries series in e.OldItems)
                    {
                        panel.Children.Remove(series);
                    }
                }
            };
            Content = new ScrollViewer { Content = panel, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        }

        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// The toolkit types this collection as Collection&lt;ISeries&gt;; this stub takes only
        /// DataPointSeries, and adding one puts it into the StackPanel under the title.
        /// </summary>
        public Collection<DataPointSeries> Series { get { return _series; } }
    }

    /// <summary>
    /// In the toolkit this class derives from Series and plots its points; here it is a
    /// HeaderedItemsControl whose header is the Title and whose items each show as one text row.
    /// </summary>
    public abstract class DataPointSeries : HeaderedItemsControl
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title", typeof(object), typeof(DataPointSeries), new PropertyMetadata(null, (d, e) => ((DataPointSeries)d).Header = e.NewValue));

        public static readonly DependencyProperty IndependentValuePathProperty = DependencyProperty.Register(
            "IndependentValuePath", typeof(string), typeof(DataPointSeries), new PropertyMetadata(null, (d, e) => ((DataPointSeries)d).BuildTemplate()));

        public static readonly DependencyProperty DependentValuePathProperty = DependencyProperty.Register(
            "DependentValuePath", typeof(string), typeof(DataPointSeries), new PropertyMetadata(null, (d, e) => ((DataPointSeries)d).BuildTemplate()));

        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public string IndependentValuePath
        {
            get { return (string)GetValue(IndependentValuePathProperty); }
            set { SetValue(IndependentValuePathProperty, value); }
        }

        public string DependentValuePath
        {
            get { return (string)GetValue(DependentValuePathProperty); }
            set { SetValue(DependentValuePathProperty, value); }
        }

        private void BuildTemplate()
        {
            FrameworkElementFactory row = new FrameworkElementFactory(typeof(TextBlock));
            MultiBinding text = new MultiBinding { StringFormat = "{0}: {1}" };
            text.Bindings.Add(new Binding(IndependentValuePath ?? string.Empty));
            text.Bindings.Add(new Binding(DependentValuePath ?? string.Empty));
            row.SetBinding(TextBlock.TextProperty, text);
            ItemTemplate = new DataTemplate { VisualTree = row };
        }
    }

    public class ColumnSeries : DataPointSeries
    {
    }

    public class BarSeries : DataPointSeries
    {
    }

    public class AreaSeries : DataPointSeries
    {
    }

    public class PieSeries : DataPointSeries
    {
    }
}

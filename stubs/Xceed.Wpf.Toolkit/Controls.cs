// Stand-in for the Extended WPF Toolkit (Xceed.Wpf.Toolkit): plain WPF controls with the members the client uses.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Xceed.Wpf.Toolkit.Primitives;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>A text box that shows a hint while it is empty.</summary>
    public class WatermarkTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register(
            "Watermark", typeof(object), typeof(WatermarkTextBox), new PropertyMetadata(null, (d, e) => ((WatermarkTextBox)d).ShowWatermark()));

        public WatermarkTextBox()
        {
            TextChanged += (s, e) => ShowWatermark();
        }

        public object Watermark
        {
            get { return GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }

        /// <summary>
        /// The hint shows whenever the text is empty, focused or not, whereas Xceed's
        /// WatermarkTextBox by default hides the watermark once the box has focus.
        /// </summary>
        private void ShowWatermark()
        {
            if (string.IsNullOrEmpty(Text) && Watermark != null)
            {
                Background = new VisualBrush(new TextBlock { Text = Watermark.ToString(), Foreground = Brushes.Gray, Margin = new Thickness(2, 0, 0, 0) })
                {
                    Stretch = Stretch.None,
                    AlignmentX = AlignmentX.Left
                };
            }
            else
            {
                ClearValue(BackgroundProperty);
            }
        }
    }

    /// <summary>A date and time typed as text.</summary>
    public class DateTimePicker : DateTimeInputBase
    {
        public DateTimePicker() : base("g") { }
    }

    /// <summary>A time of day typed as text.</summary>
    public class TimePicker : DateTimeInputBase
    {
        public TimePicker() : base("t") { }
    }

    /// <summary>Picks a color from the named colors.</summary>
    public class ColorPicker : ComboBox
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
            "SelectedColor", typeof(Color?), typeof(ColorPicker), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// A drop-down list of the named Colors. Here, setting SelectedColor from code does not
        /// select an item, while Xceed's ColorPicker shows whatever SelectedColor holds.
        /// </summary>
        public ColorPicker()
        {
            foreach (System.Reflection.PropertyInfo p in typeof(Colors).GetProperties())
            {
                Color c = (Color)p.GetValue(null, null);
                Items.Add(new ComboBoxItem { Content = p.Name, Tag = c, Background = new SolidColorBrush(c) });
            }
            SelectionChanged += (s, e) =>
            {
                ComboBoxItem item = SelectedItem as ComboBoxItem;
                SelectedColor = item == null ? (Color?)null : (Color)item.Tag;
            };
        }

        public Color? SelectedColor
        {
            get { return (Color?)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }
    }
}

namespace Xceed.Wpf.Toolkit.Primitives
{
    /// <summary>A text box holding a date and time: Value is parsed from the text when focus leaves it.</summary>
    public abstract class DateTimeInputBase : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(DateTime?), typeof(DateTimeInputBase), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
            "ValueChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>), typeof(DateTimeInputBase));

        private readonly string _format;

        protected DateTimeInputBase(string format)
        {
            _format = format;
            LostKeyboardFocus += (s, e) => ParseText();
        }

        public DateTime? Value
        {
            get { return (DateTime?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<object> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        private void ParseText()
        {
            DateTime parsed;
            if (string.IsNullOrWhiteSpace(Text))
            {
                Value = null;
            }
            else if (DateTime.TryParse(Text, CultureInfo.CurrentCulture, DateTimeStyles.None, out parsed))
            {
                Value = Value.HasValue && _format == "t" ? Value.Value.Date + parsed.TimeOfDay : parsed;
            }
            else
            {
                Text = Value.HasValue ? Value.Value.ToString(_format) : string.Empty;
            }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DateTimeInputBase box = (DateTimeInputBase)d;
            DateTime? value = (DateTime?)e.NewValue;
            box.Text = value.HasValue ? value.Value.ToString(box._format) : string.Empty;
            box.RaiseEvent(new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue, ValueChangedEvent));
        }
    }
}

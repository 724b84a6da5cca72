/*
 * A TextBox that edits a time of day, stored in the nullable DateTime dependency property Value
 * with the date fixed at 1 January 1900. Typed text is parsed only when keyboard focus leaves the
 * box. Input that can't be read turns the background red and leaves Value as it was; valid input
 * sets Value. UpdateTime raises ValueChanged when the old and new values differ and rewrites the
 * text as a short time. UpdateTime is reached both from the dependency-property callback, for
 * bindings and code, and from the focus-loss path.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Linq;

namespace CymeVel.User_Controls
{
    class TimePickerTextbox : TextBox, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public event RoutedPropertyChangedEventHandler<object> ValueChanged;

        /// <summary>
        /// Registered under the name "Value" with a null default; ValueBindingChanged runs on every
        /// change, including changes made through bindings.
        /// </summary>
        public static readonly DependencyProperty TimeValue =
                        DependencyProperty.Register("Value", typeof(DateTime?), typeof(TimePickerTextbox), new FrameworkPropertyMetadata(null, ValueBindingChanged));

        public DateTime? Value
        {
            get
            {
                return this.GetValue(TimeValue) as DateTime?;
            }
            set
            {
                // This compares against the current dependency property value. SetValue raises
                // ValueBindingChanged, which updates the text and notifies subscribers.
                if (Value != value)
                {
                    this.SetValue(TimeValue, value);
                    // Records the value just stored, which the focus-loss path later passes to
                    // UpdateTime as the old value.
                    OldValue = Value;
                }
            }
        }

        private static void ValueBindingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TimePickerTextbox)d).UpdateTime(new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue));
        }

        /// <summary>
        /// The one second makes this sentinel differ from null and from every parsed time, whose
        /// seconds are always 0. As a result, it never matches a value before the first assignment.
        /// </summary>
        DateTime? OldValue = new DateTime(1900, 1, 1, 00, 00, 01);

        private DateTime? _NewValue;
        private bool isError;
        private Brush defaultBGColor;

        public TimePickerTextbox()
        {
            this.Loaded += new RoutedEventHandler(TimePickerTextbox_Loaded);
            this.IsKeyboardFocusedChanged += new DependencyPropertyChangedEventHandler(TimePickerTextbox_IsKeyboardFocusedChanged);
        }

        void TimePickerTextbox_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.Value.HasValue)
            {
                this.Text = Value.Value.ToShortTimeString();
            }

            // Kept so the background can be restored after an error highlight.
            defaultBGColor = this.Background;
        }

        void TimePickerTextbox_IsKeyboardFocusedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Focused
            if ((bool)e.NewValue)
            {
                this.Background = defaultBGColor;
                return;
            }

            // Not Focused
            else
            {
                // Sets isError and, on success, _NewValue.
                ParseTime();
                if (isError)
                {
                    // The red background stays until focus returns, and Value is not changed.
                    this.Background = Brushes.Red;
                }
                else
                {
                    Value = _NewValue;
                    // After the assignment above, OldValue usually equals Value, so this call
                    // mostly rewrites Text; ValueChanged was already raised by the property
                    // callback.
                    UpdateTime(new RoutedPropertyChangedEventArgs<object>(OldValue, Value));
                }
            }
        }

        private void UpdateTime(RoutedPropertyChangedEventArgs<object> e)
        {
            // The delegate is copied to a local before the null check, so it can't become null
            // between the check and the call.
            RoutedPropertyChangedEventHandler<object> valueChanged = ValueChanged;

            // The text and background are updated only when ValueChanged has a subscriber.
            if (valueChanged != null)
            {
                DateTime? oldValue = (DateTime?)e.OldValue;
                DateTime? newValue = (DateTime?)e.NewValue;

                if (oldValue != newValue)
                {
                    valueChanged(this, e);
                }

                newValue = (DateTime?)e.NewValue;
                // The format follows the current culture's short time pattern.
                this.Text = newValue == null ? string.Empty : newValue.Value.ToShortTimeString();
                this.Background = defaultBGColor;
            }
        }

        private void ParseTime()
        {
            // Starts as an error, so each early return below means the input was rejected.
            isError = true;

            // Keeps only the digits, so "9:30 pm" becomes "930".
            string numbers = new string(Text.Where(c => Char.IsDigit(c)).ToArray());
            int hour = -1;
            int minutes = -1;
            // One or two digits mean whole hours, so "9" is read as 9:00.
            if (numbers.Length == 2 || numbers.Length == 1)
            {
                minutes = 0;
                hour = int.Parse(numbers);
            }
            else if (numbers.Length == 3 || numbers.Length == 4)
            {
                // With three digits the hour has one digit ("930" gives 9:30); with four it has
                // two ("1745" gives 17:45). Five or more digits are rejected.
                int sindex = numbers.Length == 3 ? 1 : 2;
                minutes = int.Parse(numbers.Substring(sindex));
                hour = int.Parse(numbers.Substring(0, sindex));
            }
            else
            {
                return;
            }
            if (hour < 0 || hour > 23 || minutes < 0 || minutes > 59)
            {
                return;
            }

            // Keeps only the letters, upper-cased, so "9:30 p.m." gives "PM".
            string ampm = new string(Text.Where(c => Char.IsLetter(c)).ToArray()).ToUpper();
            if (ampm.Length == 0)
            {
                isError = false;
                // With no letters, the input is read as a 24-hour time.
                _NewValue = new DateTime(1900, 1, 1, hour, minutes, 0);
                return;
            }

            if (!ampm.Equals("AM") && !ampm.Equals("PM") && !ampm.Equals("A") && !ampm.Equals("P"))
                return;
            // With a suffix the hour must be between 0 and 12, so "13 PM" is rejected.
            if (hour > 12)
                return;
            if (ampm.Equals("PM") || ampm.Equals("P"))
            {
                // "9 PM" becomes 21, and "12 PM" stays 12.
                hour += hour < 12 ? 12 : 0;
            }
            else if (ampm.Equals("AM") || ampm.Equals("A"))
            {
                if (hour == 12)
                {
                    // "12 AM" becomes hour 0.
                    hour -= 12;
                }
            }

            _NewValue = new DateTime(1900, 1, 1, hour, minutes, 0);
            isError = false;
        }
    }
}

// Stand-in for the WPF Toolkit's AutoCompleteBox: an editable combo box whose text box shows the item's
// ValueMemberPath property (through TextSearch.TextPath). With FilterMode StartsWith (the default) it narrows
// its items to those starting with the typed text; with None it leaves the items as the caller set them.
// Either way typed text opens the drop-down while any item is left. Setting ItemsSource does not open it (nor
// does it in the real control, which waits for typed text or PopulateComplete): the callers that search the
// service themselves set IsDropDownOpen.
using System.ComponentModel;
using System.Windows.Data;

namespace System.Windows.Controls
{
    public enum AutoCompleteFilterMode
    {
        None,
        StartsWith
    }

    public class AutoCompleteBox : ComboBox
    {
        public static readonly DependencyProperty FilterModeProperty = DependencyProperty.Register(
            "FilterMode", typeof(AutoCompleteFilterMode), typeof(AutoCompleteBox), new PropertyMetadata(AutoCompleteFilterMode.StartsWith));

        public static readonly DependencyProperty ValueMemberPathProperty = DependencyProperty.Register(
            "ValueMemberPath", typeof(string), typeof(AutoCompleteBox), new PropertyMetadata(null, (d, e) => TextSearch.SetTextPath(d, (string)e.NewValue)));

        public AutoCompleteBox()
        {
            IsEditable = true;
            IsTextSearchEnabled = false;
            StaysOpenOnEdit = true;
            AddHandler(System.Windows.Controls.Primitives.TextBoxBase.TextChangedEvent, new TextChangedEventHandler((s, e) => ApplyFilter()));
        }

        public AutoCompleteFilterMode FilterMode
        {
            get { return (AutoCompleteFilterMode)GetValue(FilterModeProperty); }
            set { SetValue(FilterModeProperty, value); }
        }

        /// <summary>The item property whose text is shown and matched.</summary>
        public string ValueMemberPath
        {
            get { return (string)GetValue(ValueMemberPathProperty); }
            set { SetValue(ValueMemberPathProperty, value); }
        }

        private void ApplyFilter()
        {
            // A pick writes the item's text into the box; that is not typed text.
            if (!IsKeyboardFocusWithin || (SelectedItem != null && ItemText(SelectedItem) == Text))
            {
                return;
            }
            string text = Text ?? string.Empty;
            ICollectionView view = CollectionViewSource.GetDefaultView(ItemsSource ?? Items);
            if (view == null || !view.CanFilter)
            {
                return;
            }
            if (FilterMode == AutoCompleteFilterMode.StartsWith)
            {
                view.Filter = item => ItemText(item).StartsWith(text, StringComparison.CurrentCultureIgnoreCase);
            }
            IsDropDownOpen = text.Length > 0 && !view.IsEmpty;
        }

        private string ItemText(object item)
        {
            if (item == null)
            {
                return string.Empty;
            }
            if (string.IsNullOrEmpty(ValueMemberPath))
            {
                return item.ToString();
            }
            PropertyDescriptor p = TypeDescriptor.GetProperties(item)[ValueMemberPath];
            object value = p == null ? null : p.GetValue(item);
            return value == null ? string.Empty : value.ToString();
        }
    }
}

/*
 * Setting ItemsSource stores the dictionary and calls Refresh, which clears Items and adds one
 * CheckBox per entry, ticked when SelectedItems already holds that key. Each box's Checked and
 * Unchecked handler then adds its entry to, or removes it from, SelectedItems and resets the
 * tooltip to the ticked keys.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// A drop-down of check boxes, one for each key of ItemsSource. The checked entries (key and
    /// value, as in ItemsSource) are held in SelectedItems; Refresh rebuilds the boxes after code
    /// changes either dictionary.
    /// </summary>
    public class MultiSelectComboBox : ComboBox
    {
        private Dictionary<string, object> _itemsSource;

        /// <summary>
        /// Declared with new, so it hides ComboBox.ItemsSource. Only code that uses this type
        /// reaches this property and gets Refresh; a reference typed as ComboBox or ItemsControl
        /// reaches the base property instead.
        /// </summary>
        public new Dictionary<string, object> ItemsSource
        {
            get { return _itemsSource; }
            set
            {
                _itemsSource = value;
                Refresh();
            }
        }

        public Dictionary<string, object> SelectedItems { get; set; }

        public void Refresh()
        {
            Items.Clear();
            if (_itemsSource == null)
                return;

            foreach (KeyValuePair<string, object> item in _itemsSource)
            {
                CheckBox box = new CheckBox
                {
                    Content = item.Key,
                    Tag = item,
                    IsChecked = SelectedItems != null && SelectedItems.ContainsKey(item.Key)
                };
                // The handlers are attached after IsChecked is set, so building a box fires no
                // Checked event and leaves SelectedItems as it is.
                box.Checked += Box_CheckedChanged;
                box.Unchecked += Box_CheckedChanged;
                Items.Add(box);
            }
            ShowSelection();
        }

        private void Box_CheckedChanged(object sender, RoutedEventArgs e)
        {
            CheckBox box = (CheckBox)sender;
            KeyValuePair<string, object> item = (KeyValuePair<string, object>)box.Tag;
            if (SelectedItems == null)
                SelectedItems = new Dictionary<string, object>();

            if (box.IsChecked == true)
                SelectedItems[item.Key] = item.Value;
            else
                SelectedItems.Remove(item.Key);
            ShowSelection();
        }

        private void ShowSelection()
        {
            ToolTip = SelectedItems == null || SelectedItems.Count == 0 ? null : string.Join(", ", SelectedItems.Keys.ToArray());
        }
    }
}

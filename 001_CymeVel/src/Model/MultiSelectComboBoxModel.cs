/*
 * View-model for a multi-select combo box whose options come from the application's TripOtherList
 * entries with Category 2. Each entry's text is used as both key and value. Setting Items or
 * SelectedItems replaces the whole dictionary and raises a change notification through the base
 * class.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CymeVel.Model
{
    public class MultiSelectComboBoxModel : MultiSelectComboBoxModelBase
    {
        private Dictionary<string, object> _items;
        /// <summary>
        /// Stays null until something assigns it, because the constructor never sets it.
        /// </summary>
        private Dictionary<string, object> _selectedItems;

        public Dictionary<string, object> Items
        {
            get => _items;
            set
            {
                _items = value;
                NotifyPropertyChanged("Items");
            }
        }


        public Dictionary<string, object> SelectedItems
        {
            get => _selectedItems;
            set
            {
                _selectedItems = value;
                NotifyPropertyChanged("SelectedItems");
            }
        }

        public MultiSelectComboBoxModel()
        {
            Items = new Dictionary<string, object>();
            var app = (App)System.Windows.Application.Current;

            var otherList = app.TripOtherList.Where(x => x.Category == 2);
            foreach (var i in otherList)
            {
                // Dictionary.Add throws on a repeated key, so repeated values are skipped. Two
                // entries whose Value is "A" yield one option.
                if (!Items.ContainsKey(i.Value))
                {
                    Items.Add(i.Value, i.Value);
                }
            }
        }

        private void Submit()
        {
            foreach (var selectedItem in SelectedItems)
            {
                System.Windows.MessageBox.Show(selectedItem.Key);
            }
        }
    }
}

using System;
using System.ComponentModel;
using System.Windows;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// purpose of the node object.
    /// TreeView.ItemSource = Node (this), NOT anything related to a tree node object.
    /// However this object may be comprised of children and will then display as a tree object
    /// </summary>
    public class Node : INotifyPropertyChanged
    {
        private string _title;
        private bool _isSelected;

        public Node(string title)
        {
            this.Title = title;
        }

        public string Title
        {
            get { return _title; }
            // Raises PropertyChanged on every set, even when the value is unchanged.
            set
            {
                _title = value;
                NotifyPropertyChanged("Title");
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                NotifyPropertyChanged("IsSelected");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Takes the property name as a string, so renaming a property requires updating its
        /// literal here.
        /// </summary>
        protected void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

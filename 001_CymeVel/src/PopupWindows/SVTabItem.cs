/*
 * A node in a tree of tabs, with a parent fixed at construction, a replaceable list of child
 * nodes, a title, view and edit flags and a three-level view state. Changes to Title, IsViewable,
 * IsEditable and ChildLinks raise PropertyChanged, except while the application's AreScheduling
 * flag is set. ViewState has no notification. The parameterless constructor gives no parent and no
 * title, and makes the tab viewable, editable and Full.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace CymeVel.PopupWindows
{
    public class SVTabItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private SVTabItem parent;
        public SVTabItem ParentTab { get { return parent; } }

        private string _Title;
        public string Title { get { return _Title; }set { _Title = value; OnPropertyChanged("Title"); } }

        public enum VisibilityState
        {
            Empty,
            Intermediate,
            Full
        }

        public VisibilityState ViewState { get; set; }

        private bool _IsViewAble;
        public bool IsViewable
        {
            get { return _IsViewAble; }
            set { _IsViewAble = value; OnPropertyChanged("IsViewable"); }
        }

        /// <summary>
        /// Nullable, so null is a third state besides true and false.
        /// </summary>
        private bool? _IsEditable;
        public bool? IsEditable
        {
            get { return _IsEditable; }
            set { _IsEditable = value; OnPropertyChanged("IsEditable"); }
        }

        private List<SVTabItem> _ChildLinks;
        public List<SVTabItem> ChildLinks
        {
            get { return _ChildLinks; }
            // Only replacing the whole list notifies; adding to or removing from the existing list
            // does not.
            set { _ChildLinks = value; OnPropertyChanged("ChildLinks"); }
        }

        /// <summary>
        /// Writes the backing fields directly, so construction raises no change events.
        /// </summary>
        public SVTabItem(SVTabItem parent, string title, bool canView, bool? canEdit, VisibilityState state)
        {
            this.parent = parent;
            _Title = title;
            _IsViewAble = canView;
            _IsEditable = canEdit;
            ViewState = state;
        }
        public SVTabItem()
            : this(null, null, true, true, VisibilityState.Full)
        {

        }

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            // Changes made while AreScheduling is true are dropped, not queued, so listeners never
            // hear about them.
            if (null != handler && !((App)(Application.Current)).AreScheduling)
                handler(this, new PropertyChangedEventArgs(name));
        }
    }
}

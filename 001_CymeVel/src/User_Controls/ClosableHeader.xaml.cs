/*
 * Builds closable tabs for a TabControl. Each CloseableTab puts a ClosableHeader, a title plus a
 * close button, in its Header. The close button shows only while the tab is selected or hovered
 * and is not the last tab left. Closing a tab selects its left neighbour, removes the tab from the
 * parent TabControl, clears the page from its Frame and then calls TabRemoved on one TabNavigator
 * that all tabs share.
 */
using CymeVel.Views;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for ClosableHeader.xaml
    /// </summary>
    public partial class ClosableHeader : UserControl
    {
        public ClosableHeader()
        {
            InitializeComponent();
        }
    }

    public class CloseableTab : TabItem
    {
        /// <summary>
        /// A TabControl holding this many tabs or fewer counts as down to its last tab. With the
        /// value 1, a lone tab never shows its close button on select or hover, and clicking close
        /// does nothing.
        /// </summary>
        public const int MIN_NUMBER_TABS = 1;
        /// <summary>
        /// Static, so every tab shares it. Only a constructor call that finds it null sets it, so
        /// once it is set, the tabnav passed to later tabs is ignored.
        /// </summary>
        private static TabNavigator _tabnav;
        private ClosableHeader closableTabHeader;
        private string _page;

        public CloseableTab(string page, string title, bool hide_close_button, TabNavigator tabnav)
        {
            if (_tabnav is null)
                _tabnav = tabnav;
            _page = page; 
            Style = (Style)TryFindResource("TabStyling");
            closableTabHeader = new ClosableHeader();
            // This only sets the starting state; the selection and hover overrides below change
            // the visibility afterwards.
            if (hide_close_button)
                closableTabHeader.button_close.Visibility = Visibility.Hidden;
            else
                closableTabHeader.button_close.Visibility = Visibility.Visible;
            closableTabHeader.button_close.MouseEnter += button_close_MouseEnter;
            closableTabHeader.button_close.MouseLeave += button_close_MouseLeave;
            closableTabHeader.button_close.Click += button_close_Click;
            closableTabHeader.label_TabTitle.Text = title;
            Header = closableTabHeader;
        }

        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);
            if (isLastHeader() == false)
                ((ClosableHeader)this.Header).button_close.Visibility = Visibility.Visible;
        }

        protected override void OnUnselected(RoutedEventArgs e)
        {
            base.OnUnselected(e);
            ((ClosableHeader)this.Header).button_close.Visibility = Visibility.Hidden;
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            if (isLastHeader() == false)
                ((ClosableHeader)this.Header).button_close.Visibility = Visibility.Visible;
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // A selected tab keeps its button after the pointer leaves; OnUnselected hides it once
            // another tab is chosen.
            if (IsSelected == false)
                ((ClosableHeader)this.Header).button_close.Visibility = Visibility.Hidden;
        }

        void button_close_MouseEnter(object sender, MouseEventArgs e)
        {
            ((ClosableHeader)this.Header).button_close.Foreground = System.Windows.Media.Brushes.Red;
        }

        void button_close_MouseLeave(object sender, MouseEventArgs e)
        {
            ((ClosableHeader)this.Header).button_close.Foreground = System.Windows.Media.Brushes.Black;
        }
        public void HideClose()
        {
            ((ClosableHeader)this.Header).button_close.Visibility = Visibility.Hidden;
        }
        public void ShowClose()
        {
            ((ClosableHeader)this.Header).button_close.Visibility = Visibility.Visible;
        }

        void button_close_Click(object sender, RoutedEventArgs e)
        {
            if (isLastHeader() == false)
            {
                ((TabControl)this.Parent).SelectedIndex = ((TabControl)this.Parent).Items.IndexOf(this) - 1;
                ((TabControl)this.Parent).Items.Remove(this);
                // The tab's Content must be a Frame that holds a Page for these casts to succeed.
                Frame frame = (Frame)this.Content;
                Page page = (Page)frame.Content;
                // The page is cleared from the Frame before the shared navigator is told that the
                // tab is gone.
                frame.Content = null;
                _tabnav.TabRemoved();
            }
        }

        private bool isLastHeader()
        {
            try
            {
                // Example: with two tabs, 2 <= 1 is false, so closing is allowed; after one
                // closes, the remaining tab gets true.
                if (((TabControl)this.Parent).Items.Count <= MIN_NUMBER_TABS)
                    return true;
                else
                    return false;
            }
            catch(System.NullReferenceException ex)
            {
                // A tab with no parent, because it has not yet been added or was already removed,
                // makes the Items access throw on null. It is then treated as the last tab, so its
                // button is not shown and it is not closed.
                return true;
            }
        }

        public string GetPage()
        {
            return _page;
        }
    }
}

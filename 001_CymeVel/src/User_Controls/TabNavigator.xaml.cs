/*
 * Holds the application's pages in a TabControl of CloseableTab items, each showing a Frame with
 * its navigation bar hidden, navigated to a relative XAML page. InitTabs and LogOut reset the
 * control to a single "Home" tab on the login page, and AddTab adds a tab and selects it. AddTab
 * and TabRemoved show or hide the first tab's close button by comparing the tab count with
 * CloseableTab.MIN_NUMBER_TABS.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace CymeVel.User_Controls
{
    public partial class TabNavigator : UserControl
    {
        public TabNavigator()
        {
            InitializeComponent();
        }

        //**************************************
        //Initial Navigate - when program start.
        public void InitNavigate(string page, string title, string uri)
        {
            // The third argument is true only for this initial tab; AddTab passes false.
            CloseableTab tab = new CloseableTab(page, title, true,this);

            Frame frame = new Frame();
            frame.NavigationUIVisibility = System.Windows.Navigation.NavigationUIVisibility.Hidden;
            // The URI is relative, such as "../Views/LoginPage.xaml", and is resolved against the
            // application.
            frame.Navigate(new Uri(uri, UriKind.Relative));
            tab.Content = frame;
            MyTabController.Items.Add(tab);
            MyTabController.SelectedItem=tab;
        }

        public void SetCurrentTabName(string tabName)
        {
            // This assumes a tab is selected and that its header is a ClosableHeader; otherwise
            // the casts or the member access throw.
            CloseableTab tab = (CloseableTab)MyTabController.SelectedItem;
            ClosableHeader header = (ClosableHeader)tab.Header;
            header.label_TabTitle.Text= tabName;
        }
        //*******************
        //About When user log out
        public void LogOut()
        {
           
            // Removes every tab and then opens the single login tab again.
            MyTabController.Items.Clear();
            InitTabs();
        }
        //add first tab
        public void InitTabs()
        {
          
          

            InitNavigate("Home", "Home", "../Views/LoginPage.xaml");
          

        }
        //**********************************************
        //add a new tab
        public void AddTab(string pagename,string tabtitle,string url)
        {
                // The count is checked before the new tab is added. For example, if
                // MIN_NUMBER_TABS is 1 and only Home is open, Home gets its close button because
                // there will now be two tabs.
                if (MyTabController.Items.Count <= CloseableTab.MIN_NUMBER_TABS)
                {
                    // The loop runs once, for index 0, so only the first tab is affected.
                    for (int i = 0; i < 1; i++)
                    {
                        CloseableTab firstTab = ((CloseableTab)MyTabController.Items[i]);
                        firstTab.ShowClose();
                    }
                }

                CloseableTab newtab = new CloseableTab(pagename, tabtitle,false , this);
                Frame frame = new Frame();
                frame.NavigationUIVisibility = System.Windows.Navigation.NavigationUIVisibility.Hidden;
                frame.Navigate(new Uri(url, UriKind.Relative));
                newtab.Content = frame;
                MyTabController.Items.Add(newtab);
                MyTabController.SelectedItem = newtab;
            
        }
      
        public void TabRemoved()
        {
            // This uses the same threshold as AddTab and hides the first tab's close button once
            // the count is at or below MIN_NUMBER_TABS.
            if (MyTabController.Items.Count <= CloseableTab.MIN_NUMBER_TABS)
            {
                for (int i = 0; i < 1; i++)
                {
                    CloseableTab firstTab = ((CloseableTab)MyTabController.Items[i]);
                    firstTab.HideClose();
                   
                }
            }

        }
        public string GetCurrentPage()
        {
            
               // Throws if no tab is selected.
               return ( (CloseableTab)MyTabController.SelectedItem).GetPage() ;
        }

        public bool DispatchTabVisible()
        {
            foreach (var item in MyTabController.Items)
            {
                // The page name is upper-cased, so "Dispatch" and "dispatch" both match.
                if (((CloseableTab)item).GetPage().ToUpper() == "DISPATCH")
                    return true;
            }
            return false;
        }
    }
}

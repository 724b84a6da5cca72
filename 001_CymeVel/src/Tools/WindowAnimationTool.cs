/*
 * Applies one window action to the main page first and then to each window in
 * MainWindow.ChildWindows, so the application tints, untints, minimizes or restores all its
 * windows together; the four methods differ only in which member they call.
 */
namespace CymeVel.Tools
{
    public static class WindowAnimationTool
    {
        public static void TintWindows()
        {
            App.Current.MainPage.TintMe();
            foreach (var win in MainWindow.ChildWindows)
                win.TintMe();
        }

        public static void UntintWindows()
        {
            App.Current.MainPage.UntintMe();
            foreach (var win in MainWindow.ChildWindows)
                win.UntintMe();
        }

        public static void MinimizeWindows()
        {
            App.Current.MainPage.MinimizeMe();
            foreach (var win in MainWindow.ChildWindows)
                win.MinimizeMe();
        }

        public static void RestoreWindows()
        {
            App.Current.MainPage.RestoreMe();
            foreach (var win in MainWindow.ChildWindows)
                win.RestoreMe();
        }
    }
}

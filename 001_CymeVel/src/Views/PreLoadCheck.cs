namespace CymeVel.Views
{
    /// <summary>
    /// Which message LoginPage shows before the login window: none, a notice that an old
    /// ClickOnce install of the desktop is still on the machine, or the upgrade reminder.
    /// </summary>
    public enum PreLoadCheck
    {
        None,
        CheckForOldDesktop,
        ShowUpgradeNagMessage
    }
}

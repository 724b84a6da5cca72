/*
 * Pairs a readable description with a .NET time format pattern.
 */
namespace CymeVel.PopupWindows
{
    public class TimeFormat
    {
        public string Description { get; set; }
        public string TimeFormatString { get; set; }
    }
}

using System;
using System.Windows;
using System.Windows.Threading;

namespace CymeVel.Tools
{
    public static class UIElementExtensions
    {
        /// <summary>
        /// Lets the element's pending layout and rendering run now, so a change made in a long
        /// handler shows before the handler goes on.
        /// </summary>
        public static void Refresh(this UIElement uiElement)
        {
            uiElement.Dispatcher.Invoke(DispatcherPriority.Render, new Action(() => { }));
        }
    }
}

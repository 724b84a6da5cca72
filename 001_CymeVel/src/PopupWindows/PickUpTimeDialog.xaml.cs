/*
 * Declares a delegate that maps an input element to a Point.
 */
using CymeVel.Model;
using CymeVel.Views;
using System.Windows;
using System.Windows.Controls;

namespace CymeVel.PopupWindows
{
      public delegate Point GetPosition(IInputElement element);
}

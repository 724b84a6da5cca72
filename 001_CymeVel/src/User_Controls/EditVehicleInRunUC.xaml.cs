using CymeVel.Model;
using SVModel;
using System.Windows;
using System.Windows.Controls;

namespace CymeVel.User_Controls
{
      /// <summary>
      /// Same signature as the delegate in CymeVel.PopupWindows, but a separate type, so one
      /// cannot stand in for the other.
      /// </summary>
      public delegate Point GetPosition(IInputElement element);
}

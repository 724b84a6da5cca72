/*
 * Declares an internal contract for a target whose rows can be moved, plus a public row-move
 * delegate and its empty argument type.
 */
using System;
using System.Windows;

namespace CymeVel.Controls
{
      internal interface IMoveRowsTarget
      {
            void MoveRows(int start, int count, int dest);
            bool OnBeforeDragStart(int start, int count);
      }

      #region Event Args

      public delegate void RowsMovedEventHandler(Object sender, RowsMovedEventArgs args);

      /// <summary>
      /// The arguments of RowsMovedEventHandler (nothing raises it).
      /// </summary>
      public class RowsMovedEventArgs : EventArgs
      {
      }

      #endregion
}

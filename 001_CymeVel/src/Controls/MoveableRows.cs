using System;
using System.Windows;

namespace CymeVel.Controls
{
      internal interface IMoveRowsTarget
      {
            /// <summary>
            /// Moves count rows beginning at start so they land at dest.
            /// </summary>
            void MoveRows(int start, int count, int dest);
            /// <summary>
            /// Returning false presumably vetoes the drag of those rows.
            /// </summary>
            bool OnBeforeDragStart(int start, int count);
      }

      #region Event Args

      public delegate void RowsMovedEventHandler(Object sender, RowsMovedEventArgs args);

      /// <summary>
      /// Which rows were moved and where to, as IMoveRowsTarget.MoveRows is given them.
      /// </summary>
      public class RowsMovedEventArgs : EventArgs
      {
            public RowsMovedEventArgs(int start, int count, int dest)
            {
                  Start = start;
                  Count = count;
                  Dest = dest;
            }

            public int Start { get; private set; }
            public int Count { get; private set; }
            public int Dest { get; private set; }
      }

      #endregion
}

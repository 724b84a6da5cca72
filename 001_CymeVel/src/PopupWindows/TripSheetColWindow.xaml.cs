/*
 * Edits the column layout of a trip sheet or billing sheet in a dialog. On load it reads the
 * TripSheetDef held in DataContext and picks the display context from it. It then swaps in a copy
 * of the definition and its columns, so every later edit works on that copy. The add, delete,
 * restore and drag-to-reorder handlers each renumber ColumnNumber values or replace ColDefList,
 * then rebind the grid to the columns sorted by ColumnNumber. Reordering works through the shared
 * startrow field: the mouse-down handler records the pressed row and starts the drag, and the drop
 * handler reads that row to move it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Input;
using SVModel;
using CymeVel.Utils;
using CymeVel.Tools;

namespace CymeVel.PopupWindows
{
    public partial class TripSheetColWindow : Window
    {
        #region DisplayContext
        public enum DisplayContext { TripSheet, BillingSheet };
        private DisplayContext _CurContext;
        /// <summary>
        /// Setting the context also writes it to GeneralUtils.CurrentTripSheetDisplayContext, so
        /// code reading that static sees this window's current mode.
        /// </summary>
        public DisplayContext CurContext
        {
            get { return _CurContext; }
            set { 
                _CurContext = value; 
                GeneralUtils.CurrentTripSheetDisplayContext = value;
            }
        }
        #endregion

        public TripSheetColWindow()
        {
            InitializeComponent();

            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            this.Loaded += new RoutedEventHandler(TripSheetColWindow_Loaded);
            this.Closed += new EventHandler(TripSheetColWindow_Closed);

            //more drag-n-drop
            this.dataGridColDef.Drop += dataGridColDef_Drop;
            this.dataGridColDef.PreviewMouseLeftButtonDown += dataGridColDef_PreviewMouseLeftButtonDown;
        }

        //no-op
        private void TripSheetColWindow_Closed(object sender, EventArgs e)
        {
        }

        //more drag-n-drop
        int startrow = -1;

        void TripSheetColWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The body is queued on the dispatcher instead of running inline, so it runs after the
            // current dispatcher work finishes. DataContext must already hold a TripSheetDef,
            // because the cast throws otherwise.
            Dispatcher.BeginInvoke(new Action(() =>
                {
                    var tripSheetDef = (TripSheetDef)DataContext;
                    CurContext = tripSheetDef.Context == TripSheetDef.ReportContext.BillingSheet ? DisplayContext.BillingSheet : DisplayContext.TripSheet;
                    Title = CurContext == DisplayContext.TripSheet ? "Trip Sheet Setup" : "Billing Sheet Setup";
                    // Trip sheets hide the mailing-address option and the billing field column,
                    // while billing sheets hide the trip field column, so only one field-type
                    // column shows.
                    if (CurContext == DisplayContext.TripSheet)
                    {
                        checkBoxUseMaillingAddress.Visibility = Visibility.Collapsed;
                        dgtcBillingFields.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        checkBoxUseMaillingAddress.Visibility = Visibility.Visible;
                        dgtcTripFields.Visibility = Visibility.Collapsed;
                    }
                    //reset the data context so the UI updates
                    var td = new TripSheetDef
                    {
                        ColDefList = new List<TripSheetColumn>(),
                        Name = tripSheetDef.Name,
                        RowHeight = tripSheetDef.RowHeight,
                        Footing = tripSheetDef.Footing,
                        Heading = tripSheetDef.Heading,
                        TripSheetId = tripSheetDef.TripSheetId,
                        FontSize = tripSheetDef.FontSize,
                        IsPortrait = tripSheetDef.IsPortrait,
                        ReportNum = tripSheetDef.ReportNum,
                        UseMailingAddress = tripSheetDef.UseMailingAddress,
                        Context = tripSheetDef.Context,
                        TimeFormatString = tripSheetDef.TimeFormatString,
                    };

                    // Each column is copied into a new TripSheetColumn, so grid edits change the
                    // copies and leave the caller's original definition and its columns as they
                    // were.
                    foreach (var colDef in tripSheetDef.ColDefList)
                    {
                        td.ColDefList.Add(new TripSheetColumn
                        {
                            AdditionalFieldType = colDef.AdditionalFieldType,
                            ColumnNumber = colDef.ColumnNumber,
                            ColWidth = colDef.ColWidth,
                            Header = colDef.Header,
                            PrimaryFieldType = colDef.PrimaryFieldType,
                            SubHeader = colDef.SubHeader,
                            TripSheeColId = colDef.TripSheeColId
                        });
                    }
                    // From here on the edited definition is reachable only through DataContext,
                    // not through the object the caller passed in.
                    DataContext = td;

                    //force a refresh of any any ItemGeneratorCollection items
                    this.dataGridColDef.ItemsSource = td.ColDefList
                        .OrderBy(x => x.ColumnNumber)
                        .ToList();

                    //time format
                    var timeFormatList = new List<TimeFormat>();
                    // Two fixed choices are offered: a 24-hour pattern and a 12-hour pattern with
                    // an AM/PM designator.
                    timeFormatList.Add(new TimeFormat() 
                    {
                        Description = "24 Hour Clock, Military",
                        TimeFormatString = "HH:mm"
                    });
                     timeFormatList.Add(new TimeFormat()
                    {
                        Description = "12 Hour Clock, AM/PM",
                        TimeFormatString = "hh:mm tt"
                    });
                     cboTimeFormat.ItemsSource = timeFormatList.ToList();
                }));
        }

        /// <summary>
        /// Setting DialogResult closes a window opened with ShowDialog; the edits already live in
        /// the DataContext copy, so nothing more is stored here.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Edits made before Cancel stay on the DataContext copy; only the false result tells
            // the caller to discard them.
            DialogResult = false;
        }

        /// <summary>
        /// Replaces only the column list with the default for the current context, built from the
        /// definition's ReportNum, Name and TimeFormatString; heading, footing, font size, row
        /// height and orientation are kept.
        /// </summary>
        private void _btnRestoreDefaults_Click(object sender, RoutedEventArgs e)
        {
            var tripSheetDef = (TripSheetDef)DataContext;
            if (CurContext == DisplayContext.TripSheet)
            {
                tripSheetDef.ColDefList = TripSheetDef.CreateDefaultTripSheetDef(tripSheetDef.ReportNum, tripSheetDef.Name, tripSheetDef.TimeFormatString).ColDefList;
            }
            else
            {
                tripSheetDef.ColDefList = TripSheetDef.CreateDefaultBillingSheetDef(tripSheetDef.ReportNum, tripSheetDef.Name, tripSheetDef.TimeFormatString).ColDefList;
            }

            //force a refresh of any any ItemGeneratorCollection items
            this.dataGridColDef.ItemsSource = tripSheetDef.ColDefList
                .OrderBy(x => x.ColumnNumber)
                .ToList();
        }

        /// <summary>
        /// Rebuilds the list as copies and appends a blank column numbered one past the current
        /// count; with 4 columns the new one gets ColumnNumber 5. It sorts last only while the
        /// existing numbers run from 1 to the count. The new column gets width 75 and
        /// FieldType.None, and no TripSheeColId is set on it.
        /// </summary>
        private void _btnAddColumn_Click(object sender, RoutedEventArgs e)
        {
            var tripSheetDef = (TripSheetDef)DataContext;

            var colList = new List<TripSheetColumn>();

            //shallow copies so we can modify the objects without breaking the binding
            foreach (var col in tripSheetDef.ColDefList)
            {
                colList.Add(new TripSheetColumn
                {
                    AdditionalFieldType = col.AdditionalFieldType,
                    ColumnNumber = col.ColumnNumber,
                    ColWidth = col.ColWidth,
                    Header = col.Header,
                    PrimaryFieldType = col.PrimaryFieldType,
                    SubHeader = col.SubHeader,
                    TripSheeColId = col.TripSheeColId
                });
            }

            colList.Add(new TripSheetColumn
            {
                AdditionalFieldType = null,
                ColumnNumber = tripSheetDef.ColDefList.Count + 1,
                ColWidth = 75.0,
                Header = "(header text goes here)",
                PrimaryFieldType = TripSheetColumn.FieldType.None,
                SubHeader = string.Empty
            });

            tripSheetDef.ColDefList = colList;

            //force a refresh of any any ItemGeneratorCollection items
            this.dataGridColDef.ItemsSource = tripSheetDef.ColDefList
                .OrderBy(x => x.ColumnNumber)
                .ToList();
        }

        /// <summary>
        /// The button's DataContext is the row's TripSheetColumn, the same object that ColDefList
        /// holds, so clearing the field here changes the definition directly.
        /// </summary>
        private void _btnNullAddlFieldType_Click(object sender, RoutedEventArgs e)
        {
            var col = (TripSheetColumn)((Button)sender).DataContext;
            col.AdditionalFieldType = null;
        }

        /// <summary>
        /// Rebuilds the list in ColumnNumber order without the clicked row and renumbers the rest
        /// from 1 with no gaps; deleting column 2 of 1,2,3,4 turns the old 3 and 4 into 2 and 3.
        /// </summary>
        private void _btnDeleteColDef_Click(object sender, RoutedEventArgs e)
        {
            var col = (TripSheetColumn)((Button)sender).DataContext;

            var tripSheetDef = (TripSheetDef)DataContext;
            var colList = new List<TripSheetColumn>();
            int newColNum = 1;
            // ReSharper disable once LoopCanBePartlyConvertedToQuery
            foreach (var curCol in tripSheetDef.ColDefList.OrderBy(x => x.ColumnNumber))
            {
                // The clicked row is matched with != against the grid's item, which is the same
                // object reference held in ColDefList.
                if (curCol != col)
                {
                    colList.Add(new TripSheetColumn
                    {
                        AdditionalFieldType = curCol.AdditionalFieldType,
                        ColumnNumber = newColNum++,
                        ColWidth = curCol.ColWidth,
                        Header = curCol.Header,
                        PrimaryFieldType = curCol.PrimaryFieldType,
                        SubHeader = curCol.SubHeader,
                        TripSheeColId = curCol.TripSheeColId
                    });
                }
            }

            tripSheetDef.ColDefList = colList;

            //force a refresh of any any ItemGeneratorCollection items
            this.dataGridColDef.ItemsSource = colList
                .OrderBy(x => x.ColumnNumber)
                .ToList();
        }



        //more drag-n-drop
        private void dataGridColDef_RowsMoved(int StartIndex, int DestinationIndex)
        {
            var tripSheetDef = (TripSheetDef)DataContext;
            // Indexes refer to the grid's current ItemsSource, a list sorted by ColumnNumber that
            // holds the same column objects as ColDefList, so renumbering these objects and
            // re-sorting ColDefList moves the row.
            var collection = (List<TripSheetColumn>)this.dataGridColDef.ItemsSource;

            TripSheetColumn source = collection[StartIndex];
            //if dropped at end of the list we'll tweak the index
            int realDropIndex = DestinationIndex < collection.Count ? DestinationIndex : collection.Count - 1;
            // A drop index past the end is clamped to the last row, and the moved column takes the
            // number of the row it lands on.
            TripSheetColumn destination = collection[realDropIndex];
            source.ColumnNumber = destination.ColumnNumber;

            // The rows between the two positions shift one step toward the vacated slot. Moving
            // index 3 to index 1 in columns 1..5 gives the moved column 2 and raises indexes 1 and
            // 2 from 2,3 to 3,4, while index 4 keeps 5. Moving index 1 to index 3 gives it 4 and
            // lowers indexes 3 and 2 from 4,3 to 3,2. The numbers stay a permutation only if they
            // were consecutive beforehand.
            if (StartIndex > realDropIndex)
                for (int i = realDropIndex; i < StartIndex; i++) collection[i].ColumnNumber++;
            else
                for (int i = realDropIndex; i > StartIndex; i--) collection[i].ColumnNumber--;

            //force a refresh of any any ItemGeneratorCollection items
            this.dataGridColDef.ItemsSource = tripSheetDef.ColDefList
                .OrderBy(x => x.ColumnNumber)
                .ToList();
        }

        /// <summary>
        /// This runs while DoDragDrop in the mouse-down handler is still blocking, so startrow
        /// still holds the pressed row. A drop outside any row or on the same row is ignored; a
        /// drop on the last row index is refused with a message.
        /// </summary>
        void dataGridColDef_Drop(object sender, DragEventArgs e)
        {
            if (startrow == -1)
                return;

            int RowIndex = GetCurrentRowIndex(e.GetPosition);
            if (RowIndex < 0)
                return;
            if (RowIndex == startrow)
                return;

            if (RowIndex == (this.dataGridColDef.Items.Count - 1))
            {
                MessageBox.Show("This row-index cannot be dropped");
                return;
            }

            dataGridColDef_RowsMoved(startrow, RowIndex);
        }

        /// <summary>
        /// The constructor attaches this to PreviewMouseLeftButtonDown.
        /// </summary>
        private void dataGridColDef_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // When the press is not over a generated row, startrow becomes -1, which makes any
            // later drop a no-op.
            startrow = GetCurrentRowIndex(e.GetPosition);
            if (startrow < 0)
                return;
            this.dataGridColDef.SelectedIndex = startrow;
            var selectedItem = this.dataGridColDef.Items[startrow];
            if (selectedItem == null)
                return;
            // Initialize the drag & drop operation
            var dragDropEffect = DragDropEffects.Move;
            // DoDragDrop returns only when the drag ends, so by the time the selection is
            // restored, the drop handler has already renumbered the columns and rebound the grid.
            // A press on any row therefore starts a drag.
            if (DragDrop.DoDragDrop(this.dataGridColDef, selectedItem, dragDropEffect) != DragDropEffects.None)
            {
                // Update the selection to reflect the new index of the DataGridRow
                this.dataGridColDef.SelectedItem = selectedItem;
            }
        }

        /// <summary>
        /// The bounds and the point are both in the row's own coordinates, so no transform is
        /// needed; a null row counts as a miss.
        /// </summary>
        bool GetMouseTargetRow(Visual theTarget, GetPosition position)
        {
            if (theTarget == null) 
                return false;

            Rect rect = VisualTreeHelper.GetDescendantBounds(theTarget);
            Point point = position((IInputElement)theTarget);
            return rect.Contains(point);
        }

        /// <summary>
        /// Returns null while row containers are still being generated, and ContainerFromIndex
        /// yields null for rows that have no container, so such rows are never hit.
        /// </summary>
        DataGridRow GetRowItem(int index)
        {
            if (dataGridColDef.ItemContainerGenerator.Status != GeneratorStatus.ContainersGenerated)
                return null;
            return dataGridColDef.ItemContainerGenerator.ContainerFromIndex(index) as DataGridRow;
        }

        /// <summary>
        /// Scans rows from the top and returns the first whose bounds contain the pointer, or -1 if
        /// none does.
        /// </summary>
        int GetCurrentRowIndex(GetPosition pos)
        {
            int curIndex = -1;
            for (int i = 0; i < this.dataGridColDef.Items.Count; i++)
            {
                DataGridRow itm = GetRowItem(i);
                if (this.GetMouseTargetRow(itm, pos))
                {
                    curIndex = i;
                    break;
                }
            }
            return curIndex;
        }

        /// <summary>
        /// Paired with UntintWindows in Window_Closed, so the tint applied on load is removed on
        /// close.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            WindowAnimationTool.TintWindows();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }
    }

    #region PublicClasses
    /// <summary>
    /// Supplies FieldType names in alphabetical order, recomputed on every read.
    /// </summary>
    public class TripSheeColumnFieldTypeProvider
    {
        /// <summary>
        /// Trip sheets get every name except those starting with "Charges".
        /// </summary>
        public string[] FieldTypeList
        {
            get
            {
                return App.GetEnumStrings<TripSheetColumn.FieldType>()
                        .Where(x => !x.StartsWith("Charges"))
                        .OrderBy(x => x)
                        .ToArray();
            }
        }

        /// <summary>
        /// Billing sheets get every name, including the "Charges" ones.
        /// </summary>
        public string[] BillingFieldTypeList
        {
            get
            {
                return App.GetEnumStrings<TripSheetColumn.FieldType>()
                        .OrderBy(x => x)
                        .ToArray();
            }
        }
    }
    #endregion
}

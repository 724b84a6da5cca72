/*
 * Builds CSV text from the rows of a WPF DataGrid, keeps it in ExportedData and then raises
 * OnDataExported. Both Export overloads first take the grid's ItemsSource, or the grid's own Items
 * when there is none. They then write one header line from visible bound and template columns that
 * have non-empty headers, and one line per item, with every field quoted by FormatCSVField and
 * every line ended by CRLF. The plain overload reads each bound column's property by its exact
 * name. The custom overload follows dotted paths through GetPropertyValue and fills template
 * columns from RptColumns, which SetColumnData has to fill first, because a null RptColumns makes
 * the Where call throw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Serialization;
using static CymeVel.Utils.Constants;

namespace CymeVel.Utils
{
    public class ExportDataGrid
    {
        /// <summary>
        /// Holds the text of the last finished export. An early return from Export leaves the
        /// previous text in place.
        /// </summary>
        private string _exportedData = string.Empty;
        public delegate void DataExported(object sender);
        /// <summary>
        /// Raised only after _exportedData has been set, so handlers can read ExportedData; it is
        /// not raised when Export returns early.
        /// </summary>
        public event DataExported OnDataExported;

        public string ExportedData { get { return _exportedData; } }

        /// <summary>
        /// Each tuple is (column header text, property path on the row item, format passed to
        /// ToString). Entries are appended by SetColumnData and read by the custom Export, which
        /// takes the first entry whose header matches.
        /// </summary>
        public List<Tuple<string, string, StringFormat>> RptColumns;

        public ExportDataGrid()
        {
        }

        /// <summary>
        /// Wraps the value in double quotes, doubles any embedded quote and removes CR and LF, so
        /// that a field never splits a CSV line. For example, ab"c followed by a newline becomes
        /// "ab""c". A null value throws here.
        /// </summary>
        private string FormatCSVField(string data)
        {
            return string.Format("\"{0}\"", data.Replace("\"", "\"\"").Replace("\n", "").Replace("\r", ""));
        }

        public void Export(DataGrid grid)
        {
            StringBuilder sb = new StringBuilder();
            IEnumerable collection = grid.ItemsSource;

            // This returns only when there is no ItemsSource and the grid has no items. If there
            // is no ItemsSource but the grid holds items, the grid's own items are exported.
            if (collection == null && grid.Items.Count == 0)
            {
                return;
            }
            if (collection == null)
            {
                collection = grid.Items;
            }

            List<string> headers = new List<string>();

            foreach (DataGridColumn col in grid.Columns)
            {
                if (col is DataGridBoundColumn || col is DataGridTemplateColumn)
                {
                    if (col.Visibility == Visibility.Visible && col.Header != null && !string.IsNullOrEmpty(col.Header.ToString()))
                    {
                        headers.Add(FormatCSVField(col.Header.ToString()));
                    }
                }
            }

            //Add headers
            sb.Append(string.Join(",", headers.ToArray()))
                .Append("\r\n");



            // Each item becomes one line, with cells in grid column order. The cell rules below
            // must stay in step with the header filter above for fields to line up under their
            // headers.
            foreach (object item in collection)
            {
                List<string> cells = new List<string>();

                foreach (DataGridColumn col in grid.Columns)
                {
                    if (col is DataGridBoundColumn)
                    {
                        if (col.Visibility == Visibility.Visible)
                        {
                            // Only the first segment of the binding path is read, through
                            // GetProperty. A dotted path such as "A.B" finds no property, and that
                            // cell is written as an empty field.
                            string fieldName = ((Binding)(((DataGridBoundColumn)col).Binding)).Path.Path;

                            // GetProperty looks for a public property with exactly this name on
                            // the item's runtime type and returns null when there is none.
                            PropertyInfo info = item.GetType().GetProperty(fieldName);

                            if (info != null)
                            {
                                // Both a null property value, whose ToString throws, and a
                                // throwing getter land in the catch and give an empty field.
                                try
                                {
                                    cells.Add(FormatCSVField(info.GetValue(item, null).ToString()));
                                }
                                catch { cells.Add(string.Empty); }
                            }
                            else
                                cells.Add(string.Empty);
                        }
                    }
                    else if (col is DataGridTemplateColumn)
                    {
                        if (col.Visibility == Visibility.Visible)
                        {
                            // Among template columns only the one headed "Signature" is exported,
                            // taken from SignatureImageURL. Any other visible template column
                            // with a header gets an empty cell.
                            if (col.Header != null && col.Header.Equals("Signature"))
                            {
                                // When the row type has no SignatureImageURL property, no cell at
                                // all is added for this column, so that row has one field fewer.
                                PropertyInfo info = item.GetType().GetProperty("SignatureImageURL");

                                if (info != null)
                                {
                                    try
                                    {
                                        // A null URL value throws on ToString and is written as an
                                        // empty field.
                                        string fieldName = item.GetType().GetProperty("SignatureImageURL").GetValue(item, null).ToString();
                                        cells.Add(FormatCSVField(fieldName));
                                    }
                                    catch
                                    { cells.Add(string.Empty); }
                                }
                            }
                            else if (col.Header != null && !string.IsNullOrEmpty(col.Header.ToString()))
                            {
                                cells.Add(string.Empty);
                            }
                        }
                    }
                }
                sb.Append(string.Join(",", cells.ToArray()))
                .Append("\r\n");
            }
            // Overwrites any previous export before subscribers are told.
            _exportedData = sb.ToString();
            if (OnDataExported != null)
                OnDataExported(this);
        }

        /// <summary>
        /// Same CSV shape as the other overload, but bound columns resolve dotted paths and
        /// template columns are looked up by header in RptColumns and formatted with the stored
        /// StringFormat.
        /// </summary>
        public void Export(DataGrid grid, bool custom)
        {
            //in this case we must take date from object using Binding
            StringBuilder sb = new StringBuilder();
            IEnumerable collection = grid.ItemsSource;

            if (collection == null && grid.Items.Count == 0)
            {
                return;
            }
            if (collection == null)
            {
                collection = grid.Items;
            }

            // CreateHeaders returns the raw header text, and FormatHeaders then quotes it in
            // place.
            var headers = CreateHeaders(grid);

            //Add headers
            sb.Append(string.Join(",", FormatHeaders(headers).ToArray()))
                .Append("\r\n");

            string supData = string.Empty;

            foreach (object item in collection)
            {
                List<string> cells = new List<string>();

                foreach (var col in grid.Columns)
                {
                    if (col is DataGridBoundColumn)
                    {
                        if (col.Visibility == Visibility.Visible)
                        {
                            string fieldName = ((Binding)(((DataGridBoundColumn)col).Binding)).Path.Path;


                            // A path such as "Address.City" is followed step by step. A null at
                            // any step, or a missing property, gives an empty field.
                            var cellValue = GetPropertyValue(item, fieldName);
                            if (cellValue != null)
                            {
                                try
                                {
                                    cells.Add(FormatCSVField(cellValue.ToString()));
                                }
                                catch { cells.Add(string.Empty); }
                            }
                            else
                                cells.Add(string.Empty);
                        }
                    }
                    else if (col is DataGridTemplateColumn)
                    {
                        if (col.Visibility == Visibility.Visible)
                        {
                            if (col.Header != null)
                            {
                                // Matches on the header's ToString text. A visible template column
                                // with no matching entry adds no cell to the row.
                                Tuple<string, string, StringFormat> rptCol = RptColumns.Where(x => x.Item1.Equals(col.Header.ToString())).FirstOrDefault();
                                if (rptCol != null)
                                {
                                    string fieldName = rptCol.Item2;

                                    var cellValue = GetPropertyValue(item, fieldName);
                                    if (cellValue != null)
                                    {
                                        try
                                        {
                                            // This call needs a ToString overload that takes a
                                            // StringFormat. It is bound at run time because cellValue is
                                            // object, and if no such overload exists the call
                                            // throws and the cell is left empty.
                                            supData = cellValue.ToString(rptCol.Item3);
                                            cells.Add(FormatCSVField(supData));
                                        }
                                        catch { cells.Add(string.Empty); }
                                    }
                                    else
                                        cells.Add(string.Empty);
                                }
                            }
                        }
                    }
                }
                sb.Append(string.Join(",", cells.ToArray()))
                .Append("\r\n");
            }
            _exportedData = sb.ToString();
            if (OnDataExported != null)
                OnDataExported(this);
        }

        /// <summary>
        /// Changes the list it is given in place and returns that same list, so the caller's list
        /// ends up holding quoted values.
        /// </summary>
        private List<string> FormatHeaders(List<string> headers)
        {
            for (int i = 0; i < headers.Count; i++)
                headers[i] = FormatCSVField(headers[i]);
            return headers;
        }

        /// <summary>
        /// Uses the same filter as the header loop of the plain Export (visible bound or template
        /// column with a non-empty header) but returns unquoted text, which suits being passed as
        /// columnHeaders to SetColumnData.
        /// </summary>
        public List<string> CreateHeaders(DataGrid grid)
        {
            List<string> headers = new List<string>();

            foreach (DataGridColumn col in grid.Columns)
            {
                if (col is DataGridBoundColumn || col is DataGridTemplateColumn)
                {
                    if (col.Visibility == Visibility.Visible && col.Header != null && !string.IsNullOrEmpty(col.Header.ToString()))
                    {
                        headers.Add(col.Header.ToString());
                    }
                }
            }
            return headers;
        }

        /// <summary>
        /// Pairs headers with dictionary entries by position: the i-th header goes with
        /// ElementAt(i), so the result depends on the dictionary's enumeration order. For example,
        /// headers ["Pickup","Fare"] and entries {PickupTime:f1, Fare:f2} give
        /// ("Pickup","PickupTime",f1) and ("Fare","Fare",f2). Entries are appended and never
        /// cleared, so calling this again adds duplicates, and Export uses the first match.
        /// </summary>
        public void SetColumnData(Dictionary<string, StringFormat> elementNames, List<string> columnHeaders)
        {
            // Only warns. Processing goes on: extra headers make ElementAt throw
            // ArgumentOutOfRangeException, and extra dictionary entries are ignored.
            if (columnHeaders.Count != elementNames.Count)
            {
                MessageBox.Show("Column headers are different than element names. Please, check columns and try again.", "Message", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            if (RptColumns == null)
            {
                RptColumns = new List<Tuple<string, string, StringFormat>>();
            }
            // With an empty dictionary nothing is added, even when headers were given.
            if (elementNames.Count > 0)
            {
                var dataColumnTuple = columnHeaders.Select((value, i) => new { i, value });
                foreach ( var col in dataColumnTuple)
                {
                    Tuple<string, string, StringFormat> elem = Tuple.Create<string, string, StringFormat>(columnHeaders[col.i], elementNames.ElementAt(col.i).Key, elementNames.ElementAt(col.i).Value);
                    RptColumns.Add(elem);
                }
            }
        }

        /// <summary>
        /// Splits the path on '.' and, at each step, reads the public property of that name from
        /// the current object's runtime type. A missing property or a null value sets obj to null,
        /// the remaining steps are skipped by the null check, and null is returned. A null
        /// propertyName throws on Split.
        /// </summary>
        public Object GetPropertyValue(Object obj, string propertyName)
        {
            PropertyInfo p = null;
            string[] layers = propertyName.Split('.');

            //Recursively search through layers of the object to get 
            //to the innermost property.
            for (int i = 0; i < layers.Length; i++)
            {
                if (obj != null)
                {
                    p = obj.GetType().GetProperty(layers[i]);
                    
                    //if property is found
                    if (p != null)
                    {
                        obj = p.GetValue(obj);
                    }
                    else
                    {
                        obj = null;
                    }
                }
            }
            return obj;
        }
    }
}

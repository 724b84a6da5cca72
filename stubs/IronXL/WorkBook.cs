// Stand-in for IronXL: workbooks, sheets and cells that hand the work on to ClosedXML.
using System;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace IronXL
{
    public static class License
    {
        /// <summary>The key the caller registers; this stand-in only keeps it.</summary>
        public static string LicenseKey { get; set; }
    }

    public enum ExcelFileFormat
    {
        XLSX
    }

    public class WorkBookMetadata
    {
        private readonly XLWorkbook _book;

        internal WorkBookMetadata(XLWorkbook book)
        {
            _book = book;
        }

        public string Author
        {
            get { return _book.Properties.Author; }
            set { _book.Properties.Author = value; }
        }
    }

    public class WorkBook : IDisposable
    {
        private readonly XLWorkbook _book;

        private WorkBook(XLWorkbook book)
        {
            _book = book;
            Metadata = new WorkBookMetadata(book);
            WorkSheets = new WorkSheetCollection(book);
        }

        /// <summary>A new workbook with one empty sheet, as a spreadsheet program starts one.</summary>
        public static WorkBook Create(ExcelFileFormat format)
        {
            XLWorkbook book = new XLWorkbook();
            book.AddWorksheet("Sheet1");
            return new WorkBook(book);
        }

        public WorkBookMetadata Metadata { get; private set; }

        public WorkSheetCollection WorkSheets { get; private set; }

        public WorkSheet CreateWorkSheet(string name)
        {
            return new WorkSheet(_book.AddWorksheet(name));
        }

        public void SaveAs(string fileName)
        {
            _book.SaveAs(fileName);
        }

        public void Close()
        {
            _book.Dispose();
        }

        public void Dispose()
        {
            Close();
        }
    }

    public class WorkSheetCollection
    {
        private readonly XLWorkbook _book;

        internal WorkSheetCollection(XLWorkbook book)
        {
            _book = book;
        }

        public int Count { get { return _book.Worksheets.Count; } }

        public void Clear()
        {
            foreach (IXLWorksheet sheet in _book.Worksheets.ToList())
            {
                sheet.Delete();
            }
        }
    }

    public class WorkSheet
    {
        private readonly IXLWorksheet _sheet;

        internal WorkSheet(IXLWorksheet sheet)
        {
            _sheet = sheet;
        }

        public string Name { get { return _sheet.Name; } }

        /// <summary>The cell at an address such as "B4".</summary>
        public Range this[string address]
        {
            get { return new Range(_sheet.Cell(address)); }
        }
    }

    public class Range
    {
        private readonly IXLCell _cell;

        internal Range(IXLCell cell)
        {
            _cell = cell;
        }

        public object Value
        {
            get
            {
                XLCellValue v = _cell.Value;
                if (v.IsBlank) return null;
                if (v.IsBoolean) return v.GetBoolean();
                if (v.IsNumber) return v.GetNumber();
                if (v.IsDateTime) return v.GetDateTime();
                if (v.IsTimeSpan) return v.GetTimeSpan();
                return v.ToString();
            }
            set
            {
                if (value == null) _cell.Value = Blank.Value;
                else if (value is string) _cell.Value = (string)value;
                else if (value is bool) _cell.Value = (bool)value;
                else if (value is DateTime) _cell.Value = (DateTime)value;
                else if (value is TimeSpan) _cell.Value = (TimeSpan)value;
                else if (value is IConvertible && !(value is char) && !(value is Enum)) _cell.Value = Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
                else _cell.Value = value.ToString();
            }
        }
    }
}

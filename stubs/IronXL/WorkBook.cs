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

    public class WorkBook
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
    }

    public class WorkSheetCollection
    {
        private readonly XLWorkbook _book;

        internal WorkSheetCollection(XLWorkbook book)
        {
            _book = book;
        }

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

        /// <summary>The cell's text (the client writes text only).</summary>
        public object Value
        {
            // Every value is written as text here, so numbers and dates land in the cell as
            // strings. IronXL stores them as typed numeric and date cells and lets Value be read
            // back, which this stub does not.
            set { _cell.Value = Convert.ToString(value); }
        }
    }
}

// Stands in for the Excel automation objects (Application, Workbooks, Workbook, Sheets, Worksheet, Range) the client drives through dynamic; backed by NPOI.
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Zalvanix.ZMC.Client.Actions
{
    /// <summary>
    /// Mirrors Excel's Application object. Workbooks created through it are tracked so that Quit
    /// can close them.
    /// </summary>
    public class SpreadsheetApplication
    {
        public SpreadsheetApplication()
        {
            Workbooks = new SpreadsheetWorkbooks(this);
        }

        public bool Visible { get; set; }
        public bool UserControl { get; set; }
        public bool DisplayAlerts { get; set; } = true;
        public SpreadsheetWorkbooks Workbooks { get; private set; }

        /// <summary>
        /// Iterates over a copy because each Close removes its workbook from the live list, and
        /// removing from a List while enumerating it would throw.
        /// </summary>
        public void Quit()
        {
            foreach (var workbook in Workbooks.ToArray())
            {
                workbook.Close();
            }
        }
    }

    /// <summary>
    /// Keeps the workbooks that are currently open. Add and Open register a workbook, and Close on
    /// that workbook removes it again.
    /// </summary>
    public class SpreadsheetWorkbooks
    {
        private readonly SpreadsheetApplication application;
        private readonly List<SpreadsheetWorkbook> workbooks = new List<SpreadsheetWorkbook>();

        internal SpreadsheetWorkbooks(SpreadsheetApplication application)
        {
            this.application = application;
        }

        public int Count
        {
            get { return workbooks.Count; }
        }

        /// <summary>
        /// Always builds a new xlsx workbook with one sheet named "Sheet1", so ActiveSheet (NPOI
        /// index 0) exists straight away. FullName stays null until SaveAs.
        /// </summary>
        public SpreadsheetWorkbook Add(object Template = null)
        {
            var book = new XSSFWorkbook();
            book.CreateSheet("Sheet1");
            return Register(new SpreadsheetWorkbook(application, book, null));
        }

        /// <summary>
        /// The file is read fully while the stream is open and is closed before the workbook is
        /// wrapped. WorkbookFactory chooses xls or xlsx handling from the file content. FullName
        /// keeps the path.
        /// </summary>
        public SpreadsheetWorkbook Open(string Filename, bool ReadOnly = false, bool AddToMru = false)
        {
            IWorkbook book;
            using (var stream = File.OpenRead(Filename))
            {
                book = WorkbookFactory.Create(stream);
            }
            return Register(new SpreadsheetWorkbook(application, book, Filename));
        }

        internal SpreadsheetWorkbook[] ToArray()
        {
            return workbooks.ToArray();
        }

        internal void Remove(SpreadsheetWorkbook workbook)
        {
            workbooks.Remove(workbook);
        }

        private SpreadsheetWorkbook Register(SpreadsheetWorkbook workbook)
        {
            workbooks.Add(workbook);
            return workbook;
        }
    }

    /// <summary>
    /// Wraps one NPOI workbook. Every worksheet taken from it shares this workbook's single formula
    /// evaluator.
    /// </summary>
    public class SpreadsheetWorkbook
    {
        private readonly IWorkbook book;

        internal SpreadsheetWorkbook(SpreadsheetApplication application, IWorkbook book, string fullName)
        {
            Application = application;
            this.book = book;
            FullName = fullName;
            // Created once here and reached through SpreadsheetWorksheet.Evaluator by every Value,
            // Text and SaveAs call on this workbook.
            Evaluator = book.GetCreationHelper().CreateFormulaEvaluator();
            Worksheets = new SpreadsheetSheets(this);
        }

        public SpreadsheetApplication Application { get; private set; }
        public string FullName { get; private set; }
        public SpreadsheetSheets Worksheets { get; private set; }

        public SpreadsheetSheets Sheets
        {
            get { return Worksheets; }
        }

        /// <summary>
        /// NPOI's ActiveSheetIndex is 0-based and the Worksheets indexer is 1-based, hence the +1.
        /// Index 0 becomes Worksheets[1], which calls GetSheetAt(0).
        /// </summary>
        public SpreadsheetWorksheet ActiveSheet
        {
            get { return Worksheets[book.ActiveSheetIndex + 1]; }
        }

        internal IWorkbook Book
        {
            get { return book; }
        }

        internal IFormulaEvaluator Evaluator { get; private set; }

        public void SaveAs(string Filename)
        {
            // Evaluates every formula before writing, so the saved file holds current cached
            // results for formula cells. FullName changes only after a successful write.
            Evaluator.EvaluateAll();
            using (var stream = File.Create(Filename))
            {
                book.Write(stream, false);
            }
            FullName = Filename;
        }

        public void Close()
        {
            book.Close();
            Application.Workbooks.Remove(this);
        }
    }

    /// <summary>
    /// A view over the NPOI sheets, not a stored list. Each indexer call builds a new
    /// SpreadsheetWorksheet around the NPOI sheet, so two lookups give two wrapper objects for the
    /// same sheet.
    /// </summary>
    public class SpreadsheetSheets
    {
        private readonly SpreadsheetWorkbook workbook;

        internal SpreadsheetSheets(SpreadsheetWorkbook workbook)
        {
            this.workbook = workbook;
        }

        public int Count
        {
            get { return workbook.Book.NumberOfSheets; }
        }

        public SpreadsheetWorksheet this[int index]
        {
            // Excel-style 1-based index: index 1 reads NPOI sheet 0.
            get { return new SpreadsheetWorksheet(workbook, workbook.Book.GetSheetAt(index - 1)); }
        }

        public SpreadsheetWorksheet this[string name]
        {
            get { return new SpreadsheetWorksheet(workbook, workbook.Book.GetSheet(name)); }
        }

        public SpreadsheetWorksheet Add()
        {
            // Appends a sheet with NPOI's default name at the end of the workbook. Callers such as
            // ExportToExcel rename it afterwards through Name.
            var sheet = workbook.Book.CreateSheet();
            return new SpreadsheetWorksheet(workbook, sheet);
        }
    }

    public class SpreadsheetWorksheet
    {
        private readonly SpreadsheetWorkbook workbook;

        internal SpreadsheetWorksheet(SpreadsheetWorkbook workbook, ISheet sheet)
        {
            this.workbook = workbook;
            Sheet = sheet;
            Cells = new SpreadsheetCells(this);
        }

        public SpreadsheetApplication Application
        {
            get { return workbook.Application; }
        }

        public string Name
        {
            get { return Sheet.SheetName; }
            // NPOI renames sheets by position, so the sheet's current index is looked up first.
            set { workbook.Book.SetSheetName(workbook.Book.GetSheetIndex(Sheet), value); }
        }

        public SpreadsheetCells Cells { get; private set; }

        internal ISheet Sheet { get; private set; }

        internal IFormulaEvaluator Evaluator
        {
            get { return workbook.Evaluator; }
        }
    }

    public class SpreadsheetCells
    {
        private readonly SpreadsheetWorksheet worksheet;

        internal SpreadsheetCells(SpreadsheetWorksheet worksheet)
        {
            this.worksheet = worksheet;
        }

        /// <summary>
        /// The getter returns a SpreadsheetRange typed as object, the way Excel's Cells does. The
        /// setter writes through a fresh range. When a range itself is assigned, as in Cells[1,1] =
        /// Cells[2,2], its Value is copied instead of its ToString text.
        /// </summary>
        public object this[int row, int column]
        {
            get { return new SpreadsheetRange(worksheet, row, column); }
            set { new SpreadsheetRange(worksheet, row, column).Value = value is SpreadsheetRange range ? range.Value : value; }
        }
    }

    /// <summary>
    /// One cell, addressed 1-based like Excel's Cells[row, column].
    /// </summary>
    public class SpreadsheetRange
    {
        private readonly SpreadsheetWorksheet worksheet;
        private readonly int row;
        private readonly int column;

        internal SpreadsheetRange(SpreadsheetWorksheet worksheet, int row, int column)
        {
            this.worksheet = worksheet;
            this.row = row;
            this.column = column;
        }

        public object Value
        {
            get
            {
                var cell = FindCell();
                if (cell == null)
                {
                    return null;
                }
                // A formula cell is evaluated first, and the switch then works on the result type.
                // Reading NumericCellValue and the other typed values on a formula cell returns
                // that evaluated result.
                var type = cell.CellType == CellType.Formula ? worksheet.Evaluator.EvaluateFormulaCell(cell) : cell.CellType;
                switch (type)
                {
                    case CellType.Numeric:
                        // Numbers in a date format come back as DateTime and all other numbers as
                        // double. Blank, error and other types fall through to null.
                        return DateUtil.IsCellDateFormatted(cell) ? (object)cell.DateCellValue : cell.NumericCellValue;
                    case CellType.String:
                        return cell.StringCellValue;
                    case CellType.Boolean:
                        return cell.BooleanCellValue;
                    default:
                        return null;
                }
            }
            set
            {
                var cell = GetCell();
                if (value == null || value is DBNull)
                {
                    cell.SetBlank();
                }
                else if (value is bool b)
                {
                    cell.SetCellValue(b);
                }
                else if (value is DateTime d)
                {
                    cell.SetCellValue(d);
                }
                else if (value is IConvertible && !(value is string) && !(value is char))
                {
                    cell.SetCellValue(Convert.ToDouble(value));
                }
                else
                {
                    cell.SetCellValue(value.ToString());
                }
            }
        }

        public string Text
        {
            get
            {
                var cell = FindCell();
                // Formats the value as a spreadsheet would display it, with formulas evaluated
                // through the shared evaluator. A missing cell gives "".
                return cell == null ? "" : new DataFormatter().FormatCellValue(cell, worksheet.Evaluator);
            }
        }

        public string Formula
        {
            get
            {
                var cell = FindCell();
                // NPOI keeps formulas without the leading "=", so one is added back. Cells that
                // are not formulas return their display text.
                return cell == null ? "" : cell.CellType == CellType.Formula ? "=" + cell.CellFormula : Text;
            }
            set
            {
                // Only text starting with "=" becomes a formula, and the "=" is stripped for NPOI.
                // Anything else goes through Value, so null blanks the cell and plain text is
                // stored as a string.
                if (value != null && value.StartsWith("="))
                {
                    GetCell().SetCellFormula(value.Substring(1));
                }
                else
                {
                    Value = value;
                }
            }
        }

        /// <summary>
        /// Used by the read paths so that reading an empty position never creates rows or cells.
        /// The 1-based Cells[1,1] maps to NPOI row 0, column 0.
        /// </summary>
        private ICell FindCell()
        {
            return worksheet.Sheet.GetRow(row - 1)?.GetCell(column - 1);
        }

        /// <summary>
        /// Used by the write paths, and creates the row and the cell when they are missing.
        /// </summary>
        private ICell GetCell()
        {
            var sheetRow = worksheet.Sheet.GetRow(row - 1) ?? worksheet.Sheet.CreateRow(row - 1);
            return sheetRow.GetCell(column - 1) ?? sheetRow.CreateCell(column - 1);
        }
    }
}

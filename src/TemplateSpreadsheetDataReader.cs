/*
 * Opens an Excel workbook read-only through COM automation and reads its first worksheet one data
 * row at a time. The constructor counts the header cells in row 1. Each Read call fills Data from
 * the row at currentRow and then advances it. Dispose quits the Excel application, and any later
 * Read throws.
 */
using System;
using System.Collections.Generic;
using Zalvanix.ZMC.Client.Actions;

namespace Zalvanix.ZMC.Client
{
    public class TemplateSpreadsheetDataReader : IDisposable
    {
        public bool Transposed
        {
            get { return _spreadsheetIo.Transposed; }
        }

        int currentRow;
        int headerCount;
        dynamic sourceSheet;
        private readonly SpreadsheetIO _spreadsheetIo;

        private bool disposed = false;
        public TemplateSpreadsheetDataReader(string excelFile)
        {

            //excel    
            dynamic excel = ImportExportHelper.CreateExcelInstance();
            excel.Visible = true;
            // Row 1 holds the headers, so reading starts at row 2.
            currentRow = 2;


            dynamic excelWorkSheets = excel.Workbooks.Open(excelFile, ReadOnly: true, AddToMru: false).Worksheets;


            sourceSheet = excelWorkSheets[1];
            _spreadsheetIo = new SpreadsheetIO(sourceSheet);

            headerCount = 0;
            // Counting stops at the first empty cell in row 1, so any header after a gap is never
            // read.
            while (_spreadsheetIo.ReadCellValue(1, headerCount + 1) != null)
            {
                headerCount++;
            }

        }


        public Dictionary<string, string> Data { get; private set; }
        public bool Read()
        {

            checkDisposed();
            // The second cell alone decides whether a row exists: if it is empty, reading ends
            // even when other cells hold values. Data is cleared so the previous row is not left
            // behind.
            if (_spreadsheetIo.ReadCellValue(currentRow, 2) == null)
            {
                Data = null;
                return false;
            }

            Data = new Dictionary<string, string>();


            for (int i = 1; i <= headerCount; i++)
            {
                // Empty cells are left out of Data instead of being stored as blank entries.
                if (_spreadsheetIo.ReadCellValue(currentRow, i) != null)
                {
                    Data.Add(
                        Transposed ? i.ToString() : Zalvanix.ZMC.Base.BaseUtil.GetExcelColumnName(i),
                    _spreadsheetIo.ReadCellText(currentRow, i));
                }
            }

            currentRow++;


            return true;
        }

        private void checkDisposed()
        {
            if (disposed)
                throw new ObjectDisposedException("TemplateSpreadsheetDataReader");
        }

        public void Dispose()
        {

            if (sourceSheet != null)
            {
                sourceSheet.Application.Quit();
                sourceSheet = null;
            }
            disposed = true;
        }


        public string LocationDesc
        {
            get
            {
                // Read has already advanced currentRow, so subtracting one gives the row last
                // read. Before the first Read, this reports 1.
                return String.Format("{0} {1}",
                    (Transposed ? "Column" : "Row"),
                    currentRow - 1);
            }
        }
    }
}

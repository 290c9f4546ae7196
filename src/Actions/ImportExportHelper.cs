using System.Data;

namespace Zalvanix.ZMC.Client.Actions
{
    public static class ImportExportHelper
    {
        /// <summary>
        /// The spreadsheet application the import and export code drives: an in-process NPOI
        /// workbook host with Excel's Workbooks/Worksheets/Cells surface.
        /// </summary>
        public static SpreadsheetApplication CreateExcelInstance()
        {
            return new SpreadsheetApplication();
        }

        /// <summary>
        /// Writes each table of the data set to its own sheet, column names in row 1, and saves
        /// the workbook to filename (*.xlsx).
        /// </summary>
        public static void ExportToExcel(DataSet dataSet, string filename)
        {
            var application = CreateExcelInstance();
            var workbook = application.Workbooks.Add();
            for (int t = 0; t < dataSet.Tables.Count; t++)
            {
                var table = dataSet.Tables[t];
                var sheet = t == 0 ? workbook.ActiveSheet : workbook.Worksheets.Add();
                sheet.Name = table.TableName;
                for (int c = 0; c < table.Columns.Count; c++)
                {
                    sheet.Cells[1, c + 1] = table.Columns[c].ColumnName;
                    for (int r = 0; r < table.Rows.Count; r++)
                    {
                        sheet.Cells[r + 2, c + 1] = table.Rows[r][c] == System.DBNull.Value ? null : table.Rows[r][c];
                    }
                }
            }
            workbook.SaveAs(filename);
            application.Quit();
        }
    }
}

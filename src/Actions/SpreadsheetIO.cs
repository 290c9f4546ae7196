using System;

namespace Zalvanix.ZMC.Client.Actions
{
    /// <summary>
    /// Reads and writes cells of one worksheet by (row, column). A sheet named "transposed" holds
    /// the same layout with rows and columns swapped, so every position is swapped on the way in.
    /// </summary>
    public class SpreadsheetIO
    {
        private readonly SpreadsheetWorksheet sheet;

        public SpreadsheetIO(SpreadsheetWorksheet sheet)
        {
            this.sheet = sheet;
            Transposed = string.Equals(sheet.Name, "transposed", StringComparison.OrdinalIgnoreCase);
        }

        public bool Transposed { get; private set; }

        public (int, int) GetPosition(int row, int column)
        {
            return Transposed ? (column, row) : (row, column);
        }

        public string PositionToExcelPosition(int row, int column)
        {
            var position = GetPosition(row, column);
            return ColumnLetters(position.Item2) + position.Item1;
        }

        /// <summary>
        /// The name a data column is known by: its letters, or its number when transposed.
        /// </summary>
        public string GetColumnName(int column)
        {
            return Transposed ? column.ToString() : ColumnLetters(column);
        }

        public void WriteCell(int row, int column, object value)
        {
            Range(row, column).Value = value;
        }

        public void WriteCellFormula(int row, int column, string formula)
        {
            Range(row, column).Formula = formula;
        }

        public object ReadCellValue(int row, int column)
        {
            return Range(row, column).Value;
        }

        public string ReadCellText(int row, int column)
        {
            return Range(row, column).Text;
        }

        private SpreadsheetRange Range(int row, int column)
        {
            var position = GetPosition(row, column);
            return (SpreadsheetRange)sheet.Cells[position.Item1, position.Item2];
        }

        private static string ColumnLetters(int column)
        {
            var name = "";
            for (; column > 0; column = (column - 1) / 26)
            {
                name = (char)('A' + (column - 1) % 26) + name;
            }
            return name;
        }
    }
}

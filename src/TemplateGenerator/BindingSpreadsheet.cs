using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Zalvanix.ZMC.Client.Actions;

namespace Zalvanix.ZMC.Client.TemplateGenerator
{
    public class BindingSpreadsheet
    {
        private string _filename;
        private int _numDevices;
        private SpreadsheetIO _spreadsheetIo;

        public List<Block> Blocks { get; private set; }
        public Dictionary<string, string> DeviceToNameMap { get; private set; }

        public string TemplateName { get; private set; }

        /// <summary>
        /// numDevices sets how many device columns are read, starting at column 2.
        /// </summary>
        public BindingSpreadsheet(string filename, int numDevices)
        {
            _filename = filename;
            _numDevices = numDevices;
            Blocks = new List<Block>();
            DeviceToNameMap = new Dictionary<string, string>();
        }

        /// <summary>
        /// Initialise the spreadsheet.  This opens the spreadsheet in Excel, reads the template name
        /// and then a list of device names and their type.
        /// <para>Returns false when the spreadsheet holds no template name.</para>
        /// </summary>
        public bool Initialise()
        {
            // Only Blocks is cleared. DeviceToNameMap keeps entries from earlier calls unless the
            // same key is read again.
            Blocks.Clear();
            dynamic excel = ImportExportHelper.CreateExcelInstance();
            dynamic workbook = excel.Workbooks.Open(_filename);
 
            var sourceSheet = workbook.Sheets[1];
            _spreadsheetIo = new SpreadsheetIO(sourceSheet);

            // Reads row 2, column 1, which holds the template name.
            TemplateName = _spreadsheetIo.ReadCellText(2, 1);

            if (String.IsNullOrEmpty(TemplateName))
            {
                workbook.Close();
                excel.Quit();
                return false;
            }

            // With numDevices = 3 this reads columns 2, 3 and 4.
            for (int i = 2; i < _numDevices + 2; i++)
            {
                // Loop through the columns and read the Devices
                var name = _spreadsheetIo.ReadCellText(1, i);      // First Row contains the name
                Blocks.Add(new Block { Name = name, Cols = _spreadsheetIo.GetColumnName(i) });
                // The row-2 text is the key. When it repeats, the later column's name replaces the
                // earlier one.
                DeviceToNameMap[_spreadsheetIo.ReadCellText(2, i)] = name;
            }
            workbook.Close();
            excel.Quit();
            return true;
        }
    }
}

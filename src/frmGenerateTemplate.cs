/*
 * Runs a three-step dialog that produces an XML binding template. The first step makes a merge
 * file, either generated from devices picked over the network engine or loaded from disk. The
 * second step makes a binding spreadsheet, either built in Excel from that merge or loaded from
 * disk. The third step builds the template from the merge and the spreadsheet together. A view
 * model holds the three file names and the Enabled flags bound to the buttons, and each handler
 * writes its chosen file name back into it. The spreadsheet and template steps both open the merge
 * file named in the view model.
 */
using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Client.Actions;
using Zalvanix.ZMC.Client.TemplateGenerator;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ZMCBase;
using Device = Zalvanix.ZMC.Client.TemplateGenerator.Device;
using LevelCellPosition = System.ValueTuple<int, int>;
using Zalvanix.ZMC.Client;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmGenerateTemplate : Form
    {
        private INetworkEngine _net;
        private frmGenerateTemplateViewModel _viewModel;
        /// <summary>
        /// The spreadsheet writer receives this (3, 2) pair for the level value, and GetPosition
        /// receives it for the absolute reference that every device formula contains, so changing
        /// it moves both together.
        /// </summary>
        private static LevelCellPosition LevelCellPosition = new LevelCellPosition(3, 2);

        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private TextBox txtMergeFile;
        private Label label4;
        private Button btnLoadMerge;
        private Button btnGenerateMerge;
        private GroupBox groupBox2;
        private Button btnLoadSpreadsheet;
        private Label label3;
        private Button btnGenerateSpreadsheet;
        private GroupBox groupBox3;
        private Button btnGenerateTemplate;
        private TextBox txtSpreadsheetFile;
        private SaveFileDialog saveFileDialog1;
        private OpenFileDialog openFileDialog;
        private SaveFileDialog saveFileDialog2;
        private TextBox txtTemplateFile;
        private Button btnOk;
        private Button btnCancel;
        private CheckBox checkBoxTranspose;

        public frmGenerateTemplate(INetworkEngine net)
        {
            InitializeComponent();
            _net = net;
            _viewModel = new frmGenerateTemplateViewModel();
            SetBindings();
        }

        public string SpreadsheetFilename
        {
            get { return _viewModel.SpreadsheetFilename; }
        }

        /// <summary>
        /// Gives the directory part of the template path, or null while no template name has been
        /// set.
        /// </summary>
        public string TemplateFolderPath
        {
            get { return System.IO.Path.GetDirectoryName(_viewModel.TemplateFilename); }
        }

        #region Form Logic

        /// <summary>
        /// Must run after InitializeComponent, because the bound controls are created there.
        /// </summary>
        private void SetBindings()
        {
            txtSpreadsheetFile.DataBindings.Add("Text", _viewModel, "SpreadsheetFilename");
            txtTemplateFile.DataBindings.Add("Text", _viewModel, "TemplateFilename");
            txtMergeFile.DataBindings.Add("Text", _viewModel, "MergeFilename");
            btnGenerateSpreadsheet.DataBindings.Add("Enabled", _viewModel, "CanGenerateSpreadsheet");
            btnGenerateTemplate.DataBindings.Add("Enabled", _viewModel, "CanGenerateTemplate");
            btnOk.DataBindings.Add("Enabled", _viewModel, "CanOk");
            // Mono's simple bindings do not follow PropertyChanged, so each change re-reads them.
            _viewModel.PropertyChanged += (s, e) => { foreach (Control c in new Control[] { txtSpreadsheetFile, txtTemplateFile, txtMergeFile, btnGenerateSpreadsheet, btnGenerateTemplate, btnOk }) foreach (System.Windows.Forms.Binding b in c.DataBindings) b.ReadValue(); };
        }

        /// <summary>
        /// The set ignores case, so device names differing only in case are kept once; cancelling
        /// either dialog returns before the view model changes.
        /// </summary>
        private void btnGenerateMerge_Click(object sender, EventArgs e)
        {
            var devices = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
            if (!frmAdjustAutoMergeSelection.Execute(_net, ref devices, Client.Properties.Settings.Default.ClientDefaultDrive, frmAdjustAutoMergeSelection.MergeMode.NoBlockUpdate)) return;
            string path;
            using (var dlg = new SaveFileDialog() { Filter = @"Merge File|*.Merge|All Files|*.*", DefaultExt = "Merge", Title = "Create Merge File" })
            {
                if (dlg.ShowDialog() != DialogResult.OK) return;
                path = dlg.FileName;
            }

            //Generate the file
            using (var mergeFileCreator = new mergeFileProcessor(_net, Client.Properties.Settings.Default.ClientDefaultDrive, frmAdjustAutoMergeSelection.MergeMode.NoBlockUpdate))
            {
                // The same drive and NoBlockUpdate mode were used for the selection dialog, so the
                // file matches what the user picked.
                mergeFileCreator.GenerateMergeFile(devices, path);
                // Set only after GenerateMergeFile returns; if it throws, the previous merge name
                // stays.
                _viewModel.MergeFilename = path;
            }
        }

        private void btnLoadMerge_Click(object sender, EventArgs e)
        {
            // No filter is set, so any file is accepted here; it is only parsed when a later step
            // builds a Merge from it.
            using (var dlg = new OpenFileDialog())
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                _viewModel.MergeFilename = dlg.FileName;
            }
        }

        /// <summary>
        /// The merge is validated before the save dialog, so an invalid merge never starts Excel.
        /// </summary>
        private void btnGenerateSpreadsheet_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_viewModel.MergeFilename))
            {
                MessageBox.Show("No merge file loaded");
                return;
            }

            var merge = new Merge(_viewModel.MergeFilename);
            merge.Initialise();

            if(merge.IsInvalid)
            {
                ShowInvalidDevicesError(merge.InvalidDevices);
                return;
            }

            if (saveFileDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            var filename = saveFileDialog1.FileName;
            dynamic excelApp = ImportExportHelper.CreateExcelInstance();
            excelApp.Visible = true;
            excelApp.UserControl = false;
            // Alerts are turned off so Excel raises no prompts while the sheet is filled and
            // saved.
            excelApp.DisplayAlerts = false;
            dynamic workbook = excelApp.Workbooks.Add("");
            dynamic activeSheet = workbook.ActiveSheet;

            // The checkbox only renames the sheet here; nothing else in this method reads it.
            if (checkBoxTranspose.Checked)
            {
                activeSheet.Name = "transposed";
            }
            
            // Written straight to A1, not through SpreadsheetIO, so its place never depends on the
            // writer's position mapping.
            activeSheet.Cells[1, 1] = "Template Name";

            var spreadsheetWriter = new SpreadsheetIO(activeSheet);
            spreadsheetWriter.WriteCell(LevelCellPosition.Item1, LevelCellPosition.Item2, merge.Level);
            WriteDevices(spreadsheetWriter, merge);

            workbook.SaveAs(filename);
            // Recorded only after SaveAs, so a failed save leaves the previous spreadsheet name.
            _viewModel.SpreadsheetFilename = saveFileDialog1.FileName;
        }

        private void btnLoadSpreadsheet_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            _viewModel.SpreadsheetFilename = openFileDialog.FileName;
        }

        /// <summary>
        /// Virtual devices are skipped and the rest sorted with LogicalStringComparer; the captured
        /// index starts at 2, so the first real device goes to index 2, the next to 3. The template
        /// step counts devices with the same filter.
        /// </summary>
        private void WriteDevices(SpreadsheetIO spreadsheetWriter, Merge merge)
        {
            var index = 2;
            merge.Devices.Where(device => !device.IsVirtual)
                .OrderBy(device => device.Name, new LogicalStringComparer())
                .ToList()
                .ForEach(device =>
                {
                    WriteDevice(spreadsheetWriter, device.Name, index, merge.Level);
                    index++;
                });
        }

        /// <summary>
        /// A name counts as a device string only with exactly one '.' and exactly two '-' before
        /// it. For "A-B-C.D12", parts is ["A-B-C","D12"] and nameParts is ["A","B","C"]: slot 2
        /// gets a formula, slot 4 "C", slot 5 the first integer from "D12". Names like "X.Y.Z" go
        /// raw into slot 2 and leave slots 4 and 5 empty.
        /// </summary>
        private void WriteDevice(SpreadsheetIO spreadsheetWriter, string device, int index, int level)
        {
            //Write the device name
            spreadsheetWriter.WriteCell(1, index, device.ToSafeDeviceName());

            var parts = device.Split('.');
            var nameParts = parts[0].Split('-');

            //If it's not a device string set it as it is
            if (parts.Length != 2 || nameParts.Length != 3)
            {
                spreadsheetWriter.WriteCell(2, index, device);
            }
            else
            {
                var formula = GetFormula(parts, nameParts, device, 2, index, spreadsheetWriter, level);
                spreadsheetWriter.WriteCellFormula(2, index, formula);
                //Write the Axis Number
                spreadsheetWriter.WriteCell(4, index, nameParts[2]);
                //Write the device number
                spreadsheetWriter.WriteCell(5, index, parts[1].GetFirstInt());
            }
        }

        /// <summary>
        /// The formula joins the first segment, the absolute level cell, the second segment with
        /// the level text trimmed from its start, the upper-cased axis cell, the suffix with its
        /// trailing numbers trimmed, and the device number cell. Editing the level, axis or number
        /// cells in Excel therefore rebuilds the name.
        /// </summary>
        private string GetFormula(string[] parts, string[] nameParts, string device, int row, int column, SpreadsheetIO spreadsheetWriter, int level)
        {
            return "=CONCATENATE(\"" //CONCATENATE(
                + nameParts[0]  + "-\"," //"MON1-
                + GetLevelCellPositionFormula(spreadsheetWriter) + ",\"" // $B$3,"
                + nameParts[1].TrimStartString(level.ToString()) + "-\"," //"FOH-
                + "UPPER(" + spreadsheetWriter.PositionToExcelPosition(4, column) + ")," //UPPER(D3),
                + "\"." + parts[1].TrimNumbersFromEnd() + "\"," //."VIDEOINPUTS",
                + spreadsheetWriter.PositionToExcelPosition(5, column) //E3
                + ")"; 
        }

        /// <summary>
        /// GetPosition gives the sheet (row, column) for the level cell, and both parts get '$' so
        /// the reference stays fixed when copied. A result of (3, 2) gives "$B$3".
        /// </summary>
        private string GetLevelCellPositionFormula(SpreadsheetIO spreadsheetWriter)
        {
            var levelCell = spreadsheetWriter.GetPosition(LevelCellPosition.Item1,LevelCellPosition.Item2);
            var row = levelCell.Item1;
            var column = levelCell.Item2;
            return $"${BaseUtil.GetExcelColumnName(column)}${row}";
        }

        /// <summary>
        /// The merge is re-read and re-validated here, as the loaded file may differ from the one
        /// the spreadsheet came from. The real-device count passed to BindingSpreadsheet matches
        /// the rows WriteDevices wrote. The save dialog comes last, so no path is asked for until
        /// both inputs have loaded.
        /// </summary>
        private void btnGenerateTemplate_Click(object sender, EventArgs e)
        {
            var merge = new Merge(_viewModel.MergeFilename);
            merge.Initialise();

            if (merge.IsInvalid)
            {
                ShowInvalidDevicesError(merge.InvalidDevices);
                return;
            }

            var spreadsheet = new BindingSpreadsheet(_viewModel.SpreadsheetFilename, merge.Devices.Count(d => !d.IsVirtual));

            if (!spreadsheet.Initialise())
            {
                MessageBox.Show("Error loading spreadsheet. Ensure that the template name is set.");
                return;
            }

            var template = new BindingTemplate(spreadsheet, merge);

            if (saveFileDialog2.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            template.WriteToFile(saveFileDialog2.FileName);
            _viewModel.TemplateFilename = saveFileDialog2.FileName;
        }

        /// <summary>
        /// Duplicate names are dropped, and each line gives the last integer in the device name as
        /// the functional block number.
        /// </summary>
        private void ShowInvalidDevicesError(IEnumerable<string> invalidDevices)
        {
            var sb = new StringBuilder();
            sb.AppendLine("Real Switches\t\tError");
            invalidDevices.Distinct()
                .ToList()
                .ForEach(realDevice => sb.AppendLine($"{realDevice}\t\tNot bound to functional block {realDevice.GetInts().Last()}"));

            ExpectedErrorDetailForm.Execute("Invalid switch dial numbers", "The following devices are incorrectly configured in the merge file. The real switch is not configured to send values for the functional block. Edit the scenes containing the devices to resolve this issue.", sb.ToString(), true);
        }

        #endregion

        /// <summary>
        /// components stays null in this form because InitializeComponent never assigns it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the controls are created and resumed at the end, so it runs
        /// once. Ok and Cancel carry DialogResult values, so either one closes a modal showing of
        /// the form with that result.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.txtMergeFile = new TextBox();
            this.label4 = new Label();
            this.btnLoadMerge = new Button();
            this.btnGenerateMerge = new Button();
            this.groupBox2 = new GroupBox();
            this.checkBoxTranspose = new CheckBox();
            this.txtSpreadsheetFile = new TextBox();
            this.btnLoadSpreadsheet = new Button();
            this.label3 = new Label();
            this.btnGenerateSpreadsheet = new Button();
            this.groupBox3 = new GroupBox();
            this.txtTemplateFile = new TextBox();
            this.btnGenerateTemplate = new Button();
            this.saveFileDialog1 = new SaveFileDialog();
            this.openFileDialog = new OpenFileDialog();
            this.saveFileDialog2 = new SaveFileDialog();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtMergeFile);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.btnLoadMerge);
            this.groupBox1.Controls.Add(this.btnGenerateMerge);
            this.groupBox1.Location = new Point(21, 23);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(434, 89);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "1. Data File";
            // 
            // txtMergeFile
            // 
            this.txtMergeFile.Location = new Point(6, 19);
            this.txtMergeFile.Name = "txtMergeFile";
            this.txtMergeFile.ReadOnly = true;
            this.txtMergeFile.Size = new Size(422, 20);
            this.txtMergeFile.TabIndex = 12;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(84, 50);
            this.label4.Name = "label4";
            this.label4.Size = new Size(18, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "Or";
            // 
            // btnLoadMerge
            // 
            this.btnLoadMerge.Location = new Point(108, 45);
            this.btnLoadMerge.Name = "btnLoadMerge";
            this.btnLoadMerge.Size = new Size(75, 23);
            this.btnLoadMerge.TabIndex = 15;
            this.btnLoadMerge.Text = "Load";
            this.btnLoadMerge.UseVisualStyleBackColor = true;
            this.btnLoadMerge.Click += new EventHandler(this.btnLoadMerge_Click);
            // 
            // btnGenerateMerge
            // 
            this.btnGenerateMerge.Location = new Point(6, 45);
            this.btnGenerateMerge.Name = "btnGenerateMerge";
            this.btnGenerateMerge.Size = new Size(72, 23);
            this.btnGenerateMerge.TabIndex = 13;
            this.btnGenerateMerge.Text = "Generate";
            this.btnGenerateMerge.UseVisualStyleBackColor = true;
            this.btnGenerateMerge.Click += new EventHandler(this.btnGenerateMerge_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBoxTranspose);
            this.groupBox2.Controls.Add(this.txtSpreadsheetFile);
            this.groupBox2.Controls.Add(this.btnLoadSpreadsheet);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.btnGenerateSpreadsheet);
            this.groupBox2.Location = new Point(21, 130);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(434, 114);
            this.groupBox2.TabIndex = 21;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "2. Spreadsheet";
            // 
            // checkBoxTranspose
            // 
            this.checkBoxTranspose.AutoSize = true;
            this.checkBoxTranspose.Location = new Point(7, 80);
            this.checkBoxTranspose.Name = "checkBoxTranspose";
            this.checkBoxTranspose.Size = new Size(186, 17);
            this.checkBoxTranspose.TabIndex = 19;
            this.checkBoxTranspose.Text = "Generate transposed spreadsheet";
            this.checkBoxTranspose.UseVisualStyleBackColor = true;
            // 
            // txtSpreadsheetFile
            // 
            this.txtSpreadsheetFile.Location = new Point(6, 20);
            this.txtSpreadsheetFile.Name = "txtSpreadsheetFile";
            this.txtSpreadsheetFile.ReadOnly = true;
            this.txtSpreadsheetFile.Size = new Size(422, 20);
            this.txtSpreadsheetFile.TabIndex = 18;
            // 
            // btnLoadSpreadsheet
            // 
            this.btnLoadSpreadsheet.Location = new Point(108, 50);
            this.btnLoadSpreadsheet.Name = "btnLoadSpreadsheet";
            this.btnLoadSpreadsheet.Size = new Size(75, 23);
            this.btnLoadSpreadsheet.TabIndex = 17;
            this.btnLoadSpreadsheet.Text = "Load";
            this.btnLoadSpreadsheet.UseVisualStyleBackColor = true;
            this.btnLoadSpreadsheet.Click += new EventHandler(this.btnLoadSpreadsheet_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(84, 55);
            this.label3.Name = "label3";
            this.label3.Size = new Size(18, 13);
            this.label3.TabIndex = 16;
            this.label3.Text = "Or";
            // 
            // btnGenerateSpreadsheet
            // 
            this.btnGenerateSpreadsheet.Location = new Point(6, 50);
            this.btnGenerateSpreadsheet.Name = "btnGenerateSpreadsheet";
            this.btnGenerateSpreadsheet.Size = new Size(72, 23);
            this.btnGenerateSpreadsheet.TabIndex = 9;
            this.btnGenerateSpreadsheet.Text = "Generate";
            this.btnGenerateSpreadsheet.UseVisualStyleBackColor = true;
            this.btnGenerateSpreadsheet.Click += new EventHandler(this.btnGenerateSpreadsheet_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.txtTemplateFile);
            this.groupBox3.Controls.Add(this.btnGenerateTemplate);
            this.groupBox3.Location = new Point(21, 266);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(434, 89);
            this.groupBox3.TabIndex = 22;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "3. Template";
            // 
            // txtTemplateFile
            // 
            this.txtTemplateFile.Location = new Point(7, 20);
            this.txtTemplateFile.Name = "txtTemplateFile";
            this.txtTemplateFile.ReadOnly = true;
            this.txtTemplateFile.Size = new Size(421, 20);
            this.txtTemplateFile.TabIndex = 11;
            // 
            // btnGenerateTemplate
            // 
            this.btnGenerateTemplate.Location = new Point(7, 46);
            this.btnGenerateTemplate.Name = "btnGenerateTemplate";
            this.btnGenerateTemplate.Size = new Size(72, 23);
            this.btnGenerateTemplate.TabIndex = 10;
            this.btnGenerateTemplate.Text = "Generate";
            this.btnGenerateTemplate.UseVisualStyleBackColor = true;
            this.btnGenerateTemplate.Click += new EventHandler(this.btnGenerateTemplate_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "xlsx";
            this.saveFileDialog1.Filter = "Excel Files (*.xlsx)|*.xlsx";
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "xlsx";
            this.openFileDialog.Filter = "Excel Spreadsheets|*.xlsx;*.xls";
            this.openFileDialog.Title = "Select Binding Spreadsheet";
            // 
            // saveFileDialog2
            // 
            this.saveFileDialog2.DefaultExt = "xml";
            this.saveFileDialog2.Filter = "Xml Files (*.xml)|*.xml";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(21, 374);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 23;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(102, 374);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 24;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmGenerateTemplate
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(473, 410);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Name = "frmGenerateTemplate";
            this.Text = "Generate Template";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

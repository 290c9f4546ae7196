using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Zalvanix.ZMC.Client
{
    public class frmGridDialog : Form
    {
        protected Label lblInfo;
        protected DataGridView grid;
        protected Button btnExport;
        protected Button btnSave;
        protected Button btnOk;
        protected Button btnCancel;

        public frmGridDialog()
        {
            InitializeComponent();
            // Mono's grid throws auto-sizing the columns of a bound grid that offers a new row before it shows, so size them once shown.
            Shown += (s, e) => grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
        }

        protected void SetEditable(bool editable)
        {
            grid.ReadOnly = !editable;
            grid.AllowUserToAddRows = editable;
            grid.AllowUserToDeleteRows = editable;
            btnSave.Visible = editable;
        }

        protected virtual void SaveData()
        {
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (!grid.EndEdit())
                grid.CancelEdit();
            BindingContext[grid.DataSource ?? new object()].EndCurrentEdit();
            if (grid.AllowUserToAddRows)
                ((Grid)grid).DropBlankRows();
            // SaveData may rebind the grid, which Mono can't do while auto-sizing (see the constructor); size the columns after.
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            SaveData();
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            // Mono leaves the grid without the focus after a Save click that ended an edit, so the next row typed went nowhere.
            grid.Focus();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            using (var dlg = new SaveFileDialog() { Filter = "CSV files (*.csv)|*.csv", DefaultExt = "csv", FileName = Text })
            {
                if (dlg.ShowDialog() != DialogResult.OK) return;
                var columns = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
                using (var writer = new StreamWriter(dlg.FileName))
                {
                    writer.WriteLine(string.Join(",", columns.Select(c => csv(c.HeaderText))));
                    foreach (DataGridViewRow row in grid.Rows)
                        if (!row.IsNewRow)
                            writer.WriteLine(string.Join(",", columns.Select(c => csv(Convert.ToString(row.Cells[c.Index].Value)))));
                }
            }
        }

        private static string csv(string value)
        {
            value = value ?? "";
            return value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
        }

        /// <summary>
        /// Mono's grid starts a new row (AddNew) by removing its placeholder row while that row holds the current
        /// cell; the move this forces counts as leaving the new row, so the typed row is cancelled (an index
        /// exception follows) or a second AddNew commits the first as a blank row, and the DataView's second notice
        /// of a committed AddNew row leaves the grid a row too many. Here stepping into the new row adds a plain row
        /// to the bound table and makes it current.
        /// </summary>
        internal class Grid : DataGridView
        {
            private DataTable table => ((DataView)((CurrencyManager)BindingContext[DataSource]).List).Table;

            protected override void OnUserAddedRow(DataGridViewRowEventArgs e)
            {
                table.Rows.Add(table.NewRow());
                CurrentCell = this[CurrentCell.ColumnIndex, NewRowIndex - 1];
            }

            /// <summary>
            /// A row the user stepped into and left blank is not saved.
            /// </summary>
            internal void DropBlankRows()
            {
                CurrentCell = null;
                foreach (var row in table.Select("", "", DataViewRowState.Added).Where(r => table.Columns.Cast<DataColumn>().All(c => Equals(r[c], c.DefaultValue))))
                    row.Delete();
            }
        }

        private void InitializeComponent()
        {
            this.lblInfo = new Label();
            this.grid = new Grid();
            this.btnExport = new Button();
            this.btnSave = new Button();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblInfo.Location = new Point(12, 9);
            this.lblInfo.Size = new Size(600, 30);
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grid.Location = new Point(12, 42);
            this.grid.ReadOnly = true;
            this.grid.Size = new Size(600, 340);
            // 
            // btnExport
            // 
            this.btnExport.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnExport.Location = new Point(12, 390);
            this.btnExport.Size = new Size(90, 23);
            this.btnExport.Text = "Export CSV";
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnSave.Location = new Point(108, 390);
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.Text = "Save";
            this.btnSave.Visible = false;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(456, 390);
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.Text = "Close";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(537, 390);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Visible = false;
            // 
            // frmGridDialog
            // 
            this.CancelButton = this.btnOk;
            this.ClientSize = new Size(624, 425);
            this.Controls.AddRange(new Control[] { this.lblInfo, this.grid, this.btnExport, this.btnSave, this.btnOk, this.btnCancel });
            this.Name = "frmGridDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

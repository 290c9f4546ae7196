// Stand-in for the floor-plan graphics engine: the overview window and the PDF export options dialog.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zalvanix.ZMC.Graphics
{
    public class FrmOverview : Form
    {
        private readonly GraphicWindow graphic;
        private float scale;
        private PointF origin;

        public FrmOverview(GraphicWindow graphic)
        {
            this.graphic = graphic;
            Text = "Overview";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ClientSize = new Size(300, 220);
            DoubleBuffered = true;
            BackColor = Color.White;
            ShowInTaskbar = false;
            graphic.Paint += (s, e) => Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var bounds = graphic.WorldBounds();
            scale = Math.Min(ClientSize.Width / bounds.Width, ClientSize.Height / bounds.Height);
            origin = new PointF(bounds.X - (ClientSize.Width / scale - bounds.Width) / 2, bounds.Y - (ClientSize.Height / scale - bounds.Height) / 2);
            graphic.DrawContent(e.Graphics, scale, origin, false);
            var view = graphic.ViewWorldRect;
            e.Graphics.DrawRectangle(Pens.Red, (view.X - origin.X) * scale, (view.Y - origin.Y) * scale, view.Width * scale, view.Height * scale);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (scale > 0) graphic.CenterOn(new PointF(e.X / scale + origin.X, e.Y / scale + origin.Y));
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }
    }

    public class frmExportPDFOptions : Form
    {
        private CheckBox chkAdvanced;
        private CheckBox chkFillColors;
        private NumericUpDown numWidth;
        private NumericUpDown numHeight;
        private Button btnOK;
        private Button btnCancel;

        public frmExportPDFOptions(GraphicWindow graphic)
        {
            InitializeComponent();
            chkAdvanced.Checked = GraphicWindow.ExportPDFAdvancedMode;
            chkFillColors.Checked = GraphicWindow.ExportPDFFillColors;
            numWidth.Value = Math.Min(numWidth.Maximum, GraphicWindow.ExportPDFWidth > 0 ? GraphicWindow.ExportPDFWidth : graphic?.Width ?? 0);
            numHeight.Value = Math.Min(numHeight.Maximum, GraphicWindow.ExportPDFHeight > 0 ? GraphicWindow.ExportPDFHeight : graphic?.Height ?? 0);
            UpdateEnabled();
        }

        public bool ExportPDFAdvancedMode => chkAdvanced.Checked;
        public bool ExportPDFFillColors => chkFillColors.Checked;
        public int ExportPDFWidth => (int)numWidth.Value;
        public int ExportPDFHeight => (int)numHeight.Value;

        private void InitializeComponent()
        {
            this.chkAdvanced = new CheckBox();
            this.chkFillColors = new CheckBox();
            this.numWidth = new NumericUpDown();
            this.numHeight = new NumericUpDown();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            var lblWidth = new Label();
            var lblHeight = new Label();
            this.SuspendLayout();
            this.chkAdvanced.Text = "Advanced mode";
            this.chkAdvanced.Location = new Point(12, 12);
            this.chkAdvanced.AutoSize = true;
            this.chkAdvanced.CheckedChanged += (s, e) => UpdateEnabled();
            this.chkFillColors.Text = "Fill colours";
            this.chkFillColors.Location = new Point(30, 38);
            this.chkFillColors.AutoSize = true;
            lblWidth.Text = "Width:";
            lblWidth.Location = new Point(30, 68);
            lblWidth.AutoSize = true;
            this.numWidth.Location = new Point(100, 66);
            this.numWidth.Maximum = 20000;
            lblHeight.Text = "Height:";
            lblHeight.Location = new Point(30, 96);
            lblHeight.AutoSize = true;
            this.numHeight.Location = new Point(100, 94);
            this.numHeight.Maximum = 20000;
            this.btnOK.Text = "OK";
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(60, 132);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(145, 132);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(240, 170);
            this.Controls.AddRange(new Control[] { chkAdvanced, chkFillColors, lblWidth, numWidth, lblHeight, numHeight, btnOK, btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "PDF Export Options";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void UpdateEnabled()
        {
            chkFillColors.Enabled = numWidth.Enabled = numHeight.Enabled = chkAdvanced.Checked;
        }
    }
}

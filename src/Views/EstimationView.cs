/*
 * Lists the estimation items read from a folder and holds the polygon text and two drawing
 * toggles. The static folder settings are read by the constructor's ReloadEstimationItems, so they
 * must be set before the view is made or reloaded. The two toggles exclude each other: clicking
 * one clears the other and reports its own new state through its callback.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Zalvanix.ZMC.Global;

namespace Zalvanix.ZMC.Client
{
    /// <summary>
    /// The "Estimation" tool window: the estimation items read from the estimation folder, the
    /// text put on drawn polygons, and the "Draw polygon"/"Draw arrow" toggles.
    /// </summary>
    public class EstimationView : UserControl
    {
        /// <summary>Whether the folder is the project's shared folder; set before construction.</summary>
        public static bool Use_Shared_EstimationFolder { get; set; }

        /// <summary>The folder the items are read from (*.xml, one item a file).</summary>
        public static string Estimation_Item_Folder_Path { get; set; }

        /// <summary>
        /// The initial polygon text, shown until the user or PolygonText changes it.
        /// </summary>
        private const string DefaultPolygonText = "Module usage";

        private Label lblFolder;
        private ListBox lstItems;
        private Label lblPolygonText;
        private TextBox txtPolygonText;
        private CheckBox chkDrawPolygon;
        private CheckBox chkDrawArrow;
        private Panel pnlTools;

        /// <summary>
        /// Replaced with a new list on each reload rather than cleared, so a list taken from
        /// AllEstimItems earlier keeps the old items.
        /// </summary>
        private List<EstimationItem> allEstimItems = new List<EstimationItem>();

        public EstimationView()
        {
            InitializeComponent();
            ReloadEstimationItems();
        }

        private void InitializeComponent()
        {
            this.lblFolder = new Label();
            this.lstItems = new ListBox();
            this.lblPolygonText = new Label();
            this.txtPolygonText = new TextBox();
            this.chkDrawPolygon = new CheckBox();
            this.chkDrawArrow = new CheckBox();
            this.pnlTools = new Panel();
            this.pnlTools.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblFolder
            // 
            this.lblFolder.AutoEllipsis = true;
            this.lblFolder.Dock = DockStyle.Top;
            this.lblFolder.Height = 18;
            this.lblFolder.Name = "lblFolder";
            // 
            // lstItems
            // 
            this.lstItems.Dock = DockStyle.Fill;
            this.lstItems.IntegralHeight = false;
            this.lstItems.Name = "lstItems";
            // 
            // pnlTools
            // 
            this.pnlTools.Controls.Add(this.chkDrawArrow);
            this.pnlTools.Controls.Add(this.chkDrawPolygon);
            this.pnlTools.Controls.Add(this.txtPolygonText);
            this.pnlTools.Controls.Add(this.lblPolygonText);
            this.pnlTools.Dock = DockStyle.Bottom;
            this.pnlTools.Height = 78;
            this.pnlTools.Name = "pnlTools";
            // 
            // lblPolygonText
            // 
            this.lblPolygonText.Location = new Point(3, 4);
            this.lblPolygonText.Size = new Size(80, 18);
            this.lblPolygonText.Text = "Polygon text:";
            // 
            // txtPolygonText
            // 
            this.txtPolygonText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPolygonText.Location = new Point(86, 2);
            this.txtPolygonText.Size = new Size(110, 20);
            this.txtPolygonText.Name = "txtPolygonText";
            this.txtPolygonText.Text = DefaultPolygonText;
            // 
            // chkDrawPolygon
            // 
            this.chkDrawPolygon.Appearance = Appearance.Button;
            this.chkDrawPolygon.Location = new Point(3, 28);
            this.chkDrawPolygon.Size = new Size(95, 23);
            this.chkDrawPolygon.Text = "Draw polygon";
            this.chkDrawPolygon.Name = "chkDrawPolygon";
            this.chkDrawPolygon.Click += new EventHandler(this.chkDrawPolygon_Click);
            // 
            // chkDrawArrow
            // 
            this.chkDrawArrow.Appearance = Appearance.Button;
            this.chkDrawArrow.Location = new Point(101, 28);
            this.chkDrawArrow.Size = new Size(95, 23);
            this.chkDrawArrow.Text = "Draw arrow";
            this.chkDrawArrow.Name = "chkDrawArrow";
            this.chkDrawArrow.Click += new EventHandler(this.chkDrawArrow_Click);
            // 
            // EstimationView
            // 
            this.Controls.Add(this.lstItems);
            this.Controls.Add(this.pnlTools);
            this.Controls.Add(this.lblFolder);
            this.Name = "EstimationView";
            this.Size = new Size(200, 300);
            this.pnlTools.ResumeLayout(false);
            this.pnlTools.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>Called with the new checked state when "Draw polygon" is clicked.</summary>
        public Action<bool> DrawPolygonClickEvent { get; set; }

        /// <summary>Called with the new checked state when "Draw arrow" is clicked.</summary>
        public Action<bool> DrawArrowClickEvent { get; set; }

        public string PolygonText
        {
            get { return txtPolygonText.Text; }
            set { txtPolygonText.Text = value; }
        }

        public List<EstimationItem> AllEstimItems
        {
            get { return allEstimItems; }
        }

        /// <summary>The selected item; null clears the selection.</summary>
        public EstimationItem SelectedEstimItem
        {
            get { return lstItems.SelectedItem as EstimationItem; }
            set { lstItems.SelectedItem = value; }
        }

        /// <summary>
        /// Reads the items again from Estimation_Item_Folder_Path; a missing folder gives no
        /// items, and a file that cannot be read is logged and skipped.
        /// </summary>
        public void ReloadEstimationItems()
        {
            allEstimItems = new List<EstimationItem>();
            string folder = Estimation_Item_Folder_Path;
            lblFolder.Text = (Use_Shared_EstimationFolder ? "Shared: " : "") + (folder ?? "");
            // A null, empty or missing folder leaves the list empty. Files are read in
            // case-insensitive path order.
            if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder, "*.xml").OrderBy(f => f, StringComparer.InvariantCultureIgnoreCase))
                {
                    try
                    {
                        allEstimItems.Add(EstimationItem.Load(file));
                    }
                    catch (Exception ex)
                    {
                        ExceptionLog.Write(ex);
                    }
                }
            }
            // The list box is refilled from the new items, so any selection is lost.
            lstItems.BeginUpdate();
            lstItems.Items.Clear();
            lstItems.Items.AddRange(allEstimItems.ToArray());
            lstItems.EndUpdate();
        }

        /// <summary>
        /// Setting Checked from code raises no Click, so neither callback runs and the other toggle
        /// is not cleared.
        /// </summary>
        public void CheckDrawPolygon(bool isChecked)
        {
            chkDrawPolygon.Checked = isChecked;
        }

        public void CheckDrawArrow(bool isChecked)
        {
            chkDrawArrow.Checked = isChecked;
        }

        /// <summary>
        /// A CheckBox toggles Checked before Click is raised, so Checked already holds the new
        /// state here.
        /// </summary>
        private void chkDrawPolygon_Click(object sender, EventArgs e)
        {
            // Clearing the arrow from here does not call DrawArrowClickEvent.
            if (chkDrawPolygon.Checked) chkDrawArrow.Checked = false;
            DrawPolygonClickEvent?.Invoke(chkDrawPolygon.Checked);
        }

        private void chkDrawArrow_Click(object sender, EventArgs e)
        {
            if (chkDrawArrow.Checked) chkDrawPolygon.Checked = false;
            DrawArrowClickEvent?.Invoke(chkDrawArrow.Checked);
        }
    }
}

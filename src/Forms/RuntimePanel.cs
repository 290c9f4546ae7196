/*
 * Panel that shows a read-only grid of lamp run-time rows for one floor, fetched from the data
 * server, with the row count in its title.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class RuntimePanel : UserControl
    {
        private IDataServer dataServer;
        private INetworkEngine net;
        private Label lblTitle;
        private DataGridView grid;

        public RuntimePanel(IDataServer dataServer, INetworkEngine net, int floorId)
        {
            InitializeComponent();
            this.dataServer = dataServer;
            this.net = net;
            ShowFloor(floorId);
        }

        /// <summary>
        /// Can be called again to switch floors. Each call replaces the grid's data source with a
        /// freshly fetched table and updates the count.
        /// </summary>
        public void ShowFloor(int floorId)
        {
            DataTable runtimes = dataServer.GetRunTimeData(floorId);
            lblTitle.Text = "Lamp run hours (" + runtimes.Rows.Count + " lamps)";
            grid.DataSource = runtimes;
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.grid = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = DockStyle.Top;
            this.lblTitle.Height = 20;
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.grid.Dock = DockStyle.Fill;
            this.grid.ReadOnly = true;
            // 
            // RuntimePanel
            // 
            this.Controls.Add(this.grid);
            this.Controls.Add(this.lblTitle);
            this.Name = "RuntimePanel";
            this.Size = new Size(300, 400);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

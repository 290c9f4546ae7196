/*
 * Builds a scrollable surface with one bordered label per device name the network engine reports,
 * placed in rows of five, each with a tooltip giving the device's programme ID and channel. Tiles
 * are created once, in the constructor, after both services are stored. Left-button drags move a
 * tile: the mouse-down handler records the grab point, and the mouse-move handler shifts the tile
 * so that point stays under the cursor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client.Visual
{
    /// <summary>
    /// The visual builder: a surface holding one tile per device of the network, which the user
    /// arranges by dragging. A tile's tooltip shows the device's programme ID and channel.
    /// </summary>
    public class Graphica : UserControl
    {
        private const int TileWidth = 140, TileHeight = 28, Gap = 8;

        private readonly IProjectServer projectServer;
        private readonly INetworkEngine net;
        private ToolTip toolTipTiles;
        /// <summary>
        /// Grab point inside the tile, relative to its top-left corner; one value shared by all
        /// tiles and overwritten on each left press.
        /// </summary>
        private Point dragOffset;

        public Graphica(IProjectServer projectServer, INetworkEngine net)
        {
            this.projectServer = projectServer;
            this.net = net;
            InitializeComponent();
            addDeviceTiles();
        }

        private void InitializeComponent()
        {
            this.toolTipTiles = new ToolTip();
            this.AutoScroll = true;
            this.BackColor = Color.White;
            this.DoubleBuffered = true;
            this.Name = "Graphica";
        }

        private void addDeviceTiles()
        {
            // With no engine nothing is added, not even the empty-network notice.
            if (net == null) return;
            int columns = 5, n = 0;
            foreach (string device in net.GetAllAppDeviceNames())
            {
                Label tile = new Label();
                tile.Text = device;
                tile.TextAlign = ContentAlignment.MiddleCenter;
                tile.BorderStyle = BorderStyle.FixedSingle;
                tile.BackColor = Color.LightSteelBlue;
                tile.AutoEllipsis = true;
                tile.Size = new Size(TileWidth, TileHeight);
                // Grid position comes from the running index: for n = 7 the column is 2 and the
                // row is 1, giving (8 + 2*148, 8 + 36) = (304, 44).
                tile.Location = new Point(Gap + (n % columns) * (TileWidth + Gap), Gap + (n / columns) * (TileHeight + Gap));
                tile.MouseDown += new MouseEventHandler(this.tile_MouseDown);
                tile.MouseMove += new MouseEventHandler(this.tile_MouseMove);
                toolTipTiles.SetToolTip(tile, "Programme ID: " + net.GetAppDeviceProgrammeID(device) + Environment.NewLine +
                    "Channel: " + net.GetAppDevicesChannel(device));
                this.Controls.Add(tile);
                n++;
            }
            if (n == 0)
            {
                Label empty = new Label();
                empty.AutoSize = true;
                empty.Location = new Point(Gap, Gap);
                empty.Text = "The network of " + projectServer.GetProjectName() + " has no devices.";
                this.Controls.Add(empty);
            }
        }

        private void tile_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) dragOffset = e.Location;
        }

        private void tile_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            Control tile = (Control)sender;
            // Event coordinates are relative to the tile, so adding them and subtracting the grab
            // point moves the tile by the pointer's travel; Math.Max stops it at the left and top
            // edges, while right and bottom are not bounded.
            tile.Location = new Point(Math.Max(0, tile.Left + e.X - dragOffset.X), Math.Max(0, tile.Top + e.Y - dragOffset.Y));
        }
    }
}

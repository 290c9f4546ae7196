/*
 * Shows a project tree one level at a time: a gradient header with the project title and current
 * selection, a side bar of clickable labels for the current level, and a main panel that paints a
 * picture with a company name and subtitle. All style values live in the static fields of Header,
 * Separator, NavBar, MainPanel and Company, which readXML loads from Design.xml, or writes as
 * defaults when the file is missing, before any control is laid out. Reset fills the side bar with
 * the root node's children. A label click runs navItem_Click, which may load the node's picture or
 * raise OnShowItemView, and then raises ItemSelected. This control handles ItemSelected itself by
 * replacing the side bar with the selected node's children. ChangeColor and SaveSettings write the
 * design file and read it back, so the next repaint uses the new style.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Collections;
using System.Resources;
using System.Collections.Specialized;
using Zalvanix.ZMC.Global;
using Zalvanix.ZMC.Client;

namespace Zalvanix.ZMC.Client {
    /// <summary>
    /// Static style settings for the header strip, shared by every Page in the process. readXML
    /// overwrites them from Design.xml, and setDefaultFormat saves their current values when the
    /// file is missing.
    /// </summary>
    public struct Header
    {
        public static LinearGradientMode GradientMode = LinearGradientMode.Horizontal;
        public static int Height = 60;
        public static Color StartColor = Color.FromArgb(255,149, 255, 43);
        public static Color EndColor = Color.White;
        public static Color ForeColor = Color.DarkGreen;
    }

    /// <summary>
    /// Style of the thin strip painted by OnPaint between the header and the panels. GradientMode
    /// has no initialiser, so it starts as the enum's default, Horizontal.
    /// </summary>
    public struct Separator
    {
        public static LinearGradientMode GradientMode;
        public static int Height = 5;
        public static Color StartColor = Color.Black;
        public static Color EndColor = Color.White;
    }

    /// <summary>
    /// Width is used both as the side bar width and as the x offset of the main panel, so changing
    /// it moves both.
    /// </summary>
    public struct NavBar
    {
        public static LinearGradientMode GradientMode = LinearGradientMode.Horizontal;
        public static Color StartColor = Color.FromArgb(255,149, 255, 43);
        public static Color EndColor = Color.White;
        public static int Width = 200;
    }

    /// <summary>
    /// Background gradient of the main picture panel. Width is saved and loaded with the other
    /// settings, but the layout code sizes the panel from NavBar.Width.
    /// </summary>
    public struct MainPanel
    {
        public static LinearGradientMode GradientMode = LinearGradientMode.Horizontal;
        public static Color StartColor = Color.White;
        public static Color EndColor = Color.White;
        public static int Width = 200;
    }

    /// <summary>
    /// Name and SubTitle are painted under the picture and are the only members kept in the design
    /// file; Address and Picture are not written to it.
    /// </summary>
    public struct Company
    {
        public static Image Picture = null;
        public static string Name = "zalvanix limited";
        public static string SubTitle = "Lighting management system";
        public static string Address = "1 Sample House, 2 Example Road, Exampletown, EX1 2MP";        
    }

    public class Page : UserControl
    {
        /// <summary>
        /// The image drawn in the main panel. bufferCustomImage and resetDefaultImage dispose the
        /// previous image before they replace it.
        /// </summary>
        private Image picture = null;
        private string projectName = "";
        private DataRow projectRow = null;
        private DataRow currentRow = null;
        /// <summary>
        /// Text drawn in italics under the title; headerLabel_Paint skips it when it equals
        /// projectName.
        /// </summary>
        private string currentSelection = "";
        /// <summary>
        /// currentItem and previousItem hold label texts, not rows; manageSelection uses them to
        /// move the highlight from the previous label to the current one.
        /// </summary>
        private string currentItem = "";
        private string previousItem = "";
        private string companyName = "zalvanix";
        private string subTitle = "lighting management";
        /// <summary>
        /// navItems and itemRows are filled in step by Add(item, row, n), so label i in navItems
        /// belongs to row i in itemRows. Clear empties both together.
        /// </summary>
        private ArrayList navItems = new ArrayList();
        private bool scaleImage = false;

        private Label headerLabel;
        private Panel navPanel;
        private Panel mainViewPanel;
        /// <summary>
        /// Receives each root child table that Reset loads; it is appended to and never cleared
        /// here.
        /// </summary>
        private ArrayList items = new ArrayList();
        private DataSet design;
        /// <summary>
        /// Names of the root's children, kept so that reset() can rebuild the top level without
        /// querying the server again.
        /// </summary>
        private StringCollection initialItems = new StringCollection();
        private ArrayList itemRows = new ArrayList();

        private Zalvanix.ZMC.Server.IDataServer dataServer = null;
        private Zalvanix.ZMC.Server.IProjectServer projectServer = null;
        private LightscapeDbAggregator.Aggregator.IDbAggregator dbAggregator = null;
        /// <summary>
        /// Vertical spacing in pixels between side bar labels; Add multiplies it by the item's
        /// index.
        /// </summary>
        private const int ITEMHEIGHT = 24;        
        PictureBox upOneLevel;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Raised by navItem_Click and upOneLevel_Click. The constructor subscribes
        /// navItem_ItemSelected to it, so each raise also rebuilds this control's side bar.
        /// </summary>
        public event SelectionEventHandler ItemSelected;
        public event BuildingView.ShowViewHandler OnShowItemView;

        /// <summary>
        /// Chains to the parameterless constructor first, so the design settings are loaded and the
        /// panels exist before Reset uses navPanel, mainViewPanel and upOneLevel.
        /// </summary>
        public Page(Zalvanix.ZMC.Server.IProjectServer project):this()
        {
            this.ItemSelected += new SelectionEventHandler(navItem_ItemSelected);
            this.projectServer = project;
            //get a reference to dbaggregator
            dbAggregator = project.GetDbAggregator;
            // The first title comes from the aggregator's resource viewer name when an aggregator
            // exists, otherwise from the project server. Reset then replaces it with a value from
            // the root row.
            projectName = dbAggregator == null ? projectServer.GetProjectName() : dbAggregator.GetCurrentResourceViewer.Trim();
            string conn = projectServer.SQLMasterConnection;
            dataServer = projectServer.GetDataServer();
            try
            {
                // Any failure while loading the tree is logged and shown in a message box, so the
                // control is still created, possibly with an empty side bar.
                Reset();
            }
            catch (Exception ex)
            {
                ExceptionLog.Write(ex);
                MessageBox.Show(ex.Message+"\n\n"+ex.StackTrace);
            }
        }


        /// <summary>
        /// Loads the project root and fills the side bar with its children. Resources are looked up
        /// in a per-project folder under ResourceInterface.DefaultDrive. The project name inside
        /// the path comes from the server, not from the title text.
        /// </summary>
        public void Reset()
        {
            DataTable root = dataServer.GetProjectRoot();
            // Only the first row of the root table is used; the code expects the server to return
            // at least one row.
            projectRow = root.Rows[0];
            // The title shown in the header is the text of the column at index 6 of the root row.
            projectName = projectRow[6].ToString();
            string location = ResourceInterface.DefaultDrive+"Zalvanix\\Resources\\Client\\" + projectServer.GetProjectName() + "\\";
            // A picture is loaded only when the root's viewtype is 0. For other view types the
            // current picture stays as it is.
            if ((int)projectRow["viewtype"] == 0)
            {
                string imagePath = location + projectRow["fileDWG"].ToString();
                // When the file is missing locally, the code tries a download first and then
                // checks for the file again. If both checks fail, the default image is used.
                if (!File.Exists(imagePath))
                    getImageFromServer(projectRow["fileDWG"].ToString());
                if (File.Exists(imagePath))
                {
                    bufferCustomImage(imagePath);
                    this.mainViewPanel.Invalidate();
                }
                else resetDefaultImage();
            }
            // The root table itself is passed in, and the server returns the child nodes. The loop
            // below gives each child a label at index n and records its row.
            DataTable table = dataServer.GetProjectNodeChildren(root);
            items.Add(table);
            this.navItems.Clear();
            this.navPanel.Controls.Clear();
            this.itemRows.Clear();
            string item="";
            for (int n = 0; n < table.Rows.Count; n++)
            {
                item = table.Rows[n]["name"].ToString();
                this.Add(item, table.Rows[n], n);
                this.initialItems.Add(item);
            }
            this.currentSelection = "";

            // The up arrow image is loaded from the embedded resources on each Reset. The arrow is
            // hidden because the root has no parent.
            ResourceManager resources = new ResourceManager("Zalvanix.ZMC.Client.Img", Assembly.GetExecutingAssembly());
            upOneLevel.Image = (Bitmap)resources.GetObject("up_level");
            upOneLevel.Visible = false;
            this.Repaint();
        }

        /// <summary>
        /// Runs on every ItemSelected raise: it replaces the side bar with the children of
        /// e.SelectedRow and updates the header state to match.
        /// </summary>
        void navItem_ItemSelected(object sender, SelectionEventArgs e)
        {
            this.Clear();
            string item = "";
            currentSelection = e.SelectedItem;
            currentRow = e.SelectedRow;
            // GetProjectNodeChildren takes a table, so a one-row copy is built. Clone copies only
            // the schema, and ImportRow adds the selected row to it.
            DataTable selectedTable = e.SelectedRow.Table.Clone();
            selectedTable.ImportRow(e.SelectedRow);
            DataTable children = dataServer.GetProjectNodeChildren(selectedTable);
            string location = ResourceInterface.DefaultDrive + "Zalvanix\\Resources\\Client\\" + projectServer.GetProjectName() + "\\";

            // An empty parent value marks the root, which hides the up arrow. Any other node shows
            // the arrow so the user can go back.
            if (currentRow["parent"].ToString() == "")
            {
                upOneLevel.Visible = false;
                headerLabel.Text = "";
            }
            else upOneLevel.Visible = true;

            // This path loads the picture only from the local folder; it does not try a server
            // download first.
            if ((int)currentRow["viewtype"] == 0)
            {
                string imagePath = location + currentRow["fileDWG"].ToString();
                if (File.Exists(imagePath))
                {
                    bufferCustomImage(imagePath);
                    this.mainViewPanel.Invalidate();
                }
                else resetDefaultImage();
            }

            // Rows are added with their index, so labels stack from the top in the order the
            // server returns them.
            for (int n = 0; n < children.Rows.Count; n++)
            {
                item = children.Rows[n]["name"].ToString();
                this.Add(item, children.Rows[n], n);
            }
            headerLabel.Refresh();
        }

        /// <summary>
        /// Adds a label for the node and records its row at the same index. navItem_Click later
        /// finds that row by the label's text.
        /// </summary>
        public void Add(string item, DataRow row, int itemNumber)
        {
            this.Add(item, itemNumber);
            itemRows.Add(row);
        }

        /// <summary>
        /// Rebuilds the top level from initialItems alone; no rows are added to itemRows on this
        /// path.
        /// </summary>
        void reset()
        {
            this.Clear();
            this.currentSelection = "";
            this.headerLabel.Invalidate();
            for (int n = 0; n < this.initialItems.Count; n++)
                this.Add(this.initialItems[n], n);
            resetDefaultImage();

        }

        /// <summary>
        /// Asks the resource server for a file only when its extension is a known image type. The
        /// check ignores case: "plan.PNG" gives ".png" and goes ahead, while "plan.dwg" returns at
        /// once.
        /// </summary>
        private void getImageFromServer(string imageName)
        {
            string[] images = new string[] { ".jpg", ".gif", ".png", ".bmp", ".ico" };
            bool isImageFile = false;
            string fileExt = Path.GetExtension(imageName).ToLower();
            foreach (string ext in images)
                if (fileExt == ext)
                {
                    isImageFile = true;
                    break;
                }
            if (!isImageFile) return;
            // The ResourceInterface calls run in order: details first, then the latest version of
            // the named file, then Dispose.
            ResourceInterface ri = new ResourceInterface(projectServer);
            ri.GetDetailsFromServer();
            ri.GetLatestVersion(imageName);
            ri.Dispose();
        }
        
        /// <summary>
        /// Loads an image from disk without keeping the file open. The whole file is read into
        /// memory and the file is closed before the image is decoded.
        /// </summary>
        private void bufferCustomImage(string filePath)
        {
            FileStream custom = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            byte[] pixels = new byte[custom.Length];
            custom.Read(pixels, 0, (int)custom.Length);
            custom.Close();
            // The MemoryStream is not closed, because Image.FromStream needs its stream for as
            // long as the image is in use.
            MemoryStream ms = new MemoryStream(pixels, 0, pixels.Length);
            picture?.Dispose();
            picture = Image.FromStream(ms);
        }

        /// <summary>
        /// Replaces the main panel image with the default bitmap from the embedded resources and
        /// reloads the up arrow image.
        /// </summary>
        private void resetDefaultImage()
        {
            ResourceManager resources = new ResourceManager("Zalvanix.ZMC.Client.Img", Assembly.GetExecutingAssembly());
            Bitmap result = (Bitmap)resources.GetObject("zalvanix_bulb");
            picture?.Dispose();
            picture = result;
            result = (Bitmap)resources.GetObject("up_level");
            upOneLevel.Image = result;
            this.mainViewPanel.Invalidate();
        }

        /// <summary>
        /// readXML must run before initialiseComponent. The layout reads Header.Height,
        /// Separator.Height and NavBar.Width, so loaded values only take effect if they are in
        /// place first.
        /// </summary>
        public Page()
        {
            readXML();           
            this.initialiseComponent();
            upOneLevel = new PictureBox();
            upOneLevel.BackColor = Header.StartColor;
            // This starting position lasts only until the header is first painted;
            // headerLabel_Paint moves the arrow to (5, Header.Height - 20).
            upOneLevel.Location = new Point(25, headerLabel.Height - 25);
            upOneLevel.Name = "upOneLevel";
            upOneLevel.Size = new Size(16, 16);
            upOneLevel.Click += new EventHandler(upOneLevel_Click);
            upOneLevel.Visible = false;
            upOneLevel.Cursor = Cursors.Hand;
            headerLabel.Controls.Add(upOneLevel);
        }

        /// <summary>
        /// Disposes the designer container if one exists; the child controls are disposed through
        /// base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {            
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }       

        /// <summary>
        /// Builds the three regions: the header label at the top, the side bar below it on the
        /// left, and the main panel to its right. The panels start at y = Separator.Height +
        /// Header.Height, which is 65 with the defaults, so the separator strip painted by OnPaint
        /// shows between them.
        /// </summary>
        void initialiseComponent()
        {
            this.navPanel = new Panel();
            this.mainViewPanel = new Panel();
            this.headerLabel = new Label();

            this.ClientSize = new Size(704, 341);
            this.AutoScroll = true;
            this.Name = "Page";
            this.Text = "Page";
            this.BackColor = Color.White;
            this.SuspendLayout();

            this.navPanel.Location = new Point(1, Separator.Height + Header.Height);
            // The side bar is 50 pixels shorter than the client area; with a client height of 341
            // it starts 291 pixels tall. The Bottom anchor then stretches it.
            this.navPanel.Size = new Size(NavBar.Width, this.ClientSize.Height - 50);
            this.navPanel.Paint += new PaintEventHandler(navPanel_Paint);
            this.navPanel.AutoScroll = true;
            this.navPanel.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left));

            this.mainViewPanel.Location = new Point(NavBar.Width, Separator.Height + Header.Height);
            // The width comes from the control's width at construction, e.g. 704 - 200 = 504. The
            // anchors keep the panel sized after that.
            this.mainViewPanel.Size = new Size(this.Width - NavBar.Width, this.Height);
            this.mainViewPanel.AutoScroll = true;
            this.mainViewPanel.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left | AnchorStyles.Right));
            this.mainViewPanel.Paint += new PaintEventHandler(mainViewPanel_Paint);
            this.mainViewPanel.Resize+=new EventHandler(mainViewPanel_Resize);

            this.headerLabel.Size = new Size(this.Width, Header.Height);
            this.headerLabel.Paint += new PaintEventHandler(headerLabel_Paint);
            this.headerLabel.Anchor = (((AnchorStyles.Left | AnchorStyles.Right) | AnchorStyles.Top));
            
            Label configColor = new Label();
            configColor.BackColor = Header.ForeColor;
            configColor.FlatStyle = FlatStyle.Flat;
            configColor.Size = new Size(20, 20);
            // configColor and resetRoot sit near the right end of the header and start hidden.
            // Their click handlers open the colour dialog and reload the root.
            configColor.Location = new Point(headerLabel.Width-10, headerLabel.Top+5);
            configColor.Visible = false;
            configColor.Click += new EventHandler(configColor_Click);
            BorderLabel resetRoot = new BorderLabel();
            resetRoot.Size = new Size(20, 20);
            resetRoot.Location = new Point(headerLabel.Width-20, headerLabel.Top+5);            
            resetRoot.Visible = false;
            resetRoot.Click += new EventHandler(resetRoot_Click);
            this.headerLabel.Controls.AddRange(new Control[] { resetRoot, configColor });

            // The default picture is loaded here so that mainViewPanel_Paint always has an image,
            // even before Reset runs or when it fails.
            ResourceManager resources = new ResourceManager("Zalvanix.ZMC.Client.Img", Assembly.GetExecutingAssembly());
            picture = (Bitmap)resources.GetObject("zalvanix_bulb");

            this.Controls.AddRange(new Control[] { this.headerLabel, this.navPanel, this.mainViewPanel });
            this.ResumeLayout();
        }        

        public bool ScaleImage
        {
            get{return scaleImage;}
            set{scaleImage = value;}
        }

        public DataRow CurrentRow
        {
            get { return currentRow; }
            set { currentRow = value; }
        }

        public string CurrentSelection
        {
            get { return currentSelection; }
            set { currentSelection = value; }
        }

        public string ProjectName
        {
            get { return projectName; }
            set { projectName = value;}
        }       

        public Image Picture
        {
            get{return picture;}
            set{picture = value;}
        }

        public string CompanyName
        {
            set{companyName = value;}
        }

        public string SubTitle
        {
            set{subTitle = value;}
        }

        /// <summary>
        /// Moves up one level. It fetches the current node by its projecttree_id, then that node's
        /// parent, and raises ItemSelected with the parent row, so navItem_ItemSelected lists the
        /// parent's children.
        /// </summary>
        void upOneLevel_Click(object sender, EventArgs e)
        {
            // Both lookups use only the first returned row; currentRow must already be set by an
            // earlier selection.
            DataTable table = dataServer.GetProjectNode(currentRow["projecttree_id"].ToString());
            table = dataServer.GetProjectNode(table.Rows[0]["parent"].ToString());
            DataRow row = table.Rows[0];
            SelectionEventArgs args = new SelectionEventArgs();
            args.SelectedItem = row["name"].ToString();
            args.SelectedRow = row;
            ItemSelected.Invoke(sender, args);            
        }

        /// <summary>
        /// Creates a gradient label for one side bar entry. Y is navPanel.Location.Y - 25 +
        /// itemNumber * 24 in the side bar's own coordinates: with the defaults, index 0 is at y =
        /// 40 and index 1 at y = 64.
        /// </summary>
        public void Add(string item, int itemNumber)
        {
            BorderLabel navItem = new BorderLabel(NavBar.StartColor, NavBar.EndColor, 1);            
            navItem.Location = new Point(10, this.navPanel.Location.Y - 25 + itemNumber * ITEMHEIGHT);
            navItem.Text = item;
            navItem.Cursor = Cursors.Hand;
            navItem.ForeColor = Color.Gray;
            navItem.Font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);
            navItem.Width = NavBar.Width - 10;
            navItem.Click += new EventHandler(navItem_Click);
            this.navItems.Add(navItem);
            this.navPanel.Controls.Add(navItem);            
        }

        /// <summary>
        /// Removes every label and its matching row. Callers then add the new level's entries
        /// starting from index 0.
        /// </summary>
        public void Clear()
        {
            this.navItems.Clear();
            this.navPanel.Controls.Clear();
            this.itemRows.Clear();
        }

        /// <summary>
        /// Matching is by text, so when two labels share a name both change highlight state.
        /// </summary>
        void manageSelection()
        {
            foreach (BorderLabel navItem in navItems)
            {
                if (navItem.Text == previousItem)
                {
                    navItem.IsClicked = false;
                    navItem.Invalidate();
                }
                if (navItem.Text == currentItem)
                {
                    navItem.IsClicked = true;
                    navItem.Invalidate();
                }
            }
        }

        private void readXML()
        {
            readXML("");
        }

        /// <summary>
        /// An empty name means "Design.xml", a path relative to the current working directory. When
        /// the file is missing, the tables are built, filled with the current static values and
        /// saved. Otherwise each static style field is parsed from row 0 of its table.
        /// </summary>
        private void readXML(string file)
        {
            string value = "";
            if (file == "")
                file = "Design.xml";
            design = new DataSet("Design");
            if (!File.Exists(file))
            {
                createDataSet();
                setDefaultFormat();
                design.WriteXml("Design.xml");
            }                
            else
            {
                // Each lookup expects the table, row 0 and column to exist and to parse. Gradient
                // must be a LinearGradientMode name, Height and Width must be integers, and
                // colours go through retrieveColor.
                design.ReadXml(file);
                value = design.Tables["Header"].Rows[0]["Gradient"].ToString();
                Header.GradientMode = (LinearGradientMode)Enum.Parse(typeof(LinearGradientMode), value);
                value = design.Tables["Header"].Rows[0]["StartColor"].ToString();
                Header.StartColor = retrieveColor(value);
                value = design.Tables["Header"].Rows[0]["EndColor"].ToString();
                Header.EndColor = retrieveColor(value);
                value = design.Tables["Header"].Rows[0]["Height"].ToString();
                Header.Height = int.Parse(value);
                value = design.Tables["Header"].Rows[0]["ForeColor"].ToString();                   
                Header.ForeColor = retrieveColor(value);

                value = design.Tables["Separator"].Rows[0]["Gradient"].ToString();
                Separator.GradientMode = (LinearGradientMode)Enum.Parse(typeof(LinearGradientMode), value);
                value = design.Tables["Separator"].Rows[0]["StartColor"].ToString();
                Separator.StartColor = retrieveColor(value);
                value = design.Tables["Separator"].Rows[0]["EndColor"].ToString();
                Separator.EndColor = retrieveColor(value);
                value = design.Tables["Separator"].Rows[0]["Height"].ToString();
                Separator.Height = int.Parse(value);

                value = design.Tables["NavBar"].Rows[0]["Gradient"].ToString();
                NavBar.GradientMode = (LinearGradientMode)Enum.Parse(typeof(LinearGradientMode), value);
                value = design.Tables["NavBar"].Rows[0]["StartColor"].ToString();
                NavBar.StartColor = retrieveColor(value);
                value = design.Tables["NavBar"].Rows[0]["EndColor"].ToString();
                NavBar.EndColor = retrieveColor(value);
                value = design.Tables["NavBar"].Rows[0]["Width"].ToString();
                NavBar.Width = int.Parse(value);

                value = design.Tables["MainPanel"].Rows[0]["Gradient"].ToString();
                MainPanel.GradientMode = (LinearGradientMode)Enum.Parse(typeof(LinearGradientMode), value);
                value = design.Tables["MainPanel"].Rows[0]["StartColor"].ToString();
                MainPanel.StartColor = retrieveColor(value);
                value = design.Tables["MainPanel"].Rows[0]["EndColor"].ToString();
                MainPanel.EndColor = retrieveColor(value);
                value = design.Tables["MainPanel"].Rows[0]["Width"].ToString();
                MainPanel.Width = int.Parse(value);

                // Company text is read back as plain strings with no parsing.
                Company.Name = design.Tables["Company"].Rows[0]["Name"].ToString();
                Company.SubTitle = design.Tables["Company"].Rows[0]["SubTitle"].ToString();
            }
        }

        /// <summary>
        /// Defines the design schema: one table per style struct, with untyped (string) columns
        /// whose names match the ones readXML looks up.
        /// </summary>
        private void createDataSet()
        {
            DataTable header = new DataTable("Header");
            header.Columns.Add("Gradient");
            header.Columns.Add("StartColor");
            header.Columns.Add("EndColor");
            header.Columns.Add("Height");
            header.Columns.Add("ForeColor");

            DataTable separator = new DataTable("Separator");
            separator.Columns.Add("Gradient");
            separator.Columns.Add("StartColor");
            separator.Columns.Add("EndColor");
            separator.Columns.Add("Height");

            DataTable navbar = new DataTable("NavBar");
            navbar.Columns.Add("Gradient");
            navbar.Columns.Add("StartColor");
            navbar.Columns.Add("EndColor");
            navbar.Columns.Add("Width");

            DataTable mainpanel = new DataTable("MainPanel");
            mainpanel.Columns.Add("Gradient");
            mainpanel.Columns.Add("StartColor");
            mainpanel.Columns.Add("EndColor");
            mainpanel.Columns.Add("Width");

            DataTable company = new DataTable("Company");
            company.Columns.Add("Name");
            company.Columns.Add("SubTitle");

            design.Tables.Add(header);
            design.Tables.Add(separator);
            design.Tables.Add(navbar);
            design.Tables.Add(mainpanel);
            design.Tables.Add(company);
        }

        /// <summary>
        /// Adds one row per table holding the current static values. Colours and enum values are
        /// stored as their text forms, which readXML parses back through retrieveColor and
        /// Enum.Parse.
        /// </summary>
        private void setDefaultFormat()
        {
            DataRow header = design.Tables["Header"].NewRow();
            header["Gradient"] = Header.GradientMode;
            header["StartColor"] = Header.StartColor;
            header["EndColor"] = Header.EndColor;
            header["Height"] = Header.Height;
            header["ForeColor"] = Header.ForeColor;
            design.Tables["Header"].Rows.Add(header);

            DataRow separator = design.Tables["Separator"].NewRow();
            separator["Gradient"] = Separator.GradientMode;
            separator["StartColor"] = Separator.StartColor;
            separator["EndColor"] = Separator.EndColor;
            separator["Height"] = Separator.Height;
            design.Tables["Separator"].Rows.Add(separator);

            DataRow navbar = design.Tables["NavBar"].NewRow();
            navbar["Gradient"] = NavBar.GradientMode;
            navbar["StartColor"] = NavBar.StartColor;
            navbar["EndColor"] = NavBar.EndColor;
            navbar["Width"] = NavBar.Width;
            design.Tables["NavBar"].Rows.Add(navbar);

            DataRow mainpanel = design.Tables["MainPanel"].NewRow();
            mainpanel["Gradient"] = MainPanel.GradientMode;
            mainpanel["StartColor"] = MainPanel.StartColor;
            mainpanel["EndColor"] = MainPanel.EndColor;
            mainpanel["Width"] = MainPanel.Width;
            design.Tables["MainPanel"].Rows.Add(mainpanel);

            DataRow company = design.Tables["Company"].NewRow();
            company["Name"] = Company.Name;
            company["SubTitle"] = Company.SubTitle;
            design.Tables["Company"].Rows.Add(company);

        }

        /// <summary>
        /// Turns the text form of a Color back into a Color. Three layouts are accepted: ARGB form,
        /// a named colour in brackets, and a bare colour name.
        /// </summary>
        private Color retrieveColor(string colorInfo)
        {
            string[] values = new string[] { "", "", "", "", "", "" };
            string value = "";
            try
            {
                int startIndex = colorInfo.IndexOf("[");
                Color col;
                // ARGB form example: "Color [A=255, R=149, G=255, B=43]". From the '[' on,
                // splitting on commas gives "[A=255", " R=149", " G=255", " B=43]". Trimming the
                // delimiter characters from both ends leaves 255, 149, 255 and 43.
                if (colorInfo.StartsWith("Color [A="))
                {
                    int[] val = new int[4];
                    char[] delimiter = new char[] { '[', ']', 'A', '=', 'R', 'G', 'B', ' ' };
                    value = colorInfo.Substring(startIndex);
                    values = value.Split(new char[] { ',' });
                    for (int n = 0; n < 4; n++)
                    {
                        values[n] = values[n].Trim(delimiter);
                        val[n] = int.Parse(values[n]);
                    }
                    col = Color.FromArgb(val[0], val[1], val[2], val[3]);
                }
                else if (colorInfo.StartsWith("Color ["))
                {
                    // Named form example: "Color [White]". Skipping past '[' leaves "White]", and
                    // trimming ']' leaves "White" for Color.FromName.
                    value = colorInfo.Substring(startIndex + 1);
                    value = value.TrimEnd(new char[] { ']' });
                    col = Color.FromName(value);
                }
                else col = Color.FromName(colorInfo);
                return col;
            }
            catch (Exception ex)
            {
                // Parse errors are reported and replaced by white, so one bad colour entry does
                // not stop the other settings from loading.
                ExceptionLog.Write(ex);
                MessageBox.Show(ex.Message);
                return Color.White;
            }

        }

        /// <summary>
        /// Opens the colour dialog with this page as its owner; the dialog can call back into
        /// ChangeColor.
        /// </summary>
        void configColor_Click(object sender, EventArgs e)
        {
            ColorOptions colorOpts = new ColorOptions(this);
            colorOpts.ShowDialog(this);
        }

        /// <summary>
        /// Rebuilds the top level from the server rather than from initialItems.
        /// </summary>
        void resetRoot_Click(object sender, EventArgs e)
        {
            this.Clear();
            Reset();
        }

        /// <summary>
        /// Handles a side bar click. It finds the row with the label's name, loads the node's
        /// picture or, for floor nodes, raises OnShowItemView with everything the view needs, then
        /// moves the highlight and raises ItemSelected to go down a level.
        /// </summary>
        void navItem_Click(object sender, EventArgs e)
        {
            DataRow row=null;
            previousItem = currentItem;
            SelectionEventArgs args = new SelectionEventArgs();
            args.SelectedItem = ((BorderLabel)sender).Text;
            // The first row whose name equals the label text wins, so duplicate names at one level
            // all resolve to the same row.
            foreach (DataRow r in itemRows)
            {
                if (r["name"].ToString() == args.SelectedItem)
                {
                    row = args.SelectedRow = r;
                    break;
                }
            }
            
            string location = ResourceInterface.DefaultDrive+"Zalvanix\\Resources\\Client\\" + projectServer.GetProjectName() + "\\";
            string imagePath = location + row["fileDWG"].ToString();
            // A download is tried whenever the file is missing; getImageFromServer ignores names
            // without an image extension.
            if (!File.Exists(imagePath))
                getImageFromServer(row["fileDWG"].ToString());
            // The picture is replaced only when viewtype is 0, a file name is set and the file now
            // exists locally.
            if ((int)row["viewtype"] == 0 && row["fileDWG"].ToString() != "" && File.Exists(imagePath))
            {
                bufferCustomImage(imagePath);
                this.mainViewPanel.Invalidate();
            }
            
            // The floor view is opened only when nodetype is 2 and viewtype is 1, and only when
            // both the database name and the drawing name are non-empty.
            if ((int)row["nodetype"] == 2)
            {
                if (Convert.ToInt32(row["viewtype"]) == 1 && row["filedb"].ToString() != "" &&
                    row["fileDWG"].ToString() != "" && (int)row["nodetype"] != 0)
                {
                    string lampDB = row["filedb"].ToString();
                    // Derives the companion file names from filedb: "floor1.mdb" becomes
                    // "floor1.xml" for the lamp data, and "floor1-GP.xml" for the group data.
                    // filedb must contain a '.'.
                    lampDB = lampDB.Substring(0,lampDB.LastIndexOf("."))+".xml";                    
                    string groupDB = lampDB.Substring(0, lampDB.LastIndexOf("."));
                    groupDB+="-GP.xml";
                    DisplayFloorArgs dArgs = new DisplayFloorArgs();
                    dArgs.ProjectNodeID = Convert.ToInt32(row["projecttree_id"]);
                    dArgs.FloorName = row["name"].ToString();
                    dArgs.Path = location;
                    dArgs.Dwg = row["fileDWG"].ToString();
                    dArgs.LampDb = lampDB;
                    dArgs.GroupDb = groupDB;
                    dArgs.WebBackground = row["webgraphic"].ToString();
                    dArgs.WebXMLDatabase = row["webdb"].ToString();
                    dArgs.Monitorset = row["monitorSet"].ToString();
                    dArgs.PollMonitorset =Convert.ToBoolean(row["pollmonitorset"]);
                    // Null columns get fallbacks: an empty scale ratio and a repeat count of 1.
                    dArgs.ScaleRatio = row.IsNull("scale_ratio") ? "" : row["scale_ratio"].ToString();
                    dArgs.Repeats = row.IsNull("repeats") ? 1 : (int)row["repeats"];
                    // Controllers are read by column position, using columns 2 to 6 of each
                    // returned row.
                    DataTable controllers = dataServer.GetProjectControllers(Convert.ToInt32(row["projecttree_id"]));
                    foreach (DataRow cntrl in controllers.Rows)
                    {
                        dArgs.Controllers.Add(new Controller(cntrl[2].ToString(), cntrl[3].ToString(),cntrl[4].ToString(),
                            cntrl[5].ToString(), Convert.ToBoolean(cntrl[6])));
                    }
                    dArgs.CadLayers = row["cadlayers"].ToString();
                    dArgs.GraphicLayers = row["graphiclayers"].ToString();
                    dArgs.DataRow = row;
                    // The wait cursor covers the OnShowItemView handlers, which run synchronously
                    // here.
                    Cursor.Current = Cursors.WaitCursor;
                    OnShowItemView(this, dArgs);
                    Cursor.Current = Cursors.Arrow;
                }

            }
            // The clicked label is highlighted before ItemSelected runs; navItem_ItemSelected then
            // replaces all side bar labels.
            currentItem = args.SelectedItem;
            manageSelection();
            ItemSelected.Invoke(sender,args);

        }

        /// <summary>
        /// Refresh repaints at once, so the centred picture is recomputed for the new panel size.
        /// </summary>
        void mainViewPanel_Resize(object sender, EventArgs e)
        {
            this.mainViewPanel.Refresh();
        }

        /// <summary>
        /// Paints the header gradient, the project title and, when it differs from the title, the
        /// current selection. It also moves the up arrow into place on every paint.
        /// </summary>
        void headerLabel_Paint(object sender, PaintEventArgs e)
        {
            Brush foreColor = new SolidBrush(Header.ForeColor);
            // The gradient spans the whole page rectangle, and only the top Header.Height pixels
            // are filled, starting at x = -2. The title is drawn at y = Header.Height / 7, which
            // is 8 with the default height of 60.
            LinearGradientBrush backColor = new LinearGradientBrush(this.ClientRectangle, Header.StartColor, Header.EndColor, Header.GradientMode);
            e.Graphics.FillRectangle(backColor, -2, 0, this.Width, Header.Height);
            using (Font titleFont = new Font("MS Sans Serif", 18))
                e.Graphics.DrawString(projectName, titleFont, foreColor, 2, Header.Height / 7);
            if (currentSelection != projectName)
                using (Font selectionFont = new Font("MS Sans Serif", 12, FontStyle.Italic))
                    e.Graphics.DrawString(currentSelection, selectionFont, foreColor, 18, Header.Height - 20);
            upOneLevel.Location = new Point(5, Header.Height - 20);
            backColor.Dispose();
            foreColor.Dispose();
        }

        /// <summary>
        /// Fills the panel with its gradient and draws the picture scaled to fit, with the company
        /// name and subtitle below it.
        /// </summary>
        void mainViewPanel_Paint(object sender, PaintEventArgs e)
        {
            int picWidth = 0;
            int picHeight = 0;
            Brush companyColor = new SolidBrush(Color.LimeGreen);
            Font companyName = new Font("Swiss", 17, FontStyle.Bold);
            Font subTitle = new Font("Swiss", 7, FontStyle.Regular);
            Rectangle backgroundRect = mainViewPanel.ClientRectangle;
            Region backgroundRegion = new Region(backgroundRect);
            Brush bkColor = new LinearGradientBrush(backgroundRect, MainPanel.StartColor, MainPanel.EndColor, MainPanel.GradientMode);
            e.Graphics.FillRegion(bkColor, backgroundRegion);
            bkColor.Dispose();
            backgroundRegion.Dispose();

            // Centre example for a 504 x 341 panel with the default sizes: x = (504 - 100) / 2 =
            // 202 and y = (341 - 120 - 5) / 2 = 108. Integer division drops any remainder.
            int imageCenterX = (backgroundRect.Width - NavBar.Width / 2) / 2;
            int imageCenterY = (backgroundRect.Height - Header.Height * 2 - Separator.Height) / 2;

            // A wide image takes the centre x as its width, so a 400 x 300 image becomes 202 x
            // 151. Otherwise the height is 5/4 of the centre y, 135 in the example, and the width
            // follows the aspect ratio.
            if (picture.Width > picture.Height)
            {
                picWidth = imageCenterX;
                picHeight = picture.Height * picWidth / picture.Width;
            }
            else
            {
                picHeight = imageCenterY * 5 / 4;
                picWidth = picture.Width * picHeight / picture.Height;
            }            
            // The rectangle is centred on the computed point, and the two text lines are drawn
            // just below its bottom edge.
            Rectangle pictureLocation = new Rectangle(imageCenterX - picWidth / 2,
                imageCenterY - picHeight / 2, picWidth, picHeight);
             e.Graphics.DrawImage(picture, pictureLocation);

             e.Graphics.DrawString(Company.Name, companyName, companyColor, pictureLocation.Location.X-6,
                 pictureLocation.Location.Y + pictureLocation.Height);

             e.Graphics.DrawString(Company.SubTitle, subTitle, Brushes.Black, pictureLocation.Location.X-2,
                                    pictureLocation.Location.Y + pictureLocation.Height + 22);
             companyColor.Dispose();
             companyName.Dispose();
             subTitle.Dispose();
        }

        /// <summary>
        /// Fills the side bar with the NavBar gradient; the labels paint themselves on top.
        /// </summary>
        void navPanel_Paint(object sender, PaintEventArgs e)
        {
            Rectangle navRect = navPanel.ClientRectangle;
            Region navRegion = new Region(navRect);
            LinearGradientBrush navBrush = new LinearGradientBrush(navRect, NavBar.StartColor, NavBar.EndColor, NavBar.GradientMode);
            e.Graphics.FillRegion(navBrush, navRegion);
            navBrush.Dispose();
            navRegion.Dispose();
        }

        /// <summary>
        /// Draws the separator strip from y = Header.Height down Separator.Height pixels, which is
        /// 60 to 65 with the defaults. The strip sits above the panel tops, so it stays visible.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            LinearGradientBrush separatorBrush = new LinearGradientBrush(this.ClientRectangle, Separator.StartColor, Separator.EndColor, Separator.GradientMode);
            e.Graphics.FillRectangle(separatorBrush, -2, Header.Height, this.Width, Separator.Height);
            separatorBrush.Dispose();
            base.OnPaint(e);
        }

        /// <summary>
        /// Repaints the page and its three regions at once, so changes to the static style values
        /// show straight away.
        /// </summary>
        public void Repaint()
        {
            this.Refresh();
            this.headerLabel.Refresh();
            this.mainViewPanel.Refresh();
            this.navPanel.Refresh();        
        }

        /// <summary>
        /// Stores one setting as text in row 0 of the named table and saves it at once. The value
        /// must be in a form that readXML can parse back, such as a colour string that
        /// retrieveColor accepts.
        /// </summary>
        public void ChangeColor(string controlName, string propertyName, string propertyValue)
        {
            design.Tables[controlName].Rows[0][propertyName] = propertyValue;
            SaveSettings();
        }

        /// <summary>
        /// Writes the design data, clears it and reads the file back, so the static style fields
        /// take the saved values. It then invalidates every region and side bar label so they
        /// repaint with those values.
        /// </summary>
        public void SaveSettings()
        {
            design.WriteXml("Design.xml");
            design.Clear();
            this.readXML("Design.xml");
            this.Invalidate();
            this.headerLabel.Invalidate();
            this.navPanel.Invalidate();
            this.mainViewPanel.Invalidate();
            foreach (BorderLabel label in this.navItems)
                label.Invalidate();
        }
    }

}

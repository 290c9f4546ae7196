/*
 * Lets the form drive the floor-plan graphic view and keep the project data in step with it. It
 * builds the lamp-shape dropdown and sends the chosen shape code to the current view. It runs the
 * estimation view's Draw Polygon and Draw Channel Arrow toggles, checking what is selected first,
 * and each toggle always unchecks the other. It reads "Key:Value" command-line arguments, keeps a
 * lazily loaded case-insensitive set of "module.lamp" emergency fittings built from the
 * battery-failure and emergency-device tables, and saves channel changes. When lamps are deleted
 * from a drawing, it removes them from the runtime and lamp-mapping tables.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml.Linq;


using Zalvanix.ZMC.Graphics;
using Zalvanix.ZMC.Global;
using ActiproSoftware.UIStudio.Dock;

namespace Zalvanix.ZMC.Client
{
    public partial class MainForm : Form, IDaliGpEditService, IObjectOnDrawingsService
    {

        /// <summary>
        /// The four older shape buttons are always hidden; the dropdown replaces them only when
        /// visible is true, otherwise no shape picker is shown at all. Every item added to the
        /// dropdown must be a ToolStripButton, because the loop below casts all items to that type
        /// to attach lampClicked.
        /// </summary>
        private void InitNewLampShapes(bool visible)
        {
            tlbtnLampShapeRd.Visible = false;
            tlbtnLampShapeRect.Visible = false;
            tlbtnLampShapeSq.Visible = false;
            tlbtnLampShapeEmergSensor.Visible = false;
            if (visible)
            {
                dropdown = new System.Windows.Forms.ToolStripDropDown();
                dropdown.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                    SquareLamp = new System.Windows.Forms.ToolStripButton(" Square Lamp", (System.Drawing.Image)ImageResources.GetObject("tlbtnLampShapeSq.Image")),
                    RectangleLamp = new System.Windows.Forms.ToolStripButton(" Rectangle Lamp", (System.Drawing.Image)ImageResources.GetObject("tlbtnLampShapeRect.Image")),
                    RoundLamp = new System.Windows.Forms.ToolStripButton(" Round Lamp", (System.Drawing.Image)ImageResources.GetObject("tlbtnLampShapeRd.Image")),
                    EmergencyLamp = new System.Windows.Forms.ToolStripButton(" Emergency Lamp", (System.Drawing.Image)ImageResources.GetObject("tlbtnLampShapeEmergSensor.Image")),
                    SemiRoundLamp = new System.Windows.Forms.ToolStripButton(" Semi Round Lamp", ShapesImageList.Images["semicircle.png"]),
                    PoleLamp =new System.Windows.Forms.ToolStripButton(" Pole Lamp",ShapesImageList.Images["polelamp.png"]),
                    ExitLamp =new System.Windows.Forms.ToolStripButton(" Exit Lamp (1 way)",ShapesImageList.Images["exit.png"]),
                    Exit2WayLamp =new System.Windows.Forms.ToolStripButton(" Exit Lamp(2 way)",ShapesImageList.Images["2wayexit.png"]),
                    StripLiteLamp =new System.Windows.Forms.ToolStripButton(" Strip Light",ShapesImageList.Images["striplight.png"]),
                    SmallRectangleLamp =new System.Windows.Forms.ToolStripButton(" Small Rectangle Lamp",ShapesImageList.Images["smallrect.png"]),
                    MediumRectangleLamp =new System.Windows.Forms.ToolStripButton(" Medium Rectangle Lamp",ShapesImageList.Images["mediumrect.png"]),
                    RaftLightLamp =new System.Windows.Forms.ToolStripButton(" RaftLight Lamp",ShapesImageList.Images["raftlight.png"]),
                    TinySquareLamp = new System.Windows.Forms.ToolStripButton(" Tiny Square Lamp", (System.Drawing.Image)ImageResources.GetObject("tlbtnLampShapeSq.Image")),
                    TinyCircleLamp= new System.Windows.Forms.ToolStripButton(" Tiny Circle Lamp", (System.Drawing.Image)ImageResources.GetObject("tlbtnLampShapeRd.Image"))
                });
                // Every shape button shares one click handler, which tells the buttons apart by
                // their caption text, so captions must stay in step with
                // GraphicWindow.LampTextToCodeLookup.
                foreach (ToolStripButton tlbtn in dropdown.Items.Cast<ToolStripButton>())
                    tlbtn.Click += new System.EventHandler(lampClicked);

                this.tlStrpDropDownBtnShapes.DropDown = dropdown;
                // The dropdown starts out showing the square lamp icon; lampClicked later replaces
                // it with the icon of whichever shape was last picked.
                this.tlStrpDropDownBtnShapes.Image = SquareLamp.Image;
                this.tlStrpDropDownBtnShapes.Visible = true;
            }
            else
            {
                tlStrpDropDownBtnShapes.Visible = false;
            }
        }

        /// <summary>
        /// Handles a click on any shape button by looking up the drawing block code for its caption
        /// and passing it to the open graphic view.
        /// </summary>
        private void lampClicked(object sender, EventArgs e)
        {
            ToolStripButton lamp = (ToolStripButton)sender;
            // The dropdown icon changes even when the lookup below fails, so the icon can show a
            // shape that was never applied.
            tlStrpDropDownBtnShapes.Image = lamp.Image;
            // Captions carry a leading space for spacing in the menu, so " Square Lamp" becomes
            // "Square Lamp" before the lookup.
            string text = lamp.Text.Trim();

            string block;
            if (!GraphicWindow.LampTextToCodeLookup.TryGetValue(text, out block))
                return;

            if (currentGraphicView != null)
                currentGraphicView.SetCurrentBlock = block;
            // currLampSel only changes when the caption maps to a block code, so it still holds
            // the last valid shape after a failed lookup.
            currLampSel = text;
        }

        /// <summary>
        /// A missing or empty RuntimeVersion value counts as version 2. Any other value must be an
        /// integer, or Convert.ToInt32 throws; a value other than 2 hides the runtime lamps strip.
        /// showFrontPage reads the version field, so this must run first.
        /// </summary>
        private void SetRuntimeVersion()
        {
            string ver = dataServer.GetKeyValue("RuntimeVersion");
            if (string.IsNullOrEmpty(ver))
            {
                version = 2;
            }
            else
            {
                version = Convert.ToInt32(ver);
                if (version != 2)
                {
                    tlStrpRuntimeLamps.Visible = false;
                }
            }
        }

        /// <summary>
        /// Chooses the shape factory from the project's graphic style setting. For example, "2"
        /// gives EstimationShapeCreator, and "0" gives it only when the EstimationUplift licence is
        /// valid. "3" gives OperationRoundSensorShapeCreator; any other number, or text that is not
        /// a number, falls back to the plain ShapeCreator.
        /// </summary>
        private ShapeCreator getShapeCreator(string graphicStyle)
        {
            var i = 0;
            // An unset style is written back to the project as "0", so later calls and other
            // clients read an explicit value instead of an empty one.
            if (string.IsNullOrEmpty(graphicStyle))
            {
                graphicStyle = i.ToString();
                projectServer.SetKeyValue(Zalvanix.ZMC.Server.ProjectSettings.CONST_GraphicStyle, graphicStyle);
            }

            if (Int32.TryParse(graphicStyle, out i))
            {
                if (i == 2 || (i == 0 && projectServer.IsLicenseValid(LicenseTypes.EstimationUplift)))
                    return new EstimationShapeCreator();
                else if (i == 3)
                    return new OperationRoundSensorShapeCreator();
            }

            return new ShapeCreator();
        }

        /// <summary>
        /// Returns the floor arguments of the active document only when its first control is a
        /// GraphicWindow and its Tag is DisplayFloorArgs. In every other case, the start page
        /// included, it returns null. DockMan.SelectedDocument must not be null.
        /// </summary>
        private DisplayFloorArgs getCurrDisplayFloorArg()
        {
            if (DockMan.SelectedDocument.Controls.Count > 0 && DockMan.SelectedDocument.Controls[0] is GraphicWindow && DockMan.SelectedDocument.Tag is DisplayFloorArgs)
                return (DisplayFloorArgs)DockMan.SelectedDocument.Tag;
            else
                return null;
        }

        /// <summary>
        /// Runs when Draw Polygon is checked or unchecked. A valid target is exactly one selected
        /// object of status type USP_ that has a module name and no function name. When the polygon
        /// text differs from the default module usage text, a single selected note is accepted
        /// instead. After every click the estimation item selection is cleared and Draw Arrow is
        /// unchecked, so only one drawing tool is ever active.
        /// </summary>
        private void estimationView_DrawPolygonClickEvent(bool isChecked)
        {
            if (isChecked)
            {
                #region Graphic CHECK TICK
                if (currentGraphicView != null)
                {
                    // The view is put into edit mode and the DEVICES layer is turned on before the
                    // selection checks, so the user can see and pick modules even when the checks
                    // fail below.
                    currentGraphicView.SwitchToEditMode();
                    if (!currentGraphicView.Layers["DEVICES"].State) currentGraphicView.LayerOn("DEVICES");
                }
                #endregion
                string message = "";
                bool hasCustomText = false;
                if (currentGraphicView == null)
                    message = "Please open a floor drawing first.";
                else if (currentGraphicView.SelectedObjects.Count == 0)
                    message = "Please select ONE module.";

                if (String.IsNullOrWhiteSpace(message))
                {
                    // hasCustomText is true only when both texts are non-null and differ after
                    // trimming; it tells a note polygon apart from a module polygon.
                    if (_estimationView.PolygonText != null && defaultModuleUsageText != null)
                    {
                        if (_estimationView.PolygonText.Trim() != defaultModuleUsageText.Trim())
                        {
                            hasCustomText = true;
                        }
                        else
                        {
                            hasCustomText = false;
                        }
                    }
                }

                // Any early message cancels the tool: the checkbox is unchecked so it matches the
                // view state.
                if (!String.IsNullOrEmpty(message))
                {
                    MessageBox.Show(message, "Draw Polygon", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    UncheckDrawPolygon();
                }
                else if (currentGraphicView.SelectedObjects.Count != 1 ||
                    currentGraphicView.SelectedObjects[0].statustype != GraphicWindow.StatusTypes.USP_ || !String.IsNullOrEmpty(currentGraphicView.SelectedObjects[0].funcname) ||
                    String.IsNullOrEmpty(currentGraphicView.SelectedObjects[0].modulename))
                {
                    // The selection is not a single valid module here. With custom polygon text,
                    // one selected object is still enough to start the polygon on that object's
                    // numeric id.
                    if (hasCustomText)
                    {
                        if (currentGraphicView.SelectedObjects.Count != 1)
                        {                            
                            message = String.Format("Please select ONE note only.\n\n{0} items are selected. Do you want to unselect them?", currentGraphicView.SelectedObjects.Count.ToString());
                        }
                        else
                        {
                            currentGraphicView.DrawPolygonClickEvent(true, Convert.ToInt32(currentGraphicView.SelectedObjects[0].id));
                        }
                    }
                    else
                        message = String.Format("Please select ONE module only.\n\n{0} items are selected. Do you want to unselect them?", currentGraphicView.SelectedObjects.Count.ToString());


                    // When a message was set, the user may choose to clear the selection; either
                    // way the tool is unchecked.
                    if (!String.IsNullOrWhiteSpace(message))
                    {
                        if (MessageBox.Show(message, "Draw Polygon", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            currentGraphicView.UnSelectEverything();
                        UncheckDrawPolygon();
                    }
                }
                else
                    currentGraphicView.DrawPolygonClickEvent(true, Convert.ToInt32(currentGraphicView.SelectedObjects[0].id));            
            }
            else
            {
                // Unchecking passes -1 as the object id to end polygon drawing.
                if (currentGraphicView != null)
                    currentGraphicView.DrawPolygonClickEvent(false, -1);
            }
            ClearEstimaItemSelection();
            UncheckDrawArrow();
        }

        /// <summary>
        /// Runs when Draw Channel Arrow is checked or unchecked, with the same single-module rule
        /// as polygons but no note exception. A valid selection puts the view in the Arrow_Create
        /// state, and unchecking returns it to Start. Each call also clears the estimation item
        /// selection and unchecks Draw Polygon.
        /// </summary>
        private void estimationView_DrawArrowClickEvent(bool isChecked)
        {
            if (isChecked)
            {
                if (currentGraphicView != null)
                {
                    currentGraphicView.SwitchToEditMode();
                    if (!currentGraphicView.Layers["DEVICES"].State) currentGraphicView.LayerOn("DEVICES");
                }
                string message = "";
                if (currentGraphicView == null)
                    message = "Please open a floor drawing first.";
                else if (currentGraphicView.SelectedObjects.Count == 0)
                    message = "Please select ONE module.";

                if (!String.IsNullOrEmpty(message))
                {
                    MessageBox.Show(message, "Draw Channel Arrow", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    UncheckDrawArrow();
                }
                else if (currentGraphicView.SelectedObjects.Count != 1 ||
                    currentGraphicView.SelectedObjects[0].statustype != GraphicWindow.StatusTypes.USP_ || !String.IsNullOrEmpty(currentGraphicView.SelectedObjects[0].funcname) ||
                    String.IsNullOrEmpty(currentGraphicView.SelectedObjects[0].modulename))
                {
                    message = String.Format("Please select ONE module only.\n\n{0} items are selected. Do you want to unselect them?", currentGraphicView.SelectedObjects.Count.ToString());
                    if (MessageBox.Show(message, "Draw Channel Arrow", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        currentGraphicView.UnSelectEverything();
                    UncheckDrawArrow();
                }
                else
                    currentGraphicView.State = GraphicWindow.States.Arrow_Create;
            }
            else
            {
                if (currentGraphicView != null)
                    currentGraphicView.State = GraphicWindow.States.Start;
            }
            ClearEstimaItemSelection();
            UncheckDrawPolygon();
        }

        private string getCommandLineServerURL()
        {
            var serverURL =
                getCommandLineParams().
                    Where(p => p.Key.Equals("Server", StringComparison.InvariantCultureIgnoreCase)).
                    Select(p => p.Value).
                    FirstOrDefault();

            if (serverURL == null)
                return null;

            if (!serverURL.StartsWith("tcp://", StringComparison.InvariantCultureIgnoreCase) &&
                !serverURL.StartsWith("http://", StringComparison.InvariantCultureIgnoreCase))
                serverURL = "tcp://" + serverURL;

            return serverURL;
        }

        /// <summary>
        /// Turns every process argument after the executable path into a key/value pair;
        /// arguments without a colon are dropped.
        /// </summary>
        private IEnumerable<KeyValuePair<string, string>> getCommandLineParams()
        {
            return Environment.GetCommandLineArgs().Skip(1).
                Select(a => new { i = a, param = parseCommandLineArg(a) }).
                Where(a => a.param.HasValue).
                Select(a => a.param.Value);
        }

        private KeyValuePair<string, string>? parseCommandLineArg(string a)
        {
            int colonPos = a.IndexOf(':');

            if (colonPos == -1)
                return null;

            return new KeyValuePair<string, string>(a.Substring(0, colonPos), a.Substring(colonPos + 1));
        }

        /// <summary>
        /// Counts only document windows tagged with DisplayFloorArgs. The start page is tagged with
        /// its PageContainer, so an open start page still counts as no floor plans.
        /// </summary>
        public bool CheckNoFloorPlansOpen()
        {
            return
                !DockMan.DocumentWindows.Cast<DocumentWindow>().
                Any(w => w.Tag is DisplayFloorArgs);
        }

        /// <summary>
        /// Escape is disabled first so repeated presses do not queue more callbacks. The work is
        /// posted with BeginInvoke, and it does nothing if the start-project timer has already
        /// stopped. Otherwise it stops the timer, hides the form and splash, and opens the login
        /// dialog.
        /// </summary>
        private void splash_EscapeKeyPressed(object sender, EventArgs e)
        {
            splash.DisableEscape();
            this.BeginInvoke(new Action(() =>
            {
                if (!tmrStartProject.Enabled) return;
                tmrStartProject.Enabled = false;
                openProjectCounter = 10;

                this.Visible = false;
                splash.Hide();
                mnuUsrLogin_Click(null, null);
            }));
        }

        /// <summary>
        /// For the "LNS Network Interface" device, if the network reports a channel different from
        /// the status bar, the channel is saved against the current project name. A new row is
        /// added if the project has none; otherwise its dbchannel is updated. The status bar labels
        /// are set last so that the log line still shows the old channel as "from". Both labels
        /// always take ChannelName, whatever the device.
        /// </summary>
        public void OnChannelChanged(object sender, string DeviceName, string ChannelName)
        {
            if (net != null && DeviceName.Equals("LNS Network Interface", StringComparison.OrdinalIgnoreCase))
            {
                var netChannel = net.GetAppDevicesChannel(DeviceName);
                if (!sbpChannel.Text.Equals(netChannel, StringComparison.OrdinalIgnoreCase))
                {
                    DataRow dr = null;
                    DataTable dt = dataServer.GetDbChannels();
                    if (dt == null)
                    {
                        dt = new DataTable("dbchannels");
                        dt.Columns.Add("dbname");
                        dt.Columns.Add("dbchannel");
                    }
                    if (dt != null)
                    {
                        dr = dt.Rows.Cast<DataRow>().
                            Where(x => x.Field<string>("dbname") == ProjectServer.GetProjectName()).
                            FirstOrDefault();
                    }

                    if (dt == null || dt.Rows.Count == 0 || dr == null)
                    {
                        dr = dt.NewRow();
                        dr["dbname"] = ProjectServer.GetProjectName();
                        dr["dbchannel"] = net.GetAppDevicesChannel(DeviceName);
                        dt.Rows.Add(dr);

                        dataServer.SetDbChannels(dt);
                        Log.NLogManager.TraceMessage("Channel changed from " + sbpChannel.Text + " to " + netChannel);
                    }
                    else
                    {
                        dr["dbchannel"] = net.GetAppDevicesChannel(DeviceName);
                        dataServer.SetDbChannels(dt);
                        Log.NLogManager.TraceMessage("Channel changed from " + sbpChannel.Text + " to " + netChannel);
                    }
                }
            }

            sbpChannel.Text = ChannelName;
            stastrpChannel.Text = ChannelName;
        }

        /// <summary>
        /// Answers the building view's query about whether the given project's floor is open in
        /// this form.
        /// </summary>
        private void floorStatusRequested(object sender, BuildingViewEventArgs e)
        {
            BuildingView1.IsFloorOpen = IsFloorOpen(e.ProjectId);
        }

        /// <summary>
        /// Creates the start page as a hidden document window. Its Tag is the PageContainer, so
        /// floor-plan checks that look for DisplayFloorArgs skip it. The runtime button is shown
        /// only for runtime version 2, so SetRuntimeVersion must already have run.
        /// </summary>
        private void showFrontPage()
        {
            frontPage = new Page(projectServer);
            frontPage.OnShowItemView += new BuildingView.ShowViewHandler(ShowView);
            var DockWin = new DocumentWindow(DockMan, "Start Page", "", 0, frontPage);
            DockWin.Tag = frontPage;
            frontPage.Location = new Point(24, 23);
            frontPage.Size = new Size(328, 289);
            frontPage.Dock = DockStyle.Fill;
            frontPage.BringToFront();
            DockWin.Hide();
            if (version == 2)
            {
                tlbtnRuntime.Visible = true;
            }
            else { tlbtnRuntime.Visible = false; }
        }

        /// <summary>
        /// Any building view item change reloads the start page contents.
        /// </summary>
        private void buildingViewItemUpdate(object sender, EventArgs e)
        {
            frontPage.Reset();
        }

        private bool graphic_addressingModeActive()
        {
            return NetworkView1.IsAddressingModeActive;
        }

        /// <summary>
        /// Asks the network view to assign an address to the module. A non-null result is a fault
        /// text and comes back as "FAULT=&lt;text&gt;"; otherwise the assigned address is returned,
        /// for example short address 12 gives "SA=12".
        /// </summary>
        string graphic_addressingModeAddressDevice(string moduleName, int? deviceGroup)
        {
            int shortAddress;
            var ret = NetworkView1.AddressingViewAssignAddress(moduleName, deviceGroup, out shortAddress);

            if (ret != null)
                return "FAULT=" + ret;
            else
                return "SA=" + shortAddress.ToString();
        }

        /// <summary>
        /// Matches the name exactly, with ordinal case-sensitive string equality, and returns the
        /// first match or null.
        /// </summary>
        EstimationItem graphic_TryGetEstimationItem(string name)
        {
            return _estimationView.AllEstimItems.
                Where(e => e.Name.Equals(name)).
                FirstOrDefault();
        }

        List<EstimationItem> graphic_GetAllEstimationItems()
        {
            return _estimationView.AllEstimItems;
        }

        /// <summary>
        /// action selects the operation: 0 reads the default module usage text, and 1 resets the
        /// polygon text to that default and returns it. 2 reads the current polygon text, and 3
        /// sets it to newText and returns newText. newText is ignored for actions 0 to 2, and any
        /// other action throws.
        /// </summary>
        string graphic_ChangeModuleText(string newText, int action)
        {
            string ret = null;
            switch (action)
            {
                case 0:
                    ret = defaultModuleUsageText; break;
                case 1:
                    _estimationView.PolygonText = defaultModuleUsageText;
                    ret = defaultModuleUsageText;
                    break;
                case 2:
                    ret = _estimationView.PolygonText; break;
                case 3:
                    _estimationView.PolygonText = newText;
                    ret = newText;
                    break;
                default:
                    throw new Exception("action parameter :" + action + " incorrect");
            }
            return ret;
        }

        /// <summary>
        /// The crop button caption always shows the opposite of the current state. The clip
        /// rectangle is captured only while cropped, so uncropping leaves the last rectangle in
        /// cliprect.
        /// </summary>
        void GraphicStatusChanged(GraphicWindow gw)
        {
            tlStrpBtnCropPDF.Text = gw.IsGraphicCropped() ? str_UNCROP_PDF : str_CROP_PDF;

            if (gw.IsGraphicCropped())
            {
                this.cliprect = gw.ClipRectangle;
            }
        }

        /// <summary>
        /// Requires an open graphic view; currentGraphicView must be non-null.
        /// </summary>
        public clsSelectedObjects GetSelectedObjects()
        {
            return currentGraphicView.SelectedObjects;
        }


        /// <summary>
        /// The first query loads the fitting set. Keys are "module.lamp" compared without case, so
        /// module "LAB.DS5" and lamp "Lamp1" are looked up as "LAB.DS5.Lamp1".
        /// </summary>
        public bool IsEmergencyFitting(string moduleName, string lampName)
        {
            if (emergencyFittings == null)
                loadEmergencyFittings();
            return emergencyFittings.Contains(moduleName + "." + lampName);
        }

        /// <summary>
        /// A non-blank pattern is a regular expression tested against the module name; a match
        /// returns true without consulting the set. An invalid pattern makes Regex.IsMatch throw.
        /// </summary>
        public bool IsEmergencyFitting(string moduleName, string lampName, string pattern)
        {
            if (emergencyFittings == null)
                loadEmergencyFittings();
            if (!string.IsNullOrWhiteSpace(pattern))
            {
                var match = System.Text.RegularExpressions.Regex.IsMatch(moduleName, pattern);
                if (match)
                    return true;
            }
            return emergencyFittings.Contains(moduleName + "." + lampName);
        }

        /// <summary>
        /// Does nothing until the set has been loaded by a lookup; once it is loaded, names are
        /// added only once.
        /// </summary>
        public void AddEmergencyFitting(string moduleName, string lampName)
        {
            if (emergencyFittings == null) return;
            string newName = moduleName + "." + lampName;
            if (!emergencyFittings.Contains(newName)) emergencyFittings.Add(newName);
        }

        /// <summary>
        /// Does nothing until the set has been loaded; afterwards it removes the "module.lamp" key
        /// if present.
        /// </summary>
        public void RemoveEmergencyFitting(string moduleName, string lampName)
        {
            if (emergencyFittings == null) return;
            string newName = moduleName + "." + lampName;
            if (emergencyFittings.Contains(newName)) emergencyFittings.Remove(newName);
        }

        /// <summary>
        /// First tries module and fb as given. If the module is not a known device or fb is not a
        /// known lamp type, it splits battery as "module.fb" and tries again. Example: battery
        /// "M1.Lamp2" gives "M1.Lamp2" when M1 is a network device and "Lamp2" starts with a known
        /// lamp type. It returns null when neither form matches.
        /// </summary>
        private string getRelatedFixture(string battery, string module, string fb, HashSet<string> listOfDevices)
        {
            if (listOfDevices.Contains(module) && isValidLight(fb)) return module + "." + fb;
            else if (parseModuleName(battery, out module, out fb) && listOfDevices.Contains(module) && isValidLight(fb)) return module + "." + fb;
            else return null;
        }

        /// <summary>
        /// Prefix test without case against knownLampTypes, so any function block name that starts
        /// with a listed type counts as a light.
        /// </summary>
        private bool isValidLight(string fb)
        {
            return knownLampTypes.Any(l => fb.StartsWith(l, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Accepts only text with exactly one dot: "M1.L2" gives "M1" and "L2", while "A.B.C" or
        /// "AB" returns false with both outputs null.
        /// </summary>
        private bool parseModuleName(string s, out string module, out string fb)
        {
            module = null;
            fb = null;

            if (!s.Contains("."))
                return false;

            var parts = s.Split('.');

            if (parts.Length != 2)
                return false;

            module = parts[0];
            fb = parts[1];

            return true;
        }

        /// <summary>
        /// Rebuilds the set from scratch. Requires dataServer and net to be available.
        /// </summary>
        private void loadEmergencyFittings()
        {
            // The case-insensitive comparer here is what makes every later Contains, Add and
            // Remove on the set ignore case.
            emergencyFittings = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
            var dataTable = dataServer.GetBatteryFailure();
            // Device names from the network, compared without case, decide which battery entries
            // point at real modules.
            var listOfDevices = new HashSet<string>(net.GetAllAppDeviceNames().Cast<string>(), StringComparer.InvariantCultureIgnoreCase);
            if (dataTable != null)
            {
                foreach (var r in dataTable.AsEnumerable())
                {
                    // Each battery-failure row has columns battery1 to battery64. Each value is
                    // passed in all three positions, so the whole string is first tried as a
                    // module name before being split at its dot.
                    for (int i = 1; i <= 64; i++)
                    {
                        var fitting = getRelatedFixture(
                            (string)r["battery" + i.ToString()],
                            (string)r["battery" + i.ToString()],
                            (string)r["battery" + i.ToString()],
                            listOfDevices);
                        if (fitting != null && !emergencyFittings.Contains(fitting))
                            emergencyFittings.Add(fitting);
                    }
                }
            }
            var dataTable1 = dataServer.GetAllEmergencyDevices();
            if (dataTable1 != null)
            {
                foreach (var r in dataTable1.AsEnumerable())
                {
                    // A null device_type is treated as 0. Sensor-type entries are skipped because
                    // they are not lamp fittings.
                    var device_type = (r["device_type"] == DBNull.Value ? 0 : (int)r["device_type"]);
                    if (device_type == (int)clsModuleSimulator.DeviceTypeEmergency.Sensor)
                        continue;
                    var name = r.Field<string>("Associated_lamp_module") + "." + r.Field<string>("Associated_lamp_name");
                    if (!emergencyFittings.Contains(name))
                        emergencyFittings.Add(name);
                }
            }
        }

        /// <summary>
        /// Asks whether to remove deleted lamps from the runtime database, unless porting drawings
        /// or short addresses are selected. lampdeleted is set before the question, so it is true
        /// even when the user answers No. For each lamp with a non-zero numeric id, the matching
        /// runtime-ext row and runtime row must both exist. Its ext id is then queued and the row
        /// removed from the in-memory tables. All queued ids are deleted in one
        /// DeleteRuntimeDataExt call at the end.
        /// </summary>
        private void currentGraphicView_LampDeletedEvent(object sender, LampDeletedEventArgs e)
        {
            if (GraphicWindow.IsPortingDrawingsSelected || GraphicWindow.IsShortAddressesSelected)
                return;

            if (runtimePanel != null)
            {
                // With the runtime panel open, the selection is cleared before the dialog is
                // shown.
                currentGraphicView.UnSelectEverything();
            }
            this.lampdeleted = true;
            DialogResult result = MessageBox.Show("Do you want to remove deleted lamps from runtime database", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.No)
            {
                return;
            }
            //get the data tables with the lamps
            var lampRuntime = dataServer.GetRunTimeData(CurrentFloorID);
            var lampRuntimeExt = dataServer.GetRunTimeDataExt(CurrentFloorID);

            int xml_id = 0, runtime_id = 0;
            int extId = 0;
            List<int> extIds = new List<int>();

            foreach (var lamp in e.LampsDeleted)
            {
                // Ids that are not numbers, or that parse to 0, are skipped without any message.
                if (!int.TryParse(lamp.id, out xml_id)) xml_id = 0;
                if (xml_id == 0)
                    continue;
                var foundRow = lampRuntimeExt.Rows.Cast<DataRow>().
                    Where(x => x.Field<int>("xml_id") == xml_id).FirstOrDefault();
                if (foundRow != null)
                {
                    extId = (int)foundRow["id"];
                    runtime_id = (int)foundRow["runtime_id"];
                    string function = "";
                    // The runtime table names DALI groups "Group" where the drawing says "DaliGp",
                    // so "DaliGp3" is looked up as "Group3". Other function names are used
                    // unchanged.
                    if (lamp.funcname.Trim().StartsWith("DaliGp"))
                    {
                        function = lamp.funcname.Replace("DaliGp", "Group");
                    }
                    else
                    {
                        function = lamp.funcname;
                    }
                    var foundRtRow = lampRuntime.Rows.Cast<DataRow>().
                    Where(x => x.Field<int>("runtime_id") == runtime_id &&
                        x.Field<string>("appdevice") == lamp.modulename && x.Field<string>("lonmarkobject") == function).FirstOrDefault();
                    // With no matching runtime row the lamp is reported and logged, and its ext
                    // row stays in the table and is not queued for deletion.
                    if (foundRtRow == null)
                    {
                        String errorMessage = "Unable to delete lamp from database for: " + lamp.modulename + "." + function + "." + lamp.id;
                        MessageBox.Show(errorMessage);
                        dataServer.AddEventLogEntry((int)LogEntryTypes.SERVER_APPLICATION, 0, "Error", errorMessage, 0, true);
                        continue;
                    }
                    // The ext id is queued before the lamp-mapping lookup, so it is still deleted
                    // from the database even if the mapping row below is missing.
                    extIds.Add(extId);
                    lampRuntimeExt.Rows.Remove(foundRow);
                    // Lamp-mapping rows are matched on their ID text against the drawing id, with
                    // both sides trimmed.
                    DataRow foundRtMapRow = lampMapping.Tables["dtInsert"].Rows.Cast<DataRow>().
                        Where(x => x["ID"].ToString().Trim() == lamp.id.Trim()).FirstOrDefault();
                    if (foundRtMapRow == null)
                    {
                        String errorMessage = "Unable to delete lamp from LampMapping for: " + lamp.modulename + "." + function + "." + lamp.id;
                        MessageBox.Show(errorMessage);
                        dataServer.AddEventLogEntry((int)LogEntryTypes.SERVER_APPLICATION, 0, "Error", errorMessage, 0, true);
                        continue;
                    }
                    lampMapping.Tables["dtInsert"].Rows.Remove(foundRtMapRow);
                    String successMessage = "Deleted runtime from database for: " + lamp.modulename + "." + function + "." + lamp.id;
                    dataServer.AddEventLogEntry((int)LogEntryTypes.SERVER_APPLICATION, 0, "Success", successMessage, 0, true);

                }
            }
            // Only one database call is made, and only when at least one lamp passed the checks.
            if (extIds.Count > 0)
                dataServer.DeleteRuntimeDataExt(extIds);
            return;
        }

        /// <summary>
        /// Returns null when the project key is missing or is not "true" or "false", so callers can
        /// tell unset apart from false.
        /// </summary>
        private bool? getBoolParam(string paramName)
        {
            bool b;
            if (Boolean.TryParse(projectServer.GetKeyValue(paramName), out b))
                return b;
            return null;
        }

        /// <summary>
        /// Returns null when the project key is missing or not an integer, so callers can tell
        /// unset apart from 0.
        /// </summary>
        private int? getIntParam(string paramName)
        {
            int i;
            if (Int32.TryParse(projectServer.GetKeyValue(paramName), out i))
                return i;
            return null;
        }


        /// <summary>
        /// Reads the lamp database XML using its default namespace. It returns the distinct ModName
        /// values of dtInsert elements whose layer is exactly "LIGHTS". A dtInsert with no ModName
        /// adds a null entry.
        /// </summary>
        List<string> getAllLampModules(string lampDbPath)
        {
            //<ModName >LAB.DS5</ModName>
            var db = XDocument.Load(lampDbPath);
            var ns = db.Root.GetDefaultNamespace();

            var modules =
                    from i in db.Root.Descendants(ns + "dtInsert")
                    where (string)i.Element(ns + "layer") == "LIGHTS"
                    select (string)i.Element(ns + "ModName");
            return modules.Distinct().ToList();
        }

        //notifies because checkstates may be changed on run-time
        private void UncheckDrawPolygon()
        {
            _estimationView.CheckDrawPolygon(false);
        }

        //notifies because checkstates may be changed on run-time
        private void UncheckDrawArrow()
        {
            _estimationView.CheckDrawArrow(false);
        }

        /// <summary>
        /// Selecting an estimation item also switches the view to Polygon_CreateSelect; when
        /// nothing is selected the view state is left alone and null is returned.
        /// </summary>
        EstimationItem graphic_GetSelectedEstimObject()
        {
            if (_estimationView.SelectedEstimItem != null)
                currentGraphicView.State = GraphicWindow.States.Polygon_CreateSelect;
            return _estimationView.SelectedEstimItem;
        }
    }
}

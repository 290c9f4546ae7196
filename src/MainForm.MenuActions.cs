/*
 * Handles the main window's toolbar and menu actions for floor-plan views, reports, alarm zones,
 * dashboards, exports, heatmaps and a test e-mail. Most handlers pass the shared dataServer,
 * projectServer and net objects to a dialog's Execute method or constructor. The porting and
 * short-address overlays share state. currentGraphicView is the view they work on, layersEnabled
 * is the layer list saved before an overlay hides layers, and listOfFloors comes from
 * closeActiveFloors. Static GraphicWindow flags record which overlay is on. heatmapPanels maps
 * document keys to heatmap parameters, so each document gets at most one heatmap.
 */
using System;
using System.IO;
using System.Xml;
using System.Linq;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Net.Mail;
using System.Xml.Linq;
using System.Threading;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Security.Cryptography;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Channels;
using Microsoft.Win32;

using ActiproSoftware.UIStudio;
using ActiproSoftware.UIStudio.Dock;

using Form = System.Windows.Forms.Form;
using TextBox = System.Windows.Forms.TextBox;
using Timer = System.Windows.Forms.Timer;
using ProgressBar = System.Windows.Forms.ProgressBar;

using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Global;
using Zalvanix.ZMC.Server;
using Zalvanix.ZMC.Graphics;



using Net=System.Net.Mail;

using Zalvanix.ZMC.Client.Runtime_Dashboard;
using System.Runtime.Remoting.Messaging;

using Zalvanix.ZMC.Heatmapping;

namespace Zalvanix.ZMC.Client
{
	public partial class MainForm : Form, IDaliGpEditService, IObjectOnDrawingsService
	{
        #region *** Form Properties ***

        /// <summary>
        /// Collect every open floor, closing them when requested
        /// </summary>
        /// <param name="closeActiveFloors"></param>
        /// <returns></returns>
        private List<DisplayFloorArgs> closeActiveFloors(bool closeActiveFloors = false)
        {
            // One entry per ProjectNodeID: if two document windows show the same floorArgs, only the
            // first is added, and only that first window is closed when closing is requested.
            List<DisplayFloorArgs> openFloors = new List<DisplayFloorArgs>();

            //experimental-since heatmap was getting lost
            bool originalValHighLight = tlStrpBtnHighlightGroups.Checked;

            // Closing removes a window from DocumentWindows, so the loop walks a copy of it.
            var documentWindows = DockMan.DocumentWindows.Cast<DocumentWindow>().ToList();
            for (int i = 0; i < documentWindows.Count; i++)
            {
                // Only document windows tagged with DisplayFloorArgs count as floors; other
                // document windows are skipped and never closed.
                if ((documentWindows[i].Tag is DisplayFloorArgs))
                {
                    DisplayFloorArgs floorArgs = (documentWindows[i].Tag as DisplayFloorArgs);
                    //just to prevent duplicate floors displayed.
                    int count = openFloors.Where(x => x.ProjectNodeID == floorArgs.ProjectNodeID).Count();
                    if (count == 0)
                    {
                        openFloors.Add(floorArgs);

                        if (closeActiveFloors)
                        {
                            documentWindows[i].Close();
                        }                        
                    }                   
                }
            }

            // Only restores an on state; if the button was off before the loop, it is left as the
            // loop leaves it.
            if (originalValHighLight) tlStrpBtnHighlightGroups.Checked = true;
            
            return openFloors;
        }

        private void tlStrpBtnHighlightGroups_MouseHover(object sender, EventArgs e)
        {
            // Colours are reapplied on hover only while highlighting is on, so hovering an
            // unchecked button does nothing.
            if (tlStrpBtnHighlightGroups.Checked == true)
            {
                if (currentGraphicView != null)
                {
                    // Clears the selection first so selection highlighting is not mixed with the
                    // group colours applied below.
                    currentGraphicView.UnSelectEverything();

                    currentGraphicView.GetInsertedItems();

                    bool result = currentGraphicView.ApplyColors();
                    currentGraphicView.RefreshDisplay();

                    // A false result from ApplyColors means not every group could be coloured, so
                    // the user is warned; the display is refreshed either way.
                    if (!result) showGraphicColorCompromisedWarning();                    
                }
            }
        }
        
        private void tlStrpBtnPortingDrawings_Click(object sender, EventArgs e)
        {
            if (currentGraphicView != null)
            {
                // The two overlays both use the PORTINGS layer and cannot be on together; the
                // button is reset and the dropdown reopened so the user can switch the other one
                // off.
                if (tlStrpBtnShortAddresses.Checked)
                {
                    tlStrpBtnPortingDrawings.Checked = false;
                    tlStrpDropDownPortings.ShowDropDown();
                    MessageBox.Show("Please uncheck Short Addresses", "Informational");
                }
                else if (tlStrpBtnPortingDrawings.Checked)
                {
                    // Refresh before and after Show forces the wait form to paint, because the UI
                    // thread stays busy until Close.
                    WaitForm waitdlg = new WaitForm("Processing");
                    waitdlg.Refresh();
                    waitdlg.Show();
                    waitdlg.Refresh();

                    currentGraphicView.UnSelectEverything();

                    tlStrpBtnPortingDrawings.Checked = false;
                    GraphicWindow.IsPortingDrawingsSelected = false;                    
                    setPortingsLayer(true);
                    waitdlg.Close();
                }
                else
                {
                    // Passing false only collects the open floors; nothing is closed.
                    listOfFloors = closeActiveFloors(false);
                    // With no floor open the method returns and leaves the button unchecked.
                    if (listOfFloors.Count == 0) return;
                    if (listOfFloors.Count > 1)
                    {
                        MessageBox.Show("Only one floor should be opened for this operation", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        tlStrpBtnPortingDrawings.Checked = false;
                    }
                    else
                    {
                        // The layer-choice dialog is skipped once the user has set IgnoreMessage.
                        // That flag is static on GraphicWindow, so the choice holds for every
                        // later view in the session.
                        if (!GraphicWindow.IgnoreMessage)
                        {
                            frmSelectLayers selectLayersForm = new frmSelectLayers();
                            selectLayersForm.SwitchesSelected = currentGraphicView.IncludeSwitchesInPortingsLayer;
                            selectLayersForm.PdsSelected = currentGraphicView.IncludePdsInPortingsLayer;
                            selectLayersForm.ScenesetSwitchesSelected = currentGraphicView.IncludeScenesetSwitchesInPortingsLayer;
                            selectLayersForm.UpdateScreen();
                            selectLayersForm.ShowDialog();

                            // The dialog's choices are copied back onto the view, so they become
                            // the starting values the next time it opens.
                            currentGraphicView.IncludeSwitchesInPortingsLayer = selectLayersForm.SwitchesSelected;
                            currentGraphicView.IncludePdsInPortingsLayer = selectLayersForm.PdsSelected;
                            currentGraphicView.IncludeScenesetSwitchesInPortingsLayer = selectLayersForm.ScenesetSwitchesSelected;

                            GraphicWindow.IgnoreMessage = selectLayersForm.IgnoreMessage;
                        }


                        currentGraphicView.UnSelectEverything();

                        tlStrpBtnPortingDrawings.Checked = true;
                        GraphicWindow.IsPortingDrawingsSelected = true;                        

                        // Saved before setPortingsLayer hides these layers, so turning the overlay
                        // off can switch exactly these back on.
                        layersEnabled = currentGraphicView.GetCurrentEnabledLightscapeLayers();
                        
                        WaitForm waitdlg = new WaitForm("Adding items to Portings layer");
                        waitdlg.Show();
                        waitdlg.Refresh();                        

                        // The PORTINGS layer is reset before insertPortingsLayers fills it, so its contents come
                        // only from the current floor.
                        currentGraphicView.GetNewGraphics.RemovePortingsLayerInfo(true, "PORTINGS");

                        insertPortingsLayers(waitdlg);

                        setPortingsLayer();

                        waitdlg.Close();

                        MessageBox.Show("This view is only for reference purposes. Please reopen the floor after viewing/exporting", "Tip");
                        
                    }
                }
            }
            else
            {
                tlStrpBtnPortingDrawings.Checked = false;
            }
        }

        /// <summary>
        /// Switches between the overlay and the normal view. With off true, the saved layers come
        /// back on and PORTINGS goes off. Otherwise the saved layers are hidden and only PORTINGS
        /// and the two text layers are shown. Both directions depend on layersEnabled having been
        /// saved when the overlay was turned on.
        /// </summary>
        private void setPortingsLayer(bool off = false)
        {
            if (off)
            {
                // layersEnabled is null until an overlay has been turned on once; in that case
                // only PORTINGS is switched.
                if (layersEnabled != null)
                {
                    foreach (string layer in layersEnabled)
                        currentGraphicView.LayerOn(layer);                    
                }

                currentGraphicView.LayerOff("PORTINGS");
            }
            else
            {
                if (layersEnabled != null)
                {
                    foreach (string layer in layersEnabled)
                        currentGraphicView.LayerOff(layer);
                }

                // The text layers are switched on along with PORTINGS so labels stay visible while
                // every saved layer is off.
                currentGraphicView.LayerOn("PORTINGS");
                currentGraphicView.LayerOn("DETAILTEXT");
                currentGraphicView.LayerOn("TEXT");
            }            
        }

        private void tlStrpBtnShortAddresses_Click(object sender, EventArgs e)
        {
            if (currentGraphicView != null)
            {
                // Mirrors the porting-drawings check: both overlays draw on PORTINGS, so only one
                // may be on.
                if (tlStrpBtnPortingDrawings.Checked)
                {
                    tlStrpBtnShortAddresses.Checked = false;
                    tlStrpDropDownPortings.ShowDropDown();
                    MessageBox.Show("Please uncheck Porting Drawings", "Informational");
                }
                else if (tlStrpBtnShortAddresses.Checked)
                {
                    WaitForm waitdlg = new WaitForm("Processing");
                    waitdlg.Refresh();
                    waitdlg.Show();
                    waitdlg.Refresh();

                    currentGraphicView.UnSelectEverything();

                    tlStrpBtnShortAddresses.Checked = false;
                    GraphicWindow.IsShortAddressesSelected = false;
                    // Restores the layers saved when the overlay was turned on; null means none
                    // were saved.
                    if (layersEnabled != null)
                    {
                        foreach (string layer in layersEnabled)
                            currentGraphicView.LayerOn(layer);
                    }
                    currentGraphicView.LayerOff("PORTINGS");
                    waitdlg.Close();
                }
                else
                {
                    // Same single-floor rule as the porting overlay: zero open floors returns
                    // silently, and more than one resets the button.
                    listOfFloors = closeActiveFloors(false);
                    if (listOfFloors.Count == 0) return;
                    if (listOfFloors.Count > 1)
                    {
                        MessageBox.Show("Only one floor should be opened for this operation", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        tlStrpBtnShortAddresses.Checked = false;
                    }
                    else
                    {
                        // Saved before any layer is switched off; the Contains checks below also
                        // use this list to decide which device types to copy.
                        layersEnabled = currentGraphicView.GetCurrentEnabledLightscapeLayers();
                        currentGraphicView.UnSelectEverything();

                        tlStrpBtnShortAddresses.Checked = true;
                        GraphicWindow.IsShortAddressesSelected = true;

                        WaitForm waitdlg = new WaitForm("Adding items to Portings layer");
                        waitdlg.Refresh();
                        waitdlg.Show();
                        waitdlg.Refresh();

                        currentGraphicView.GetNewGraphics.RemovePortingsLayerInfo(true, "PORTINGS");
                        waitdlg.Refresh();

                        // Lamps are always copied to PORTINGS. Every other device type is copied
                        // only when its own layer was visible, so a hidden layer (for example
                        // SWITCHES off) adds nothing.
                        currentGraphicView.GetNewGraphics.InsertItems(GraphicWindow.DeviceTypes.Lamps, "PORTINGS");
                        waitdlg.Refresh();

                        if (layersEnabled.Contains("BLINDS"))
                        {
                            currentGraphicView.GetNewGraphics.InsertItems(GraphicWindow.DeviceTypes.Pds, "PORTINGS");
                            waitdlg.Refresh();
                        }

                        if (layersEnabled.Contains("SWITCHES"))
                        {
                            currentGraphicView.GetNewGraphics.InsertItems(GraphicWindow.DeviceTypes.Switches, "PORTINGS");
                            waitdlg.Refresh();
                        }

                        if (layersEnabled.Contains("PRESENCE"))
                        {
                            currentGraphicView.GetNewGraphics.InsertItems(GraphicWindow.DeviceTypes.Sensors, "PORTINGS");
                            waitdlg.Refresh();
                        }

                        // The layer name is matched exactly as spelled here; a different spelling
                        // would never be found and scene-set switches would be left out.
                        if (layersEnabled.Contains("SCENCESETSWITCH"))
                        {
                            currentGraphicView.GetNewGraphics.InsertItems(GraphicWindow.DeviceTypes.ScenesetSwitches, "PORTINGS");
                            waitdlg.Refresh();
                        }

                        if (layersEnabled.Contains("DEVICES"))
                        {
                            currentGraphicView.GetNewGraphics.InsertItems(GraphicWindow.DeviceTypes.Devices, "PORTINGS");
                            waitdlg.Refresh();
                        }

                        if (layersEnabled.Contains("EMERGENCYSENSOR"))
                        {
                            currentGraphicView.GetNewGraphics.InsertItems(GraphicWindow.DeviceTypes.EmergencySensor, "PORTINGS");
                            waitdlg.Refresh();
                        }

                        // All saved layers are hidden once their items are copied, leaving
                        // PORTINGS and the two text layers as the only visible content.
                        foreach (string layer in layersEnabled)
                            currentGraphicView.LayerOff(layer);

                        currentGraphicView.LayerOn("PORTINGS");
                        currentGraphicView.LayerOn("DETAILTEXT");
                        currentGraphicView.LayerOn("TEXT");

                        waitdlg.Close();

                        MessageBox.Show("This view is only for reference purposes. Please reopen the floor after viewing/exporting", "Tip");
                    }
                }
            }
            else
            {
                tlStrpBtnShortAddresses.Checked = false;
            }
        }

        /// <summary>
        /// Each PerformClick runs the off branch of that overlay's handler, because that branch
        /// runs whenever its button is checked. The saved layers are then restored the same way as
        /// a manual uncheck.
        /// </summary>
        private void tlStrpBtnNormalView_Click(object sender, EventArgs e)
        {
            if (tlStrpBtnPortingDrawings.Checked) tlStrpBtnPortingDrawings.PerformClick();
            if (tlStrpBtnShortAddresses.Checked) tlStrpBtnShortAddresses.PerformClick();
        }                

        #endregion

        #region *** Menu Clicks ***

        private void mnuMileStones_Click(object sender, EventArgs e)
        {
            WaitForm waitdlg = new WaitForm("Working..");
            waitdlg.Show();
            waitdlg.Refresh();

            // The wait form stays up while the dialog is constructed, which may load data, and
            // closes before ShowDialog so it does not sit over the modal dialog.
            frmMileStones frm = new frmMileStones(dataServer, projectServer, net);

            waitdlg.Hide();
            waitdlg.Close();

            frm.ShowDialog();
        }

        private void mnuSnagging_Click(object sender, EventArgs e)
        {
            WaitForm waitdlg = new WaitForm("Working..");
            waitdlg.Show();
            waitdlg.Refresh();
            frmSnagging frm = new frmSnagging(dataServer, projectServer, net, null);
            waitdlg.Hide();
            waitdlg.Close();
            frm.ShowDialog();
        }


        private void mnuCreateModulesFromSpreadsheet_Click(object sender, EventArgs e)
        {
            var createModulesDialog = new frmCreateModulesFromSpreadsheet(net);
            createModulesDialog.ShowDialog();
            // The network tree is reloaded only when the dialog reports that devices were added.
            if(createModulesDialog.DevicesAdded) 
                NetworkView1.RefreshNetworkTree();                        
        }
        

        /// <summary>
        /// Returns the module's template name and two flags. The enabled flag is true only when
        /// the feature is available for the module and the EM test controller reports it enabled. A
        /// null controller makes the == true comparison false, so no exception is thrown.
        /// </summary>
        private (string templateName, bool isEnhancedEmergenciesFeatureAvailableForModule, bool isEnhancedEmergenciesFeatureEnabledForModule) getModuleTemplateDetails(string moduleName)
        {
            var templateName = net.GetDeviceTemplateName(moduleName);
            var isEnhancedEmergenciesFeatureAvailableForModule = ApbFeature.Default.AvailableFor(moduleName, "ENHANCED_EMERGENCIES");
            var isEnhancedEmergenciesFeatureEnabledForModule = isEnhancedEmergenciesFeatureAvailableForModule && projectServer.EMTestController?.GetModuleEnabled(moduleName) == true;
            return (templateName, isEnhancedEmergenciesFeatureAvailableForModule, isEnhancedEmergenciesFeatureEnabledForModule);
        }

        private void AutogenerateZonesFromFloorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(currentGraphicView == null) return;
            // The true argument asks for the current selection; the false call below asks for all
            // objects. That is why it is made only after the user agrees to include everything.
            var items = currentGraphicView.GetUniqueObjectsWithType(true);
            if (items.Count == 0)
            {
                var confirmationResult = MessageBox.Show("No Items selected on the graphic. Do you want to include all items?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if(confirmationResult == DialogResult.No) return;
                items = currentGraphicView.GetUniqueObjectsWithType(false);
            }

            // The alarms window opens on the new zone only when the add-zone dialog succeeds and
            // returns its name.
            if (frmAddZone.Execute(dataServer, net, items, out var alarmZoneName))
                frmAlarms.OpenOnZone(net, projectServer, dataServer, NetworkView1.Tree.ImageList, Properties.Settings.Default.ClientDefaultDrive, alarmZoneName);            
        }

        private void autogenerateEmergencyLampZoneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var inputBox = new InputBox("Enter a name for the generated zone", "Generate Emergency Lamp Zone");
            var result = inputBox.ShowDialog();

            // Cancel, an empty name or a whitespace-only name stops here before the server is
            // called.
            if (result != DialogResult.OK || string.IsNullOrWhiteSpace(inputBox.Result)) return;

            var alarmZonesResult = dataServer.GetSummaryAlarmZones();
            
            var zones = alarmZonesResult.AsEnumerable().Cast<DataRow>();

            // The comparison is exact and case-sensitive, so a name that differs only in case or
            // in extra spaces counts as new.
            var alreadyExists = zones.Select(r => r.Field<string>("name")).Any(name => name == inputBox.Result);
            if (alreadyExists)
            {
                MessageBox.Show("A zone with this name already exists");
                return;
            }

            // The new zone's id from the insert is needed to attach the lamp modules to it.
            var id = dataServer.InsertSummaryAlarmZones(inputBox.Result);
            AddEmergencySummaryAlarmZoneModules(id);
        }

        /// <summary>
        /// Gives the zone one module record per module that has emergency lamps, with a bit set in
        /// the lamp mask for each lamp. Sensor and switch masks stay zero, so only lamps belong to
        /// the zone.
        /// </summary>
        private void AddEmergencySummaryAlarmZoneModules(int zoneId)
        {
            var result = dataServer.GetEmergencyDeviceByType(EmergencyDeviceType.Lamp);
            
            var lampsByModule = result.Rows.Cast<DataRow>()
                .GroupBy(row => row.Field<string>("module"));

            foreach (var group in lampsByModule)
            {
                // The module key stored in the record is the router name taken from the module's
                // channel, a dot, then the module name.
                var channel = NetworkEngine.GetAppDevicesChannel(group.Key);
                var zoneModule = new SummaryAlarmZoneModule()
                {
                    Module = BaseUtil.GetRouterNameFromChannel(channel) + "." + group.Key,
                    ZoneId = zoneId,
                    LampMask = 0x0,
                    SensorMask = 0x0,
                    SwitchMask = 0x0,
                };

                // The first integer in each device name is taken as a one-based lamp number and
                // shifted to a zero-based mask channel, so a value of 5 sets channel index 4.
                // Names with no integer are dropped by the HasValue filter.
                group.Select(row => BaseUtil.GetFirstInt(row.Field<string>("device_name")))
                    .Where(id => id.HasValue)
                    .ToList()
                    .ForEach(id => zoneModule.SetMaskChannel(id!.Value - 1, 1, true));

                // One update per module: each record is written only after all of that module's
                // lamp bits are set.
                dataServer.UpdateSummaryAlarmZonesModules(zoneModule);
            }
        }

        private void tlStrpRuntimeDashboard_Click(object sender, EventArgs e)
        {
            var args = new EnergyDashboardArgs();
            // The lambda assigns args through the closure, so the dashboard gets the server data
            // loaded while the wait form is shown. If the lambda does not run, the empty instance
            // created above is used.
            WaitForm.WaitFor("Please wait ...", () => args = EnergyDashboardArgs.FromServer(projectServer, dataServer));
            frmEnergyDashboard.Execute(args);
        }

        private void mnuCreateAddressingDelta_Click(object sender, EventArgs e)
        {
            // Addressing-delta tools run only with every floor plan closed; otherwise the user is
            // told and nothing runs.
            if(!CheckNoFloorPlansOpen())
            {
                MessageBox.Show("Please close all floor plans before using this function.", "Information",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            frmCreateAddressingDelta.Execute(dataServer, projectServer);
        }

        private void mnuApplyAddressingDelta_Click(object sender, EventArgs e)
        {
            if(!CheckNoFloorPlansOpen())            
            {
                MessageBox.Show("Please close all floor plans before using this function.", "Information",
                    MessageBoxButtons.OK, MessageBoxIcon.Information); 
                return;
            }

            frmApplyAddressingDelta.Execute(dataServer, projectServer);
        }

        private void mnuBACnetPointReport_Click(object sender, EventArgs e)
        {
            frmGenerateBACnetPointsReport.Execute(projectServer, dataServer);
        }

        private void tlStrpBtnExportOptionsPDF_Click(object sender, EventArgs e)
        {
            var optionsForm = new Graphics.frmExportPDFOptions(currentGraphicView);
            // Cancelling the dialog leaves the static export settings as they were.
            if (optionsForm.ShowDialog() == DialogResult.OK)
            {
                GraphicWindow.ExportPDFAdvancedMode = optionsForm.ExportPDFAdvancedMode;

                if (optionsForm.ExportPDFAdvancedMode)
                {
                    GraphicWindow.ExportPDFFillColors = optionsForm.ExportPDFFillColors;
                    GraphicWindow.ExportPDFWidth = optionsForm.ExportPDFWidth;
                    GraphicWindow.ExportPDFHeight = optionsForm.ExportPDFHeight;
                }
                else
                {
                    // Outside advanced mode, fill colours are turned off and both sizes are set to
                    // zero, so no earlier advanced values carry over.
                    GraphicWindow.ExportPDFFillColors = false;
                    GraphicWindow.ExportPDFWidth = 0;
                    GraphicWindow.ExportPDFHeight = 0;
                }
            }
        }

        private void tlStrpBtnExportLampInfo_Click(object sender, EventArgs e)
        {
            // Every building node must be a DisplayFloorArgs, or Cast throws. The LampDb of each
            // node is the key used later to find the floor's name.
            var paths = BuildingView1.AllNodes.Cast<DisplayFloorArgs>().Select(x => x.LampDb).ToList();
           
            Dictionary<string, List<(string, string, string, string)>> floorXmlDetails = GetFloorXmlInfo(paths);

            DataSet ds = generateReportFromLampInfo(floorXmlDetails);

            // An empty report (no rows, so no tables) shows a message instead of producing an
            // export; the file name is the trimmed project name plus today's date as yyyyMMdd.
            if (ds == null || ds.Tables.Count == 0)
                MessageBox.Show("No items found on the floors", "Informational");
            else
                exportToExcel(ds, projectServer.GetProjectName().Trim() + "_FloorXmlInfo_" + DateTime.Today.ToString("yyyyMMdd"));
        }

        /// <summary>
        /// Writes every floor's entries as Details elements under a FloorDetails root in a memory
        /// stream, then reads them back with DataSet.ReadXml. The result is a Details table with
        /// FloorName, Id, Device, FuncName and LayerName columns. If there are no entries, the root
        /// has no children and no table is inferred.
        /// </summary>
        private DataSet generateReportFromLampInfo(Dictionary<string, List<(string, string, string, string)>> floorInfoXmlItems)
        {
            DataSet dsReportData = new DataSet();

            MemoryStream ms = new MemoryStream();
            using (XmlTextWriter xw = new XmlTextWriter(ms, Encoding.Unicode))
            {
                xw.Formatting = Formatting.Indented;
                xw.WriteStartDocument(false);
                xw.WriteDocType("DetailsFromFloors", null, null, null);
                xw.WriteStartElement("FloorDetails");

                foreach (var item in floorInfoXmlItems)
                {
                    // First throws if no building node has this key as its LampDb, so every key
                    // passed in must come from the building's nodes.
                    var floorName = BuildingView1.AllNodes.Cast<DisplayFloorArgs>().Where(x => x.LampDb == item.Key).Select(x => x.FloorName).First();
                    

                    var entities = item.Value;
                    foreach (var entity in entities)
                    {
                        xw.WriteStartElement("Details");
                        xw.WriteElementString("FloorName", floorName);
                        // The four tuple parts are written in a fixed order as Id, Device,
                        // FuncName and LayerName, so callers must fill the tuples in that same
                        // order.
                        xw.WriteElementString("Id", entity.Item1);
                        xw.WriteElementString("Device", entity.Item2);
                        xw.WriteElementString("FuncName", entity.Item3);
                        xw.WriteElementString("LayerName", entity.Item4);
                        xw.WriteEndElement();
                    }

                    
                }
                // WriteEndDocument closes every element still open, including FloorDetails.
                xw.WriteEndDocument();
                xw.Flush();

                //Go back to the beginning of the memory stream in order to read it
                ms.Seek(0, SeekOrigin.Begin);

                // The stream must be rewound before this read; without the Seek, ReadXml would
                // start at the end and find nothing.
                dsReportData.ReadXml(ms);
            }

            return dsReportData;                        
        }

        
        private void mnuInitLEDCompensation_Click(object sender, EventArgs e)
        {
            // The license and access check comes before the floor-plan check, so a user without
            // the feature never sees the close-floorplans message.
            if (!GetAllowed(LicenseTypes.AccessLocalization, AccessRights.Features.EmergencyLighting)) return;

            if (!CheckNoFloorPlansOpen())
            {
                MessageBox.Show("All floorplans must be closed before initialising LED Compensation","Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            
            frmInitLEDCompensation.Execute(dataServer, net, ProjectServer);
        }

        private void tlbtnHeatmap_Click(object sender, EventArgs e)
        {            
            // The heatmap tool does nothing unless the HeatMapping flag is set.
            if (!HeatMapping) return;
            
            if (heatmapPanels == null) heatmapPanels = new Dictionary<string, HeatmapParams>();

            HeatmapParams heatmapParameters;

            // Cancelling the heatmap dialog returns before any panel state changes.
            if (!frmNewHeatmap.Execute(out heatmapParameters)) return;
            if (DockMan.SelectedDocument != null)
            {
                processHeatmapPanels();
                string key = DockMan.SelectedDocument.Key;
                List <TabbedMdiWindow> activeDocs= DockMan.ActiveDocuments.Cast<TabbedMdiWindow>().Where(x => x.Key == key).ToList();
                // An entry whose document is no longer among the active documents is removed, so a
                // reopened document can get a new heatmap.
                if (activeDocs.Count == 0 && heatmapPanels.ContainsKey(key)) 
                    heatmapPanels.Remove(key); //left overs from previous heatmap attempt. was closed but the panels are not removed                                

                // A document that already has a heatmap entry is not given a second one.
                if (heatmapPanels.ContainsKey(DockMan.SelectedDocument.Key)) return;
            }

            if (DockMan.SelectedDocument == null) return;
            var heatmapCoordinator = new HeatmapCoordinator(this, currentGraphicView, heatmapParameters);

            heatmapCoordinator.Init();

            // The document key is recorded after Init, so the checks above block a second heatmap
            // on the same document.
            heatmapPanels.Add(DockMan.SelectedDocument.Key, heatmapParameters);
        }

        #endregion

        #region *** Helper Functions ***

        private void bacnetConfigToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The gateway dialog is disposed when the using block ends, after ShowDialog returns.
            using (var bacnetGateway = new frmBacnetGateway(dataServer, net, projectServer, Properties.Settings.Default.ClientDefaultDrive))
            {
                bacnetGateway.ShowDialog();
            }
        }

        private void tlStrpBtnTestEmail_Click(object sender, EventArgs e)
        {
            try
            {
                // Each setting falls back to a default when the server has no value: an empty
                // sender, LocalHost, port 25 and SSL off. A stored port or SSL value that cannot
                // be parsed throws here and ends in the catch below.
                var emailSettings = new EMailSettings()
                {
                    From = dataServer.GetKeyValue(ProjectSettings.EMAIL_SENDER) ?? "",
                    Host = dataServer.GetKeyValue(ProjectSettings.EMAIL_HOST) ?? "LocalHost",
                    Port = int.Parse(dataServer.GetKeyValue(ProjectSettings.EMAIL_PORT) ?? "25"),
                    UserName = dataServer.GetKeyValue(ProjectSettings.EMAIL_USERNAME) ?? "",
                    Password = dataServer.GetKeyValue(ProjectSettings.EMAIL_PASSWORD) ?? "",
                    EnableSsl = bool.Parse(dataServer.GetKeyValue(ProjectSettings.EMAIL_ENABLE_SSL) ?? "false"),
                    EmergencyReportsEmailAddresses = dataServer.GetKeyValue(ProjectSettings.CONST_EmailAddressesEmergencyReports) ?? "",
                    EmergencyReportsSubject = dataServer.GetKeyValue(ProjectSettings.CONST_EmailSubjectEmergencyReports) ?? "",
                    EmergencyReportsCoverLetter = dataServer.GetKeyValue(ProjectSettings.CONST_EmailCoverLetterEmergencyReports) ?? "",
                };

                var mail = new Net.MailMessage();
                mail.IsBodyHtml = true;

                var subject = emailSettings.EmergencyReportsSubject;
                // A cover-letter path is used as the HTML body only if it is set and the file
                // exists; otherwise a short built-in HTML message is sent.
                if (!string.IsNullOrWhiteSpace(emailSettings.EmergencyReportsCoverLetter) && File.Exists(emailSettings.EmergencyReportsCoverLetter))
                    mail.Body = File.ReadAllText(emailSettings.EmergencyReportsCoverLetter);
                else
                {
                    var builder = new StringBuilder();
                    builder.AppendLine("<b>This is test email</b>");
                    builder.AppendLine("<br/>");
                    builder.AppendLine("<b>This email confirms Lightscape is able to send email</b>");
                    builder.AppendLine("<br/>");
                    mail.Body = builder.ToString();
                }

                // An empty sender address or recipient list makes these calls throw, and the error
                // is shown by the catch below. The recipient string is added as one entry, so it
                // may list several addresses separated by commas.
                mail.From = new Net.MailAddress(emailSettings.From);
                mail.To.Add(emailSettings.EmergencyReportsEmailAddresses);
                mail.Subject = subject;

                var smtp = new System.Net.Mail.SmtpClient();
                smtp.Host = emailSettings.Host;
                smtp.Port = emailSettings.Port;
                smtp.EnableSsl = emailSettings.EnableSsl;

                // Credentials are set only when a user name is stored; otherwise the client sends
                // without them.
                if (emailSettings.UserName != "")
                    smtp.Credentials = new NetworkCredential(emailSettings.UserName, emailSettings.Password);

                smtp.Send(mail);

                MessageBox.Show("Test email sent. Please check inbox or junk folder", "Informational");
            }
            catch (Exception ex)
            {
                // Any failure, whether parsing, file reading, address checking or sending, ends
                // here and only the exception message is shown.
                MessageBox.Show("Test email could not be sent. Error: " + ex.Message, "Error");
            }           
        }
        
        private IProjectServer GetProjectServer()
        {
            return projectServer;
        }

        private void mnuAddressingReport_Click(object sender, EventArgs e)
        {
            // The report runs only with every floor plan closed; otherwise the user is told and
            // nothing runs.
            if (!CheckNoFloorPlansOpen())
            {
                MessageBox.Show("All floorplans must be closed to run this report", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            frmAddressingReport.Execute(dataServer, projectServer);
        }

        #endregion

        private void mnuEnergyReporting_Click(object sender, EventArgs e)
        {
            // Both the license and the user's access right are needed; if either is missing, the
            // click does nothing and no message is shown.
            if(projectServer.IsLicenseValid(Global.LicenseTypes.EnergyReporting) &&            
                currentUser.HasAccessTo(AccessRights.Features.EnergyTracking))
                frmEnergyGraphDashboard.Execute(dataServer, projectServer);
        }

        private void MainForm_Resize(object sender, EventArgs e)
        {
            if (DockMan != null)
            {                
                // Heatmap panels are processed on resize only when a document is selected.
                if (DockMan.SelectedDocument != null)
                    processHeatmapPanels();
            }
        }
                       
        private void tsbEnergyStats_Click(object sender, EventArgs e)
        {
            // Same gate as the energy-reporting menu: a valid license and access to energy
            // tracking, with no message when either fails.
            if (projectServer.IsLicenseValid(Global.LicenseTypes.EnergyReporting) &&
                currentUser.HasAccessTo(AccessRights.Features.EnergyTracking))
                frmEnergyGraphDashboard.Execute(dataServer, projectServer);
        }
       
        /// <summary>
        /// Opens the floor and selects and pans to one object. floorInfo must be a DisplayFloorArgs
        /// or the cast throws. ShowView must leave a current view, or an exception is thrown before
        /// anything is selected.
        /// </summary>
        private void showItem(object floorInfo, string id)
        {            
            var floor = (DisplayFloorArgs)floorInfo;            
            ShowView(null, floor);
            if (currentGraphicView == null) throw new Exception("Could not locate specified floor");
            // The old selection is cleared first so that, after SelectObject, PanToSelected
            // centres on this object alone.
            currentGraphicView.UnSelectEverything();
            currentGraphicView.SelectObject(id);                        
            currentGraphicView.PanToSelected();
        }       
								
	}
}

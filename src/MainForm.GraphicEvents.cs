/*
 * Handles the events that floor-plan graphic windows raise in the main form, and answers them
 * through the network object (net), the data server and the project server. Emergency-sensor menu
 * choices, functional-block checks, module commands and blind commands arrive as events and become
 * network-variable writes, dialogs or test starts. GetInsertedObjectState and EnableStatus set up
 * a floor's status: the first reads the drawing's lamp mapping and the stored emergency-test
 * results, and the second enables the monitor set and starts the update manager. When a floor
 * document closes, docGraphics_Closing first saves its layers and clip rectangle to the project
 * row, then disposes the window, then checks the drawing resources back in. Menu building copies
 * the network view's menus into each graphic window; the copies keep their Tag, which the menu
 * handlers switch on.
 */
namespace Zalvanix.ZMC.Client
{
    #region Using Directives

    using System;
    using System.Data;
    using System.Runtime.Remoting.Channels;
    using System.Runtime.Remoting.Channels.Tcp;
    using System.Windows.Forms;
    using Zalvanix.ZMC.Client;
    using Zalvanix.Log;
    using Zalvanix.ZMC.Server;
    using Zalvanix.ZMC.Global;
    using ActiproSoftware.UIStudio.Dock;
    using System.IO;
    using System.Collections.Generic;
    using Zalvanix.ZMC.Graphics;
    using Zalvanix.ZMC.Client.Visual;
    using System.Linq;
    
    #endregion

    /// <summary>
    ///	Summary description for MainForm.
    /// </summary>
    public partial class MainForm : System.Windows.Forms.Form, IDaliGpEditService, IObjectOnDrawingsService
    {
        /// <summary>
        /// If the data server knows the block as an emergency device, it is added as an ESCP
        /// device, with the same module and block passed as both source and target. Otherwise only
        /// the sensor description is refreshed.
        /// </summary>
        private void graphic_UpdateDescription(object sender, FunctionalBlockCheckEventArgs e)
        {
            DataTable dtModuleProperties = this.dataServer.GetEmergencyDeviceByName(e.Module, e.FunctionalBlock);

            // The count only serves as an emptiness test; the returned rows are not read here.
            int nRowCount = dtModuleProperties.AsEnumerable().Count();

            if (nRowCount > 0)
            {
                // this channel is unassigned but it is an emergency device
                this.AddToEmergencyDevices(e.Module, e.FunctionalBlock, EmergencyDeviceType.ESCP, e.Module, e.FunctionalBlock);
            }
            else UpdateEmSensorDescription(e.Module, e.FunctionalBlock);
        }

        /// <summary>
        /// Reacts to an emergency-sensor menu choice. The choice is identified by the item's Tag,
        /// which falls back to its caption the first time, so the cases below match on the caption
        /// strings.
        /// </summary>
        private void graphic_EmSensorMenuItemEvent(object sender, FunctionalBlockCheckEventArgs e)
        {
            if (sender == null) return;

            MenuItem menuItem = sender as MenuItem;

            // Copying Text into Tag once means later clicks, and clones made through cloneWithTag,
            // match on the same key. An item with blank text and no tag is ignored.
            if (menuItem.Tag == null)
            {
                if (string.IsNullOrWhiteSpace(menuItem.Text)) return;

                menuItem.Tag = menuItem.Text;
            }

            string modulename = e.Module;
            string funcName = e.FunctionalBlock;

            switch (menuItem.Tag.ToString())
            {
                case "View Current Emergency Status ...":

                    // Makes the sensor number zero-based from the block name: "Emergency Sensor 3"
                    // gives the substring "3", then 3 - 1 = 2. A name without that prefix, or with
                    // a non-numeric suffix, throws from Substring or byte.Parse.
                    byte sensorNumber = (byte)(byte.Parse(funcName.Substring("Emergency Sensor ".Length)) - 1);

                    frmEmStatus.Execute(ProjectServer.EMTestController, modulename, sensorNumber);
                    
                    break;
                case "Start Functional Test":


                    // Both test types go through the same helper with the same network, data and
                    // project objects; only the EMTestType argument differs.
                    EmTestClientHelper.StartSingleEMTest(net, dataServer, projectServer, EMTestType.FunctionalTest, modulename, funcName);

                    break;

                case "Start Duration Test":


                    EmTestClientHelper.StartSingleEMTest(net, dataServer, projectServer, EMTestType.DurationTest, modulename, funcName);

                    break;

                case "History":
                    frmEmHistory historyForm = new frmEmHistory(dataServer, projectServer, modulename, funcName);
                    // ShowDialog is modal, so this handler returns only after the history window
                    // closes.
                    historyForm.ShowDialog();
                    break;

                default:
                    // Any Tag that matches none of the four captions above ends up here.
                    MessageBox.Show("Unable to process the request", "Warning");
                    break;
            }
        }

        public bool graphic_isEnhacedEmergencies(string moduleName)
        {
            // Both conditions are needed: the form-wide advancedEmergency flag, and the per-module
            // ENHANCED_EMERGENCIES feature.
            return advancedEmergency && ApbFeature.Default.AvailableFor(moduleName, "ENHANCED_EMERGENCIES");
        }

        /// <summary>
        /// Builds a map from "Module.Function" to a test-result object for every non-text object
        /// inserted on the drawing. Along the way it replaces the lampMapping, legacyResults and
        /// results fields.
        /// </summary>
        private Dictionary<string, ObjectEmTestResult> GetInsertedObjectState(string lampDbPath)
        {
            Dictionary<string, ObjectEmTestResult> retval = new Dictionary<string, ObjectEmTestResult>();
            // lampMapping is re-read on every call, so it reflects the last file given even when
            // the method returns early below.
            lampMapping = new DataSetEntities();
            lampMapping.ReadXml(lampDbPath);
            lampMapping.DataSetName = "lampMapping";

            var objEmTestIncluded = projectServer.GetKeyValue(ProjectSettings.CONST_ASShowEmergencyFailure);
            // A missing setting is stored as "true", so failures are shown by default. The local
            // value stays null or empty, which fails the "false" test below, so processing goes
            // on. Only an explicit "false", in any case, returns an empty map.
            if (string.IsNullOrEmpty(objEmTestIncluded)) projectServer.SetKeyValue(ProjectSettings.CONST_ASShowEmergencyFailure, "true");

            if ("false".Equals(objEmTestIncluded, StringComparison.InvariantCultureIgnoreCase))
            {
                return retval;
            }

            var dtInsert = ((DataSetEntities)lampMapping).dtInsert;

            // These are the trimmed, distinct module names of all rows that have one. If there are
            // none, the data server is never queried and the map stays empty.
            var moduleNames = (
                from r in dtInsert.AsEnumerable()
                where !r.IsModNameNull()
                select r.ModName.Trim()
                ).Distinct().ToArray();

            if (!moduleNames.Any()) return retval;

            // Legacy and current test results are each fetched once for all these modules
            // together, rather than once per inserted object.
            legacyResults = this.dataServer.GetEmergencyTestResultsForModules(moduleNames).AsEnumerable();
            results = this.dataServer.GetEMTestResultsForModules(moduleNames).AsEnumerable();

            // The key joins module and function with a dot. Rows with a null or empty name, or
            // with block name "TEXT", are left out, and Distinct merges a function inserted
            // several times into a single key.
            var insertedFuncs =
                (from insertObj in dtInsert.AsEnumerable()
                 where insertObj != null &&
                 !insertObj.IsModNameNull() && !string.IsNullOrEmpty(insertObj.ModName) &&
                 !insertObj.IsFuncNameNull() && !string.IsNullOrEmpty(insertObj.FuncName) &&
                 !insertObj.BlckName.Equals("TEXT")
                 select insertObj.ModName + "." + insertObj.FuncName
                ).Distinct();

            foreach (var combinedNames in insertedFuncs)
            {
                // Example: "LAB.DS5.F2" splits at the last dot into module "LAB.DS5" and function "F2".
                var dot = combinedNames.LastIndexOf('.');
                var module = combinedNames.Substring(0, dot);
                var function = combinedNames.Substring(dot + 1);

                // Add cannot meet a duplicate key here, because insertedFuncs is already distinct.
                retval.Add(combinedNames, getObjectEmTestResult(module, function, results, legacyResults));
            }
            return retval;
        }

        private void graphic_ExecuteModuleCommand(string moduleName, int numerator, int denominator)
        {
            // The value is written as a "numerator/denominator" string; for example 3 and 4 write
            // "3/4" to nviControl on the ZMCControl block.
            net.SetNetworkVariable(moduleName, "ZMCControl", "nviControl", numerator.ToString() + "/" + denominator.ToString());
        }

        /// <summary>
        /// Reports online only when management mode is on and the module's nviControl reads back
        /// non-blank text. Any exception from the read counts as offline.
        /// </summary>
        private bool graphic_NetworkOnlineEvent(string moduleName)
        {
            //you can't determine whether the network is online without also checking the module name
            if (!net.ManagementModeOnNet) return false;

            try
            {
                string val = net.GetNVValue(moduleName, "ZMCControl", "nviControl");
                return !string.IsNullOrWhiteSpace(val);
            }
            catch
            {
                return false;
            }
        }

        private void graphic_FunctionalBlockCheck(object sender, FunctionalBlockCheckEventArgs e)
        {
            // Writes the answer back into the event args, which is how the raising window receives
            // it.
            e.IsFunctionalBlock = isFunctionalBlock(e.Module, e.FunctionalBlock);
        }

        /// <summary>
        /// Matches the block name case-insensitively against the module's block list. If nothing
        /// matches, names such as "Lamp12" are also accepted on modules running a Metro1616
        /// programme.
        /// </summary>
        private bool isFunctionalBlock(string module, string functionalBlock)
        {
            System.Collections.Specialized.StringCollection funcBlocks = net.GetFuncBlocks(module);
            foreach (string name in funcBlocks)
            {
                if (name.Equals(functionalBlock, StringComparison.InvariantCultureIgnoreCase)) return true;
            }

            //because functional programs like interface 1616 don't show funcblocks we also manually check one
            if (isLamp(functionalBlock) && isRunning1616Program(module)) return true;

            return false;
        }

        /// <summary>
        /// Caches the programme check per module name, so the network is asked for the programme ID
        /// only on the first lookup. Nothing here refreshes an entry once it is stored.
        /// </summary>
        private bool isRunning1616Program(string module)
        {
            bool val;
            if (isRunning1616ProgramCache.TryGetValue(module, out val)) return val;

            var programId = net.GetAppDeviceProgrammeID(module);
            val = programId == ProgrammeIDs.Metro1616 || programId == ProgrammeIDs.Metro1616FT5000;
            // The key is absent at this point, because TryGetValue just failed for it.
            isRunning1616ProgramCache.Add(module, val);
            return val;
        }

        /// <summary>
        /// Accepts a case-insensitive "Lamp" prefix followed by an integer. "Lamp12" becomes "12"
        /// and returns true; "Lamp" alone leaves "" and returns false, as does "LampA".
        /// int.TryParse also accepts surrounding whitespace and a sign, so "Lamp 3" returns true.
        /// </summary>
        private bool isLamp(string functionalBlock)
        {
            if (!functionalBlock.StartsWith("Lamp", StringComparison.InvariantCultureIgnoreCase)) return false;
            functionalBlock = functionalBlock.Substring(4);
            int val;
            return int.TryParse(functionalBlock, out val);
        }

        private void docGraphics_Closing(object sender, TabbedMdiWindowClosingEventArgs e)
        {
            // Works only on the selected document, and does nothing when that document has no
            // child controls.
            if (DockMan.SelectedDocument != null)
            {
                if (DockMan.SelectedDocument.HasChildren)
                {
                    // Page containers close with no cleanup. Graphica documents are only hidden,
                    // so the window object is kept.
                    if (DockMan.SelectedDocument.Tag is Page)
                    {
                        return;
                    }
                    else if (DockMan.SelectedDocument.Tag is Zalvanix.ZMC.Client.Visual.Graphica)
                    {
                        DockMan.SelectedDocument.Hide();
                        return;
                    }

                    // Items[10] picks the toolbar button by its position, so reordering the
                    // toolbar changes which button this affects.
                    if (projectServer.IsLicenseValid(Zalvanix.ZMC.Global.LicenseTypes.CommChannelDiagnostics))
                    {
                        tlStripLighting.Items[10].Enabled = false;
                        tlStripLighting.Items[10].Visible = true;
                    }
                    else
                    {
                        tlStripLighting.Items[10].Visible = false;
                    }


                    // The count still includes the floor being closed, so "<= 1" means no other
                    // floor document will remain.
                    if (DockMan.DocumentWindows.Cast<DocumentWindow>().Where(x => x.Tag is DisplayFloorArgs).Count() <= 1)
                        tlStrpBtnExportXmlFloorInfo.Visible = true;

                    // A Tag of another non-null type makes this cast throw, while a null Tag skips
                    // all the saving below.
                    DisplayFloorArgs args = (DisplayFloorArgs)(DockMan.SelectedDocument.Tag);

                    if (args != null)
                    {
                        // Looks for another open floor window that uses the same monitor set. If
                        // one exists, the monitor set stays enabled, because that window still
                        // needs it.
                        bool monitorsetUsedElsewhere = false;

                        // args are not null, so save the graphic
                        for (int i = 0; i < DockMan.DocumentWindows.Count; i++)
                        {
                                    if (DockMan.DocumentWindows[i].Tag is DisplayFloorArgs)
                                    {
                                        DisplayFloorArgs otherargs = (DisplayFloorArgs)(DockMan.DocumentWindows[i].Tag);

                                        if (args != null)
                                        {
                                            if (otherargs.Monitorset == args.Monitorset && DockMan.SelectedDocument != DockMan.DocumentWindows[i])
                                            {
                                                monitorsetUsedElsewhere = true;
                                                break;
                                            }
                                        }
                                    }
                        }

                        //if the window was the only one for the monitor set then
                        //disable the monitorset and change the network views state of floor
                        if (!monitorsetUsedElsewhere)
                            DisableStatus(args.FloorName, args.Monitorset, args.Controllers);

                        // The first child control is taken to be the GraphicWindow; the cast
                        // throws otherwise.
                        GraphicWindow graphic = (GraphicWindow)(DockMan.SelectedDocument.Controls[0]);
                        bool saveChanges = graphic.IsDirty;

                        // Holding Ctrl while closing forces a save even when nothing was edited.
                        if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                        {
                            saveChanges = true;
                        }

                        try
                        {
                            // Porting and short-address modes are switched off, and the
                            // PORTINGS/LIGHTS/DEVICES layers reset, before the visible layers are
                            // read below. This order keeps the porting view out of the saved layer
                            // state.
                            if (this.tlStrpBtnPortingDrawings.Checked || this.tlStrpBtnShortAddresses.Checked)
                            {
                                this.tlStrpBtnPortingDrawings.Checked = false;
                                this.tlStrpBtnShortAddresses.Checked = false;

                                GraphicWindow.IsPortingDrawingsSelected = false;
                                GraphicWindow.IsShortAddressesSelected = false;

                                if (this.currentGraphicView != null)
                                {
                                    currentGraphicView.LayerOff("PORTINGS");
                                    currentGraphicView.LayerOn("LIGHTS");
                                    currentGraphicView.LayerOn("DEVICES");
                                }
                            }

                            // The visible layers are stored in args and in the project row, so the
                            // floor reopens with the same layers.
                            args.CadLayers = graphic.VisibleCadLayers;
                            args.GraphicLayers = graphic.VisibleGraphicalLayers;

                            DataRow floorRow = args.DataRow;
                            if (floorRow != null)
                            {
                                floorRow["cadlayers"] = args.CadLayers;
                                floorRow["graphiclayers"] = args.GraphicLayers;

                                floorRow[11] = floorRow[11].ToString().Replace(".dbf", ".xml");

                                // This floor's clip rectangle is saved only when it has exactly
                                // four values, in the order x1, y1, x2, y2. Otherwise all four
                                // columns are set to DBNull, so no old crop is kept.
                                var cliprect = graphic.IsGraphicCropped() ? graphic.ClipRectangle : null;
                                if (cliprect != null && cliprect.Length == 4)
                                {
                                    floorRow["cliprectangle_x1"] = cliprect[0];
                                    floorRow["cliprectangle_y1"] = cliprect[1];
                                    floorRow["cliprectangle_x2"] = cliprect[2];
                                    floorRow["cliprectangle_y2"] = cliprect[3];
                                }
                                else
                                {
                                    floorRow["cliprectangle_x1"] = DBNull.Value;
                                    floorRow["cliprectangle_y1"] = DBNull.Value;
                                    floorRow["cliprectangle_x2"] = DBNull.Value;
                                    floorRow["cliprectangle_y2"] = DBNull.Value;
                                }

                                // The row is imported into an empty clone of its table, so
                                // UpdateProjectItem receives just this floor's row.
                                DataTable floorTable = floorRow.Table.Clone();
                                floorTable.ImportRow(floorRow);
                                this.dataServer.UpdateProjectItem(floorTable);

                                this.tlStrpBtnCropPDF.Text = str_CROP_PDF;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure while saving layers is shown to the user; the close carries
                            // on to dispose the window.
                            MessageBox.Show(ex.Message, "Warning");
                        }
                        // detach references and remove the graphic from the arraylist
                        graphic.CloseReference();
                        // Removed from the list only after CloseReference. IsGraphicOpened then
                        // records whether any graphic window is still open.
                        this.arrayGraphicWindows.Remove(graphic);
                        graphic.Dispose();
                        if (currentGraphicView == graphic) currentGraphicView = null;
                        Utility.IsGraphicOpened = arrayGraphicWindows.Count > 0;

                        if (this.arrayGraphicWindows.Count == 0) tlStrpBtnExport.Visible = false;
                        // remove the documentwindow from active documents
                        DockMan.SelectedDocument.Hide();
                        // lampdeleted is reset once two or fewer active documents remain.
                        if (DockMan.ActiveDocuments.Count <= 2)
                            lampdeleted = false;
                        // if there are no windows - must return back to the main form - hide datagrid and graphics object panel

                        if (DockMan.DocumentWindows.Count == 0) { SetToolWindowsVisible(false, false); }

                        // Both status bars fall back to "<None>" when no other floor document
                        // remains.
                        if (DockMan.DocumentWindows.Cast<DocumentWindow>().Count(x => x.Tag is DisplayFloorArgs) < 2)
                        {
                            this.statusBarPanel1.Text = "Floor : <None>";
                            this.stastrpPanel1.Text = "Floor : <None>";
                        }

                        //check in the resources
                        using (ResourceInterface objResource = new ResourceInterface(projectServer))
                        {
                            // Resource details are read from the server before any check-out,
                            // check-in or unlock below.
                            objResource.GetDetailsFromServer();
                            try
                            {
                                // With changes, the group XML and then the lamp XML are each
                                // checked out, refreshed and saved when they exist locally. Each
                                // is checked in even when it does not. Without changes, the
                                // drawing's resource is only unlocked by its name without
                                // extension, so "Floor2.dwg" becomes "Floor2".
                                if (saveChanges)
                                {
                                    if (this.currentGraphicView != null)
                                        this.currentGraphicView.GetNewGraphics.RemovePortingsLayerInfo(false, "PORTINGS", false);

                                    // Builds the local client folder: DefaultDrive followed by
                                    // Zalvanix\Resources\Client\<project>\. The .dbf names held in
                                    // args map to .xml files here, so "grp.dbf" becomes "grp.xml".
                                    string rootpath = ResourceInterface.DefaultDrive + "Zalvanix\\Resources\\Client\\" + projectServer.GetProjectName() + "\\";

                                    if (File.Exists(rootpath + args.GroupDb.Replace(".dbf", ".xml")))
                                    {
                                        objResource.ResourceCheckOut(args.GroupDb.Replace(".dbf", ".xml"), Environment.MachineName);
                                        objResource.GetDetailsFromServer();
                                        // The last argument is true for the group file and false
                                        // for the lamp file below; apart from the file path, this
                                        // flag is the only difference between the two saves.
                                        graphic.SaveNewgraphicsDataset(rootpath + args.GroupDb.Replace(".dbf", ".xml"), true);
                                    }

                                    objResource.ResourceCheckIn(args.GroupDb.Replace(".dbf", ".xml"), Environment.MachineName);

                                    if (File.Exists(rootpath + args.LampDb.Replace(".dbf", ".xml")))
                                    {
                                        objResource.ResourceCheckOut(args.LampDb.Replace(".dbf", ".xml"), Environment.MachineName);
                                        objResource.GetDetailsFromServer();
                                        graphic.SaveNewgraphicsDataset(rootpath + args.LampDb.Replace(".dbf", ".xml"), false);
                                    }

                                    objResource.ResourceCheckIn(args.LampDb.Replace(".dbf", ".xml"), Environment.MachineName);
                                }
                                else
                                {
                                    objResource.UnlockResource(Path.GetFileNameWithoutExtension(args.Dwg), Environment.MachineName);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Resource errors are logged and shown, and the front page is
                                // still reset afterwards.
                                ExceptionLog.Write(ex);
                                MessageBox.Show(ex.Message);
                            }
                        }
                    }

                    // sets the frontpage visible
                    frontPage.Reset();
                }
            }
        }

        /// <summary>
        /// When visible is true, every tool window is shown. When it is false, all are hidden, except
        /// the network window when rights are enforced and the user has Network access.
        /// </summary>
        private void SetToolWindowsVisible(bool visible, bool enforcingRights)
        {
            if (visible)
            {
                foreach (ToolWindow tw in DockMan.ToolWindows)
                {
                    tw.Show();
                }
            }
            else
            {
                foreach (ToolWindow tw in DockMan.ToolWindows)
                {
                    // Don't ever hide the network control window if the user has the right to access it
                    if (enforcingRights && tw == twNetwork && currentUser.HasAccessTo(AccessRights.Features.Network)) continue;

                    tw.Hide();
                }
            }
        }

        /// <summary>
        /// Sends a blind command to every selected blind object on the current view, and ignores
        /// other status types. The command defaults to SET_UP, and each command string ends with a
        /// space so parameters can be appended.
        /// </summary>
        public void OnGraphicWindow_BlindControl(object sender, BlindControlArg e)
        {
            if (currentUser.HasAccessTo(AccessRights.Features.BlindsControl))
            {
                string value = "SET_UP ";

                switch (e.Command)
                {
                    case BlindControlArg.ControlCommand.Down:
                        value = "SET_DOWN ";
                        break;
                    case BlindControlArg.ControlCommand.Stop:
                        value = "SET_STOP ";
                        break;
                    case BlindControlArg.ControlCommand.Open:
                        value = "SET_OPEN ";
                        break;
                    case BlindControlArg.ControlCommand.Close:
                        value = "SET_CLOSE ";
                        break;
                }


                // The selection comes from currentGraphicView, not from the sender.
                clsSelectedObjects listOfObjects = currentGraphicView.GetALLUniqueSelectedObjects();
                foreach (clsSelectedObject o in listOfObjects)
                {
                    if (o.statustype == GraphicWindow.StatusTypes.Blinds)
                    {
                        // Modules with the BLIND_CONTROLLER_SETTING feature go through their bound
                        // controller and skip the programme checks below.
                        if (ApbFeature.Default.AvailableFor(o.modulename, "BLIND_CONTROLLER_SETTING"))
                        {
                            executeBlindControllerSettingCommand(o.modulename, o.funcname, value);
                            continue;
                        }
                        // Only the listed programmes receive a command; blinds on any other
                        // programme are skipped without a message. The programme ID is fetched
                        // again for each comparison.
                        if (net.GetAppDeviceProgrammeID(o.modulename) == ProgrammeIDs.SOMFYSpecialBlindController2
                            || net.GetAppDeviceProgrammeID(o.modulename) == ProgrammeIDs.SOMFYSpecialBlindController3
                            || net.GetAppDeviceProgrammeID(o.modulename) == ProgrammeIDs.SOMFYSpecialBlindController4
                            || net.GetAppDeviceProgrammeID(o.modulename) == ProgrammeIDs.SOMFYSpecialBlindController5
                            || net.GetAppDeviceProgrammeID(o.modulename) == ProgrammeIDs.SOMFYSpecialBlindController6
                            || net.GetAppDeviceProgrammeID(o.modulename) == ProgrammeIDs.SOMFYSpecialBlindController7
                            || net.GetAppDeviceProgrammeID(o.modulename) == ProgrammeIDs.SOMFYSpecialBlindController8
                            || net.GetAppDeviceProgrammeID(o.modulename) == ProgrammeIDs.SOMFYSpecialBlindController9
                            || net.GetAppDeviceProgrammeID(o.modulename) == ProgrammeIDs.Blinds_1212
                            || net.GetAppDeviceProgrammeID(o.modulename) == ProgrammeIDs.MetroBW_Blinds)
                        {
                            // funcname must have the form "block.variable", for example "A.B"
                            // gives block "A" and variable "B". Any other shape is skipped.
                            string[] parms = o.funcname.Split(new char[] { '.' });

                            if (parms.Length == 2)
                            {
                                if (net.GetAppDeviceProgrammeID(o.modulename) == ProgrammeIDs.Blinds_1212
                                    || net.GetAppDeviceProgrammeID(o.modulename) == ProgrammeIDs.MetroBW_Blinds)
                                {
                                    // For these two programmes, only blocks whose type index is
                                    // 6110 or 16202 take the fixed values below; other blocks
                                    // receive nothing.
                                    if (net.GetTypeIndex(o.modulename, parms[0]).ToString() == "6110"
                                        || net.GetTypeIndex(o.modulename, parms[0]).ToString() == "16202")
                                    {
                                        string newvalue = null;

                                        if (value.Trim() == "SET_UP")
                                        {
                                            newvalue = "100.0 1";
                                        }
                                        else if (value.Trim() == "SET_DOWN")
                                        {
                                            newvalue = "0.0 0";
                                        }
                                        else if (value.Trim() == "SET_OPEN")
                                        {
                                            newvalue = "100 2";
                                        }
                                        else if (value.Trim() == "SET_CLOSE")
                                        {
                                            newvalue = "0 2";
                                        }
                                        // This is a separate if rather than an else-if, so STOP is
                                        // the one command that shows a warning instead of writing
                                        // a value.
                                        if (value.Trim() == "SET_STOP")
                                        {
                                            MessageBox.Show("STOP not supported", "Warning");
                                        }
                                        else
                                        {                                          
                                            net.SetNetworkVariable(o.modulename, parms[0], parms[1], newvalue);
                                        }
                                    }
                                }
                                else
                                {
                                    // Other listed programmes receive the command text plus
                                    // programme-specific parameters. For example, Down on SOMFY
                                    // controller 3 sends "SET_DOWN 127.5 655.34".
                                    net.SetNetworkVariable(o.modulename, parms[0], parms[1], value + getBlindCommandParms(value.Trim(), net.GetAppDeviceProgrammeID(o.modulename)));
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("You must have sufficient rights to access the blinds");
            }
        }

        /// <summary>
        /// Follows the blind's single input variable to its bound points. The command goes to the
        /// first bound block whose type index is 6111, written to that block's single SNVT_setting
        /// input. Parameters are looked up with the key "BLIND_CONTROLLER_SETTING", which matches
        /// no programme test, so they depend only on the project setting.
        /// </summary>
        private void executeBlindControllerSettingCommand(string modulename, string funcname, string command_value)
        {
            string bestNviName = getBestBlindActuatorNvi(modulename, funcname);
            List<string> boundChildren = net.GetBoundPoints(modulename, funcname, bestNviName);
            foreach (string bc in boundChildren)
            {
                // Bound points come back as "module.block", and only the first two parts are used.
                string[] details = bc.Split(new char[] { '.' });
                string bcModulename = details[0];
                string bcFunc = details[1];

                if (net.GetTypeIndex(bcModulename, bcFunc) == 6111)
                {
                    string bestSettingNvi = getBestBlindControllerSettingNvi(bcModulename, bcFunc);

                    net.SetNetworkVariable(bcModulename, bcFunc, bestSettingNvi, command_value + getBlindCommandParms(command_value.Trim(), "BLIND_CONTROLLER_SETTING"));

                    // Only the first matching controller receives the command.
                    return; // we got one so we can stop 
                }
            }
            // Reached when no bound point has the required type, which includes a blind with no
            // bindings at all.
            MessageBox.Show("This action requires the blind to be bound to a controller","Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// There must be exactly one input variable typed SNVT_setting. Zero or several throw, and
        /// the exception leaves the blind command handler.
        /// </summary>
        private string getBestBlindControllerSettingNvi(string modulename, string funcname)
        {
            List<string> settingNviNames = net.GetNVs(modulename, funcname).Cast<string>()
                    .Where(n => n.StartsWith("nvi", StringComparison.OrdinalIgnoreCase))
                    .Where(nv =>
                    {
                        IProperties props = net.GetNvProperties(modulename, funcname, nv);
                        string nviType = props["Type"].Value;
                        return nviType == "SNVT_setting";
                    })
                    .ToList();
            if (settingNviNames.Count == 1) return settingNviNames[0];

            throw new Exception("Unable to locate the best blind setting nvi");
        }

        private string getBestBlindActuatorNvi(string modulename, string funcname)
        {
            List<string> actuatorNviNames = net.GetNVs(modulename, funcname).Cast<string>()
                                                .Where(n => n.StartsWith("nvi", StringComparison.OrdinalIgnoreCase))
                                                .ToList();
            // There must be exactly one "nvi" variable; any other count throws.
            if (actuatorNviNames.Count == 1) return actuatorNviNames[0];
            throw new Exception("Unable to locate the best blind actuator nvi");
        }

        /// <summary>
        /// Checks run in order of precedence. SOMFY controllers 8 and 9 come first, taking
        /// per-command values from the settings file. Next come controller 3, or the project
        /// setting CONST_BlindsEmptyParamsMax being exactly "true" (case-sensitive), which give the
        /// fixed maximum pair. Everything else gets "0.0 0.00".
        /// </summary>
        private string getBlindCommandParms(string command, string programId)
        {
            if (programId == ProgrammeIDs.SOMFYSpecialBlindController8 || programId == ProgrammeIDs.SOMFYSpecialBlindController9)
                return getCustomSBC8Value(command, "127.5 655.34");

            if (programId == ProgrammeIDs.SOMFYSpecialBlindController3 || projectServer.GetKeyValue(ProjectSettings.CONST_BlindsEmptyParamsMax) == "true")
                return "127.5 655.34";

            return "0.0 0.00";
        }

        /// <summary>
        /// Reads SSBC8Settings.txt next to the executable. Each line is split at its first '=', so
        /// the line "SET_UP=50 1" returns "50 1" for "SET_UP". Commands match case-insensitively,
        /// and a missing file or missing line returns def. Two lines for the same command make
        /// SingleOrDefault throw.
        /// </summary>
        private string getCustomSBC8Value(string command, string def)
        {
            string commandsFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "SSBC8Settings.txt");
            if (!File.Exists(commandsFile)) return def;
            var contents = File.ReadLines(commandsFile).Select(l => l.Split(new char[] { '=' }, 2));
            var pair = contents.SingleOrDefault(p => p[0].Equals(command, StringComparison.InvariantCultureIgnoreCase));
            if (pair == null) return def;
            return pair[1];
        }

        public void OnGraphicRequestSelected(object sender, RequestSelectedArg e)
        {
            // Answers the window's request with the device currently selected in the network view.
            e.SelectedDevice = this.NetworkView1.SelectedAppDevice;
        }

        /// <summary>
        /// Rebuilds the context menus of every open graphic window and hands each the
        /// current user.
        /// </summary>
        public void MakeGraphicWindowMenus()
        {
            for (int j = 0; j < DockMan.DocumentWindows.Count; j++)
            {
                if (DockMan.DocumentWindows[j].Controls.Count > 0 && DockMan.DocumentWindows[j].Controls[0] is GraphicWindow)
                {
                    GraphicWindow graphic = (GraphicWindow)DockMan.DocumentWindows[j].Controls[0];
                    MakeGraphicWindowMenus(graphic);
                    graphic.Access = currentUser;
                }
            }
        }

        /// <summary>
        /// Clears the menus first, so repeated calls do not duplicate items. Module and router
        /// items are copied at their original indexes. The functional-block menu is filled in this
        /// order: network view block items, the window's normal items, then DALI GP, emergency and
        /// (with advancedEmergency) enhanced sensor items appended at the end.
        /// </summary>
        public void MakeGraphicWindowMenus(GraphicWindow graphic)
        {
            graphic.contextMenuDevice.MenuItems.Clear();
            graphic.contextMenuRouter.MenuItems.Clear();
            graphic.contextMenuFunctionalBlock.MenuItems.Clear();

            foreach (MenuItem mnuItem in NetworkView1.ModuleMenu.MenuItems)
            {
                graphic.contextMenuDevice.MenuItems.Add(mnuItem.Index, mnuItem.CloneMenu());
            }

            foreach (MenuItem mnuItem in NetworkView1.RouterMenu.MenuItems)
            {
                graphic.contextMenuRouter.MenuItems.Add(mnuItem.Index, mnuItem.CloneMenu());
            }

            foreach (MenuItem mnuItem in NetworkView1.FBlockMenu.MenuItems)
            {
                graphic.contextMenuFunctionalBlock.MenuItems.Add(mnuItem.Index, cloneWithTag(mnuItem));
            }

            foreach (MenuItem mnuItem in graphic.contextMenuNormal.MenuItems)
            {
                // Inserting at the source item's Index places these items among the block items
                // already added, and pushes later ones down.
                graphic.contextMenuFunctionalBlock.MenuItems.Add(mnuItem.Index, mnuItem.CloneMenu());
            }

            foreach (MenuItem mnuItem in NetworkView1.DaliGPMenu.MenuItems)
            {
                // Adding at the current Count appends to the end, so these items keep their
                // relative order after the earlier groups.
                graphic.contextMenuFunctionalBlock.MenuItems.Add(graphic.contextMenuFunctionalBlock.MenuItems.Count, cloneWithTag(mnuItem));
            }

            // Let's check Emergency
            foreach (MenuItem mnuItem in graphic.contextMenuEmergencyDevice.MenuItems)
                graphic.contextMenuFunctionalBlock.MenuItems.Add(graphic.contextMenuFunctionalBlock.MenuItems.Count, cloneWithTag(mnuItem));

            if (advancedEmergency)
            {
                foreach (MenuItem mnuItem in graphic.ctxMnuEnhancedEmSensors.MenuItems)
                    graphic.contextMenuFunctionalBlock.MenuItems.Add(graphic.contextMenuFunctionalBlock.MenuItems.Count, cloneWithTag(mnuItem));
            }

            // Browse for Functional Block already exists in some fb's (e.g. Snapshot switch)
            if (graphic.contextMenuEdit.MenuItems[1].Text != "Browse...")
            {
                // Browse is inserted at position 1 unless it is already there. The check reads
                // MenuItems[1], so the edit menu needs at least two items.
                graphic.contextMenuEdit.MenuItems.Add(1, NetworkView1.BrowseFB.CloneMenu());
            }
        }

        /// <summary>
        /// Tag is copied onto the clone explicitly, so handlers that switch on Tag, such as
        /// graphic_EmSensorMenuItemEvent, still recognise the cloned item.
        /// </summary>
        private MenuItem cloneWithTag(MenuItem mi)
        {
            var cloned = mi.CloneMenu();
            cloned.Tag = mi.Tag;
            return cloned;
        }

        private MainForm.updateManager updateMgr
        {
            // The update manager is reached only through the _updateMgr holder's Value.
            get { return _updateMgr.Value; }
        }

        /// <summary>
        /// Starts live status for a floor. In demo mode, every status device is painted with a
        /// fixed all-ones light status and the method returns. Otherwise it needs an attached
        /// network and a non-blank monitor set; it enables the set, then starts the update manager
        /// for the floor's controllers and modules.
        /// </summary>
        private void EnableStatus(DisplayFloorArgs args, List<string> modulesOnGraphic, int? periodMs, GraphicWindow graphic)
        {
            this.Cursor = Cursors.WaitCursor;

            try
            {
                if (demoMode)
                {
                    for (int i = 0; i < currentGraphicView.StatusDevices.Count; i++)
                        currentGraphicView.Status(currentGraphicView.StatusDevices[i].Name, "1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1", GraphicWindow.StatusTypes.Lights);
                    return;
                }

                // Returns early without enabling anything; the finally block still restores the
                // cursor.
                if (!net.IsNetAttached() || string.IsNullOrWhiteSpace(args.Monitorset)) return;
                debugConsole.WriteLine("Enabling: " + args.Monitorset + ", Polling: " + args.PollMonitorset);
                NLogManager.TraceMessage("Enabling:" + args.Monitorset);
                // PollMonitorset is passed along with the set name, so polling follows the floor's
                // own setting.
                net.EnableMonitorSet(args.Monitorset, args.PollMonitorset);

                // Only floors with no controllers go through the special monitor-set processing.
                if (!args.Controllers.Cast<Controller>().Any()) processPossibleLxSpecialMonitorSet(args.Monitorset, graphic);

                // Called after the monitor set is enabled; periodMs may be null.
                updateMgr.StartUpdate(args.FloorName, args.Controllers, modulesOnGraphic, periodMs);
            }
            finally
            {
                // Runs on every exit, including the early returns, so the wait cursor never stays
                // on.
                this.Cursor = Cursors.Default;
            }
        }
    }
}

//END OF FILE

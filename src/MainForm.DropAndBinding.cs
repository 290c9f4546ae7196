/*
 * Handles the floor plan side of the main window. Dropping a device on a graphic does one of three
 * things. A switch, occupancy sensor, photocell or scene panel is bound to the selected lamps
 * through BindingEngine. A corridor controller opens a setup form. An emergency sensor or lamp is
 * linked to a lamp and recorded in either the emergency-device table or the battery-failure table.
 * Auto-binding builds the same hub-plus-targets structure and binds it for several input kinds in
 * one pass, while the remaining methods stop floor monitoring, reset that floor's controllers,
 * read initial values of "_LX" monitor points, and add new status devices to the open floor's
 * monitor set.
 */
using ActiproSoftware.UIStudio;
using Zalvanix.Log;
using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Client.ModuleParser;
using Zalvanix.ZMC.Global;
using Zalvanix.ZMC.Graphics;
using Zalvanix.ZMC.Server;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using TaskStatus = System.Threading.Tasks.TaskStatus;
using System.Xml.Schema;
using System.Collections.Specialized;
using LightscapeDbAggregator.Aggregator;

namespace Zalvanix.ZMC.Client
{
    public partial class MainForm : Form, IDaliGpEditService, IObjectOnDrawingsService
    {
        /// <summary>
        /// Runs one second after being called, on a pool thread, so it never blocks the caller;
        /// results reach the graphic through Invoke on the form's thread.
        /// </summary>
        private void processPossibleLxSpecialMonitorSet(string monitorset, GraphicWindow graphic)
        {
            //check to see if this is a LX specific monitor set 
            //LX status sets require the names of their nodes to be in the format "Device name_LX", very few devices will be re-named this way so efficiency is not a concern
            Task.Delay(1000).ContinueWith(t =>
                Task.Run(() =>
            {
                // Only monitor points whose names end in "_LX" are handled; every other point in
                // the set is skipped.
                var lxVarNames = net.GetNvMonitorPointNames(monitorset).Cast<string>().Where(s => s.EndsWith("_LX"));
                foreach (string name in lxVarNames)
                {
                    // Each point's properties are fetched one at a time, so the cost grows with
                    // the number of "_LX" points, which the comment above expects to be few.
                    IProperties properties = net.GetMonitorPointNvProperties(monitorset, name);
                    string mp = name;
                    // The displayed value is read from the "Formatted Value" property, so status
                    // is handled as text here.
                    string val = properties["Formatted Value"].Value;

                    // When the network has no value yet, "0" is substituted and passed through the
                    // fixup only so the logged name matches; the graphic's status is not changed
                    // on this path.
                    if (val == "<Unavailable>")
                    {
                        val = "0";
                        GraphicWindow.FixupStatusInLux(ref mp, ref val);
                        // Invoke blocks this pool thread until the console line is written, so mp
                        // is read before the next iteration replaces it.
                        this.Invoke(new Action(() => ConsoleWrite("INITIAL STATUS NOT AVAILABLE: " + mp)));

                    }
                    else
                    {
                        // Both mp and val are passed by reference, and the lines below use
                        // whatever values FixupStatusInLux leaves in them.
                        GraphicWindow.FixupStatusInLux(ref mp, ref val);
                        this.Invoke(new Action(() =>
                        {

                            ConsoleWrite("INITIAL STATUS IN: " + mp + " " + val);
                            // Everything up to and including the first '.' is dropped before
                            // lookup on the graphic, e.g. "A.B.C" becomes "B.C"; a name without a
                            // dot is used unchanged.
                            int separatorPosition = mp.IndexOf('.');
                            if (separatorPosition >= 0)
                                mp = mp.Substring(separatorPosition + 1);

                            // The value is applied as a Binary status, whatever kind of point it
                            // came from.
                            graphic.Status(mp, val, GraphicWindow.StatusTypes.Binary);
                        }));
                    }

                }
            }));

        }


        /// <summary>
        /// Turns off live status for one floor and sends "0/18" to each of its controllers. When
        /// the network is not attached or the set name is blank, it returns before anything is
        /// changed, so the floor stays registered with updateMgr.
        /// </summary>
        private void DisableStatus(string floorName, string MonitorSetName, Controllers FloorControllers)
        {
            //if we cannot access network, cancel operation
            if (!net.IsNetAttached() || string.IsNullOrWhiteSpace(MonitorSetName)) return;
            //remove the floor from the list of floors for which updates have to be sent.
            updateMgr.RemoveFloor(floorName);

            // The floor is removed from updateMgr first, so no further updates are sent for it.
            // Only then is the monitor set itself disabled on the network.
            debugConsole.WriteLine("Disabling: " + MonitorSetName);
            NLogManager.TraceMessage("Disabling:" + MonitorSetName);
            net.DisableMonitorSet(MonitorSetName);
            NLogManager.TraceMessage("Disable monitor set", "MonitorSetName", MonitorSetName);

            //Send reset message to the controllers here

            Task.Run(() =>
            {
                // Controller writes run on a pool thread, so the method returns before they
                // finish. The cast requires the Controllers instance to be an ArrayList.
                foreach (Controller controller in (ArrayList)FloorControllers)
                {
                    // The IsDisposed check stops Invoke from being called on a form that closed
                    // while the loop was running. The network write below still happens either
                    // way.
                    if (!this.IsDisposed)
                        this.Invoke(new Action(() => debugConsole.WriteLine("Sending NV: " + controller.AppDevice + " " + controller.LonMarkObject + " " + controller.NetworkVariable + " 0/18")));
                    // Every controller receives the same literal value "0/18" on its own
                    // AppDevice, LonMarkObject and NetworkVariable.
                    net.SetNetworkVariable(controller.AppDevice, controller.LonMarkObject, controller.NetworkVariable, "0/18");
                    NLogManager.TraceMessage("Set network variable", "Module,Lonmarkobject,Networkvariable,Nvvalue", string.Join(",", controller.AppDevice, controller.LonMarkObject, controller.NetworkVariable, "0/18"));
                }
            });

        }

        /// <summary>
        /// Handler for statusTimer, which fires on a thread-pool thread. It sends "0/8" once to the
        /// controllers stored in floorControllers.
        /// </summary>
        void StatusTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The timer is stopped before any work is done, so the handler runs only once per
            // Start.
            statusTimer.Stop();
            NLogManager.TraceMessage("Timer Stopped");
            if (floorControllers != null)
            {
                // Each controller gets the literal value "0/8"; the trace line records the same
                // four values as a comma-joined string.
                foreach (Controller controller in (ArrayList)floorControllers)
                {
                    debugConsole.WriteLine("Sending NV: " + controller.AppDevice + " " + controller.LonMarkObject + " " + controller.NetworkVariable + "0/8");

                    net.SetNetworkVariable(controller.AppDevice, controller.LonMarkObject, controller.NetworkVariable, "0/8");
                    NLogManager.TraceMessage("Set network variable", "Module,Lonmarkobject,Networkvariable,Nvvalue", string.Join(",", controller.AppDevice, controller.LonMarkObject, controller.NetworkVariable, "0/8"));
                }
            }
            // The list is cleared after use, so a later elapse, or one with no list set, sends
            // nothing.
            floorControllers = null;
        }

        /// <summary>
        /// Auto-binds the selected lamps to a hub device chosen in frmAutoBind, once for each input
        /// kind ticked there. Cancelling the dialog returns before the cursor or wait form is
        /// touched.
        /// </summary>
        private void OnAutoBindGraphic(object sender, EventArgs e)
        {
            var autoBindForm = new frmAutoBind(projectServer);
            if (autoBindForm.ShowDialog() == DialogResult.Cancel) return;

            // The hub starts from the device, function block and variable picked in the dialog.
            // Its FbName and NvName are reassigned below before binding.
            BindStructure hubNode = new BindStructure();
            NetworkVariable rfHub = new NetworkVariable();
            Cursor = Cursors.WaitCursor;
            WaitForm wf = new WaitForm("Updating device bindings.");
            wf.Show();
            wf.Refresh();
            //create the hub
            rfHub.DeviceName = autoBindForm.AppDevice.AppDevice;
            rfHub.FbName = autoBindForm.AppDevice.LonMarkObject;
            rfHub.NvName = autoBindForm.AppDevice.NetworkVariable;
            //raw Autobind, no previous bindings exists with a device so ignore errors and continue
            try
            {
                // Clears any earlier point named "AUTOBIND.<device>.<block>.<variable>" from the
                // "AUTOBIND" set. A failure here is only logged, because a first auto-bind has
                // nothing to remove.
                net.RemoveNvPoint("AUTOBIND." + rfHub.DeviceName + "." + rfHub.FbName + "." + rfHub.NvName, "AUTOBIND");
                NLogManager.TraceMessage("RemoveNvPoint", "NvPointName,MoniterSetName", string.Join(",", "AUTOBIND." + rfHub.DeviceName, "AUTOBIND"));
            }
            catch (Exception ex1)
            {
                // Execution always carries on to the binding block, whatever this removal threw.
                NLogManager.TraceMessage("Exception", "ErrorMessage", ex1.Message);
            }

            try
            {
                //add the hub to our structure
                hubNode.AddNvHub(rfHub);
                NLogManager.TraceMessage("AddNvHub", "hub.FullName", rfHub.FullName ?? "");
                //add switches in the graphic
                for (int i = 0; i < currentGraphicView.SelectedObjects.Count; i++)
                {
                    NetworkVariable nvTarget = new NetworkVariable();
                    if (currentGraphicView.SelectedObjects[i].statustype == GraphicWindow.StatusTypes.Binary)
                    {
                        nvTarget.DeviceName = currentGraphicView.SelectedObjects[i].modulename;
                        nvTarget.FbName = currentGraphicView.SelectedObjects[i].funcname;
                        //raw bindings do not need current lamp values
                        hubNode.AddNvTarget(nvTarget);
                        NLogManager.TraceMessage("AddNvTarget", "target.FullName", nvTarget.FullName ?? "");
                    }
                }
                // The hub variable name is fixed to "#1" for all three bind kinds, whatever
                // variable was chosen in the dialog.
                rfHub.NvName = "#1";
                //bind the hub to our new bind structure not based on sutype
                Refresh();
                // The three kinds run in a fixed order: photocell, then occupancy, then switch. An
                // exception in one skips those after it.
                if (autoBindForm.DoPhotocell)
                {
                    // The port number from the dialog picks the block, e.g. a port of 2 gives
                    // "Lux2" here and "Occup2" for the occupancy bind.
                    rfHub.FbName = "Lux" + autoBindForm.GetPortRef.ToString();
                    BindingEngine.DoGroupBind(net, hubNode, "PHOTOCELL");
                }
                if (autoBindForm.DoPD)
                {
                    rfHub.FbName = "Occup" + autoBindForm.GetPortRef.ToString();
                    BindingEngine.DoGroupBind(net, hubNode, "PD");
                }
                if (autoBindForm.DoSwitch)
                {
                    // The switch bind uses the function block chosen in the dialog, not a
                    // port-derived name.
                    rfHub.FbName = autoBindForm.AppDevice.LonMarkObject;
                    BindingEngine.DoGroupBind(net, hubNode, "SWITCH");
                }
            }
            catch (Exception ex2)
            {
                // On failure the wait form is hidden and the cursor reset before the error box, so
                // the message is not shown under a busy cursor.
                wf.Hide();
                Cursor = Cursors.Default;
                ExceptionLog.Write(ex2);
                Cursor = Cursors.Default;
                MessageBox.Show(this, ex2.Message, "Bind Group", MessageBoxButtons.OK, MessageBoxIcon.Error);
                NLogManager.TraceMessage("Exception", "ErrorMessage", ex2.Message);
            }
            // Runs on both the success and the failure path, since the catch above does not
            // return.
            wf.Close();
            Cursor = Cursors.Default;
        }


        /// <summary>
        /// Drop handler for a graphic window. Only the first dragged object decides what happens,
        /// though InsertObject receives the whole list. Its Device is used as the module or group
        /// name, and its LonMarkObject as the function block or hub path.
        /// </summary>
        public void OnGraphicDrop(object sender, DragDropEventArg e)
        {
            GraphicWindow win = (GraphicWindow)sender;
            var draggedObject = e.DraggedObjects.First();
            string groupName = draggedObject.Device;
            string hubFullPath = draggedObject.LonMarkObject;

            // Points the database aggregator at the data server for this floor before any
            // emergency or battery data is read or written.
            if (dbAggregator != null)
                dbAggregator.SetCurrentDataServerFromLevelName(win.FloorName);

            // Clears the static InsertedIds shared by all graphic windows before this drop inserts
            // anything.
            GraphicWindow.InsertedIds = null;

            // In Emergency mode only a lamp dropped as an emergency lamp is handled; any other
            // type does nothing.
            if (win.GraphicMode == GraphicWindow.GraphicModes.Emergency)
            {
                //associate the selected lamp to selected sensor
                if (draggedObject.Type.Equals("LIGHT") && (e.ForceEmLampSensor || this.currLampSel == "Emergency Lamp"))
                {
                    // The lamp is recorded as its own associated lamp. Any dialog result other
                    // than OK sets AllowDrop to false, which the window reads when deciding the
                    // drop.
                    var result = AddToEmergencyDevices(groupName, hubFullPath, EmergencyDeviceType.Lamp, groupName, hubFullPath);
                    if (result != DialogResult.OK)
                        e.AllowDrop = false;
                }

            }
            else
            {
                //if we are dealing with an emergency sensor or an emergency lamp in Sensor Light mode
                if (draggedObject.Type.Equals("EMSENSOR") || (draggedObject.Type.Equals("LIGHT") && this.currLampSel == "Emergency Lamp"))
                {
                    //if the layer is off switch it on
                    if (!win.Layers["EMERGENCYSENSOR"].State)
                        win.LayerOn("EMERGENCYSENSOR");

                    //check to see if we are landing on sensor lamp area
                    win.SearchForAllLamps(e.X, e.Y);
                    if (win.SelectedObjects.Count > 0)
                    {
                        var lampObject = win.SelectedObjects[0];
                        // Only the first lamp found is checked. If it is itself a sensor-shaped
                        // object, an error is shown and nothing is inserted.
                        if (win.IsObjectSensorShape(Convert.ToInt32(lampObject.id)))
                        {
                            MessageBox.Show("Sensor shape object can only be overlapped on the non-sensor-shape lamp", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            //handle the emergency device and lamp db association
                            if (draggedObject.Type.Equals("LIGHT"))
                            {
                                // An emergency lamp may only be dropped on the lamp with the same
                                // module and function block.
                                if (lampObject.modulename.Equals(groupName) && lampObject.funcname.Equals(hubFullPath))
                                {
                                    var result = AddToEmergencyDevices(groupName, hubFullPath, EmergencyDeviceType.Lamp, lampObject.modulename, lampObject.funcname);
                                    if (result == DialogResult.OK)
                                    {
                                        // Overlap is allowed only around this insert and switched
                                        // off straight after, so other drops keep the normal
                                        // no-overlap rule.
                                        win.AllowOverLapping = true;
                                        win.InsertObject(e.DraggedObjects, e.X, e.Y);
                                        win.AllowOverLapping = false;
                                        win.IsDirty = true;
                                    }


                                }
                                else
                                {
                                    MessageBox.Show("Sensor shape lamp can only be dropped on itself", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            else
                            //Associate the selected sensor with a lamp
                            {
                                // The user picks which of the lamps under the drop point the
                                // sensor belongs to. Closing the picker without OK inserts
                                // nothing.
                                frmSelectedObjects frmSelObjects = new frmSelectedObjects(win, win.SelectedObjects);
                                if (frmSelObjects.ShowDialog() == DialogResult.OK)
                                {
                                    String lampmodulename = frmSelObjects.Selected.modulename;
                                    String lampobject = frmSelObjects.Selected.funcname;
                                    // The returned tuple holds the template name, whether the
                                    // module is an emergency controller, and whether its template
                                    // supports emergency devices.
                                    var templateDetails = getModuleTemplateDetails(groupName);
                                    string templateName = templateDetails.Item1;
                                    bool isEmController = templateDetails.Item2;
                                    bool templateSupportsEM = templateDetails.Item3;


                                    //check the module summary table to get the referance count of EM device for this module
                                    var dtEmController = dataServer.GetEMModuleSummary().AsEnumerable().ToDictionary(r => r.Field<string>("module"), r => r.Field<int>("ENHANCED_CONFIGURED"), StringComparer.OrdinalIgnoreCase);
                                    int count;
                                    // When the module is not in the summary, TryGetValue leaves
                                    // count at 0.
                                    dtEmController.TryGetValue(groupName, out count);
                                    //check the number of controller in module summary table and a reference count if there is one em controller
                                    //if no em controller then raise the pop up saying to add em controller
                                    if (isEmController && templateSupportsEM || count > 0)
                                    {
                                        // The sensor is inserted only if the emergency-device
                                        // record was written. A refused "already associated"
                                        // prompt returns false and leaves the graphic unchanged.
                                        if (updateEmergencyDevices(groupName, hubFullPath, lampmodulename, lampobject))
                                        {
                                            win.ConvertToEmergencyFitting(lampmodulename, lampobject);
                                            AddEmergencyFitting(lampmodulename, lampobject);
                                            win.AllowOverLapping = true;
                                            win.InsertObject(e.DraggedObjects, e.X, e.Y);
                                            win.AllowOverLapping = false;
                                            win.IsDirty = true;
                                        }
                                    }
                                    else
                                    {
                                        //append the battery failure table
                                        var dt = dataServer.GetBatteryFailure();
                                        // Single quotes in the name are doubled so the filter
                                        // expression stays valid, e.g. O'Hara becomes O''Hara. A
                                        // null name becomes an empty string.
                                        var rows = dt.Select("appdevice = '" + (groupName ?? "").Replace("'", "''") + "'");
                                        if (rows.Length == 0)
                                        {
                                            // The message is shown, but the sensor is still
                                            // inserted on the graphic below without any battery
                                            // data.
                                            MessageBox.Show("Selected device " + groupName + " could not be found.\nCould you open the Battery Monitoring and click the Get Devices button and Save.");
                                        }
                                        else
                                        {
                                            //lets insert new Battery failure record
                                            string sensorNumber = hubFullPath.Replace("Emergency Sensor ", "");
                                            // The battery column holds the lamp as
                                            // "module.object".
                                            rows[0]["battery" + sensorNumber] = lampmodulename + "." + lampobject;
                                            rows[0]["subsystem" + sensorNumber] = net.ReturnAppDeviceSubsystemPath(lampmodulename);
                                            // The appdevice and lonmarkobject columns are filled
                                            // only when empty, so an existing device entry for
                                            // this sensor number is kept.
                                            if (rows[0].IsNull("appdevice" + sensorNumber) || string.IsNullOrEmpty(rows[0]["appdevice" + sensorNumber].ToString()))
                                            {
                                                rows[0]["appdevice" + sensorNumber] = lampmodulename;
                                                rows[0]["lonmarkobject" + sensorNumber] = lampobject;
                                            }
                                            // GetChanges returns only the row edited above, so
                                            // just that row is sent to SetBatteryFailure.
                                            DataTable modTable = dt.GetChanges();
                                            if (modTable.Rows.Count > 0) dataServer.SetBatteryFailure(modTable);
                                            // Runs after the save, so the description it reads and
                                            // may rewrite belongs to the row just updated.
                                            UpdateEmSensorDescription(groupName, hubFullPath, frmSelObjects.Selected);
                                            win.ConvertToEmergencyFitting(lampmodulename, lampobject);
                                            AddEmergencyFitting(lampmodulename, lampobject);
                                        }
                                        // Runs whether or not a battery row was found, placing the
                                        // sensor over the chosen lamp.
                                        win.AllowOverLapping = true;
                                        win.InsertObject(e.DraggedObjects, e.X, e.Y);
                                        win.AllowOverLapping = false;
                                        win.IsDirty = true;
                                    }

                                }
                            }
                        }
                        // Every case where a lamp was found ends here. Selection is cleared and
                        // the handler returns, so a sensor or emergency lamp dropped on a lamp
                        // never reaches the binding code.
                        win.UnSelectEverything();
                        return;
                    }

                }
                //get the PositionManagement option to know what they want insert on dropping
                if (projectServer.GetKeyValue(ProjectSettings.DropInputs) == "True")
                    if (win.CheckInsert(e.X, e.Y, true))
                        return;
                // Input devices are bound as hubs to the selected lamps. Scene panels skip the
                // "already bound" check.
                if (draggedObject.Type.Equals("SWITCH") || draggedObject.Type.Equals("PD") || draggedObject.Type.Equals("PHOTOCELL") ||
                    draggedObject.Type.Equals("SCENEPANEL"))
                {
                    //create the hub

                    BindStructure hubNode = new BindStructure();
                    NetworkVariable rfHub = new NetworkVariable();
                    rfHub.DeviceName = draggedObject.Device;
                    rfHub.FbName = draggedObject.LonMarkObject;
                    rfHub.NvName = draggedObject.NetworkVariable;

                    //ask the user whether to use this device twice if it is already in use
                    if (net.IsBound(rfHub.DeviceName, rfHub.FbName, rfHub.NvName) && (draggedObject.Type.Equals("SCENEPANEL") == false))
                    {
                        // Answering Yes lets one input device drive more than one group.
                        DialogResult rs = MessageBox.Show(this, "This input device is already being used to control a different group.\nDo you wish to continue and use this device?", "Add Input Device",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (rs == DialogResult.No)
                            return;
                    }

                    this.Cursor = Cursors.WaitCursor;
                    try
                    {
                        //add the hub to our structure
                        hubNode.AddNvHub(rfHub);
                        NLogManager.TraceMessage("AddNvHub", "hub.FullName", rfHub.FullName ?? "");
                        //add lamps in the graphic
                        for (int i = 0; i < currentGraphicView.SelectedObjects.Count; i++)
                        {
                            NetworkVariable nvTarget = new NetworkVariable();
                            if (currentGraphicView.SelectedObjects[i].statustype == GraphicWindow.StatusTypes.Binary)
                            {
                                nvTarget.DeviceName = currentGraphicView.SelectedObjects[i].modulename;
                                nvTarget.FbName = currentGraphicView.SelectedObjects[i].funcname;
                                //raw bindings do not need current value/hal
                                hubNode.AddNvTarget(nvTarget);
                                NLogManager.TraceMessage("AddNvTarget", "target.FullName", nvTarget.FullName ?? "");
                            }
                        }

                        //bind the hub to our new bind structure not based on sutype
                        using (WaitForm wf = new WaitForm("Updating device bindings."))
                        {
                            wf.Show();
                            wf.TopMost = true;
                            wf.Refresh();
                            // The dragged type string, such as "SWITCH" or "PD", is passed to the
                            // binding engine unchanged.
                            BindingEngine.DoGroupBind(net, hubNode, draggedObject.Type);
                            // The symbol is placed on the graphic only when DropInputs is "True";
                            // otherwise the binding is made and the plan is left unchanged.
                            if (projectServer.GetKeyValue(ProjectSettings.DropInputs) == "True")
                            {
                                win.InsertObject(e.DraggedObjects, e.X, e.Y);
                                NLogManager.TraceMessage("InsertObject", "draggedObject.Command", draggedObject.Command ?? "");
                                NLogManager.TraceMessage("InsertObject", "draggedObject.OldCommand", draggedObject.OldCommand ?? "");
                                NLogManager.TraceMessage("InsertObject", "draggedObject.Device", draggedObject.Device ?? "");
                                NLogManager.TraceMessage("InsertObject", "draggedObject.LonMarkObject", draggedObject.LonMarkObject ?? "");
                                NLogManager.TraceMessage("InsertObject", "draggedObject.NetworkVariable", draggedObject.NetworkVariable ?? "");
                                NLogManager.TraceMessage("InsertObject", "draggedObject.SCPTdirection", draggedObject.SCPTdirection ?? "");
                                NLogManager.TraceMessage("InsertObject", "draggedObject.Subsystem", draggedObject.Subsystem ?? "");
                                NLogManager.TraceMessage("InsertObject", "draggedObject.Type", draggedObject.Type ?? "");
                                NLogManager.TraceMessage("InsertObject", "draggedObject.FullPath", draggedObject.FullPath ?? "");
                            }
                            // Hidden only on success; on an exception the using block still
                            // disposes the wait form.
                            wf.Hide();
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionLog.Write(ex);
                        NLogManager.TraceMessage("Exception", "ErrorMessage", ex.Message);
                        // The cursor is reset before the message box so the error is not shown
                        // under a wait cursor. The finally block resets it again on every path.
                        this.Cursor = Cursors.Default;
                        MessageBox.Show(this, ex.Message, "Bind Group", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        this.Cursor = Cursors.Default;
                    }
                }
                else if (draggedObject.Type.Equals("CONTROLLER"))
                {
                    //create the hub
                    BindStructure hubNode = new BindStructure();
                    NetworkVariable rfHub = new NetworkVariable();
                    rfHub.DeviceName = draggedObject.Device;
                    rfHub.FbName = draggedObject.LonMarkObject;
                    rfHub.NvName = draggedObject.NetworkVariable;
                    // An already-bound controller only gets a warning. Neither answer goes on to
                    // bind it, and the user must drop another controller.
                    if (net.IsBound(rfHub.DeviceName, rfHub.FbName, rfHub.NvName))
                    {
                        //raise the alert for duplicate hubs
                        DialogResult rs = MessageBox.Show(this, "This controller is already being used to control a different group.\nPlease use another controller.", "Add Corridor",
    MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        this.Cursor = Cursors.WaitCursor;
                        try
                        {
                            //only accepted controllers are corridor controllers
                            if (rfHub.FbName.StartsWith("CorridorCntr"))
                            {
                                //add the hub to our structure
                                hubNode.AddNvHub(rfHub);
                                NLogManager.TraceMessage("AddNvHub", "hub.FullName", rfHub.FullName ?? "");
                                //send the target nodes from graphic
                                for (int i = 0; i < currentGraphicView.SelectedObjects.Count; i++)
                                {
                                    NetworkVariable nvTarget = new NetworkVariable();
                                    if (currentGraphicView.SelectedObjects[i].statustype == GraphicWindow.StatusTypes.Binary)
                                    {
                                        nvTarget.DeviceName = currentGraphicView.SelectedObjects[i].modulename;
                                        nvTarget.FbName = currentGraphicView.SelectedObjects[i].funcname;
                                        hubNode.AddNvTarget(nvTarget);
                                        NLogManager.TraceMessage("AddNvTarget", "target.FullName", nvTarget.FullName ?? "");
                                    }
                                }
                                //collection for corridor input devices
                                var cInputDevices = new StringCollection();
                                for (var i = 0; i < currentGraphicView.StatusDevices.Count; i++)
                                {
                                    cInputDevices.Add(currentGraphicView.StatusDevices[i].Name);
                                }
                                //call the corridor enable form
                                var corridorControl = new CorridorForm(net, hubNode, currentGraphicView);
                                corridorControl.Show();
                                NLogManager.TraceMessage("CorridorForm launched");
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionLog.Write(ex);
                            this.Cursor = Cursors.Default;
                            MessageBox.Show(this, ex.Message, "Bind Group", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            NLogManager.TraceMessage("Exception", "ErrorMessage", ex.Message);
                        }
                        this.Cursor = Cursors.Default;
                    }
                }
            }
        }

        /// <summary>
        /// Creates or updates the emergency-device record linking the dropped sensor to a lamp. It
        /// returns false only when the user refuses to replace an existing link, and it throws on
        /// blank arguments, an unreadable address or duplicate records.
        /// </summary>
        private bool updateEmergencyDevices(string moduleToDrop, string sensorToDrop, string moduleToOverlap, string lampToOverlap)
        {
            int emDeviceId = 0;
            if (String.IsNullOrWhiteSpace(moduleToDrop) || String.IsNullOrWhiteSpace(sensorToDrop) || String.IsNullOrWhiteSpace(moduleToOverlap) || String.IsNullOrWhiteSpace(lampToOverlap))
                throw new ArgumentException("parameter(s) received are not valid (Null or empty)");
            // The address comes from the integer that ExtractInt finds in the sensor name. Null or
            // 0 is rejected, so numbering here starts at 1.
            var daliShortAddress = ModuleParser.Util.ExtractInt(sensorToDrop);
            if (daliShortAddress == null || daliShortAddress == 0)
            {
                NLogManager.TraceMessage("Exception", "ErrorMessage", "Unable to get short address for module: " + moduleToDrop + " and sensor: " + sensorToDrop);
                throw new Exception("Unable to get short address for module: " + moduleToDrop + " and sensor: " + sensorToDrop);
            }
            // Stored addresses start at 0, e.g. if ExtractInt yields 5, the record is looked up
            // and saved with address 4. Convert.ToByte throws OverflowException when the result is
            // above 255.
            var shortAddress = daliShortAddress.Value - 1;
            byte daliAddress = Convert.ToByte(shortAddress);
            DataTable result = dataServer.GetEmergencyDeviceByShortAddress(moduleToDrop, daliAddress);
            if (result != null && result.Rows.Count > 0)
            {
                // Module plus short address must match at most one record; two or more stops the
                // drop with an exception.
                if (result.Rows.Count > 1)
                    throw new Exception("More than 1 record found in tb_emergencydevices for module:" + moduleToDrop + " sensor: " + sensorToDrop);
                emDeviceId = (int)result.Rows[0]["em_device_id"];
                NLogManager.TraceMessage("Emergency devices table is being updated for emdeviceid: " + emDeviceId);

                // DBNull columns are read as empty strings, so the comparisons and logs below
                // never see null.
                string prevmodule = result.Rows[0]["module"] == DBNull.Value ? "" : result.Rows[0]["module"].ToString();
                string prevsensorName = result.Rows[0]["device_name"] == DBNull.Value ? "" : result.Rows[0]["device_name"].ToString();
                string prevdescription = result.Rows[0]["description"] == DBNull.Value ? "" : result.Rows[0]["description"].ToString();
                string prevlampModule = result.Rows[0]["associated_lamp_module"] == DBNull.Value ? "" : result.Rows[0]["associated_lamp_module"].ToString();
                string prevlampName = result.Rows[0]["associated_lamp_name"] == DBNull.Value ? "" : result.Rows[0]["associated_lamp_name"].ToString();
                //if some previous association for lamp module and sensor name then raise the pop up
                //module name and lamp name are not the primary keys or part of primary key so throw the UI alert here
                if (prevlampModule.Trim() != moduleToOverlap.Trim() || prevlampName.Trim() != lampToOverlap.Trim())
                {
                    if (!String.IsNullOrWhiteSpace(prevlampModule) || !String.IsNullOrWhiteSpace(prevlampName))
                    {
                        var result2 = MessageBox.Show(" " + moduleToDrop + " " + sensorToDrop + " is already associated with another lamp " + prevlampModule + " " + prevlampName + ". Do you want to continue", "Warning",
    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result2 == DialogResult.No)
                        {
                            return false;
                        }
                    }
                }
                NLogManager.TraceMessage("previous value for module:" + prevmodule + " new value : " + moduleToDrop);
                NLogManager.TraceMessage("previous value for sensor:" + prevsensorName + " new value : " + sensorToDrop);
                NLogManager.TraceMessage("previous value for associated lamp module:" + prevlampModule + " new value : " + moduleToOverlap);
                NLogManager.TraceMessage("previous value for associated lamp name:" + prevlampName + " new value : " + lampToOverlap);
                // Overwrites module, sensor name and lamp on the found record. The raw address is
                // rebuilt as "module.sensor".
                dataServer.UpdateEmergencyDevice(emDeviceId, EmergencyDeviceType.EmergencySensor, moduleToDrop, sensorToDrop, associated_lamp_module: moduleToOverlap,
                     associated_lamp_name: lampToOverlap, raw_daliaddress: moduleToDrop + "." + sensorToDrop);
            }
            else
            {
                // A new record is given the 0-based short address worked out above.
                emDeviceId = dataServer.InsertEmergencyDevice(EmergencyDeviceType.EmergencySensor, moduleToDrop, sensorToDrop, associated_lamp_module: moduleToOverlap,
                    associated_lamp_name: lampToOverlap, raw_daliaddress: moduleToDrop + "." + sensorToDrop, dali_short_address: shortAddress);
            }
            return true;
        }

        /// <summary>
        /// Rewrites and lets the user edit the battery-failure description of an emergency sensor.
        /// Without a lamp it reads SelectedObjects[0] of the current view, so at least one object
        /// must be selected when it is called.
        /// </summary>
        private void UpdateEmSensorDescription(string module, string funcBlock, clsSelectedObject lamp = null)
        {
            var desc = dataServer.GetBatteryFailureDescription(module, funcBlock);
            lamp = lamp ?? currentGraphicView.SelectedObjects[0];
            // GetDaliShort is given the lamp's function name and id; a null result leaves the
            // description as read.
            var lampNo = currentGraphicView.GetDaliShort(module, lamp.funcname, lamp.id);
            if (lampNo != null)
            {
                // Swaps the lamp's function name in the text for its number, e.g. with function
                // "LampA" and number 3, "Sensor LampA" becomes "Sensor lamp3". The result is saved
                // at once, before the dialog.
                desc = desc.Replace(lamp.funcname, "lamp" + lampNo);
                dataServer.UpdateDescInBatteryFailure(module, funcBlock, desc);
            }
            using (var frm = new frmEmergDeviceDescription(module + "." + funcBlock, desc))
            {
                var result = frm.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // A second save happens only on OK when the trimmed text differs from the
                    // description already held, so an unchanged dialog writes nothing more.
                    if (!desc.Equals(frm.Description.Trim()))
                    {
                        dataServer.UpdateDescInBatteryFailure(module, funcBlock, frm.Description.Trim());
                    }
                }
            }
        }



        /// <summary>
        /// Opens the description dialog for an emergency device and saves the device only on OK. It
        /// returns the dialog result, so callers can refuse the drop on anything else.
        /// </summary>
        private DialogResult AddToEmergencyDevices(string moduleToDrop, string objectToDrop, EmergencyDeviceType deviceType, string associatedLampModule = null, string associatedLampName = null)
        {
            DialogResult result = DialogResult.None;
            EmergencyDevice emDevice = new EmergencyDevice(dataServer, moduleToDrop, objectToDrop);
            string description = "";
            // A positive EmDeviceId means a stored record was found. Its description is offered,
            // and its type and lamp are not changed here.
            if (emDevice.EmDeviceId > 0) description = emDevice.Description;
            else
            {
                // For a new device the type and lamp come from the arguments, and the object name
                // is the default description.
                emDevice.DeviceType = deviceType;
                emDevice.AssociatedLampModule = associatedLampModule;
                emDevice.AssociatedLampName = associatedLampName;
                description = objectToDrop;
            }
            using (var frm = new frmEmergDeviceDescription(moduleToDrop + "." + objectToDrop, description))
            {
                result = frm.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // The entered text is stored untrimmed, and SaveToDB writes the device with
                    // whatever fields were set above.
                    emDevice.Description = frm.Description;
                    emDevice.SaveToDB();
                }
            }
            return result;
        }


        /// <summary>
        /// Add the created status device to selected graphical floor and lt. monitor set
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnGraphicDeviceAdded(object sender, StatusDeviceAddedArg e)
        {
            // The selected dock document's Tag must be a DisplayFloorArgs, or this cast throws
            // InvalidCastException.
            DisplayFloorArgs docArg = (DisplayFloorArgs)DockMan.SelectedDocument.Tag;
            // Only an empty name is skipped; a null name passes this check and is sent to the
            // monitor set call.
            if (e.DeviceName != "")
            {
                //add to the floor specific monitorset
                NetworkView1.AddDeviceToMonitorSet(e.DeviceName, docArg.Monitorset);
            }
        }

    }
}

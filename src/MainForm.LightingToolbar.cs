/*
 * Dispatches every click on the main form's lighting toolbar by the clicked item's name. The On,
 * Off and Dim commands walk the lamps selected in the current graphic view. For each lamp they
 * pick a network message by the module's programme ID: facade dimming modules, buswire lamps, or
 * ordinary lamp objects, which may instead go once to a group controller. In demo mode nothing
 * reaches the network; only the device's lamp status string is edited and fed back through
 * OnLampStatusChanged. The other items open modal screens, often behind a busy dialog, and several
 * reselect objects on the drawing when those screens close with Abort.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ActiproSoftware.UIStudio.Dock;

using ZalvanixLogManager = Zalvanix.Log.NLogManager;
using Settings = Zalvanix.ZMC.Client.Properties.Settings;

namespace Zalvanix.ZMC.Client
{
    public partial class MainForm : System.Windows.Forms.Form, IDaliGpEditService, Zalvanix.ZMC.Graphics.IObjectOnDrawingsService
    {
        #region " Event Handlers "

        #region " Light, Touch, Blind Control Toolstrip "

        /// <summary>
        /// Reads the photocell setting first, then switches on the item name. The On, Off and Dim
        /// cases return when no graphic view is open and act only when IsSelected(true) reports a
        /// selection.
        /// </summary>
        private void tlStripLighting_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            // When true, lamp commands never go through group controllers. When false, the first
            // selected ordinary lamp is tried against its group controller first.
            bool bypassGroupControllers;
            // A missing setting is stored as "true" before it is read, so the key always exists
            // afterwards and the default is to bypass group controllers. This write runs on every
            // click, even on a disabled item.
            if (projectServer.GetKeyValue(Zalvanix.ZMC.Server.ProjectSettings.CONST_ASDisablePhotocellControllerOnOff) == null)
            {
                projectServer.SetKeyValue(Zalvanix.ZMC.Server.ProjectSettings.CONST_ASDisablePhotocellControllerOnOff, "true");
            }
            bypassGroupControllers = Convert.ToBoolean(projectServer.GetKeyValue(Zalvanix.ZMC.Server.ProjectSettings.CONST_ASDisablePhotocellControllerOnOff));

            // Disabled items are ignored from here on, so no command or dialog runs for them.
            if (e.ClickedItem.Enabled == false) return;
            switch (e.ClickedItem.Name)
            {
                #region " User "

                case "tlbtnUser":
                    // The single user button toggles: it logs in when nobody is logged in and
                    // otherwise logs out, through the same handlers as the menu items.
                    if (!isUserLoggedIn)
                    {
                        mnuUsrLogin_Click(this, new System.EventArgs());
                    }
                    else
                    {
                        mnuUsrLogout_Click(this, new System.EventArgs());
                    }
                    break;
                #endregion

                #region " Dim, On, Off "

                case "tlStrpBtnOn":
                    // With no open graphic view there is no selection to act on, so the whole
                    // handler returns.
                    if (this.currentGraphicView == null) { return; }
                    ZalvanixLogManager.TraceMessage("On button clicked");

                    // The loop visits selected objects in selection order. The order matters
                    // because only the first one (i == 0) may be routed to a group controller.
                    if (this.currentGraphicView.IsSelected(true))
                    {
                        for (int i = 0; i < this.currentGraphicView.SelectedObjects.Count; i++)
                        {
                            Zalvanix.ZMC.Graphics.clsSelectedObject selectedObject = this.currentGraphicView.SelectedObjects[i];
                            // Live mode sends network commands; demo mode only edits the on-screen
                            // lamp state in the else branch.
                            if (demoMode == false)
                            {
                                // The programme ID is looked up for each object because a
                                // selection can mix module types, and each type takes a different
                                // message.
                                string programmeID = this.net.GetAppDeviceProgrammeID(selectedObject.modulename);
                                if (programmeID == Zalvanix.ZMC.Server.ProgrammeIDs.EmiratesFacadeDimmingModules)
                                {
                                    // Facade dimming modules expose one network variable per lamp.
                                    // The name lamp2 uses SwitchDim2, and any other function name
                                    // falls back to SwitchDim1.
                                    string lamp = "SwitchDim1";
                                    if (selectedObject.funcname == "lamp2")
                                    {
                                        lamp = "SwitchDim2";
                                    }
                                    this.net.SetNetworkVariable(selectedObject.modulename, "", lamp, "100.0 1");
                                    ZalvanixLogManager.TraceMessage("Set network variable", "Module,Lonmarkobject,Networkvariable,Nvvalue", string.Join(",", selectedObject.modulename, "", lamp, "100.0 1"));
                                }
                                else if (isBuswireLamp(programmeID, selectedObject.funcname))
                                {
                                    // Buswire lamps are addressed by a number derived from the
                                    // function name: "lamp3" gives 3, so 299 + 3 = 302, and
                                    // nviControl on the ZMCControl object receives "100/302".
                                    int buswireLampNumber = 299 + Convert.ToInt32(selectedObject.funcname.Replace("lamp", ""));
                                    this.net.SetNetworkVariable(selectedObject.modulename, "ZMCControl", "nviControl", "100/" + buswireLampNumber.ToString());
                                    ZalvanixLogManager.TraceMessage("Set network variable", "Module,Lonmarkobject,Networkvariable,Nvvalue", string.Join(",", selectedObject.modulename, "ZMCControl", "nviControl", "100/" + buswireLampNumber.ToString()));
                                }
                                else
                                {
                                    // Only the first selected object is tried against a group
                                    // controller, and only when it passes isValidDevice and the
                                    // photocell setting is false.
                                    if (isValidDevice(selectedObject.modulename, selectedObject.funcname) && i == 0)
                                    {
                                        if (!bypassGroupControllers)
                                        {
                                            // A non-empty result is read as a pair: entry 0 is
                                            // used as the controller's module name and entry 1 as
                                            // its object name, both cast to string.
                                            System.Collections.ArrayList arr = this.net.GetGroupControllers(selectedObject.modulename, selectedObject.funcname, "", 3050);
                                            if (arr != null)
                                            {
                                                if (arr.Count > 0)
                                                {
                                                    this.net.SetNetworkVariable((string)arr[0], (string)arr[1], "#4", "100.0 1");
                                                    ZalvanixLogManager.TraceMessage("Set network variable", "Module,Lonmarkobject,Networkvariable,Nvvalue", string.Join(",", (string)arr[0], (string)arr[1], "#4", "100.0 1"));
                                                    // This break leaves the for loop, not the switch.
                                                    // The single group controller command stands in for
                                                    // the per-lamp commands, so the remaining selected
                                                    // objects are not sent anything individually.
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    // Ordinary lamps take the full-on string on their own object,
                                    // with an empty network variable name. This is also the path
                                    // when no group controller was found.
                                    this.net.SetNetworkVariable(selectedObject.modulename, selectedObject.funcname, "", "100.0 1");
                                    ZalvanixLogManager.TraceMessage("Set network variable", "Module,Lonmarkobject,Networkvariable,Nvvalue", string.Join(",", selectedObject.modulename, selectedObject.funcname, "", "100.0 1"));
                                }
                                // Each live command is recorded when logGraphicLightingCommands is
                                // set; the On command passes 1 and the level "100.0".
                                if (logGraphicLightingCommands) logLightingCommand((int)Zalvanix.ZMC.Server.LightCommand.On, selectedObject.modulename, selectedObject.funcname, "100.0");
                            }
                            else
                            {
                                try
                                {
                                    // Demo mode maps the function name to a zero-based index into
                                    // the device's LampStatus string, one character per lamp. For
                                    // example, "Lamp3" becomes "lamp3", then 3, then index 2, so
                                    // "0000" turns into "0010".
                                    int lampNum = Convert.ToInt32(selectedObject.funcname.ToLower().Replace("lamp", ""));
                                    lampNum--;
                                    string ls = this.currentGraphicView.StatusDevices[selectedObject.modulename].LampStatus;
                                    ls = ls.Remove(lampNum, 1);
                                    ls = ls.Insert(lampNum, "1");
                                    // Passing the edited string to OnLampStatusChanged makes the
                                    // drawing show the new state as if the device had reported it.
                                    // Any failure is swallowed and that lamp is left unchanged,
                                    // such as a name without a number, a module missing from
                                    // StatusDevices, or an index past the string's end.
                                    OnLampStatusChanged(null, selectedObject.modulename, ls);
                                }
                                catch { }
                            }
                        }
                    }

                    break;

                // Mirrors the On case with off values. Ordinary lamps and group controllers get
                // "0.0 0", buswire lamps get level 0, and facade modules get "2.0 1".
                case "tlStrpBtnOff":
                    if (this.currentGraphicView == null) { return; }
                    ZalvanixLogManager.TraceMessage("Off button clicked");

                    if (this.currentGraphicView.IsSelected(true))
                    {
                        for (int i = 0; i < this.currentGraphicView.SelectedObjects.Count; i++)
                        {
                            Zalvanix.ZMC.Graphics.clsSelectedObject selectedObject = this.currentGraphicView.SelectedObjects[i];
                            if (demoMode == false)
                            {
                                string programmeID = this.net.GetAppDeviceProgrammeID(selectedObject.modulename);
                                if (programmeID == Zalvanix.ZMC.Server.ProgrammeIDs.EmiratesFacadeDimmingModules)
                                {
                                    string lamp = "SwitchDim1";
                                    if (selectedObject.funcname == "lamp2")
                                    {
                                        lamp = "SwitchDim2";
                                    }
                                    // Facade modules are switched off with "2.0 1" rather than
                                    // "0.0 0"; the Dim case reads "2.0 1" and "1.0 1" back as off.
                                    this.net.SetNetworkVariable(selectedObject.modulename, "", lamp, "2.0 1");
                                    ZalvanixLogManager.TraceMessage("Set network variable", "Module,Lonmarkobject,Networkvariable,Nvvalue", string.Join(",", selectedObject.modulename, "", lamp, "2.0 1"));
                                }
                                else if (isBuswireLamp(programmeID, selectedObject.funcname))
                                {
                                    int buswireLampNumber = 299 + Convert.ToInt32(selectedObject.funcname.Replace("lamp", ""));
                                    // Uses the same buswire numbering as the On case with level 0,
                                    // so "lamp1" sends "0/300".
                                    this.net.SetNetworkVariable(selectedObject.modulename, "ZMCControl", "nviControl", "0/" + buswireLampNumber.ToString());
                                    ZalvanixLogManager.TraceMessage("Set network variable", "Module,Lonmarkobject,Networkvariable,Nvvalue", string.Join(",", selectedObject.modulename, "ZMCControl", "nviControl", "0/" + buswireLampNumber.ToString()));
                                }
                                else
                                {
                                    if (isValidDevice(selectedObject.modulename, selectedObject.funcname) && i == 0)
                                    {
                                        if (!bypassGroupControllers)
                                        {
                                            System.Collections.ArrayList arr = this.net.GetGroupControllers(selectedObject.modulename, selectedObject.funcname, "", 3050);
                                            if (arr != null)
                                            {
                                                if (arr.Count > 0)
                                                {
                                                    this.net.SetNetworkVariable((string)arr[0], (string)arr[1], "#4", "0.0 0");
                                                    ZalvanixLogManager.TraceMessage("Set network variable", "Module,Lonmarkobject,Networkvariable,Nvvalue", string.Join(",", (string)arr[0], (string)arr[1], "#4", "0.0 0"));

                                                    // As in the On case, the group controller command
                                                    // replaces the per-lamp commands and ends the loop.
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    this.net.SetNetworkVariable(selectedObject.modulename, selectedObject.funcname, "", "0.0 0");
                                    ZalvanixLogManager.TraceMessage("Set network variable", "Module,Lonmarkobject,Networkvariable,Nvvalue", string.Join(",", selectedObject.modulename, selectedObject.funcname, "", "0.0 0"));
                                }

                                // The Off command logs with code 2 and level "0.0".
                                if (logGraphicLightingCommands) logLightingCommand((int)Zalvanix.ZMC.Server.LightCommand.Off, selectedObject.modulename, selectedObject.funcname, "0.0");
                            }
                            else
                            {
                                try
                                {
                                    // Uses the same index mapping as the On case but writes "0"
                                    // into the lamp's character.
                                    int lampNum = Convert.ToInt32(selectedObject.funcname.ToLower().Replace("lamp", ""));
                                    lampNum--;
                                    string ls = this.currentGraphicView.StatusDevices[selectedObject.modulename].LampStatus;
                                    ls = ls.Remove(lampNum, 1);
                                    ls = ls.Insert(lampNum, "0");
                                    OnLampStatusChanged(null, selectedObject.modulename, ls);
                                }
                                catch { }
                            }
                        }
                    }
                    break;

                // First reads the current level of one selected lamp to preset the Dimming dialog.
                // If the dialog is confirmed, the chosen level goes to every selected object, and
                // a permanent choice also stores the level in the lamp's configuration.
                case "tlStrpBtnDim":
                    if (this.currentGraphicView == null) { return; }
                    ZalvanixLogManager.TraceMessage("Dim button clicked");
                    if (this.currentGraphicView.IsSelected(true))
                    {
                        // programmeID first holds the type of the module read for the preset. It
                        // is then reassigned for each object in the send loop, where the DELiHDB
                        // check reads it.
                        string programmeID = "";
                        // Set when frmDimmingAndCCT has already dealt with the selection; the
                        // Dimming dialog is then skipped.
                        bool dimHandled = false;
                        Dimming objDimDlg = new Dimming();

                        try
                        {
                            // The unique selected objects are used only to read the preset level;
                            // the send loop later walks SelectedObjects.
                            Zalvanix.ZMC.Graphics.clsSelectedObjects arrSelectedObjects = currentGraphicView.GetUniqueSelectedObjects();
                            // When frmDimmingAndCCT reports that it handled the selection, the
                            // list is cleared, so no preset is read and the Dimming dialog is
                            // never shown.
                            if (frmDimmingAndCCT.ProcessIfApplicable(this, arrSelectedObjects.Cast<Zalvanix.ZMC.Graphics.clsSelectedObject>().Select(so => (so.modulename, so.funcname)), net))
                            {
                                dimHandled = true;
                                arrSelectedObjects.Clear();
                            }
                            if (arrSelectedObjects.Count > 0)
                            {
                                string dimLevel = "";
                                string nvData = "";
                                // Only the first unique object is read, and its level becomes the
                                // dialog's starting value for the whole selection.
                                programmeID = net.GetAppDeviceProgrammeID(arrSelectedObjects[0].modulename);

                                // DELiHDB modules hold lamp levels in two comma-separated network
                                // variables of 25 entries each: one for lamps 1 to 25 and one for
                                // lamps 26 to 50.
                                if (programmeID == Zalvanix.ZMC.Server.ProgrammeIDs.DELiHDB)
                                {
                                    try
                                    {
                                        // The lamp number comes from the function name, such as 27
                                        // from "lamp27". A non-numeric name throws into the catch
                                        // and leaves dimLevel empty.
                                        int lampNumber = Convert.ToInt32(arrSelectedObjects[0].funcname.Replace("lamp", ""));
                                        if (lampNumber <= 25)
                                        {
                                            nvData = net.GetNVValue(arrSelectedObjects[0].modulename, "", Zalvanix.ZMC.Server.ZMCConstants.constNciDaliDim1to25);
                                            string[] arrData = nvData.Split(',');
                                            ZalvanixLogManager.TraceMessage("Get network variable value", "Module,Funcblock,Nvname,Nvvalue", string.Join(",", arrSelectedObjects[0].modulename, "", Zalvanix.ZMC.Server.ZMCConstants.constNciDaliDim1to25, string.Join(";", arrData)));
                                        }
                                        else
                                        {
                                            nvData = net.GetNVValue(arrSelectedObjects[0].modulename, "", Zalvanix.ZMC.Server.ZMCConstants.constNciDaliDim26to50);
                                            string[] arrData = nvData.Split(',');
                                            ZalvanixLogManager.TraceMessage("Get network variable value", "Module,Funcblock,Nvname,Nvvalue", string.Join(",", arrSelectedObjects[0].modulename, "", Zalvanix.ZMC.Server.ZMCConstants.constNciDaliDim26to50, string.Join(";", arrData)));
                                        }

                                        string[] tempvalues = nvData.Split(',');
                                        // Only a list of exactly 25 entries is used. Anything else
                                        // leaves dimLevel empty, so the generic read below takes
                                        // over.
                                        if (tempvalues.Length == 25)
                                        {
                                            if (lampNumber <= 25)
                                            {
                                                dimLevel = tempvalues[lampNumber - 1];
                                            }
                                            else
                                            {
                                                // Lamp 27 is in the second list at entry 27 - 26 =
                                                // 1.
                                                dimLevel = tempvalues[lampNumber - 26];
                                            }

                                            // The raw entry is turned into the switch string
                                            // format: "0" becomes "0.0 0" and "40" becomes "40.0
                                            // 1".
                                            if (dimLevel == "0")
                                            {
                                                dimLevel = "0.0 0";
                                            }
                                            else
                                            {
                                                dimLevel = dimLevel + ".0 1";
                                            }
                                        }
                                    }
                                    catch { }
                                }
                                else if (programmeID == Zalvanix.ZMC.Server.ProgrammeIDs.EmiratesFacadeDimmingModules)
                                {
                                    // Facade modules are read from the same SwitchDim variable
                                    // that the On and Off commands write.
                                    string lamp = "SwitchDim1";
                                    if (arrSelectedObjects[0].funcname == "lamp2")
                                    {
                                        lamp = "SwitchDim2";
                                    }
                                    dimLevel = net.GetNVValue(arrSelectedObjects[0].modulename, "", lamp);
                                    ZalvanixLogManager.TraceMessage("Get network variable value", "Module,Funcblock,Nvname,Nvvalue", string.Join(",", arrSelectedObjects[0].modulename, "", lamp, dimLevel));
                                }

                                // An empty result from the branches above, or any other module
                                // type, falls back to the value of the lamp object itself.
                                if (dimLevel == "")
                                {
                                    dimLevel = net.GetNVValue(arrSelectedObjects[0].modulename, arrSelectedObjects[0].funcname, "");
                                    ZalvanixLogManager.TraceMessage("Get network variable value", "Module,Funcblock,Nvname,Nvvalue", string.Join(",", arrSelectedObjects[0].modulename, arrSelectedObjects[0].funcname, "", dimLevel));
                                }

                                if (dimLevel != "")
                                {
                                    if (programmeID == Zalvanix.ZMC.Server.ProgrammeIDs.EmiratesFacadeDimmingModules)
                                    {
                                        // On facade modules "2.0 1" and "1.0 1" are their off
                                        // values, so the dialog is preset to 0.
                                        if (dimLevel == "2.0 1" || dimLevel == "1.0 1")
                                        {
                                            dimLevel = "0.0 0";
                                        }
                                    }

                                    // The last character is the on/off flag, so a string ending in
                                    // "0" presets 0 whatever its level part is. A string such as
                                    // "40.0 1" is cut before the dot and gives 40.
                                    if (dimLevel.EndsWith("0"))
                                    {
                                        objDimDlg.DimLevel = 0;
                                        ZalvanixLogManager.TraceMessage("Dimming level set to 0");
                                    }
                                    else
                                    {
                                        dimLevel = dimLevel.Substring(0, dimLevel.IndexOf("."));
                                        objDimDlg.DimLevel = Convert.ToInt32(dimLevel);
                                        ZalvanixLogManager.TraceMessage("Dimming level set to " + objDimDlg.DimLevel);
                                    }
                                }
                            }
                        }
                        catch { }

                        // Errors while reading the preset are swallowed above, so the dialog still
                        // opens with its default level. Nothing is sent unless the user confirms
                        // with OK.
                        if (!dimHandled && DialogResult.OK == objDimDlg.ShowDialog())
                        {
                            bool blnSentForMultipleSelected = false;
                            string permanentSwitchValue = "";

                            string switchValue = "";
                            // switchValue carries the chosen level, such as "60.0 1" for 60.
                            // permanentSwitchValue is the plain switch value used after a permanent
                            // level is stored: full on for any level above 0, and off for 0.
                            if (objDimDlg.DimLevel > 0)
                            {
                                switchValue = objDimDlg.DimLevel.ToString() + ".0 1";
                                permanentSwitchValue = "100.0 1";
                            }
                            else
                            {
                                switchValue = "0.0 0";
                                permanentSwitchValue = "0.0 0";
                            }

                            // Commands go to all selected objects, not only the unique ones read
                            // above.
                            for (int i = 0; i < this.currentGraphicView.SelectedObjects.Count; i++)
                            {
                                Zalvanix.ZMC.Graphics.clsSelectedObject selectedObject = this.currentGraphicView.SelectedObjects[i];
                                if (demoMode == false)
                                {
                                    programmeID = net.GetAppDeviceProgrammeID(selectedObject.modulename);
                                    if (programmeID == Zalvanix.ZMC.Server.ProgrammeIDs.EmiratesFacadeDimmingModules)
                                    {
                                        string lamp = "SwitchDim1";
                                        if (selectedObject.funcname == "lamp2")
                                        {
                                            lamp = "SwitchDim2";
                                        }

                                        // On facade modules a level of 0 or 1 is sent as "2.0 1",
                                        // the value the Off command uses for these modules.
                                        string facadeResult = switchValue;
                                        if (facadeResult == "0.0 0" || facadeResult == "1.0 1")
                                        {
                                            facadeResult = "2.0 1";
                                        }
                                        net.SetNetworkVariable(selectedObject.modulename, "", lamp, facadeResult);
                                    }
                                    else if (isBuswireLamp(programmeID, selectedObject.funcname))
                                    {
                                        // Buswire lamps take the raw dialog level rather than the
                                        // switch string, so level 60 on "lamp2" sends "60/301".
                                        int buswireLampNumber = 299 + Convert.ToInt32(selectedObject.funcname.Replace("lamp", ""));
                                        net.SetNetworkVariable(selectedObject.modulename, "ZMCControl", "nviControl", objDimDlg.DimLevel.ToString() + "/" + buswireLampNumber.ToString());
                                        ZalvanixLogManager.TraceMessage("Set network variable", "Module,Lonmarkobject,Networkvariable,Nvvalue", string.Join(",", selectedObject.modulename, "ZMCControl", "nviControl",objDimDlg.DimLevel.ToString() + "/" + buswireLampNumber.ToString()));
                                    }
                                    else
                                    {
                                        // As in On and Off, only the first selected object may go
                                        // to a group controller, and only when the photocell
                                        // setting is false.
                                        if (i == 0)
                                        {
                                            if (!bypassGroupControllers)
                                            {
                                                System.Collections.ArrayList arr = this.net.GetGroupControllers(selectedObject.modulename, selectedObject.funcname, "", 3050);
                                                if (arr != null && arr.Count > 0)
                                                {
                                                    // Records that the group controller took the
                                                    // command, so the permanent level can still be
                                                    // stored on every selected lamp after the loop.
                                                    blnSentForMultipleSelected = true;
                                                    net.SetNetworkVariable((string)arr[0], (string)arr[1], "#4", switchValue);
                                                    ZalvanixLogManager.TraceMessage("Set network variable", "Module,Lonmarkobject,Networkvariable,Nvvalue", string.Join(",", (string)arr[0], (string)arr[1], "#4", switchValue));
                                                    break;
                                                }
                                            }
                                        }

                                        // A permanent level is kept only for objects whose status
                                        // type is Lamp. The level is written to the lamp's dim
                                        // level configuration property, and the lamp is then
                                        // switched with the plain on/off value rather than the
                                        // level.
                                        if (objDimDlg.Permanent && selectedObject.statustype == Zalvanix.ZMC.Graphics.GraphicWindow.StatusTypes.Lamp)
                                        {
                                            this.net.SetConfigProperty(selectedObject.modulename, selectedObject.funcname, Zalvanix.ZMC.Server.ZMCConstants.constLampDimLevel, switchValue);
                                            ZalvanixLogManager.TraceMessage("Set config property", "Module,Lonmarkobject,ConfigurationProperty,Value", string.Join(",", selectedObject.modulename, selectedObject.funcname, Zalvanix.ZMC.Server.ZMCConstants.constLampDimLevel, switchValue));
                                            net.SetNetworkVariable(selectedObject.modulename, selectedObject.funcname, "", permanentSwitchValue);
                                            ZalvanixLogManager.TraceMessage("Set network variable", "Module,Lonmarkobject,Networkvariable,Nvvalue", string.Join(",", selectedObject.modulename, selectedObject.funcname, "", permanentSwitchValue));
                                        }
                                        else
                                        {
                                            // Non-permanent dimming, or a non-lamp object, just
                                            // receives the level string.
                                            net.SetNetworkVariable(selectedObject.modulename, selectedObject.funcname, "", switchValue);
                                            ZalvanixLogManager.TraceMessage("Set network variable", "Module,Lonmarkobject,Networkvariable,Nvvalue", string.Join(",", selectedObject.modulename, selectedObject.funcname, "", switchValue));
                                        }
                                    }

                                    // DELiHDB modules also keep levels in their 25-entry lists, so
                                    // a permanent change is written into the matching list entry
                                    // too.
                                    if (programmeID == Zalvanix.ZMC.Server.ProgrammeIDs.DELiHDB)
                                    {
                                        if (objDimDlg.Permanent)
                                        {
                                            try
                                            {
                                                string nvData;
                                                int lampNumber = Convert.ToInt32(selectedObject.funcname.Replace("lamp", ""));
                                                if (lampNumber <= 25)
                                                {
                                                    nvData = net.GetNVValue(selectedObject.modulename, "", Zalvanix.ZMC.Server.ZMCConstants.constNciDaliDim1to25);
                                                    string[] arrData = nvData.Split(',');
                                                    ZalvanixLogManager.TraceMessage("Get network variable value", "Module,Funcblock,Nvname,Nvvalue", string.Join(",", selectedObject.modulename, "", Zalvanix.ZMC.Server.ZMCConstants.constNciDaliDim1to25, string.Join(";", arrData)));
                                                }
                                                else
                                                {
                                                    nvData = net.GetNVValue(selectedObject.modulename, "", Zalvanix.ZMC.Server.ZMCConstants.constNciDaliDim26to50);
                                                    string[] arrData = nvData.Split(',');
                                                    ZalvanixLogManager.TraceMessage("Get network variable value", "Module,Funcblock,Nvname,Nvvalue", string.Join(",", selectedObject.modulename, "", Zalvanix.ZMC.Server.ZMCConstants.constNciDaliDim26to50, string.Join(";", arrData)));
                                                }

                                                string[] tempvalues = nvData.Split(',');
                                                // Only a full 25-entry list is rewritten; any other
                                                // shape is left as it was.
                                                if (tempvalues.Length == 25)
                                                {
                                                    if (lampNumber <= 25)
                                                    {
                                                        // The entry gets the bare dialog level, such as
                                                        // "60", in the list's own format rather than the
                                                        // switch string.
                                                        tempvalues[lampNumber - 1] = objDimDlg.DimLevel.ToString();
                                                    }
                                                    else
                                                    {
                                                        tempvalues[lampNumber - 26] = objDimDlg.DimLevel.ToString();
                                                    }

                                                    // The list is joined back with commas before it is
                                                    // sent, keeping its 25-entry shape.
                                                    nvData = String.Join(",", tempvalues);

                                                    string otherHalfLevels = "";

                                                    if (lampNumber <= 25)
                                                    {
                                                        net.SetNetworkVariable(selectedObject.modulename, "", Zalvanix.ZMC.Server.ZMCConstants.constNciDaliDim1to25, nvData);
                                                        ZalvanixLogManager.TraceMessage("Set network variable", "Module,Lonmarkobject,Networkvariable,Nvvalue", string.Join(",", selectedObject.modulename, "", Zalvanix.ZMC.Server.ZMCConstants.constNciDaliDim1to25, nvData));

                                                        // After one half is written, the other half is read
                                                        // so UpdateCeilingLevels gets all 50 values, with
                                                        // lamps 1 to 25 first and 26 to 50 second.
                                                        otherHalfLevels = net.GetNVValue(selectedObject.modulename, "", Zalvanix.ZMC.Server.ZMCConstants.constNciDaliDim26to50);
                                                        string[] tempAllData = otherHalfLevels.Split(',');
                                                        ZalvanixLogManager.TraceMessage("Get network variable value", "Module,Funcblock,Nvname,Nvvalue", string.Join(",", selectedObject.modulename, "", Zalvanix.ZMC.Server.ZMCConstants.constNciDaliDim26to50, string.Join(";", tempAllData)));
                                                        dataServer.UpdateCeilingLevels(selectedObject.modulename, nvData + "," + otherHalfLevels);
                                                        ZalvanixLogManager.TraceMessage("Update ceiling levels", "Module,CeilingLevels", string.Join(",", selectedObject.modulename, nvData + "," + otherHalfLevels));
                                                    }
                                                    else
                                                    {
                                                        net.SetNetworkVariable(selectedObject.modulename, "", Zalvanix.ZMC.Server.ZMCConstants.constNciDaliDim26to50, nvData);
                                                        ZalvanixLogManager.TraceMessage("Set network variable", "Module,Lonmarkobject,Networkvariable,Nvvalue", string.Join(",", selectedObject.modulename, "", Zalvanix.ZMC.Server.ZMCConstants.constNciDaliDim26to50, nvData));

                                                        otherHalfLevels = net.GetNVValue(selectedObject.modulename, "", Zalvanix.ZMC.Server.ZMCConstants.constNciDaliDim1to25);
                                                        string[] tempAllData = otherHalfLevels.Split(',');
                                                        ZalvanixLogManager.TraceMessage("Get network variable value", "Module,Funcblock,Nvname,Nvvalue", string.Join(",", selectedObject.modulename, "", Zalvanix.ZMC.Server.ZMCConstants.constNciDaliDim1to25, string.Join(";", tempAllData)));
                                                        // Here the half for lamps 26 to 50 was just written,
                                                        // so it goes second, after the freshly read first
                                                        // half.
                                                        dataServer.UpdateCeilingLevels(selectedObject.modulename, otherHalfLevels + "," + nvData);
                                                        ZalvanixLogManager.TraceMessage("Update ceiling levels", "Module,CeilingLevels", string.Join(",", selectedObject.modulename, otherHalfLevels + "," + nvData));
                                                    }
                                                }
                                            }
                                            catch { }
                                        }
                                    }

                                    // The Dim command logs with code 3 and the level as converted
                                    // by formatSwitchValueAsNumber.
                                    if (logGraphicLightingCommands) logLightingCommand((int)Zalvanix.ZMC.Server.LightCommand.Dim, selectedObject.modulename, selectedObject.funcname, formatSwitchValueAsNumber(switchValue));
                                }
                                else
                                {
                                    try
                                    {
                                        // Demo mode uses the same index mapping as On and Off. Any
                                        // nonzero level shows the lamp as on; only "0.0 0" shows
                                        // it off.
                                        int lampNum = Convert.ToInt32(selectedObject.funcname.ToLower().Replace("lamp", ""));
                                        lampNum--;

                                        string ls = this.currentGraphicView.StatusDevices[selectedObject.modulename].LampStatus;
                                        ls = ls.Remove(lampNum, 1);

                                        if (switchValue == "0.0 0")
                                        {
                                            ls = ls.Insert(lampNum, "0");
                                        }
                                        else
                                        {
                                            ls = ls.Insert(lampNum, "1");
                                        }
                                        OnLampStatusChanged(null, selectedObject.modulename, ls);
                                    }
                                    catch { }
                                }
                            }

                            //Dim the rest of objects in the group when dim command is entered
                            if (blnSentForMultipleSelected && !demoMode)
                            {
                                // Only a permanent change needs this pass, because a non-permanent
                                // level has already gone out through the group controller.
                                if (objDimDlg.Permanent)
                                {
                                    for (int i = 0; i < this.currentGraphicView.SelectedObjects.Count; i++)
                                    {
                                        Zalvanix.ZMC.Graphics.clsSelectedObject selectedObject = this.currentGraphicView.SelectedObjects[i];
                                        // The level is stored on every selected lamp, including
                                        // those the send loop never reached after it stopped at
                                        // the group controller.
                                        if (selectedObject.statustype == Zalvanix.ZMC.Graphics.GraphicWindow.StatusTypes.Lamp)
                                        { 
                                            this.net.SetConfigProperty(selectedObject.modulename, selectedObject.funcname, Zalvanix.ZMC.Server.ZMCConstants.constLampDimLevel, switchValue);
                                            ZalvanixLogManager.TraceMessage("Set config property", "Module,Lonmarkobject,ConfigurationProperty,Value", string.Join(",", selectedObject.modulename, selectedObject.funcname, Zalvanix.ZMC.Server.ZMCConstants.constLampDimLevel, switchValue));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;

                #endregion

                case "tlStrpBtnEtest":

                    ZalvanixLogManager.TraceMessage("Emergency Test option selected");
                    // The busy dialog is shown and repainted at once, so it is drawn before the
                    // emergency test screen's constructor runs on the UI thread.
                    Zalvanix.ZMC.Base.BusyDialog d = new Zalvanix.ZMC.Base.BusyDialog();
                    d.Show();
                    d.Refresh();
                    EmergencyTest frmEmergTest = null;

                    try
                    {
                        frmEmergTest = new EmergencyTest(
                            this.projectServer,
                            this.net,
                            this.currentUser,
                            this.demoMode,
                            Properties.Settings.Default.ClientDefaultDrive);
                        // The screen is told the network is attached only when the network is in
                        // management mode and IsNetAttached returns true. Outside management mode
                        // the attach check is not made.
                        frmEmergTest.OnNetAndAttached = net.ManagementModeOnNet ? net.IsNetAttached() : false;
                    }
                    finally
                    {
                        // Runs even if the constructor throws, so the busy dialog never stays on
                        // screen.
                        d.Close();
                    }
                    DialogResult result = frmEmergTest.ShowDialog(this);

                    // On Abort, with a view open, the current selection is replaced by the
                    // screen's ToBeSelectedObjects and the view pans to them if any were found.
                    if (result == System.Windows.Forms.DialogResult.Abort && this.currentGraphicView != null)
                    {
                        currentGraphicView.UnSelectEverything();
                        for (int i = 0; i < frmEmergTest.ToBeSelectedObjects.Count; i++)
                            currentGraphicView.SelectObject(frmEmergTest.ToBeSelectedObjects[i].modulename, frmEmergTest.ToBeSelectedObjects[i].funcname);

                        if (currentGraphicView.SelectedObjects.Count > 0)
                        {
                            currentGraphicView.PanToSelected("");
                        }
                    }
                    frmEmergTest.Dispose();
                    break;

                case "tlStrpTiming":

                    ZalvanixLogManager.TraceMessage("Timing option selected");
                    Zalvanix.ZMC.Base.BusyDialog d1 = new Zalvanix.ZMC.Base.BusyDialog();
                    d1.Show();
                    d1.Refresh();
                    // The using block disposes the Timing screen after it closes; the busy dialog
                    // is closed just before the modal call.
                    using (Timing frmTiming = new Timing(this.projectServer, this.net, this.dataServer, Properties.Settings.Default.ClientDefaultDrive))
                    {
                        d1.Close();
                        frmTiming.ShowDialog();
                    }
                    break;

                case "tlStrpRuntime":

                    ZalvanixLogManager.TraceMessage("Runtime option selected");
                    Zalvanix.ZMC.Base.BusyDialog d2 = new Zalvanix.ZMC.Base.BusyDialog();
                    d2.Show();
                    d2.Refresh(); 
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                    try
                    {
                        // projectID stays 0 when no document is selected or its Tag is not a
                        // DisplayFloorArgs. The exception from either case is swallowed.
                        int projectID = 0;
                        try { DisplayFloorArgs fa = (DisplayFloorArgs)this.DockMan.SelectedDocument.Tag; if (null != fa) projectID = fa.ProjectNodeID; }
                        catch { }

                        // With version 2 the runtime screen also gets the lamp mapping, the find
                        // handler and the view, but only after the mapping is checked against the
                        // open floor.
                        if (version == 2)
                        {
                            if (this.lampMapping == null || this.currentGraphicView == null) return;
                            // The first row of dtInsert gives the floor number the mapping belongs
                            // to; with no rows the floor check is skipped.
                            var row = this.lampMapping.Tables["dtInsert"].Rows.Cast<DataRow>().FirstOrDefault();
                            if (row != null)
                            {
                                int floorNumber = (int)row["FloorNumber"];
                                if (dbAggregator != null)
                                {
                                    // With an aggregator, CurrentFloorID / MAX_SERVER_KEYS is
                                    // taken as an index, and the row's floor number is lifted into
                                    // that range. For example, if MAX_SERVER_KEYS were 1000 and
                                    // CurrentFloorID 2005, the index is 2, so floor 5 becomes 2005
                                    // and matches.
                                    int floorIdIndex = CurrentFloorID / dbAggregator.MAX_SERVER_KEYS;
                                    floorNumber = floorIdIndex * dbAggregator.MAX_SERVER_KEYS + floorNumber;
                                }
                                // On a mismatch, or after a lamp deletion below, the user is asked
                                // to reopen the floor plan. The return still runs the finally
                                // block, which closes the busy dialog and restores the cursor.
                                if (floorNumber != CurrentFloorID)
                                {
                                    MessageBox.Show("Please reopen floor plan(s) before continuing", "Information");
                                    return;
                                }
                            }
                            if (this.lampdeleted == true)
                            {
                                MessageBox.Show("Please reopen floor plan(s) before continuing", "Information");
                                return;
                            }

                            // OnFindOnDrawing is handed to the runtime screen as its
                            // find-on-drawing handler.
                            ZMCNetworkView.FindOnDrawingHandler findHandler = new ZMCNetworkView.FindOnDrawingHandler(this.OnFindOnDrawing);
                            using (frmRuntime frmRun = new frmRuntime(Properties.Settings.Default.ClientDefaultDrive, this.net, this.projectServer,
                                projectID, this.currentGraphicView.StatusDevices, this.lampMapping, findHandler, this.currentGraphicView))
                            {
                                d2.Hide();
                                System.Windows.Forms.Cursor.Current = Cursors.Default;
                                frmRun.ShowDialog(this);
                            }
                        }
                        else
                        {
                            // Other versions open the runtime screen without a mapping, handler or
                            // view.
                            using (frmRuntime frmRun = new frmRuntime(Properties.Settings.Default.ClientDefaultDrive, this.net, this.projectServer,
                                projectID, this.currentGraphicView.StatusDevices, null, null, null))
                            {
                                d2.Hide();
                                System.Windows.Forms.Cursor.Current = Cursors.Default;
                                frmRun.ShowDialog(this);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The error is written to the console and rethrown wrapped, with the
                        // original kept as the inner exception; the finally block still runs
                        // before it propagates.
                        Console.WriteLine(ex.Message);
                        throw new Exception("Error occurred: " + ex.Message, ex);
                    }
                    finally
                    {
                        d2.Close();
                        System.Windows.Forms.Cursor.Current = Cursors.Default;
                    }
                    break;

                case "tlStrpBtnTelephone":

                    ZalvanixLogManager.TraceMessage("Telephone option selected");
                    ShowClientDialog(1);
                    break;

                case "tlStrpBtnInternet":

                    ZalvanixLogManager.TraceMessage("Internet option selected");
                    ShowInternetClientDialog();
                    break;

                case "tlStrpbtnfpgColor":
                    break;

                case "tlStrpbtnHome":
                    ZalvanixLogManager.TraceMessage("Front page selected");
                    // Document windows are closed from the last index down, so removing one never
                    // shifts the index of a window still to be visited. Each is selected and
                    // activated before the close attempt.
                    int i1 = this.DockMan.DocumentWindows.Count - 1;
                    while (!(i1 < 0))
                    {
                        this.DockMan.DocumentWindows[i1].Select();
                        this.DockMan.DocumentWindows[i1].Activate();
                        // Windows whose CanClose is explicitly False stay open; those with Default
                        // or True close with the reason User.
                        if (this.DockMan.DocumentWindows[i1].CanClose != ActiproSoftware.ComponentModel.DefaultableBoolean.False)
                        {
                            this.DockMan.DocumentWindows[i1].Close(ActiproSoftware.UIStudio.Dock.TabbedMdiWindowCloseReason.User);
                        }
                        i1 -= 1;
                    }
                    // Once the documents are closed the front page is reset, and its tool window
                    // tab is hidden for users without the FrontPage right.
                    frontPage.Reset();
                    if (currentUser.HasAccessTo(AccessRights.Features.FrontPage) == false) SetToolWindowsVisible(false, true);
                    break;

                case "tlStrpBtnBatteryFailure":
                    ZalvanixLogManager.TraceMessage("Batter failure option selected");
                    // The battery screen gets every open graphic window, and the current user is
                    // set before it is shown.
                    BatteryFailure frmBattery = new BatteryFailure(projectServer, net, this, arrayGraphicWindows.Cast<Zalvanix.ZMC.Graphics.GraphicWindow>(), Properties.Settings.Default.ClientDefaultDrive);
                    frmBattery.CurrentUser = this.currentUser;

                    // On Abort the screen may name a lamp database whose floor must be opened
                    // first. First() then picks the building node with that LampDb and throws if
                    // none matches.
                    if (frmBattery.ShowDialog() == System.Windows.Forms.DialogResult.Abort)
                    {
                        // There is no floor opened while opened the form. 
                        // The Open DB form has to be requested by clicking the Open Lamp Floor button.
                        // The following code does the work.
                        if (!String.IsNullOrEmpty(frmBattery.LampDbOfFloorToBeOpened))
                            this.ShowView(null, BuildingView1.AllNodes.Cast<DisplayFloorArgs>().Where(x=>x.LampDb.Equals(frmBattery.LampDbOfFloorToBeOpened)).First());
                        if (this.currentGraphicView != null)
                        {
                            currentGraphicView.UnSelectEverything();
                            // put the selected objects back on the drawing if the lamp failure form was opened from the BF form
                            // and clicked OPEN LAMP FLOOR.
                            for (int i = 0; i < frmBattery.ObjectsToBeSelected.Count; i++)
                                currentGraphicView.SelectObject(frmBattery.ObjectsToBeSelected[i].modulename, frmBattery.ObjectsToBeSelected[i].funcname);

                            if (currentGraphicView.SelectedObjects.Count > 0) currentGraphicView.PanToSelected("");
                        }
                    }
                    break;
                case "tlStrpBtnLampFailure":
                    // Lamp, ballast, local control and device failures open through helper methods
                    // that the failures summary below also calls.
                    showLampFailures();
                    break;

                case "tlStrpBtnLicensing":
                    // The licence screen is built from the project key as a string and starts from
                    // the licences the project server holds. Editing is allowed only with the
                    // LicensingOption right.
                    ConfigureLicenses enuLic = new ConfigureLicenses(this.dataServer.GetProjectKey().ToString());
                    if (this.currentUser.HasAccessTo(AccessRights.Features.LicensingOption))
                        enuLic.EditLicensesAllowed = true;
                    else
                        enuLic.EditLicensesAllowed = false;
                    enuLic.EnteredLicenses = this.projectServer.GetLicenses();
                    if (enuLic.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // Checks/remove any erroneous licenses.
                        DataTable dt = this.dataServer.GetLicenses();
                        foreach (string licname in enuLic.RemovedLicenses)
                        {
                            // Rows are matched by exact name. A name found on more than one row is
                            // logged and thrown, which ends the handler before the entered
                            // licences are saved.
                            var drEnts = dt.Rows.Cast<DataRow>().Where(x => x.Field<string>("name") == licname).ToList();
                            if (drEnts.Count > 1)
                            {
                                ZalvanixLogManager.TraceMessage("Exception", "ErrorMessage", "Duplicate name exists for :" + licname);
                                throw new Exception("Duplicate name exists for :" + licname);
                            }
                            if (drEnts.Count == 0) continue;

                            ZalvanixLogManager.TraceMessage("License removed", "License", licname);

                            // The first matching row is deleted and the table is saved at once,
                            // one removed licence at a time, with an event log entry for each.
                            drEnts[0].Delete();
                            this.dataServer.SetLicenses(dt);
                            dt.AcceptChanges(); // needs to be done otherwise adding new product license takes deleted row
                            this.dataServer.AddEventLogEntry((int)(Zalvanix.ZMC.Server.DataServer.EventLogItemCategory.Other),
                                0, "Licensing Event", "An invalid license was deleted: " + licname, 4, false);
                        }
                        // The entered licences are saved only after all removals are done, then
                        // each one is traced.
                        this.projectServer.SetLicenses(enuLic.EnteredLicenses);
                        foreach (Zalvanix.ZMC.Global.License l in enuLic.EnteredLicenses)
                        {
                            ZalvanixLogManager.TraceMessage("License added", "License", l.LicenseName);
                        }
                    }
                    break;

                case "tlStrpBtnDemo":
                    break;

                case "tlStrpBtnBlinds":
                    if (this.currentGraphicView == null) { return; }
                    ZalvanixLogManager.TraceMessage("Blinds option selected");

                    if (this.currentGraphicView.IsSelected(true))
                    {
                        frmBlinds frmBlinds = new frmBlinds();

                        if (System.Windows.Forms.DialogResult.OK == frmBlinds.ShowDialog())
                        {
                            string switchValue = "";
                            if (frmBlinds.Value > 0)
                            {
                                switchValue = frmBlinds.Value.ToString() + ".0 1";
                            }
                            else
                            {
                                switchValue = "0.0 0";
                            }
                            foreach (Zalvanix.ZMC.Graphics.clsSelectedObject so in this.currentGraphicView.GetUniqueSelectedObjects())
                                net.SetNetworkVariable(so.modulename, so.funcname, "", switchValue);
                        }
                    }
                    break;

                case "tlStrpBtnOverrideTiming":
                    ZalvanixLogManager.TraceMessage("Show timing override option selected");
                    this.ShowTimingOverride();
                    break;

                case "tlstrpSOLRITODeliGroups":
                    ZalvanixLogManager.TraceMessage("AssignHDBDeliGroups option selected");
                    this.AssignHDBDeliGroups();
                    break;

                case "tlstrpbtnSOLRITOUpdate":
                    ZalvanixLogManager.TraceMessage("UpdateHDBValues option selected");
                    this.UpdateHDBValues();
                    break;
                case "tlStrpbtnSOLRITOTempateUpdate":
                    ZalvanixLogManager.TraceMessage("Auto set format types option selected");
                    frmAutoSetFormatTypes frmUpdateSensorTemplate = new frmAutoSetFormatTypes(net);
                    frmUpdateSensorTemplate.ShowDialog();
                    break;

                case "tlstrpbtnLannerixPhotoCell":
                    ZalvanixLogManager.TraceMessage("Lannerix water photo cell option selected");
                    this.LannerixWaterPhotocell();
                    break;

                case "tlstrpbtnAction":
                    ZalvanixLogManager.TraceMessage("Action buttons option selected");
                    frmActionButtons frmActionButtons = new frmActionButtons(projectServer, net, Settings.Default.ClientDefaultDrive, this.UserLoggedIn);
                    frmActionButtons.ShowDialog();
                    break;
                case "tlStrpbtnballastFailure":
                    showBallastFailures();
                    break; 
                case "tlStrpBtnLocalControlFailure":
                    showLocalControlFailures();
                    break;
                case "tlbtnTouchPanel":
                    break;
                case "tlStrpBtnDeviceFailure":
                    showDeviceFailures();
                    break;
                case "tlStrpBtnFailuresSummary":
                    System.Windows.Forms.Cursor previousCursor = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    // The wait cursor covers only the building of the summary and is restored
                    // before the modal dialog opens. The callback maps the type name the summary
                    // passes back to the matching failure screen; an unknown name shows a message
                    // instead.
                    frmFailuresSummary frmFailuresSummary = new frmFailuresSummary(projectServer, (type) =>
                    {
                        switch (type)
                        {
                            case "LampFailures":
                                showLampFailures();
                                break;
                            case "BallastFailures":
                                showBallastFailures();
                                break;
                            case "DeviceFailures":
                                showDeviceFailures();
                                break;
                            case "LocalControlFailures":
                                showLocalControlFailures();
                                break;
                            case "LowBatteryAlerts":
                                showLowBatteryAlerts();
                                break;
                            case "TempAlerts":
                                showTempAlerts();
                                break;
                            default:
                                MessageBox.Show("Unable to decide failures type", "Informational");
                                break;
                        }
                    });
                    Cursor.Current = previousCursor;
                    frmFailuresSummary.ShowDialog();
                    break;
            }
        }

        #endregion

        #endregion
    }
}

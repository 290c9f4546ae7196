// Stands in for the maker's Zalvanix.ZMC.Base.SettingControlHelper and SettingSaveTrigger (controls bound to project keys).
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Base
{
    /// <summary>
    /// InitForSetting fills a control from its project key and registers a write-back;
    /// SettingSaveTrigger.Save runs those write-backs in the order added.
    /// </summary>
    public class SettingSaveTrigger
    {
        private readonly List<Action> saves = new List<Action>();

        public void Add(Action save) => saves.Add(save);

        public void Save()
        {
            foreach (var save in saves) save();
        }
    }

    public static class SettingControlHelper
    {
        public static void InitForSetting(CheckBox checkBox, string key, bool defaultValue, IProjectServer projectServer, SettingSaveTrigger trigger)
        {
            string stored = projectServer.GetKeyValue(key);
            checkBox.Checked = bool.TryParse(stored, out bool value) ? value : defaultValue;
            trigger.Add(() => projectServer.SetKeyValue(key, checkBox.Checked.ToString()));
        }

        public static void InitForSetting(TextBox textBox, string key, string defaultValue, IProjectServer projectServer, SettingSaveTrigger trigger)
        {
            textBox.Text = projectServer.GetKeyValue(key) ?? defaultValue ?? "";
            trigger.Add(() => projectServer.SetKeyValue(key, textBox.Text));
        }
    }
}

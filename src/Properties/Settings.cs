using System;
using System.Configuration;
using System.IO;

namespace Zalvanix.ZMC.Client.Properties
{
    /// <summary>
    /// The client's stored settings. User-scoped values are kept per user by the settings
    /// provider; ClientDefaultDrive comes from the application configuration.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Every user setting is assigned its own value before saving, so the ones still at their
        /// default are written with that value too (Mono's provider writes them empty otherwise).
        /// </summary>
        public override void Save()
        {
            foreach (SettingsProperty property in Properties)
            {
                if (property.Attributes[typeof(UserScopedSettingAttribute)] != null)
                    this[property.Name] = this[property.Name];
            }
            base.Save();
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool SettingsAvail
        {
            get { return (bool)this["SettingsAvail"]; }
            set { this["SettingsAvail"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string PCKey
        {
            get { return (string)this["PCKey"]; }
            set { this["PCKey"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("tcp://127.0.0.1:8085")]
        public string ServerURL
        {
            get { return (string)this["ServerURL"]; }
            set { this["ServerURL"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue(@"S:\Zalvanix\EstimationItems")]
        public string EstimationItemPath
        {
            get { return (string)this["EstimationItemPath"]; }
            set { this["EstimationItemPath"] = value; }
        }

        /// <summary>
        /// The folder the client keeps its local files under, ending with a separator, as file
        /// names are appended to it directly. Empty in the configuration means the drive the
        /// resource folder lies on, where the floor drawings are fetched to.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("")]
        public string ClientDefaultDrive
        {
            get
            {
                string drive = (string)this["ClientDefaultDrive"];
                if (string.IsNullOrEmpty(drive))
                    drive = Zalvanix.ZMC.Global.ResourceInterface.DefaultDrive;
                if (!drive.EndsWith(Path.DirectorySeparatorChar.ToString()) && !drive.EndsWith("\\"))
                    drive += Path.DirectorySeparatorChar;
                return drive;
            }
        }
    }
}

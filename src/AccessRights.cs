using System;
using System.Linq;

namespace Zalvanix.ZMC.Client
{
    /// <summary>
    /// A user's rights held as an access string of '0'/'1' characters, one per feature. Feature n
    /// is the n-th character counted from the right, so strings padded on the left with '0' keep
    /// their meaning when features are added.
    /// </summary>
    public class AccessRights
    {
        public enum Features
        {
            FrontPage,
            Network,
            Estimation,
            ProjectManagement,
            DesignOptionsRead,
            ConfigureNetworkAdvanced,
            EmergencyLighting,
            EnergyStatistics,
            EnergyTracking,
            BlindsControl,
            LicensingOption
        }

        public const string AnonymousUser = "Anonymous";

        private string accessString;
        private string userName;

        public AccessRights() : this(CreateAccessString(), AnonymousUser)
        {
        }

        public AccessRights(string accessString) : this(accessString, AnonymousUser)
        {
        }

        public AccessRights(string accessString, string userName)
        {
            this.accessString = accessString ?? "";
            this.userName = userName;
        }

        public string AccessString
        {
            get { return accessString; }
        }

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        public bool IsAnonymous
        {
            get { return userName == AnonymousUser; }
        }

        public bool HasAccessTo(Features feature)
        {
            int pos = accessString.Length - 1 - (int)feature;
            return pos >= 0 && accessString[pos] == '1';
        }

        /// <summary>
        /// Builds an access string with the given features granted and every other one refused.
        /// </summary>
        public static string CreateAccessString(params Features[] granted)
        {
            int count = Enum.GetNames(typeof(Features)).Length;
            char[] chars = new string('0', count).ToCharArray();
            foreach (Features f in granted.Distinct())
                chars[count - 1 - (int)f] = '1';
            return new string(chars);
        }
    }
}

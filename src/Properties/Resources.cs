/*
 * Exposes the assembly's embedded images as Bitmap properties, each looked up by name through one
 * shared ResourceManager on every read, using the Culture override when set.
 */
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Zalvanix.ZMC.Client.Properties
{
    /// <summary>
    /// Typed access to Properties/Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                // Created on first access and reused afterwards; the base name must match the
                // embedded resource name.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Zalvanix.ZMC.Client.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture { get; set; }

        internal static Bitmap blackmetal
        {
            get { return (Bitmap)ResourceManager.GetObject("blackmetal", Culture); }
        }

        internal static Bitmap toplabel_arrow
        {
            get { return (Bitmap)ResourceManager.GetObject("toplabel_arrow", Culture); }
        }
    }
}

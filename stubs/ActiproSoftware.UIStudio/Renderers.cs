// Stands in for the Actipro UIStudio Office 2003 dock and tab-strip renderers (the fills the designer sets).
using ActiproSoftware.Drawing;

namespace ActiproSoftware.UIStudio
{
    public abstract class ColorSchemeRenderer
    {
        protected ColorSchemeRenderer(WindowsColorSchemeType colorSchemeType)
        {
            ColorSchemeType = colorSchemeType;
        }

        public WindowsColorSchemeType ColorSchemeType { get; private set; }
    }
}

namespace ActiproSoftware.UIStudio.Dock
{
    public class Office2003DockRenderer : ColorSchemeRenderer
    {
        public Office2003DockRenderer(WindowsColorSchemeType colorSchemeType) : base(colorSchemeType)
        {
        }

        public MultiColorLinearGradient DockContainerTitleBarActiveBackgroundFill { get; set; }
        public MultiColorLinearGradient DockContainerTitleBarInactiveBackgroundFill { get; set; }
        public MultiColorLinearGradient DockContainerTitleBarButtonHotBackgroundFill { get; set; }
        public MultiColorLinearGradient DockContainerTitleBarButtonHotPressedBackgroundFill { get; set; }
    }
}

namespace ActiproSoftware.UIStudio.TabStrip
{
    public class Office2003ToolWindowTabStripRenderer : ColorSchemeRenderer
    {
        public Office2003ToolWindowTabStripRenderer(WindowsColorSchemeType colorSchemeType) : base(colorSchemeType)
        {
        }

        public MultiColorLinearGradient TabStripButtonHotBackgroundFill { get; set; }
        public MultiColorLinearGradient TabStripButtonHotPressedBackgroundFill { get; set; }
    }
}

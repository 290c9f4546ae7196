// Stands in for ActiproSoftware.Drawing gradient fills and ActiproSoftware.ComponentModel.DefaultableBoolean.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ActiproSoftware.ComponentModel
{
    public enum DefaultableBoolean
    {
        Default,
        True,
        False
    }
}

namespace ActiproSoftware.Drawing
{
    public enum WindowsColorSchemeType
    {
        Standard,
        WindowsDefault,
        HomeStead,
        Metallic
    }

    public class LinearGradientColorPosition
    {
        public LinearGradientColorPosition(Color color, float position)
        {
            Color = color;
            Position = position;
        }

        public Color Color { get; set; }
        public float Position { get; set; }
    }

    public class MultiColorLinearGradient
    {
        public float Angle { get; set; }
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
        public LinearGradientColorPosition[] IntermediateColors { get; set; } = new LinearGradientColorPosition[0];

        internal Brush CreateBrush(Rectangle bounds)
        {
            var brush = new LinearGradientBrush(bounds, StartColor, EndColor, Angle);
            var blend = new ColorBlend(IntermediateColors.Length + 2);
            blend.Colors[0] = StartColor;
            blend.Positions[0] = 0f;
            for (int i = 0; i < IntermediateColors.Length; i++)
            {
                blend.Colors[i + 1] = IntermediateColors[i].Color;
                blend.Positions[i + 1] = IntermediateColors[i].Position;
            }
            blend.Colors[blend.Colors.Length - 1] = EndColor;
            blend.Positions[blend.Positions.Length - 1] = 1f;
            brush.InterpolationColors = blend;
            return brush;
        }
    }
}

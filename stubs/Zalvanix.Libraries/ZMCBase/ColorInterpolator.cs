// Stands in for the maker's ZMCBase.ColorInterpolator (colour at a fraction along a gradient of colours).
using System;
using System.Drawing;

namespace ZMCBase
{
    public static class ColorInterpolator
    {
        // fraction 0 gives c0, 1 gives c3; between, the colours are blended along equal segments.
        public static Color InterpolateBetween(Color c0, Color c1, Color c2, Color c3, double fraction)
        {
            Color[] stops = { c0, c1, c2, c3 };
            double position = Math.Max(0, Math.Min(1, double.IsNaN(fraction) ? 0 : fraction)) * (stops.Length - 1);
            int segment = Math.Min((int)position, stops.Length - 2);
            return blend(stops[segment], stops[segment + 1], position - segment);
        }

        private static Color blend(Color a, Color b, double t)
        {
            return Color.FromArgb(
                (int)Math.Round(a.A + (b.A - a.A) * t),
                (int)Math.Round(a.R + (b.R - a.R) * t),
                (int)Math.Round(a.G + (b.G - a.G) * t),
                (int)Math.Round(a.B + (b.B - a.B) * t));
        }
    }
}

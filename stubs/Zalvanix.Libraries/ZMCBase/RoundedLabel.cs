// Stands in for the maker's ZMCBase.RoundedLabel (label drawn on a rounded rectangle filled with _BackColor).
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZMCBase
{
    public class RoundedLabel : Label
    {
        private Color fillColor = Color.White;

        public RoundedLabel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            TextAlign = ContentAlignment.MiddleCenter;
        }

        [Category("Appearance")]
        public Color _BackColor
        {
            get => fillColor;
            set { fillColor = value; Invalidate(); }
        }

        [DefaultValue(8)]
        public int CornerRadius { get; set; } = 8;

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (var background = new SolidBrush(BackColor))
                e.Graphics.FillRectangle(background, ClientRectangle);
            var bounds = new Rectangle(0, 0, Width - 1, Height - 1);
            int d = System.Math.Max(1, System.Math.Min(CornerRadius * 2, System.Math.Min(bounds.Width, bounds.Height)));
            using (var path = new GraphicsPath())
            {
                path.AddArc(bounds.X, bounds.Y, d, d, 180, 90);
                path.AddArc(bounds.Right - d, bounds.Y, d, d, 270, 90);
                path.AddArc(bounds.Right - d, bounds.Bottom - d, d, d, 0, 90);
                path.AddArc(bounds.X, bounds.Bottom - d, d, d, 90, 90);
                path.CloseFigure();
                using (var fill = new SolidBrush(fillColor))
                    e.Graphics.FillPath(fill, path);
            }
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, fillColor,
                toFlags(TextAlign) | TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
        }

        private static TextFormatFlags toFlags(ContentAlignment align)
        {
            TextFormatFlags flags = TextFormatFlags.Default;
            if ((align & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0) flags |= TextFormatFlags.HorizontalCenter;
            if ((align & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0) flags |= TextFormatFlags.Right;
            if ((align & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0) flags |= TextFormatFlags.VerticalCenter;
            if ((align & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0) flags |= TextFormatFlags.Bottom;
            return flags;
        }
    }
}

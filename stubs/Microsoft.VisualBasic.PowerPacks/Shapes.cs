// Stands in for Microsoft.VisualBasic.PowerPacks line-and-shape controls (ShapeContainer, RectangleShape).
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Microsoft.VisualBasic.PowerPacks
{
    /// <summary>
    /// This stub's FillStyle has only Transparent and Solid, while the library's FillStyle also
    /// lists hatch patterns such as Horizontal and Cross.
    /// </summary>
    public enum FillStyle
    {
        Transparent,
        Solid
    }

    public abstract class Shape
    {
        private bool visible = true;

        public string Name { get; set; }
        public ShapeContainer Parent { get; internal set; }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Invalidate(); }
        }

        protected void Invalidate()
        {
            Parent?.Invalidate();
        }

        internal abstract void Paint(Graphics g);
    }

    public class RectangleShape : Shape
    {
        private Color fillColor = Color.Transparent;
        private FillStyle fillStyle = FillStyle.Transparent;
        private Point location;
        private Size size;

        /// <summary>
        /// Unlike the fill, location and size setters, these three do not repaint the container
        /// when set, so a change shows only at the next paint, whereas the library shape repaints
        /// when a border property changes.
        /// </summary>
        public Color BorderColor { get; set; } = SystemColors.WindowText;
        public DashStyle BorderStyle { get; set; } = DashStyle.Solid;
        public int BorderWidth { get; set; } = 1;

        public Color FillColor
        {
            get { return fillColor; }
            set { fillColor = value; Invalidate(); }
        }

        public FillStyle FillStyle
        {
            get { return fillStyle; }
            set { fillStyle = value; Invalidate(); }
        }

        public Point Location
        {
            get { return location; }
            set { location = value; Invalidate(); }
        }

        public Size Size
        {
            get { return size; }
            set { size = value; Invalidate(); }
        }

        /// <summary>
        /// Draws only a solid fill and the border, while the library's rectangle can also paint a
        /// back colour, gradient fills and rounded corners.
        /// </summary>
        internal override void Paint(Graphics g)
        {
            var rect = new Rectangle(location, size);
            if (fillStyle == FillStyle.Solid)
            {
                using (var brush = new SolidBrush(fillColor))
                {
                    g.FillRectangle(brush, rect);
                }
            }
            if (BorderWidth <= 0)
            {
                return;
            }
            using (var pen = new Pen(BorderColor, BorderWidth) { DashStyle = BorderStyle == DashStyle.Custom ? DashStyle.Solid : BorderStyle })
            {
                g.DrawRectangle(pen, rect);
            }
        }
    }

    public class ShapeCollection : List<Shape>
    {
        private readonly ShapeContainer owner;

        internal ShapeCollection(ShapeContainer owner)
        {
            this.owner = owner;
        }

        public new void Add(Shape shape)
        {
            shape.Parent = owner;
            base.Add(shape);
            owner.Invalidate();
        }

        public new void AddRange(IEnumerable<Shape> shapes)
        {
            foreach (var shape in shapes)
            {
                Add(shape);
            }
        }
    }

    public class ShapeContainer : UserControl
    {
        public ShapeContainer()
        {
            Shapes = new ShapeCollection(this);
            Dock = DockStyle.Fill;
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            BackColor = Color.Transparent;
        }

        public ShapeCollection Shapes { get; private set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (var shape in Shapes)
            {
                if (shape.Visible)
                {
                    shape.Paint(e.Graphics);
                }
            }
        }
    }
}

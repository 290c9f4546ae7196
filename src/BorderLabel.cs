/*
 * A label that paints its own face: a gradient from the shared NavBar colours and mode, its text
 * in a dark green regular font, an optional picture and an inset border. The constructor chosen
 * decides whether a border pen exists and whether hover highlighting is on. ResetDefault later
 * rebuilds the pens from the stored colours. Hover highlighting draws straight to the screen from
 * the mouse handlers, so it lasts only until the next paint. Setting IsClicked makes paint cover
 * everything with white and redraw the text in black.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Zalvanix.ZMC.Client.Actions;

namespace Zalvanix.ZMC.Client
{
    public class BorderLabel : Label
    {
        /// <summary>
        /// Border pen; while it is null, no border is drawn.
        /// </summary>
        private Pen pen = null;
        private Pen hoverPen = null;
        private bool highlight = false;
        /// <summary>
        /// Stays -1 unless a constructor that takes a width sets it.
        /// </summary>
        private int width = -1;
        private bool isClicked = false;
        private Image picture = null;
        private Color borderColor;
        private Color hoverColor;

        private Font defaultFont;
        private Font highlightFont;
        private Brush defaultBrush;
        private Brush highlightBrush;

        #region : Properties

        public bool IsClicked
        {
            get { return isClicked; }
            set { isClicked = value; }
        }

        public Image Picture
        {
            get { return picture; }
            set { picture = value; }
        }

        #endregion

        #region : Constructors

        public BorderLabel()
        {
            this.highlightBrush = new SolidBrush(Color.Black);
            this.defaultBrush = new SolidBrush(Color.DarkGreen);
            this.defaultFont = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);
            this.highlightFont = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold);
        }

        public BorderLabel(Color BorderColor, Color HoverColor)
            : this(BorderColor, HoverColor, 1)
        {}

        public BorderLabel(Color BorderColor, Color HoverColor, int Width)
            : this()
        {
            // Turns on the hover redraw in OnMouseMove and OnMouseLeave.
            this.highlight = true;
            this.width = Width;
            this.borderColor = BorderColor;
            this.hoverColor = HoverColor;
            this.pen = new Pen(BorderColor, Width);
            this.hoverPen = new Pen(HoverColor, Width);
            this.pen.Alignment = PenAlignment.Inset;
            this.hoverPen.Alignment = PenAlignment.Inset;
        }

        public BorderLabel(Color BorderColor)
            : this(BorderColor, 1)
        {}
        
        public BorderLabel(Color BorderColor, int Width)
            : this()
        {
            this.highlight = false;
            this.width = Width;
            this.pen = new Pen(BorderColor, Width);
            this.pen.Alignment = PenAlignment.Inset;
        }

        /// <summary>
        /// Disposes the current pens first, then rebuilds both from the colours and width the
        /// three-argument constructor stored.
        /// </summary>
        public void ResetDefault()
        {
            this.highlight = true;
            this.pen?.Dispose();
            this.hoverPen?.Dispose();
            this.pen = new Pen(this.borderColor, this.width);
            this.hoverPen = new Pen(this.hoverColor, this.width);
            this.pen.Alignment = PenAlignment.Inset;
            this.hoverPen.Alignment = PenAlignment.Inset;
        }

        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle rect = this.Bounds;
            // The gradient fill covers whatever base.OnPaint drew, so the look comes from the
            // steps after it.
            using (LinearGradientBrush brush = new LinearGradientBrush(this.ClientRectangle, NavBar.StartColor, NavBar.EndColor, NavBar.GradientMode))
                e.Graphics.FillRectangle(brush, 0, 0, this.Width, this.Height);
            e.Graphics.DrawString(this.Text, this.defaultFont, this.defaultBrush, this.ClientRectangle);

            if (picture != null)
            {
                e.Graphics.DrawImage(picture, 2, 2);
            }

            // Width-1 and Height-1 keep the right and bottom edges of the outline inside the
            // control.
            if (this.pen != null)
                e.Graphics.DrawRectangle(this.pen, 0, 0, this.Width - 1, this.Height - 1);

            if (this.isClicked)
            {
                // Drawn last, this white fill hides the gradient, picture and border, leaving only
                // the black text.
                e.Graphics.FillRectangle(Brushes.White, 0, 0, rect.Width, rect.Height);
                e.Graphics.DrawString(this.Text, this.defaultFont, this.highlightBrush, this.ClientRectangle);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (this.highlight)
            {
                // Draws outside the paint cycle, so any repaint wipes this black text; the
                // graphics object is disposed at once.
                System.Drawing.Graphics g = this.CreateGraphics();
                g.DrawString(this.Text, this.defaultFont, this.highlightBrush, this.ClientRectangle);
                g.Dispose();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            if (this.highlight)
            {
                System.Drawing.Graphics g = this.CreateGraphics();
                // Redraws the same text with the default brush over the black hover text, which
                // restores the normal colour.
                g.DrawString(this.Text, this.defaultFont, this.defaultBrush, this.ClientRectangle);
                g.Dispose();
            }
        }
    }
}

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BriveLio
{
    /// <summary>
    /// The combiner is two overlapping squares, which you click to account for sensor overlap.
    /// </summary>
    public partial class Combiner : UserControl
    {
        /// <summary>
        /// If true, when clicked, the combiner will switch between two states:
        /// 
        /// Intersection    Visible color scheme
        /// true            Inner and outer quadrants red, center green
        /// false           Inner and outer quadrants green, center green
        /// </summary>
        public bool Intersection { get; set; }

        /// <summary>
        /// If true, clicking the control will do nothing
        /// </summary>
        public bool Fixed { get; set; }

        /// <summary>
        /// Paint methods, visual objects and their 'built-in' state
        /// (namely, brush parameters, since we always want to hatch the objects with green)
        /// </summary>
        Brush forward_hatch = new HatchBrush(HatchStyle.ForwardDiagonal, Color.Green, Color.Transparent);
        Brush backward_hatch = new HatchBrush(HatchStyle.BackwardDiagonal, Color.Green, Color.Transparent);
        Brush green_fill = new SolidBrush(Color.LightGreen);
        Brush red_fill = new SolidBrush(Utils.ErrorColor);

        public Combiner()
        {
            InitializeComponent();
            // Paint redraws everything on each Invalidate, and double buffering keeps a click
            // toggle from flickering.
            DoubleBuffered = true;
        }

        /// <summary>
        /// Paint the combiner
        /// </summary>
        void Combiner_Paint(object sender, PaintEventArgs e)
        {
            // The visible shading of the combiner is slightly more limited than might be expected.
            // Rules are:
            // 1. The center square is always green
            // 2. The two outer squares share the same color scheme
            int large_side = ClientRectangle.Width * 3 / 4; // how big is the overall combiner?
            Point o1 = new Point(0, 0); // top-left of control
            Point o2 = new Point(ClientRectangle.Right - 1, ClientRectangle.Bottom - 1); // bottom-right of control

            // At the default 128x182 size, large_side is 96, o2 is (127,181), q1 is (31,85) and q2
            // is (96,96), giving a 65x11 center. Only Width sizes the squares, so a taller control
            // spreads them apart vertically.
            Point q2 = new Point(large_side, large_side); // bottom-right of the intersection square, in local coordinates
            Point q1 = new Point(o2.X - large_side, o2.Y - large_side); // and upper left (o2 is bottom right)
            Size s = new Size(large_side, large_side); // size of top-left square
            Size s2 = new Size(q2.X - q1.X, q2.Y - q1.Y); // size of explicit center square, for filling

            // some completely unnecessary points, we have rectangles here too!
            Rectangle r1 = new Rectangle(o1, s);
            Rectangle r2 = new Rectangle(q1, s);
            Rectangle center = new Rectangle(q1, s2);

            e.Graphics.FillRectangle(Intersection ? red_fill : green_fill, r1);
            e.Graphics.FillRectangle(Intersection ? red_fill : green_fill, r2);
            // This is filled after both outer squares so the overlap stays green even when
            // Intersection paints them red.
            e.Graphics.FillRectangle(green_fill, center);
            // Hatches go over the fills, and their transparent background lets the fill show
            // through.
            e.Graphics.FillRectangle(backward_hatch, r1);
            e.Graphics.FillRectangle(forward_hatch, r2);

            // Outlines are drawn last so no fill or hatch covers them.
            e.Graphics.DrawRectangle(Pens.Green, r1);
            e.Graphics.DrawRectangle(Pens.Green, r2);
        }

        /// <summary>
        /// On click, toggle between intersection and normal modes (provided Fixed == false)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Combiner_Click(object sender, EventArgs e)
        {
            // Fixed only blocks clicks, so setting Intersection from code still works.
            if (!Fixed)
            {
                Intersection = !Intersection;
                // Repaint so the new colour scheme shows.
                Invalidate();
            }
        }
    }
}

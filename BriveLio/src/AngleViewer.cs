/*
 * A WinForms gauge that draws a sensor reading as needles over a half-circle: a coloured sector
 * between the low and high thresholds, draggable handles that move those thresholds, optional
 * clickable cutoff rings, and an optional arc showing the range of readings seen so far. Positions
 * are handled in polar form, with x as radius in pixels and y as angle in degrees, where 0 to 180
 * runs across the half-circle. FacingRight rotates the gauge by 90 degrees and moves its origin to
 * the left side. Mouse down picks a handle or toggles a cutoff, move drags, and up releases. Each
 * threshold change goes through the Parameters setter, which clamps the values and repaints. The
 * radii are computed in Load, so they are only valid after the control has loaded.
 */
using System;
using System.Drawing.Drawing2D;
using static System.Math;
using System.Drawing;
using System.Windows.Forms;

namespace BriveLio
{
    public partial class AngleViewer : UserControl
    {
        /// <summary>
        /// Thresholds set by the user: low and high are angles, and hysteresis is both the minimum
        /// gap kept between them and the half-angle of each handle's black triangle.
        /// </summary>
        public struct ParameterState
        {
            public double hysteresis;
            public int low, high;
            public bool low_cutoff, high_cutoff;
            public bool cutoff_enabled;
        }

        /// <summary>
        /// Live reading: raw and damped are angles in degrees; on selects the main sector colour.
        /// </summary>
        public struct VariableState
        {
            public int raw;
            public int damped;
            public bool on;
            public bool top_off;
            public bool bottom_off;
        }
        /// <summary>
        /// Used both for screen points and for polar pairs, with x as the radius and y as the
        /// angle.
        /// </summary>
        public struct PointD
        {
            public double x;
            public double y;

            public PointD(Point p) { x = p.X; y = p.Y; }
            public PointD(PointF p) { x = p.X; y = p.Y; }
            public PointD (double x,double y) { this.x = x; this.y = y; }

            public static PointD operator+ (PointD pt, PointD ot)
            {
                return new PointD(pt.x + ot.x, pt.y + ot.y);
            }
            public static PointD operator-(PointD pt, PointD ot)
            {
                return new PointD(pt.x - ot.x, pt.y - ot.y);
            }
            public static implicit operator Point(PointD point)
            {
                // Each coordinate is floored, so (2.7, -0.5) becomes (2, -1).
                return new Point((int)Floor( point.x), (int)Floor( point.y));
            }
        }

        enum DragState { None, High, Low };


        /// <summary>
        /// Pixel radii derived from the control size in AngleViewer_Load.
        /// </summary>
        int reading_radius, grab_radius, sector_radius, sensor_length, sensor_width;
        int cutoff_lower_radius, cutoff_upper_radius;
        /// <summary>
        /// persistent_difference is half the length of each tick mark at the ends of the range arc.
        /// </summary>
        int persistent_difference, persistent_upper_radius;
        bool persistent = false;
        DragState drag_state = DragState.None;
        /// <summary>
        /// The pointer angle and the threshold value at mouse down; Drag adds the angular movement
        /// since then to the stored value.
        /// </summary>
        double drag_start_angle=0.0;
        int drag_start_value = 0;

        Pen damped_pen = new Pen(Brushes.DarkOrange, 3);
        Pen raw_pen = new Pen(Brushes.Blue, 1);
        Pen inactive_grab_pen = new Pen(Brushes.White, 1);
        Pen active_grab_pen = new Pen(Brushes.Yellow, 3);

        public AngleViewer()
        {
            InitializeComponent();
            // Starts the range empty so that nothing is drawn until readings arrive.
            ResetRange();
        }

        ParameterState parameters;
        public ParameterState Parameters
        {
            get
            {
                return parameters;
            }
            set
            {
                // EnforceInvariants compares against the current parameters to tell which end
                // moved, so it must run before the field is replaced.
                var new_parameters = value;
                EnforceInvariants(ref new_parameters);
                var redrawing = !state.Equals(new_parameters);

                parameters = new_parameters;
                if (redrawing) this.Invalidate();
            }
        }

        VariableState state;
        public VariableState State
        {
            get
            {
                return state;
            }
            set
            {
                var new_state = value;
                // The range update and the repaint only happen when the value actually differs.
                var redrawing = !state.Equals(new_state);
                state = new_state;
                if (redrawing) {
                    this.UpdateRange(state);
                    this.Invalidate();
                    }
            }
        }

        int RangeMin,RangeMax;
        /// <summary>
        /// MaxValue and MinValue mean "no sample yet"; the first UpdateRange then sets both to that
        /// damped value.
        /// </summary>
        void ResetRange()
        {
            RangeMin = int.MaxValue;
            RangeMax = int.MinValue;
        }

        public bool PersistentRange
        {
            get
            {
                return persistent;
            }
            set
            {
                // Switching the mode in either direction discards the recorded range.
                if ( value != persistent)
                {
                    ResetRange();
                    persistent= value;
                }
            }
        }

        /// <summary>
        /// Widens the recorded min and max to include the damped reading, but only while persistent
        /// mode is on.
        /// </summary>
        void UpdateRange(VariableState state)
        {
            if (PersistentRange)
            {
                if (RangeMin > state.damped) RangeMin=state.damped;
                if (RangeMax < state.damped) RangeMax=state.damped;
            }
        }

        void EnforceInvariants(ref ParameterState new_parameters )
        {
            // Enforce high - low >= 0
            if (new_parameters.high - new_parameters.hysteresis < new_parameters.low)
            {
                // Whichever end stayed put wins, and the moved end is pushed back to keep the
                // new hysteresis gap. For example, with hysteresis 5 and high 130, dragging
                // low to 128 gives low 125. If both ends changed, no adjustment is made.
                if (new_parameters.high == parameters.high)
                    new_parameters.low = new_parameters.high - (int)Round(new_parameters.hysteresis);
                else if (new_parameters.low == parameters.low)
                    new_parameters.high = new_parameters.low + (int)Round(new_parameters.hysteresis);
            }
            // Clamping runs after the gap adjustment and can shrink the gap near the ends: with
            // hysteresis 5 and high 2, low becomes -3 and is then clamped to 0.
            if (new_parameters.low < 0) new_parameters.low = 0;
            if (new_parameters.low > 180) new_parameters.low = 180;
            if (new_parameters.high < 0) new_parameters.high = 0;
            if (new_parameters.high > 180) new_parameters.high = 180;
        }



        /// <summary>
        /// Changing this does not repaint by itself.
        /// </summary>
        bool facing_right;
        public bool FacingRight { get => facing_right; set => facing_right=value; }

        PointD Origin
        {
            get {
                // Facing right, the origin sits on the left, sensor_width plus half of the width
                // left over by grab_radius in from the edge, and is centred vertically. Otherwise
                // it is centred horizontally, sensor_width above the bottom edge.
                if (FacingRight) return new PointD(ClientRectangle.X + sensor_width + (ClientRectangle.Width - grab_radius) / 2.0, ClientRectangle.Y + ClientRectangle.Height / 2.0);
                else return new PointD(ClientRectangle.X + ClientRectangle.Width / 2.0, ClientRectangle.Y + ClientRectangle.Height - 1 - sensor_width);
            }
        }

        /// <summary>
        /// Returns (radius, angle in degrees). y is negated because screen y grows downward.
        /// </summary>
        PointD ToPolar(PointD cartesian)
        {
            PointD rel = cartesian - Origin;

            double angle = Atan2(-rel.y, rel.x) * 180.0 / PI;
            // Atan2 gives -180 to 180, and this shifts the range to -90 to 270, so a point just
            // below the left horizontal reads about 181 rather than -179.
            if (angle < -90) angle += 360;
            double radius = Sqrt(rel.x * rel.x + rel.y * rel.y);
            // Facing right, pointing down gives 0, right gives 90 and up gives 180.
            if (FacingRight) return new PointD(radius, angle + 90);
            else return new PointD(radius, angle);       
        }

        /// <summary>
        /// Inverse of ToPolar: when not facing right, (10, 90) maps to 10 pixels straight above the
        /// origin.
        /// </summary>
        PointD ToCartesian(PointD polar)
        {
            double theta = polar.y;
            if (FacingRight) theta -= 90;
            theta *= PI / 180;

            return Origin + new PointD(polar.x * Cos(theta), -polar.x * Sin(theta));
        }

        private void AngleViewer_Load(object sender, EventArgs e)
        {
            // The gauge spans half the control's extent along the axis of its half-circle. For a
            // width of 230 and not facing right this gives grab_radius 115, sector_radius 57,
            // cutoff radii 35 and 42, persistent_difference 3 and persistent_upper_radius 78, all
            // with integer division.
            if (FacingRight)
                grab_radius = Height / 2;
            else
                grab_radius = Width / 2;
            sensor_length = grab_radius;
            sensor_width = 4;
            reading_radius = grab_radius;
            sector_radius = grab_radius / 2;
            cutoff_lower_radius = sector_radius * 5 / 8;
            cutoff_upper_radius = sector_radius * 3 / 4;

            persistent_difference = sector_radius / 16;
            persistent_upper_radius = sector_radius * 11 / 8;

            // Demo values; assigning through the setters also triggers a repaint.
            State = new VariableState() { raw = 90, damped = 100, on = true, top_off = false, bottom_off = false };
            Parameters = new ParameterState() { low = 45, high = 130 };
        }

        /// <summary>
        /// The handle line runs from 75% to 98% of grab_radius, using integer pixel maths.
        /// </summary>
        PointD GrabActiveStartPolar(int angle)
        {
            return new PointD(3 * grab_radius / 4, angle);
        }
        PointD GrabActiveEndPolar(int angle)
        {
            return new PointD(98 * grab_radius / 100, angle);
        }

        /// <summary>
        /// Hit test in polar form: within 3 degrees of the handle's angle, and no more than 5
        /// pixels inside or outside the handle line. Because the angle tolerance is in degrees, the
        /// hit band widens with the radius.
        /// </summary>
        bool IsCloseToActive(int angle,PointD p)
        {
            var start = GrabActiveStartPolar(angle);
            var end = GrabActiveEndPolar(angle);

            if (Abs( start.y - p.y) > 3) return false;
            if (start.x - p.x > 5) return false;
            if (p.x - end.x > 5) return false;
            return true;
        }

        /// <summary>
        /// True only when cutoffs are enabled and the point lies in the ring between the two cutoff
        /// radii, within the inclusive angle span.
        /// </summary>
        bool IsInsideCutoff(int lower,int upper,PointD p)
        {
            return Parameters.cutoff_enabled
                && p.x >= cutoff_lower_radius && p.x <= cutoff_upper_radius
                && p.y >= lower && p.y <= upper;
        }

        /// <summary>
        /// The high handle is tested first, so it wins where the two handles overlap. A click that
        /// misses both handles may instead toggle a cutoff flag.
        /// </summary>
        void SetDragState(Point p)
        {
            var polar = ToPolar(new PointD(p));
            drag_start_angle = polar.y;
            if (IsCloseToActive(Parameters.high, polar))
            {
                drag_state = DragState.High;
                drag_start_value = Parameters.high;
            }
            else if (IsCloseToActive(Parameters.low, polar))
            {
                drag_state = DragState.Low;
                drag_start_value = Parameters.low;
            }
            else
            {
                // You can't have both cutoffs at the same time, so there's no issue with the order in which we 
                // check IsInsideCutoff.
                ParameterState newParameters;
                if (IsInsideCutoff(0, Parameters.low, polar))
                {
                    newParameters= Parameters;
                    newParameters.low_cutoff = !newParameters.low_cutoff;
                    Parameters = newParameters;
                }
                if (IsInsideCutoff(Parameters.high, 180, polar))
                {
                    newParameters = Parameters;
                    newParameters.high_cutoff = !newParameters.high_cutoff;
                    Parameters = newParameters;
                }
            }
        }

        void DropDragState()
        {
            drag_state= DragState.None;
        }

        /// <summary>
        /// Called on every mouse move and does nothing unless a handle is held. For example, with a
        /// start value of 100 grabbed at 40.2 degrees and the pointer now at 47.9, high becomes 100
        /// + Floor(7.7) = 107 before clamping.
        /// </summary>
        void Drag(Point p)
        {
            var polar = ToPolar(new PointD(p));
            ParameterState newParameters;
            switch (drag_state)
            {
                case DragState.High:
                    newParameters = Parameters;
                    newParameters.high = drag_start_value + (int)Floor(polar.y - drag_start_angle);
                    Parameters = newParameters;
                    break;
                case DragState.Low:
                    newParameters = Parameters;
                    newParameters.low = drag_start_value + (int)Floor(polar.y - drag_start_angle);
                    Parameters = newParameters;
                    break;
            }
        }

        /// <summary>
        /// Converts gauge angles, which run counter-clockwise, to GDI+ angles, which run clockwise
        /// from the x axis. With low 45 and high 130, the pie starts at 230 and sweeps 85 degrees,
        /// covering gauge angles 45 to 130.
        /// </summary>
        void DrawSector(Graphics g, Brush brush, int radius, int start, int finish)
        {
            var origin = (Point)Origin;

            var offset = new Size(radius, radius);
            var sz = new Size(radius * 2, radius * 2);
            var r = new Rectangle(origin - offset, sz);

            var arc_size = start - finish;
            if (FacingRight) finish -= 90;
            // Both branches give the negated angle modulo 360, so -30 and 390 both become 30.
            if (finish < 0) finish = -finish; else finish = 360 - finish;
            g.FillPie(brush, r, finish, -arc_size);
        }

        /// <summary>
        /// Same angle conversion as DrawSector, but stroking an outline instead of filling.
        /// </summary>
        private void DrawArc(Graphics g, Pen pen, int radius, int start, int finish)
        {
            var origin = (Point)Origin;

            var offset = new Size(radius, radius);
            var sz = new Size(radius * 2, radius * 2);
            var r = new Rectangle(origin - offset, sz);

            var arc_size = start - finish;
            if (FacingRight) finish -= 90;
            if (finish < 0) finish = -finish; else finish = 360 - finish;
            g.DrawArc(pen, r, finish, -arc_size);
        }

        /// <summary>
        /// Draws a black wedge out to grab_radius, spanning hysteresis degrees on each side of the
        /// angle, then the handle line, drawn thick and yellow while it is being dragged.
        /// </summary>
        void DrawGrab(Graphics g, int angle,bool dragging)
        {
            Point[] pts = new Point[3] {
                Origin,
                ToCartesian(new PointD(grab_radius, angle - Parameters.hysteresis)),
                ToCartesian(new PointD(grab_radius, angle + Parameters.hysteresis)) };

            g.FillPolygon(Brushes.Black, pts);

            g.DrawLine(dragging ? active_grab_pen : inactive_grab_pen, ToCartesian(GrabActiveStartPolar(angle)), ToCartesian(GrabActiveEndPolar(angle)));
        }

        void DrawReading(Graphics g, bool damped,int angle)
        {
            // The damped needle runs from sector_radius out to reading_radius; the raw needle runs
            // from 2 pixels out to sector_radius, so the two never overlap.
            var start = ToCartesian(new PointD(damped ? sector_radius : 2, angle));
            var end=ToCartesian(new PointD(damped ? reading_radius : sector_radius, angle));
            if (damped)
                g.DrawLine(damped_pen,start,end);
            else
                g.DrawLine(raw_pen, start, end);
        }

        /// <summary>
        /// A grey bar centred on the origin: vertical and to its left when facing right, horizontal
        /// and below it otherwise.
        /// </summary>
        void DrawSensor(Graphics g)
        {
            var origin = (Point)Origin;

            Rectangle r = new Rectangle();
            if (FacingRight)
            {
                r.Location = new Point(origin.X - sensor_width, origin.Y - sensor_length / 2);
                r.Size = new Size(sensor_width, sensor_length);
            }
            else
            {
                r.Location = new Point(origin.X - sensor_length / 2, origin.Y);
                r.Size = new Size(sensor_length, sensor_width);
            }
            g.FillRectangle(Brushes.DarkGray, r);
        }

        void DrawRange(Graphics g)
        {
            // An arc from the lowest to the highest recorded damped angle, with a radial tick at
            // each end spanning persistent_difference on either side of the arc.
            DrawArc(g, Utils.RangePen, persistent_upper_radius, RangeMin, RangeMax);
            var a = ToCartesian(new PointD(persistent_upper_radius - persistent_difference, RangeMin));
            var b = ToCartesian(new PointD(persistent_upper_radius + persistent_difference, RangeMin));
            g.DrawLine(Utils.RangePen, a, b);
            a = ToCartesian(new PointD(persistent_upper_radius - persistent_difference, RangeMax));
            b = ToCartesian(new PointD(persistent_upper_radius + persistent_difference, RangeMax));
            g.DrawLine(Utils.RangePen, a, b);
        }


        private void AngleViewer_Paint(object sender, PaintEventArgs e)
        {
            // Drawing order matters because later shapes cover earlier ones.
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // draw the sector
            DrawSector(e.Graphics, State.on ? Brushes.LimeGreen : Brushes.Red, sector_radius, Parameters.low, Parameters.high);
            if (Parameters.cutoff_enabled)
            {
                // The coloured cutoff pies are drawn at the upper radius and then covered with
                // white at the lower radius, which leaves only a ring.
                DrawSector(e.Graphics, Parameters.high_cutoff ? Utils.ErrorBrush : Brushes.LightGreen, cutoff_upper_radius, Parameters.high, 180);
                DrawSector(e.Graphics, Parameters.low_cutoff ? Utils.ErrorBrush : Brushes.LightGreen, cutoff_upper_radius, 0, Parameters.low);
                DrawSector(e.Graphics, Brushes.White, cutoff_lower_radius, Parameters.high, 180);
                DrawSector(e.Graphics, Brushes.White, cutoff_lower_radius, 0, Parameters.low);
            }

            // Draw grabbable parameters
            DrawGrab(e.Graphics, Parameters.low,drag_state==DragState.Low);
            DrawGrab(e.Graphics, Parameters.high,drag_state==DragState.High);

            // Skipped while no samples have been recorded or while every sample had the same
            // value.
            if (RangeMax != RangeMin && RangeMax != int.MinValue)
                DrawRange(e.Graphics);

            // Draw damped reading
            DrawReading(e.Graphics, true, State.damped);
            DrawReading(e.Graphics, false, State.raw);

            // Draw the sensor
            DrawSensor(e.Graphics);
        }

        private void AngleViewer_Resize(object sender, EventArgs e)
        {
            // Only repaints; the radii set in Load are not recomputed.
            this.Invalidate();
        }

        /// <summary>
        /// Repaints so that the held handle switches to the active pen.
        /// </summary>
        private void AngleViewer_MouseDown(object sender, MouseEventArgs e)
        {
            SetDragState(e.Location);
            Invalidate();
        }

        /// <summary>
        /// Repaints so that the handle returns to the inactive pen.
        /// </summary>
        private void AngleViewer_MouseUp(object sender, MouseEventArgs e)
        {
            DropDragState();
            Invalidate();
        }

        private void AngleViewer_MouseMove(object sender, MouseEventArgs e)
        {
            Drag(e.Location);
        }
    }
}

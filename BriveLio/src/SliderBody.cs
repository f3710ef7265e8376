using System;
using System.Drawing;
using System.Windows.Forms;

namespace BriveLio
{
    /// <summary>
    /// Slider body is a slider with no 'artwork' around it
    /// (just a uniformly sized bar, with caption), thus fully
    /// stretchable!
    /// </summary>
    public partial class SliderBody : UserControl
    {
        /// <summary>
        /// Graphics
        /// </summary>
        int slider_width; // in pixels
        Pen inactive_grab_pen = new Pen(Brushes.Gray, 1);
        Pen active_grab_pen = new Pen(Brushes.Yellow, 3);

        /// <summary>
        /// Control min, max and current values
        /// </summary>
        int min, max, current_value;
        /// <summary>
        /// drag_start of -1 means no drag, and drag_value holds the value at mouse down.
        /// </summary>
        int drag_start, drag_value;

        public SliderBody()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Make sure current_value is within allowed [min; max] range
        /// </summary>
        void EnforceValueInvariant()
        {
            if (current_value > max)
                current_value = max;
            if (current_value < min)
                current_value = min;
        }

        /// <summary>
        /// Get/set value
        /// </summary>
        public int Value
        {
            get
            {
                return current_value;
            }

            set
            {
                int was = current_value;
                current_value = value;
                // Clamp first, then repaint only on an actual change.
                EnforceValueInvariant();
                if (current_value != was)
                    Invalidate();
            }
        }

        /// <summary>
        /// Given a value, return the X coordinate at which that must be painted
        /// </summary>
        protected int VisiblePosition(int value)
        {
            // This assumes min is 0 and needs Load to have run, since max - min is zero before
            // that. For a client width of 476, value 127 maps to 127*476/255 = 237.
            return ClientRectangle.X + value * ClientRectangle.Width / (max - min);
        }

        void StartDragging(MouseEventArgs e)
        {
            drag_start = e.X;
            drag_value = current_value;
        }

        void StopDragging()
        {
            drag_start = -1;
        }

        bool Dragging
        {
            get { return drag_start >= 0; }
        }

        /// <summary>
        /// Start dragging on mouse down
        /// </summary>
        void SliderBody_MouseDown(object sender, MouseEventArgs e)
        {
            // A press only grabs within twice the slider width (18 px at width 9) of the value
            // line, and is ignored elsewhere.
            if (Math.Abs(e.X - VisiblePosition(current_value)) < 2 * slider_width)
            {
                StartDragging(e);
                Invalidate();
            }
        }

        /// <summary>
        /// On mouse move, update drag position
        /// </summary>
        void SliderBody_MouseMove(object sender, MouseEventArgs e)
        {
            // Movement is relative to the press point, so the value does not jump to the cursor.
            // Moving 100 px on width 476 adds 100*255/476 = 53, and the setter clamps the result.
            if (Dragging)
                Value = drag_value + (e.X - drag_start) * (max - min) / ClientRectangle.Width;
        }

        /// <summary>
        /// Stop dragging on mouse up
        /// </summary>
        void SliderBody_MouseUp(object sender, MouseEventArgs e)
        {
            StopDragging();
            Invalidate();
        }

        /// <summary>
        /// Paint the slider and its grab line
        /// </summary>
        protected void SliderBody_Paint(object sender, PaintEventArgs e)
        {
            // Current slider
            Rectangle slider = ClientRectangle;
            slider.Width = slider_width;
            // Center the slider block on the value's position.
            slider.X = VisiblePosition(current_value) - slider_width / 2;
            e.Graphics.FillRectangle(Brushes.Black, slider);

            // Pointer at current value
            e.Graphics.DrawLine(Dragging ? active_grab_pen : inactive_grab_pen,
                new Point(VisiblePosition(current_value), 2),
                new Point(VisiblePosition(current_value), ClientRectangle.Height - 2));
        }

        void SliderBody_Load(object sender, EventArgs e)
        {
            // The range exists only from here on. A Value set earlier, such as the designer's 127,
            // is clamped against max 0 to 0, then replaced by 127.
            min = 0;
            max = 255;
            current_value = 127;
            slider_width = 9;
            // drag_start starts at 0, which Dragging would read as an active drag.
            StopDragging();
        }

        void SliderBody_Resize(object sender, EventArgs e)
        {
            // Positions scale with Width, so repaint on resize.
            Invalidate();
        }
    }
}

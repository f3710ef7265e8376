/*
 * Draws a two-lamp signal. When off, the upper lamp is red; when on, the lower lamp is lime green.
 * The unlit lamp is light gray. Lamp size and position come from the client area on every paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace BriveLio
{

  public partial class TrafficLights : UserControl
  {
    private bool on_;
    /// <summary>
    /// Invalidates only on an actual change, so repeated identical assignments cause no repaint.
    /// </summary>
    public bool On { get { return on_; } set { bool invalidate = value != on_; on_ = value; if (invalidate) this.Invalidate(); } }

    public TrafficLights()
    {
      InitializeComponent();
      this.DoubleBuffered = true;
    }

    private void TrafficLights_Paint(object sender, PaintEventArgs e)
    {
      e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

      // At the default 194 by 322 size, the offset is 12 and each circle is 170 wide. The lower
      // lamp starts at y 173.
      int offset = this.ClientRectangle.Width / 16;
      Point upperLeft = new Point(this.ClientRectangle.X + offset, this.ClientRectangle.Y + offset);
      Point lowerLeft = new Point(this.ClientRectangle.X + offset, this.ClientRectangle.Y + this.ClientRectangle.Height / 2 + offset);
      int ellipseWidth = this.ClientRectangle.Width - 2 * offset;
      Size ellipseSize = new Size(ellipseWidth, ellipseWidth);

      e.Graphics.FillEllipse(On ? Brushes.LightGray : Brushes.Red, new Rectangle(upperLeft, ellipseSize));
      e.Graphics.FillEllipse(On ? Brushes.LimeGreen : Brushes.LightGray, new Rectangle(lowerLeft, ellipseSize));
    }

    private void TrafficLights_Resize(object sender, EventArgs e)
    {
      // Lamp geometry depends on the client size, so the whole control must be redrawn after a
      // resize.
      this.Invalidate();
    }
  }

}

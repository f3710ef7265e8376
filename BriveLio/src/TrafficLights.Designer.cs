using System.Windows.Forms;

namespace BriveLio
{
  partial class TrafficLights
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // TrafficLights
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.Name = "TrafficLights";
      this.Size = new System.Drawing.Size(194, 322);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.TrafficLights_Paint);
      this.Resize += new System.EventHandler(this.TrafficLights_Resize);
      this.ResumeLayout(false);

    }

    #endregion
  }
}

/*
 * Slider body that paints a coloured bar beneath the base slider drawing. The bar runs from the
 * left edge to the position of Power. It is green or red depending on either the Valid flag or
 * whether Power has reached the slider's Value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BriveLio
{
	public class PowerSliderBody : SliderBody
	{
		int power_value;
		
		bool valid_flag;
		
		bool use_valid_flag;
		
		#region Component Designer generated code
		
		private IContainer components = null;
		
		public PowerSliderBody()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		#endregion
		
		public int Power
		{
			get
			{
				return power_value;
			}
			set
			{
				int old = power_value;
				power_value = value;
				if (power_value != old)
					Invalidate();
			}
		}
		
		public bool UseValidFlag
		{
			get { return use_valid_flag; }
			set { use_valid_flag = value; }
		}

		
		public bool Valid
		{
			get { return valid_flag; }
			set
			{
				bool changed = value != valid_flag;
				valid_flag = value;
				if (changed)
					Invalidate();
			}
		}


		
		void PowerSliderBody_Load(object sender, EventArgs e)
		{
			// Set directly rather than through Power, so this load default of 100 causes no
			// repaint of its own.
			power_value = 100;
		}

		void PowerSliderBody_Paint(object sender, PaintEventArgs e)
		{
			Rectangle box = ClientRectangle;
			box.Width = VisiblePosition (power_value) - box.X;
			// With UseValidFlag off, the colour follows the level: Power 100 against the designer
			// Value of 127 paints red, and Power 130 paints green.
			if (UseValidFlag ? Valid : power_value >= Value)
				e.Graphics.FillRectangle(Brushes.LimeGreen, box);
			else
				e.Graphics.FillRectangle(Brushes.Red, box);
			
			// Base painting runs last so the slider is drawn over the bar.
			SliderBody_Paint(sender, e);
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// PowerSliderBody
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.Font = new System.Drawing.Font ("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte ) (0)));
			this.Name = "PowerSliderBody";
			this.Size = new System.Drawing.Size(388, 40);
			this.Value = 127;
			this.Load += new System.EventHandler(PowerSliderBody_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(PowerSliderBody_Paint);
			this.ResumeLayout(false);
		}
		#endregion
	}
}

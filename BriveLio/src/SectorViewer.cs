/*
 * Panel of controls for one sector: a sensor combo, azimuth and elevation angle viewers, power and
 * damping sliders, and a pitch-adjust switch, all public so RecipeViewer can read and write them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BriveLio
{
	public class SectorViewer : UserControl
	{
		public AngleViewer Azimuth;
		public AngleViewer Elevation;
		public PowerSlider Power;
		public DampingSlider Damping;
		public ComboBox SensorCombo;
		public PitchAdjust PitchAdjust;
		
		/// <summary>
		/// Choosing a sensor closes and locks the combo, so RecipeViewer's later reads keep the
		/// choice.
		/// </summary>
		void SensorCombo_SelectedIndexChanged (object sender, EventArgs e)
		{
			SensorCombo.DroppedDown = false;
			SensorCombo.DropDownStyle = ComboBoxStyle.Simple;
			SensorCombo.Enabled = false;
		}

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;

		public SectorViewer() : base()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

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

		private void InitializeComponent()
		{
			this.SensorCombo = new System.Windows.Forms.ComboBox();
			this.PitchAdjust = new PitchAdjust();
			this.Elevation = new BriveLio.AngleViewer();
			this.Azimuth = new BriveLio.AngleViewer();
			this.Power = new BriveLio.PowerSlider();
			this.Damping = new BriveLio.DampingSlider();
			this.SuspendLayout();
			// 
			// SensorCombo
			// 
			this.SensorCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.SensorCombo.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.SensorCombo.FormattingEnabled = true;
			this.SensorCombo.Location = new System.Drawing.Point(60, 14);
			this.SensorCombo.Name = "SensorCombo";
			this.SensorCombo.Size = new System.Drawing.Size(193, 32);
			this.SensorCombo.TabIndex = 5;
			this.SensorCombo.SelectedIndexChanged += new System.EventHandler(SensorCombo_SelectedIndexChanged);
			// 
			// pitch_adjust
			// 
			this.PitchAdjust.Activated = false;
			this.PitchAdjust.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.PitchAdjust.BackColor = System.Drawing.Color.White;
			this.PitchAdjust.Location = new System.Drawing.Point(60, 543);
			this.PitchAdjust.Name = "PitchAdjust";
			this.PitchAdjust.Size = new System.Drawing.Size(193, 39);
			this.PitchAdjust.TabIndex = 6;
			// 
			// elevation
			// 
			this.Elevation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.Elevation.FacingRight = true;
			this.Elevation.Location = new System.Drawing.Point(-1, 239);
			this.Elevation.Name = "Elevation";
			this.Elevation.Size = new System.Drawing.Size(318, 203);
			this.Elevation.TabIndex = 4;
			// 
			// azimuth
			// 
			this.Azimuth.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.Azimuth.FacingRight = false;
			this.Azimuth.Location = new System.Drawing.Point(8, 52);
			this.Azimuth.Name = "Azimuth";
			this.Azimuth.Size = new System.Drawing.Size(300, 168);
			this.Azimuth.TabIndex = 3;
			// 
			// power
			// 
			this.Power.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.Power.BackColor = System.Drawing.Color.Transparent;
			this.Power.Location = new System.Drawing.Point(28, 455);
			this.Power.Name = "Power";
			this.Power.Power = 100;
			this.Power.Size = new System.Drawing.Size(258, 39);
			this.Power.TabIndex = 2;
			this.Power.Value = 127;
			// 
			// damping
			// 
			this.Damping.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.Damping.Location = new System.Drawing.Point(28, 500);
			this.Damping.Name = "Damping";
			this.Damping.Size = new System.Drawing.Size(258, 37);
			this.Damping.TabIndex = 1;
			this.Damping.Value = 128;
			// 
			// SectorViewer
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BorderStyle = BorderStyle.FixedSingle;
			this.Controls.Add(this.PitchAdjust);
			this.Controls.Add(this.SensorCombo);
			this.Controls.Add(this.Elevation);
			this.Controls.Add(this.Azimuth);
			this.Controls.Add(this.Power);
			this.Controls.Add(this.Damping);
			this.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.Name = "SectorViewer";
			this.Size = new System.Drawing.Size(316, 588);
			this.ResumeLayout(false);

		}
		#endregion
	}
}

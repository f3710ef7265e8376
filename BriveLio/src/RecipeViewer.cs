/*
 * Edits one Recipe through three SectorViewer panels, a timeout control and two combiners, and
 * mirrors live RecipeState readings onto them. Setting CurrentRecipe pushes the recipe into the
 * controls. A 100 ms PeriodicAction then reads the controls back into a copy of the recipe on each
 * tick and hands it to Modules.RecipeList when sensors change, when settings differ or when 3.5 s
 * have passed, and it kicks the server every 15 s. Readings arrive through a Callback registered
 * with Modules.Server on the first tick and are forwarded with BeginInvoke to the control's
 * thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Zaltario.BriveLioInterop;

namespace BriveLio
{
	public class RecipeViewer : UserControl
	{
        PeriodicAction Timer;
        SectorViewer Sector0;
        SectorViewer Sector1;
        SectorViewer Sector2;
		Timeout timeout;
		TrafficLights traffic_lights;
		Combiner Combiner1;
		Combiner Combiner2;
		
		public Protocol ProtocolTrace;
		
		List <uint> loaded_sensors = new List<uint>();
		/// <summary>
		/// Both stamps start at DateTime.MinValue, so the first tick after a recipe is set sends a
		/// tweak and a kick at once.
		/// </summary>
		DateTime last_tweak = new DateTime ();
		DateTime last_kick = new DateTime ();
		Recipe current_recipe = null;

		public List <uint> LoadedSensors {
			get { return loaded_sensors; }
		}
		
		/// <summary>
		/// Reads back only Sector0's azimuth setting but writes all six angle viewers, so they stay
		/// in step only when set through here.
		/// </summary>
		public bool PersistentRange {
			get { return Sector0.Azimuth.PersistentRange; }
			set
			{
				Sector0.Azimuth.PersistentRange = value;
				Sector1.Azimuth.PersistentRange = value;
				Sector2.Azimuth.PersistentRange = value;
				Sector0.Elevation.PersistentRange = value;
				Sector1.Elevation.PersistentRange = value;
				Sector2.Elevation.PersistentRange = value;
			}
		}

		public Recipe CurrentRecipe {
			get { return current_recipe; }
			set
			{
				current_recipe = value;
				if (current_recipe == null)
				{
					Visible = false;
					return;
				}
				
				Visible = true;
				last_tweak = new DateTime();
				last_kick = new DateTime();
				ViewRecipe (current_recipe);
			}
		}
		
		/// <summary>
		/// Only the combo whose index equals the number of sensors already in the recipe is
		/// editable. With sensors in sectors 0 and 1 the count is 2, so only Sector2's combo opens;
		/// it lists loaded sensors not yet in this recipe that are below the per-sensor recipe
		/// limit.
		/// </summary>
		void ViewSensorOptions (List <uint> recipe_sensors, ComboBox combo, int index)
		{
			combo.Items.Clear();
			if (recipe_sensors.Count == index)
			{
				combo.DropDownStyle = ComboBoxStyle.DropDown;
				foreach (uint id in Modules.RecipeList.LoadedSensors)
					if (!recipe_sensors.Contains (id) &&
					    Modules.RecipeList.SensorRecipeCount(id) < Modules.RecipeList.MaxSensorRecipes)
						combo.Items.Add (Utils.ID2MAC (id));
				combo.Enabled = true;
			}
			else
			{
				combo.DropDownStyle = ComboBoxStyle.Simple;
				combo.Enabled = false;
			}
		}

		void CollectRecipeSensor (List<uint> recipe_sensors, Sector sector)
		{
			if (sector.sensor_ != 0)
				recipe_sensors.Add (sector.sensor_);
		}
		
		void ViewRecipe (Recipe recipe)
		{
			// Cutoffs can be edited only while sector 1 has a sensor and the two sectors are not
			// combined as an intersection; sector 2 never gets them.
			bool cutoff_enabled = recipe.sector1_.sensor_ != 0 && (recipe.mode_ & Mode.COMBINE_0_AND_1) == 0;
			ViewSector (Sector0, recipe.sector0_, (recipe.mode_ & Mode.CUTOFF_MAX_0) != 0, (recipe.mode_ & Mode.CUTOFF_MIN_0) != 0, cutoff_enabled, (recipe.mode_ & Mode.AZIMUTH_ADJUST_0) != 0);
			ViewSector (Sector1, recipe.sector1_, (recipe.mode_ & Mode.CUTOFF_MAX_1) != 0, (recipe.mode_ & Mode.CUTOFF_MIN_1) != 0, cutoff_enabled, (recipe.mode_ & Mode.AZIMUTH_ADJUST_1) != 0);
			ViewSector (Sector2, recipe.sector2_, false, false, false, (recipe.mode_ & Mode.AZIMUTH_ADJUST_2) != 0);
			timeout.Value = recipe.timeout_;
			
			List<uint> recipe_sensors = new List<uint>();
			CollectRecipeSensor (recipe_sensors, recipe.sector0_);
			CollectRecipeSensor (recipe_sensors, recipe.sector1_);
			CollectRecipeSensor (recipe_sensors, recipe.sector2_);
			
			ViewSensorOptions (recipe_sensors, Sector0.SensorCombo, 0);
			ViewSensorOptions (recipe_sensors, Sector1.SensorCombo, 1);
			ViewSensorOptions (recipe_sensors, Sector2.SensorCombo, 2);
			
			Combiner1.Visible = recipe.sector1_.sensor_ != 0;
			Combiner2.Visible = recipe.sector2_.sensor_ != 0;
			Combiner1.Intersection = (recipe.mode_ & Mode.COMBINE_0_AND_1) != 0;
		}
		
		/// <summary>
		/// A sector with sensor 0 shows only an empty combo. Otherwise the recipe's angle ranges,
		/// damping, power and pitch-adjust flag are copied into the panel.
		/// </summary>
		void ViewSector (SectorViewer viewer, Sector sector, bool cutoff_max, bool cutoff_min, bool cutoff_enabled, bool pitch_adjust)
		{
			if (sector.sensor_ == 0)
			{
				viewer.SensorCombo.Text = "";
				viewer.Azimuth.Visible = false;
				viewer.Elevation.Visible = false;
				viewer.Damping.Visible = false;
				viewer.Power.Visible = false;
				viewer.PitchAdjust.Visible = false;
				return;
			}
			
			viewer.SensorCombo.Text = Utils.ID2MAC (sector.sensor_);
			viewer.Azimuth.Visible = true;
			viewer.Elevation.Visible = true;
			viewer.Damping.Visible = true;
			viewer.Power.Visible = true;
			viewer.PitchAdjust.Visible = true;

			AngleViewer.ParameterState params_ = new AngleViewer.ParameterState();

            params_.high = sector.azimuth1_;
			params_.low = sector.azimuth0_;
			// Hysteresis is a fixed display value per axis, 2.5 for azimuth and 3.5 for elevation,
			// and ExtractSector does not read it back.
			params_.hysteresis = 2.5;
			params_.low_cutoff = cutoff_min;
			params_.high_cutoff = cutoff_max;
			params_.cutoff_enabled = cutoff_enabled;
			viewer.Azimuth.Parameters = params_;

            params_.high = sector.elevation1_;
			params_.low = sector.elevation0_;
			params_.hysteresis = 3.5;
			params_.low_cutoff = false;
			params_.high_cutoff = false;
			params_.cutoff_enabled = false;
			viewer.Elevation.Parameters = params_;

			viewer.Damping.Value = sector.damping_;
			viewer.Power.Value = sector.rssi_;
			viewer.PitchAdjust.Activated = pitch_adjust;
		}
		
		/// <summary>
		/// Rebuilds mode_ from scratch. Intersection mode and the cutoff bits exclude each other,
		/// cutoff bits are kept only while sector 1 has a sensor, and the pitch-adjust bits are
		/// added in every case.
		/// </summary>
		void ExtractRecipe (Recipe recipe)
		{
			bool a0_max_cutoff, a0_min_cutoff;
			bool pitch_adjust_0;
			
			ExtractSector (Sector0, recipe.sector0_, out a0_max_cutoff, out a0_min_cutoff, out pitch_adjust_0);
			
			bool a1_max_cutoff, a1_min_cutoff;
			bool pitch_adjust_1;
			
			ExtractSector (Sector1, recipe.sector1_, out a1_max_cutoff, out a1_min_cutoff, out pitch_adjust_1);
			
			bool a2_max_cutoff, a2_min_cutoff;
			bool pitch_adjust_2;
			
			ExtractSector (Sector2, recipe.sector2_, out a2_max_cutoff, out a2_min_cutoff, out pitch_adjust_2);
			
			recipe.timeout_ = timeout.Value;
			recipe.mode_ = 0;
			
			// sector1_.sensor_ here is the value ExtractSector just took from the combo, so
			// clearing that combo also drops the combine and cutoff bits.
			if (recipe.sector1_.sensor_ != 0)
			{
				if (Combiner1.Intersection)
					recipe.mode_ = Mode.COMBINE_0_AND_1;
				else
				{
				  recipe.mode_ = 0;
				  recipe.mode_ |= a0_max_cutoff ? Mode.CUTOFF_MAX_0 : (byte)0;
				  recipe.mode_ |= a1_max_cutoff ? Mode.CUTOFF_MAX_1 : (byte)0;
				  recipe.mode_ |= a0_min_cutoff ? Mode.CUTOFF_MIN_0 : (byte)0;
				  recipe.mode_ |= a1_min_cutoff ? Mode.CUTOFF_MIN_1 : (byte)0;
				}
			}
			else
				recipe.mode_ = 0;
			recipe.mode_ |= pitch_adjust_0 ? Mode.AZIMUTH_ADJUST_0 : (byte)0;
			recipe.mode_ |= pitch_adjust_1 ? Mode.AZIMUTH_ADJUST_1 : (byte)0;
			recipe.mode_ |= pitch_adjust_2 ? Mode.AZIMUTH_ADJUST_2 : (byte)0;
			
			if ((Mode.AZIMUTH_ADJUST_0 & recipe.mode_) != 0)
			{
				System.Diagnostics.Debug.WriteLine ("Pitch adjust selected: {0}, {1}, {2}",
				                                    pitch_adjust_0, pitch_adjust_1, pitch_adjust_2);
			}
		}
		
		/// <summary>
		/// Copies the panel back into the sector, narrowing each angle to a byte, and returns the
		/// cutoff and pitch-adjust choices for ExtractRecipe to pack into mode_.
		/// </summary>
		void ExtractSector (SectorViewer viewer, Sector sector,
		                    out bool max_cutoff, out bool min_cutoff,
		                    out bool pitch_adjust)
		{
			AngleViewer.ParameterState params_ = viewer.Azimuth.Parameters;
            sector.azimuth1_ = (byte)(params_.high);
            sector.azimuth0_ = (byte)(params_.low);
			max_cutoff = params_.high_cutoff;
			min_cutoff = params_.low_cutoff;
			params_ = viewer.Elevation.Parameters;
            sector.elevation1_ = (byte)(params_.high);
            sector.elevation0_ = (byte)(params_.low);
			sector.damping_ = viewer.Damping.Value;
			sector.rssi_ = viewer.Power.Value;
			pitch_adjust = viewer.PitchAdjust.Activated;
			
			// Text typed into an open combo that matches no offered entry is discarded before
			// conversion; a disabled combo keeps the text it already shows.
			if (viewer.SensorCombo.Enabled && viewer.SensorCombo.Text != "" &&
			    !viewer.SensorCombo.Items.Contains (viewer.SensorCombo.Text))   // User didn't select, must be bad value
				viewer.SensorCombo.Text = "";
			sector.sensor_ = Utils.MAC2ID (viewer.SensorCombo.Text);
		}
		
		void ViewRecipeState (RecipeState state)
		{
			ViewSectorState (Sector0, state.sector0_);
			ViewSectorState (Sector1, state.sector1_);
			ViewSectorState (Sector2, state.sector2_);
			
			traffic_lights.On = state.on_;
		}
		
		/// <summary>
		/// The off markers are always cleared. Only the raw and damped angles, their on flags and
		/// the received signal level are shown.
		/// </summary>
		void ViewSectorState (SectorViewer viewer, SectorState state)
		{
			AngleViewer.VariableState var_ = new AngleViewer.VariableState();

            var_.raw = state.raw_az_;
			var_.damped = state.az_;
			var_.bottom_off = false;
			var_.top_off = false;
			var_.on = state.az_on_;
			viewer.Azimuth.State = var_;

            var_.raw = state.raw_el_;
			var_.damped = state.el_;
			var_.bottom_off = false;
			var_.top_off = false;
			var_.on = state.el_on_;
			viewer.Elevation.State = var_;
			
			viewer.Power.Power = state.rssi_;
		}

		delegate void EventDelegate (RecipeState state);
		
		void Event (RecipeState state)
		{
			if (CurrentRecipe != null)
				ViewRecipeState (state);
		}
		
		/// <summary>
		/// Adapter handed to Modules.Server; each Value call is forwarded to the owning viewer.
		/// </summary>
		class Callback : CallbackHandler
		{
			RecipeViewer Viewer;
			
			public override void Value (RecipeState state)
			{
				Viewer.InvokeEvent(state);
			}
			
			public Callback (RecipeViewer viewer)
			{
                Viewer = viewer;
			}
		}
		
		/// <summary>
		/// BeginInvoke queues Event on the control's own thread and returns at once, so the caller
		/// does not wait for the display update.
		/// </summary>
		void InvokeEvent (RecipeState state)
		{
			BeginInvoke (new EventDelegate (Event), new object [] { state });
		}

        Callback callback = null;

        void RecipeViewer_Load(object sender, EventArgs e)
		{
			Timer = new PeriodicAction(new TimeSpan(0, 0, 0, 0, 100));
			Timer.Triggered += new PeriodicAction.TimedAction(Timer_Triggered);
        }

        /// <summary>
        /// Copies CurrentRecipe, fills the copy from the controls and compares the two;
        /// CurrentRecipe itself is not replaced here. A sensor change is reported on its own for
        /// that tick. Otherwise a changed copy is sent at once, and an unchanged one is resent once
        /// 3.5 s have passed since the last send; for example, a tweak at 10.0 s is repeated on the
        /// first tick after 13.5 s.
        /// </summary>
        void Timer_Triggered(DateTime now)
		{
			if (callback == null)
			{
				callback = new Callback (this);
				Modules.Server.SetCallback (callback);
			}
			
			if (CurrentRecipe != null)
			{
				Recipe recipe = new Recipe (CurrentRecipe);
				ExtractRecipe (recipe);
                if (recipe.SensorsAreDifferent(CurrentRecipe))
                {
                    Modules.RecipeList.RecipeViewerSensorAdded(recipe);
                }
                else
                {
                    if (recipe.Compare(CurrentRecipe) != 0 ||
                        (last_tweak + new TimeSpan(0, 0, 0, 3, 500) < now))
                    {
                        Modules.RecipeList.RecipeViewerSensorTweaked(recipe);
                        last_tweak = now;
                    }

                    // The kick uses CurrentRecipe, not the edited copy, and repeats every 15 s
                    // while sensors are unchanged.
                    if (last_kick + new TimeSpan(0, 0, 0, 15, 0) < now)
                    {
                        Modules.Server.Kick(CurrentRecipe);
                        last_kick = now;
                    }
                }
			}
		}

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;

		public RecipeViewer()
		{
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
			this.ProtocolTrace = new BriveLio.Protocol();
			this.Combiner2 = new BriveLio.Combiner();
			this.Combiner1 = new BriveLio.Combiner();
			this.traffic_lights = new BriveLio.TrafficLights();
			this.timeout = new BriveLio.Timeout();
			this.Sector2 = new BriveLio.SectorViewer();
			this.Sector1 = new BriveLio.SectorViewer();
			this.Sector0 = new BriveLio.SectorViewer();
			this.SuspendLayout();
			// 
			// ProtocolTrace
			// 
			this.ProtocolTrace.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.ProtocolTrace.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ProtocolTrace.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ProtocolTrace.Location = new System.Drawing.Point(1181, 351);
			this.ProtocolTrace.Name = "ProtocolTrace";
			this.ProtocolTrace.Size = new System.Drawing.Size(148, 148);
			this.ProtocolTrace.TabIndex = 7;
			// 
			// combiner2
			// 
			this.Combiner2.Fixed = true;
			this.Combiner2.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.Combiner2.Intersection = true;
			this.Combiner2.Location = new System.Drawing.Point(735, 230);
			this.Combiner2.Name = "Combiner2";
			this.Combiner2.Size = new System.Drawing.Size(90, 99);
			this.Combiner2.TabIndex = 6;
			// 
			// combiner1
			// 
			this.Combiner1.Fixed = false;
			this.Combiner1.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.Combiner1.Intersection = false;
			this.Combiner1.Location = new System.Drawing.Point(320, 230);
			this.Combiner1.Name = "Combiner1";
			this.Combiner1.Size = new System.Drawing.Size(90, 99);
			this.Combiner1.TabIndex = 5;
			// 
			// traffic_lights
			// 
			this.traffic_lights.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.traffic_lights.Location = new System.Drawing.Point(1181, 7);
			this.traffic_lights.Name = "traffic_lights";
			this.traffic_lights.On = false;
			this.traffic_lights.Size = new System.Drawing.Size(148, 304);
			this.traffic_lights.TabIndex = 4;
			// 
			// timeout
			// 
			this.timeout.BackColor = System.Drawing.Color.White;
			this.timeout.Location = new System.Drawing.Point(1166, 542);
			this.timeout.Name = "timeout";
			this.timeout.Size = new System.Drawing.Size(171, 51);
			this.timeout.TabIndex = 3;
			this.timeout.Value = 0;
			// 
			// sector2
			// 
			this.Sector2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Sector2.Location = new System.Drawing.Point(839, 7);
			this.Sector2.Name = "Sector2";
			this.Sector2.Size = new System.Drawing.Size(298, 586);
			this.Sector2.TabIndex = 2;
			// 
			// sector1
			// 
			this.Sector1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Sector1.Location = new System.Drawing.Point(423, 7);
			this.Sector1.Name = "Sector1";
			this.Sector1.Size = new System.Drawing.Size(298, 586);
			this.Sector1.TabIndex = 1;
			// 
			// sector0
			// 
			this.Sector0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Sector0.Location = new System.Drawing.Point(7, 7);
			this.Sector0.Name = "Sector0";
			this.Sector0.Size = new System.Drawing.Size(298, 586);
			this.Sector0.TabIndex = 0;
			// 
			// RecipeViewer
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.ProtocolTrace);
			this.Controls.Add(this.Combiner2);
			this.Controls.Add(this.Combiner1);
			this.Controls.Add(this.traffic_lights);
			this.Controls.Add(this.timeout);
			this.Controls.Add(this.Sector2);
			this.Controls.Add(this.Sector1);
			this.Controls.Add(this.Sector0);
			this.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.Name = "RecipeViewer";
			this.Size = new System.Drawing.Size(1340, 695);
			this.Load += new System.EventHandler(RecipeViewer_Load);
			this.ResumeLayout(false);

		}
		#endregion
	}
}

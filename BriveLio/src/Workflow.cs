/*
 * Tracks per-sensor commissioning progress and shows it on six step indicators of a commissioning
 * panel. Callers pass a sensor's IP assignment flags to SensorHasAssignment or
 * UpdateWorkflowState, which turn them into a Sequence of six step states. UpdateVisualization
 * then copies one sensor's step states, by index, onto the six Visualization objects and redraws
 * them. Step i of every Sequence is shown by Labels[i], so both lists must stay at six entries in
 * the same order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Zaltario.BriveLioInterop;

namespace BriveLio
{
   public partial class Workflow
   {
      // maps dhcp_ack, config-send, etc. to visualization step descriptors
      private List<Visualization> Labels = new List<Visualization>();

      // maps sensor id to sequence state for visualization panel
      private SortedDictionary<uint, Sequence> Sensors = new SortedDictionary<uint, Sequence>();

      /// <summary>
      /// The order here sets which panel controls show which step, matching the Step order built in
      /// Sequence.
      /// </summary>
      public Workflow(SensorCommissioningPanel panel)
      {
         Labels.Add(new Visualization(panel.step1, panel.progress1, panel.tick1));
         Labels.Add(new Visualization(panel.step2, panel.progress2, panel.tick2));
         Labels.Add(new Visualization(panel.step3, panel.progress3, panel.tick3));
         Labels.Add(new Visualization(panel.step4, panel.progress4, panel.tick4));
         Labels.Add(new Visualization(panel.step5, panel.progress5, panel.tick5));
         Labels.Add(new Visualization(panel.step6, panel.progress6, panel.tick6));
      }

      public void UpdateVisualization(uint sensor)
      {
         // Unknown sensors leave the panel as it was, showing whatever sensor was drawn last.
         if (!Sensors.ContainsKey(sensor))
            return;

         List<Step> steps = Sensors[sensor].Steps;

         // Labels must have at least as many entries as steps, or indexing throws; both are six.
         for (int i = 0; i < steps.Count; i++)
         {
            Labels[i].State = steps[i].State;
            Labels[i].Display();
         }
      }

      // turn flag states into visualization states (running, completed, failed, waiting)
      private class Sequence
      {
         /// <summary>
         /// The edited_ flag forces the data entry, DHCP, config and network steps back to Waiting,
         /// but not the firmware and software steps.
         /// </summary>
         public void UpdateState(IP assignment)
         {
            Steps[0].UpdateState(assignment.send_dhcp_ && !assignment.edited_);
            Steps[1].UpdateState(assignment.dhcp_acked_ && !assignment.edited_);
            Steps[2].UpdateState(assignment.config_sent_ && !assignment.edited_);
            Steps[3].UpdateState(assignment.fw_flashed_);
            Steps[4].UpdateState(assignment.sw_flashed_);
            Steps[5].UpdateState(assignment.nw_flashed_ && !assignment.edited_);

            // Only the first Waiting step becomes Running, even if later steps already succeeded.
            // Example: send_dhcp_ and dhcp_acked_ true, config_sent_ false, edited_ false gives
            // Succeeded, Succeeded, Running, then Waiting for the rest. Because every call first
            // resets that step to Waiting, each update restarts its timeout clock.
            for (int i = 0; i < 6; i++)
            {
               if (Steps[i].State == State.Waiting)
               {
                  Steps[i].Start();
                  break;
               }
            }
         }

         public List<Step> Steps = new List<Step>();

         public Sequence(IP assignment)
         {
            Steps.Add(new Step("Data entry", TimeSpan.MaxValue));
            Steps.Add(new Step("DHCP ack", TimeSpan.MaxValue));
            // Timeouts are measured from Start; MaxValue steps can never exceed it, so they never
            // fail by timeout.
            Steps.Add(new Step("Config send", new System.TimeSpan(0, 0, 4)));
            Steps.Add(new Step("Store firmware", new System.TimeSpan(0, 0, 30)));
            Steps.Add(new Step("Store software", new System.TimeSpan(0, 1, 00)));
            Steps.Add(new Step("Store network", new System.TimeSpan(0, 2, 00)));
            UpdateState(assignment);
         }
      }

      // a processing step in configuring one or more sensors
      private class Step
      {
         private TimeSpan timeout;
         private DateTime started;
         private State state;

         public State State
         {
            get
            {
               return state;
            }
         }

         public void Start()
         {
            state = State.Running;
            started = System.DateTime.UtcNow;
         }

         public void CheckTimeout()
         {
            // Only a Running step can fail; a step that succeeded or is still waiting keeps its
            // state.
            if (state == State.Running && DateTime.UtcNow - started > timeout)
               state = State.Failed;
         }

         public void UpdateState(bool completed)
         {
            state = completed ? State.Succeeded : State.Waiting;
         }

         public Step(string name, TimeSpan timeout)
         {
            this.timeout = timeout;
         }
      }

      private enum State : int
      {
         Waiting,
         Running,
         Succeeded,
         Failed
      }

      /// <summary>
      /// Sensor id 0 is ignored; the first assignment for a sensor creates its Sequence and later
      /// ones update it.
      /// </summary>
      public void SensorHasAssignment(uint sensor, IP assignment)
      {
         if (sensor == 0)
            return;

         if (!Sensors.ContainsKey(sensor))
         {
            Sensors[sensor] = new Sequence(assignment);
         }
         else
         {
            Sensors[sensor].UpdateState(assignment);
         }
      }

      /// <summary>
      /// Unlike SensorHasAssignment, this never creates a Sequence, so unknown sensors are skipped.
      /// </summary>
      public void UpdateWorkflowState(uint sensor, IP assignment)
      {
         if (!Sensors.ContainsKey(sensor))
            return;

         Sensors[sensor].UpdateState(assignment);
      }
   }

   public partial class Workflow
   {
      private class Visualization
      {
         private System.Windows.Forms.Label label;

         private System.Windows.Forms.Control cursor;

         private System.Windows.Forms.Label tick;

         private State state;

         public State State
         {
            get { return state; }
            set { state = value; }
         }

         public void Display()
         {
            // Colours are reset first so that the gray of Waiting or the red of Failed does not
            // persist into another state.
            label.ForeColor = Color.Black;
            tick.ForeColor = Color.LimeGreen;
            cursor.ForeColor = Color.OrangeRed;

            switch (State)
            {
            case State.Waiting:
               label.Visible = true;
               label.ForeColor = Color.Gray;
               cursor.Visible = false;
               tick.Visible = false;
               break;
            case State.Running:
               label.Visible = true;
               cursor.Visible = true;
               tick.Visible = false;
               break;
            case State.Succeeded:
               label.Visible = true;
               cursor.Visible = false;
               tick.Visible = true;
               break;
            case State.Failed:
               label.Visible = true;
               label.ForeColor = Color.Red;
               cursor.Visible = false;
               tick.Visible = false;
               break;
            }
         }

         public Visualization(Label label, Control cursor, Label tick)
         {
            this.label = label;
            this.cursor = cursor;
            this.tick = tick;
         }
      }
   }
}

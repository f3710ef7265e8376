/*
 * Checks the program's small helpers and controls on their own, without starting the program: the
 * Utils conversions and checks, PeriodicAction timing, the Timeout text box, the AngleViewer limit
 * rules and the commissioning Workflow steps. Each test builds its objects directly and feeds them
 * fixed inputs, so no server and no second UI thread is involved.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BriveLio;
using Xunit;
using Zaltario.BriveLioInterop;

namespace BriveLio.Tests
{
	public class UtilsTests
	{
		[Fact]
		public void MacAndSensorIdConvertBothWays()
		{
			// The id fills the last three bytes after 00:11:CE. Zero gives an empty string, and
			// hex digits are accepted in either letter case.
			Assert.Equal("00:11:CE:12:34:56", Utils.ID2MAC(0x123456));
			Assert.Equal("", Utils.ID2MAC(0));
			Assert.Equal(0x123456u, Utils.MAC2ID("00:11:CE:12:34:56"));
			Assert.Equal(0xD40001u, Utils.MAC2ID("00:11:ce:d4:00:01"));
			// Too short, or a character that is not a hex digit, gives 0.
			Assert.Equal(0u, Utils.MAC2ID("00:11:CE:12:34"));
			Assert.Equal(0u, Utils.MAC2ID("00:11:CE:12:3#:56"));
		}

		[Fact]
		public void TagsConvertAndValidate()
		{
			// ID2TAG writes all eight bytes with colons, and TAG2ID reads a tag with or without
			// colons.
			Assert.Equal("00:00:00:00:00:00:00:01", Utils.ID2TAG(1));
			Assert.Equal("", Utils.ID2TAG(0));
			Assert.Equal(0x0011CED400000001UL, Utils.TAG2ID("00:11:CE:D4:00:00:00:01"));
			Assert.Equal(0x0011CED400000001UL, Utils.TAG2ID("0011ced400000001"));
			// A short tag is padded on the right.
			Assert.Equal(0x1200000000000000UL, Utils.TAG2ID("12"));

			// An empty tag passes, eight digits fail and sixteen digits pass.
			Assert.True(Utils.ValidTag(""));
			Assert.True(Utils.ValidTag("0011ced400000001"));
			Assert.False(Utils.ValidTag("0011ced4"));
			// A character that is not a hex digit, or a seventeenth digit, makes it invalid.
			Assert.False(Utils.ValidTag("0011ced40000000g"));
			Assert.False(Utils.ValidTag("00:11:CE:D4:00:00:00:01:2"));
		}

		[Fact]
		public void AddressesConvertAndValidate()
		{
			// IP2INT matches Server.Address byte for byte. INT2IP gives the fallback text for 0,
			// and IP2INT gives 0 for text that is not an address.
			uint address = Utils.IP2INT("192.168.1.10");
			Assert.Equal(Server.Address(192, 168, 1, 10), address);
			Assert.Equal("192.168.1.10", Utils.INT2IP(address, "none"));
			Assert.Equal("none", Utils.INT2IP(0, "none"));
			Assert.Equal(0u, Utils.IP2INT("not an address"));

			Assert.True(Utils.ValidIPAddress("10.0.0.1"));
			Assert.False(Utils.ValidIPAddress("10.1"));
			Assert.False(Utils.ValidIPAddress("10.0.0.256"));

			// The helper both colours the box and sets the flag through ref. Three parts give
			// false and the error colour, and four parts give true and white.
			TextBox box = new TextBox();
			bool valid = true;
			box.Text = "10.0.0";
			Utils.UpdateIPAddressValidity(box, ref valid);
			Assert.False(valid);
			Assert.Equal(Utils.ErrorColor, box.BackColor);
			box.Text = "10.0.0.1";
			Utils.UpdateIPAddressValidity(box, ref valid);
			Assert.True(valid);
			Assert.Equal(Color.White, box.BackColor);
		}
	}

	public class PeriodicActionTests
	{
		[Fact]
		public void FiresAtOnceThenOnlyAfterMoreThanTheInterval()
		{
			// With a 15 s interval, the first tick fires. Ticks at 10 s and at exactly 15 s do
			// not, since the gap must exceed the interval. The tick at 15.1 s fires and becomes
			// LastAction.
			PeriodicAction action = new PeriodicAction(TimeSpan.FromSeconds(15));
			int fired = 0;
			action.Triggered += now => fired++;
			DateTime start = new DateTime(2026, 1, 1, 12, 0, 0, DateTimeKind.Utc);

			action.Tick(start);
			Assert.Equal(1, fired);
			action.Tick(start.AddSeconds(10));
			action.Tick(start.AddSeconds(15));
			Assert.Equal(1, fired);
			action.Tick(start.AddSeconds(15.1));
			Assert.Equal(2, fired);
			Assert.Equal(start.AddSeconds(15.1), action.LastAction);
		}
	}

	public class TimeoutTests
	{
		[Fact]
		public void TextIsAcceptedOnlyInItsTwoFormsAboveZero()
		{
			// Value is in tenths, so 30 shows as 3.0 and the text 4 sets 40. Numbers are formatted
			// with the current culture so that the decimal separator matches the one the box
			// parses.
			Timeout timeout = new Timeout();
			TextBox text = (TextBox)timeout.Controls.Find("text", true)[0];
			timeout.Value = 30;
			Assert.Equal(3.0f.ToString("F1"), text.Text);

			text.Text = "4";
			Assert.Equal(40, timeout.Value);
			Assert.Equal(Color.White, text.BackColor);

			// Two decimals or zero are refused: the box shows the error colour and Value stays 40.
			text.Text = 1.26f.ToString("F2");
			Assert.Equal(40, timeout.Value);
			Assert.Equal(Utils.ErrorColor, text.BackColor);

			text.Text = "0";
			Assert.Equal(40, timeout.Value);
			Assert.Equal(Utils.ErrorColor, text.BackColor);
		}
	}

	public class AngleViewerTests
	{
		[Fact]
		public void LimitsKeepTheirGapAndStayWithinRange()
		{
			AngleViewer viewer = new AngleViewer();
			viewer.Parameters = new AngleViewer.ParameterState { hysteresis = 5, low = 45, high = 130 };
			viewer.Parameters = new AngleViewer.ParameterState { hysteresis = 5, low = 45, high = 130 };

			// Dragging low past high pushes low back by the hysteresis.
			viewer.Parameters = new AngleViewer.ParameterState { hysteresis = 5, low = 128, high = 130 };
			// Low 128 is within 5 of high 130, so it is pushed back to 130 − 5 = 125.
			Assert.Equal(125, viewer.Parameters.low);
			Assert.Equal(130, viewer.Parameters.high);

			// Dragging high below low pushes high up by the hysteresis.
			viewer.Parameters = new AngleViewer.ParameterState { hysteresis = 5, low = 125, high = 100 };
			// High 100 is below low 125, so it becomes 125 + 5 = 130.
			Assert.Equal(125, viewer.Parameters.low);
			Assert.Equal(130, viewer.Parameters.high);

			// Both ends are clamped to 0..180.
			viewer.Parameters = new AngleViewer.ParameterState { hysteresis = 5, low = -20, high = 250 };
			Assert.Equal(0, viewer.Parameters.low);
			Assert.Equal(180, viewer.Parameters.high);
		}
	}

	public class WorkflowTests
	{
		[Fact]
		public void StepsFollowTheAssignmentFlagsAndEditsResetThem()
		{
			// The panel is shown inside a form, so that its labels' Visible reflects what they
			// show and not a hidden parent.
			SensorCommissioningPanel panel = new SensorCommissioningPanel();
			Form form = new Form();
			form.Controls.Add(panel);
			form.Show();
			try
			{
				Workflow workflow = new Workflow(panel);
				IP assignment = new IP();
				assignment.send_dhcp_ = true;
				assignment.dhcp_acked_ = true;
				assignment.fw_flashed_ = true;
				// Sensor 5 has three flags set, and UpdateVisualization must follow to change the
				// panel.
				workflow.SensorHasAssignment(5, assignment);
				workflow.UpdateVisualization(5);
				// Done steps are ticked, the first waiting one runs, a later step may be done first.
				Assert.Equal(new[] { true, true, false, true, false, false },
				             new[] { panel.tick1.Visible, panel.tick2.Visible, panel.tick3.Visible, panel.tick4.Visible, panel.tick5.Visible, panel.tick6.Visible });
				Assert.True(panel.progress3.Visible);
				Assert.False(panel.progress5.Visible);
				Assert.Equal(Color.Gray, panel.step5.ForeColor);

				// An edit clears the entry, DHCP, config and network steps, not the flashing ones.
				assignment.edited_ = true;
				// The same object is passed again with edited_ set, and the visualization is
				// refreshed afterwards.
				workflow.UpdateWorkflowState(5, assignment);
				workflow.UpdateVisualization(5);
				Assert.True(panel.progress1.Visible);
				Assert.False(panel.tick2.Visible);
				Assert.True(panel.tick4.Visible);

				// Sensor 0 and sensors without a sequence change nothing.
				workflow.SensorHasAssignment(0, new IP());
				workflow.UpdateWorkflowState(6, new IP());
				workflow.UpdateVisualization(6);
				Assert.True(panel.progress1.Visible);
			}
			finally
			{
				form.Dispose();
			}
		}
	}
}

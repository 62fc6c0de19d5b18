/*
 * Drives a spinner directly through its protected mouse and key handlers and counts its
 * ValueChanged events, checking rounding to the set places, clamping to the bounds, dragging, and
 * how moving one bound carries the value and the other bound with it.
 */
using CustomControls;
using Xunit;

namespace LanroRen.Tests
{
	public class hkSpinnerControlTests : hkPanelTestBase
	{
		private hkSpinnerControl m_spinner = new hkSpinnerControl();
		private int m_changes = 0;

		public hkSpinnerControlTests()
		{
			m_form.Controls.Add(m_spinner);
			m_spinner.Init(0.0, 2, -10.0, 10.0, -10.0, 10.0);
			m_spinner.ValueChanged += delegate { m_changes++; };
		}

		[Fact]
		public void TypingAppliesTheValueRoundedAndClamped()
		{
			// Two places round 3.456 to 3.46; the later "abc" is not applied and raises no event,
			// so the count stays at two.
			Type(m_spinner, "3.456");
			Assert.Equal(3.46M, m_spinner.Value);
			Assert.Equal(1, m_changes);
			Type(m_spinner, "50");
			Assert.Equal(10M, m_spinner.Value);
			Type(m_spinner, "abc");
			Assert.Equal(10M, m_spinner.Value);
			Assert.Equal(2, m_changes);
		}

		[Fact]
		public void DragMovesTheValueWithinBoundsAndEndsWithOneMoreValueChanged()
		{
			m_spinner.Sensitivity = 100;
			m_spinner.SensitivityIsRelativeToRange = true;
			// Three pixels do not yet start a spin; at 35 the expected 5 equals 25 pixels times
			// the range of 20 over sensitivity 100.
			Press(m_spinner, "OnMouseDown", 10);
			Press(m_spinner, "OnMouseMove", 13);
			Assert.False(m_spinner.Spinning);
			Assert.Equal(0M, m_spinner.Value);
			Press(m_spinner, "OnMouseMove", 35);
			Assert.True(m_spinner.Spinning);
			Assert.Equal(5M, m_spinner.Value);
			Press(m_spinner, "OnMouseMove", 500);
			Assert.Equal(10M, m_spinner.Value);
			Assert.Equal(2, m_changes);
			Press(m_spinner, "OnMouseUp", 500);
			Assert.False(m_spinner.Spinning);
			Assert.Equal(3, m_changes);

			m_spinner.Sensitivity = 10;
			m_spinner.SensitivityIsRelativeToRange = false;
			m_spinner.Increment = 0.5M;
			// Without the range, 40 pixels to the left over sensitivity 10 with an increment of
			// 0.5 fit the expected step down of 2, from 10 to 8.
			Press(m_spinner, "OnMouseDown", 100);
			Press(m_spinner, "OnMouseMove", 60);
			Press(m_spinner, "OnMouseUp", 60);
			Assert.Equal(8M, m_spinner.Value);
		}

		[Fact]
		public void MovingABoundMovesTheValueAlong()
		{
			// Setting the value to 3 is the first event; the maximum of 4 leaves it, and the
			// minimum of 5 lifts maximum and value to 5, the second event.
			m_spinner.Value = 3M;
			m_spinner.Maximum = 4M;
			m_spinner.Minimum = 5M;
			Assert.Equal(5M, m_spinner.Value);
			Assert.Equal(5M, m_spinner.Maximum);
			Assert.Equal(2, m_changes);
			m_spinner.Maximum = -2M;
			Assert.Equal(-2M, m_spinner.Value);
			Assert.Equal(-2M, m_spinner.Minimum);
		}
	}
}

/*
 * Checks the panel that wraps a variable's editor: which editor and type name it shows for each
 * variable type, and how it reacts to playback mode and elapsed time messages. It also checks how
 * edits and renames reach every panel showing the same variable, and how integer values keep their
 * signedness in the current spinner.
 */
using System.Windows.Forms;
using CustomControls;
using LanroRen;
using LanroRen.VariableEditor;
using Xunit;

namespace LanroRen.Tests
{
	public class hkVariableEditorTests : hkPanelTestBase
	{
		[Fact]
		public void HandingAVariableShowsItsTypeAndTheMatchingEditor()
		{
			hkFloatVariable var = MakeVariable(hkVariableTypeEnum.eVariableTypeFloat, -10.0, 10.0, 2.5);
			hkVariableEditor panel = ShowPanel(var);
			Assert.Equal("Float", Find<Control>(panel, "varTypeTextBox").Text);
			// The chosen editor is placed inside the panel itself.
			Assert.IsType<hkStandardVariableEditor>(panel.GetCurrentEditor());
			Assert.Same(panel, ((Control)panel.GetCurrentEditor()).Parent);

			hkFloatVariable quat = MakeVariable(hkVariableTypeEnum.eVariableTypeQuaternion, -5.0, 5.0, 0.5);
			quat.CurrentComponents = new double[] { 0.1, 0.2, 0.3, 0.9 };
			panel.SetNode(quat);
			Assert.Equal("Quaternion", Find<Control>(panel, "varTypeTextBox").Text);
			Assert.IsType<hkQuaternionVariableEditor>(panel.GetCurrentEditor());
			// The quaternion editor shows the W component and has no single default spinner.
			Assert.Equal(0.9M, Find<hkSpinnerControl>(panel, "currentValueSpinnerW").Value);
			Assert.Empty(panel.Controls.Find("defaultValueSpinner", true));

			// Another node type leaves the panel as it was.
			panel.SetNode(new hkNode());
			Assert.Equal("Quaternion", Find<Control>(panel, "varTypeTextBox").Text);
			Assert.IsType<hkQuaternionVariableEditor>(panel.GetCurrentEditor());
		}

		[Fact]
		public void PlaybackModeChangeSwitchesTheCurrentValue()
		{
			hkFloatVariable var = MakeVariable(hkVariableTypeEnum.eVariableTypeFloat, -10.0, 10.0, 2.5);
			var.Value = 7.0;
			hkVariableEditor panel = ShowPanel(var);
			hkSpinnerControl current = Find<hkSpinnerControl>(panel, "currentValueSpinner");
			// With playback stopped, the current spinner is disabled.
			Assert.False(current.Enabled);

			// Recording enables it and shows 2.5, the default, while the variable's own value of 7
			// is left alone.
			panel.OnMessage(this, "PlaybackControlModeChange", "Recording", null, null);
			Assert.True(current.Enabled);
			Assert.Equal(2.5M, current.Value);
			Assert.Equal(7.0, var.Value);

			panel.OnMessage(this, "PlaybackControlModeChange", "Playing", null, null);
			Assert.False(current.Enabled);
		}

		[Fact]
		public void ElapsedTimeChangeShowsTheRuntimeValue()
		{
			hkFloatVariable var = MakeVariable(hkVariableTypeEnum.eVariableTypeFloat, -10.0, 10.0, 2.5);
			var.PushCurrentValue();
			hkVariableEditor panel = ShowPanel(var);
			// PushCurrentValue put 2.5 into the runtime and Advance adds 1, so the elapsed time
			// message reads 3.5 back into both the spinner and the variable.
			hkRuntimeSDK.Advance(var, 1.0);
			panel.OnMessage(this, "PlaybackControlElapsedTimeChange", 0.5, null, null);
			Assert.Equal(3.5M, Find<hkSpinnerControl>(panel, "currentValueSpinner").Value);
			Assert.Equal(3.5, var.Value);
		}

		[Fact]
		public void AnEditInOnePanelRedisplaysTheOthersShowingTheVariable()
		{
			hkDataStore.ViewportState = hkPlaybackControlModeEnum.ePlaybackControlModeRecordingSimulation;
			hkFloatVariable var = MakeVariable(hkVariableTypeEnum.eVariableTypeFloat, -10.0, 10.0, 2.5);
			hkFloatVariable other = MakeVariable(hkVariableTypeEnum.eVariableTypeFloat, -10.0, 10.0, 1.0);
			hkVariableEditor editing = ShowPanel(var);
			hkVariableEditor watching = ShowPanel(other);
			// Both panels now show var; watching first showed other.
			watching.SetNode(var);
			hkSpinnerControl watched = Find<hkSpinnerControl>(watching, "currentValueSpinner");

			// The edit in one panel reaches the other, which shows 4 too.
			Find<hkSpinnerControl>(editing, "currentValueSpinner").Value = 4.0M;
			Assert.Equal(4.0M, watched.Value);

			// Only DataChange redisplays, and the node the panel no longer shows is not heard.
			var.Value = 6.0;
			var.SendRefMessage("Other");
			Assert.Equal(4.0M, watched.Value);
			other.Value = 9.0;
			other.PushCurrentValue();
			Assert.Equal(4.0M, watched.Value);
		}

		[Fact]
		public void ARenameShowsTheNameAndRepopulates()
		{
			hkFloatVariable var = MakeVariable(hkVariableTypeEnum.eVariableTypeFloat, -10.0, 10.0, 2.5);
			hkVariableEditor panel = ShowPanel(var);
			// Neither change goes through SetNode, so the panel follows changes made on the
			// variable itself.
			var.VariableType = hkVariableTypeEnum.eVariableTypeInt8;
			var.Name = "renamed";
			Assert.Equal("Integer 8-bit", Find<Control>(panel, "varTypeTextBox").Text);
			Assert.Equal("renamed", Find<hkScratchPadBar>(panel, "scratchPadBar").NodeName);
		}

		[Fact]
		public void IntegerValuesShowInTheirOwnSignedness()
		{
			// The maximum of 4294967295 keeps every row's value inside the bounds.
			hkFloatVariable var = MakeVariable(hkVariableTypeEnum.eVariableTypeUint8, 0.0, 4294967295.0, 0.0);
			hkVariableEditor panel = ShowPanel(var);
			hkSpinnerControl current = Find<hkSpinnerControl>(panel, "currentValueSpinner");
			// Each value lies above the largest value of the signed type of the same width (127,
			// 32767, 2147483647), and the spinner must still show it as positive after the push
			// alone.
			foreach (object[] row in new object[][] {
				new object[] { hkVariableTypeEnum.eVariableTypeUint8, 200.0 },
				new object[] { hkVariableTypeEnum.eVariableTypeUint16, 60000.0 },
				new object[] { hkVariableTypeEnum.eVariableTypeUint32, 4000000000.0 } })
			{
				var.VariableType = (hkVariableTypeEnum)row[0];
				var.Value = (double)row[1];
				var.PushCurrentValue();
				Assert.Equal((decimal)(double)row[1], current.Value);
			}

			// A signed 8-bit type keeps -100 negative.
			hkFloatVariable signed = MakeVariable(hkVariableTypeEnum.eVariableTypeInt8, -128.0, 127.0, 0.0);
			panel.SetNode(signed);
			signed.Value = -100.0;
			signed.PushCurrentValue();
			Assert.Equal(-100M, current.Value);
		}
	}
}

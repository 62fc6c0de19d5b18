/*
 * Checks the standard single-value editor inside a full variable panel: how its spinners take
 * decimal places and limits from the variable type, and how default and limit edits reach the
 * variable, dirty its owners and form single undo steps. It also checks that current-value edits
 * go to the runtime instead, and when the current value is redisplayed.
 */
using System.Windows.Forms;
using CustomControls;
using LanroRen;
using LanroRen.VariableEditor;
using Xunit;

namespace LanroRen.Tests
{
	public class hkStandardVariableEditorTests : hkPanelTestBase
	{
		[Fact]
		public void InitSetsPlacesAndLimitsPerType()
		{
			hkVariableEditor panel = ShowPanel(MakeVariable(hkVariableTypeEnum.FLOAT, -10.0, 10.0, 2.5));
			hkSpinnerControl defaultSpinner = Find<hkSpinnerControl>(panel, "defaultValueSpinner");
			hkSpinnerControl minimum = Find<hkSpinnerControl>(panel, "minimumValueSpinner");
			// The float type gives two places and limits of plus or minus 9999999.
			Type(defaultSpinner, "1.236");
			Assert.Equal(1.24M, defaultSpinner.Value);
			Assert.Equal(-9999999M, minimum.Minimum);
			Assert.Equal(9999999M, minimum.Maximum);

			// The spinners found above are still used after SetNode, so the test expects the same
			// editor to be kept for these types; an 8-bit integer gets no places and its own
			// range.
			panel.SetNode(MakeVariable(hkVariableTypeEnum.INT8, -20.0, 20.0, 3.0));
			Type(defaultSpinner, "1.6");
			Assert.Equal(2M, defaultSpinner.Value);
			Assert.Equal(-128M, minimum.Minimum);
			Assert.Equal(127M, minimum.Maximum);

			panel.SetNode(MakeVariable(hkVariableTypeEnum.BOOL, 0.0, 1.0, 1.0));
			Assert.Equal(0M, minimum.Minimum);
			Assert.Equal(1M, Find<hkSpinnerControl>(panel, "maximumValueSpinner").Maximum);

			// An invalid type hides the group box and both value rows.
			panel.SetNode(MakeVariable(hkVariableTypeEnum.INVALID, 0.0, 1.0, 1.0));
			foreach (string name in new string[] { "theGroupBox", "defaultValueLabel", "currentValueLabel", "defaultValueSpinner", "currentValueSpinner" })
			{
				Assert.False(Find<Control>(panel, name).Visible, name);
			}
		}

		[Fact]
		public void DefaultEditIsFloatRoundedDirtiesTheOwnersAndIsOneUndoStep()
		{
			hkNode graph = new hkNode();
			hkNode file = new hkNode();
			file.Owner = graph;
			hkFloatVariable var = MakeVariable(hkVariableTypeEnum.FLOAT, -10.0, 10.0, 2.5);
			var.Owner = file;
			hkVariableEditor panel = ShowPanel(var);

			// The default is stored through a float, so 0.1 arrives as the double nearest the
			// float 0.1; the variable's owner gets VALUES and that owner's owner gets VALUES and
			// GRAPH.
			Find<hkSpinnerControl>(panel, "defaultValueSpinner").Value = 0.1M;
			Assert.Equal((double)0.1f, var.DefaultValue);
			Assert.Equal(hkDirtyFlags.VALUES, file.DirtyFlags);
			Assert.Equal(hkDirtyFlags.VALUES | hkDirtyFlags.GRAPH, graph.DirtyFlags);
			Assert.Equal("Variable Default Value Changed", hkUndoSystem.UndoLabel);
			// Undoing the one step restores 2.5 and empties the history.
			Assert.True(hkUndoSystem.Undo());
			Assert.Equal(2.5, var.DefaultValue);
			Assert.Null(hkUndoSystem.UndoLabel);
		}

		[Fact]
		public void DefaultDragIsOneUndoStep()
		{
			hkFloatVariable var = MakeVariable(hkVariableTypeEnum.FLOAT, 0.0, 10.0, 2.0);
			hkVariableEditor panel = ShowPanel(var);
			hkSpinnerControl defaultSpinner = Find<hkSpinnerControl>(panel, "defaultValueSpinner");
			Press(defaultSpinner, "OnMouseDown", 10);
			Press(defaultSpinner, "OnMouseMove", 45);
			Press(defaultSpinner, "OnMouseMove", 80);
			// Moves during the drag record nothing; the step comes with the mouse-up.
			Assert.Null(hkUndoSystem.UndoLabel);
			Press(defaultSpinner, "OnMouseUp", 80);
			Assert.Equal(4.0, var.DefaultValue);
			Assert.True(hkUndoSystem.Undo());
			Assert.Equal(2.0, var.DefaultValue);
			// A second undo fails, so the whole drag made exactly one step.
			Assert.False(hkUndoSystem.Undo());
		}

		[Fact]
		public void CurrentEditIsPushedWithoutAnUndoStep()
		{
			hkDataStore.ViewportState = hkPlaybackControlModeEnum.ePlaybackControlModeRecordingSimulation;
			hkFloatVariable var = MakeVariable(hkVariableTypeEnum.FLOAT, -10.0, 10.0, 2.5);
			hkVariableEditor panel = ShowPanel(var);
			// The first Enable(true) returns false and the second true, so the edit made with undo
			// off leaves it off, and neither edit adds a step.
			hkUndoSystem.Enable(false);
			Find<hkSpinnerControl>(panel, "currentValueSpinner").Value = 3.0M;
			Assert.False(hkUndoSystem.Enable(true));

			Find<hkSpinnerControl>(panel, "currentValueSpinner").Value = 4.0M;
			Assert.True(hkUndoSystem.Enable(true));
			double value;
			double[] components;
			// The pushed value reaches the runtime stub.
			Assert.True(hkRuntimeSDK.GetValue(var, out value, out components));
			Assert.Equal(4.0, value);
			Assert.Null(hkUndoSystem.UndoLabel);
		}

		[Fact]
		public void LimitEditsMoveTheOtherValuesAlongInOneUndoStep()
		{
			hkFloatVariable var = MakeVariable(hkVariableTypeEnum.FLOAT, 0.0, 4.0, 3.0);
			hkVariableEditor panel = ShowPanel(var);
			// A minimum of 5, above the maximum of 4, moves maximum and value up to it, and one
			// undo step reverts it all.
			Find<hkSpinnerControl>(panel, "minimumValueSpinner").Value = 5M;
			Assert.Equal(new double[] { 5.0, 5.0, 5.0 }, new double[] { var.MinValue, var.MaxValue, var.Value });
			Assert.Equal(5M, Find<hkSpinnerControl>(panel, "currentValueSpinner").Value);
			Assert.Equal("Variable Minimum Value Changed", hkUndoSystem.UndoLabel);
			Assert.True(hkUndoSystem.Undo());
			Assert.Equal(new double[] { 0.0, 4.0 }, new double[] { var.MinValue, var.MaxValue });
			Assert.Null(hkUndoSystem.UndoLabel);

			hkFloatVariable shown = MakeVariable(hkVariableTypeEnum.FLOAT, 7.0, 10.0, 8.0);
			panel.SetNode(shown);
			// Likewise a maximum of 6, below the minimum of 7, pulls minimum and value down to 6.
			Find<hkSpinnerControl>(panel, "maximumValueSpinner").Value = 6M;
			Assert.Equal(new double[] { 6.0, 6.0, 6.0 }, new double[] { shown.MinValue, shown.MaxValue, shown.Value });
			Assert.Equal("Variable Maximum Value Changed", hkUndoSystem.UndoLabel);
			Assert.True(hkUndoSystem.Undo());
			Assert.Equal(new double[] { 7.0, 10.0 }, new double[] { shown.MinValue, shown.MaxValue });
		}

		[Fact]
		public void ClampFloatToDecimalKeepsInfinityAndNaNInRange()
		{
			// Infinities map to the decimal extremes and NaN to the minimum, so these results stay
			// within decimal range.
			Assert.Equal(decimal.MaxValue, hkStandardVariableEditor.ClampFloatToDecimal(float.PositiveInfinity));
			Assert.Equal(decimal.MinValue, hkStandardVariableEditor.ClampFloatToDecimal(float.NegativeInfinity));
			Assert.Equal(decimal.MinValue, hkStandardVariableEditor.ClampFloatToDecimal(float.NaN));
			Assert.Equal(1.5M, hkStandardVariableEditor.ClampFloatToDecimal(1.5f));
		}

		[Fact]
		public void RedisplayWaitsWhileTheCurrentSpinnerHasFocus()
		{
			hkDataStore.ViewportState = hkPlaybackControlModeEnum.ePlaybackControlModeRecordingSimulation;
			hkFloatVariable var = MakeVariable(hkVariableTypeEnum.FLOAT, -10.0, 10.0, 2.5);
			hkVariableEditor panel = ShowPanel(var);
			hkSpinnerControl current = Find<hkSpinnerControl>(panel, "currentValueSpinner");
			// Clicking opens the typing box, leaving focus inside the current spinner; while it
			// holds focus, a redisplay keeps the shown 2.5.
			Press(current, "OnMouseDown", 10);
			Press(current, "OnMouseUp", 10);
			Assert.True(current.ContainsFocus);
			var.Value = 6.0;
			panel.GetCurrentEditor().RedisplayCurrentValue();
			Assert.Equal(2.5M, current.Value);

			// Once focus moves to another spinner, the same call shows 6.
			Find<Control>(panel, "defaultValueSpinner").Focus();
			panel.GetCurrentEditor().RedisplayCurrentValue();
			Assert.Equal(6.0M, current.Value);
		}
	}
}

/*
 * Checks that the four-component editor loads default and current components with the variable's
 * limits, and that a default-component edit is one undo step while a current-component edit only
 * goes to the runtime.
 */
using CustomControls;
using LanroRen;
using LanroRen.VariableEditor;
using Xunit;

namespace LanroRen.Tests
{
	public class hkVector4VariableEditorTests : hkPanelTestBase
	{
		[Fact]
		public void Vector4EditorLoadsAndEditsTheComponents()
		{
			hkDataStore.ViewportState = hkPlaybackControlModeEnum.ePlaybackControlModeRecordingSimulation;
			hkNode graph = new hkNode();
			hkFloatVariable var = MakeVariable(hkVariableTypeEnum.eVariableTypeVector4, -50.0, 50.0, 1.0);
			var.Owner = graph;
			var.CurrentComponents = new double[] { 1.0, 2.0, 3.0, 40.0 };
			hkVariableEditor panel = ShowPanel(var);
			Assert.IsType<hkVector4VariableEditor>(panel.GetCurrentEditor());
			Assert.Equal(40M, Find<hkSpinnerControl>(panel, "currentValueSpinnerW").Value);
			Assert.Equal(50M, Find<hkSpinnerControl>(panel, "defaultValueSpinnerY").Maximum);
			Assert.Null(hkUndoSystem.UndoLabel);

			// Only Y changes, rounded through a float, and the graph, the variable's direct owner,
			// gets VALUES and GRAPH.
			Find<hkSpinnerControl>(panel, "defaultValueSpinnerY").Value = 0.1M;
			Assert.Equal(new double[] { 1.0, (double)0.1f, 1.0, 1.0 }, var.DefaultComponents);
			Assert.Equal(hkDirtyFlags.VALUES | hkDirtyFlags.GRAPH, graph.DirtyFlags);
			Assert.Equal("Variable Default Value Changed", hkUndoSystem.UndoLabel);

			Find<hkSpinnerControl>(panel, "currentValueSpinnerZ").Value = 7M;
			double value;
			double[] components;
			hkRuntimeSDK.GetValue(var, out value, out components);
			// The other runtime components keep their loaded values.
			Assert.Equal(new double[] { 1.0, 2.0, 7.0, 40.0 }, components);
			Assert.True(hkUndoSystem.Undo());
			Assert.Equal(new double[] { 1.0, 1.0, 1.0, 1.0 }, var.DefaultComponents);
			// Only the default edit made a step.
			Assert.False(hkUndoSystem.Undo());
		}
	}
}

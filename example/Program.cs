/*
 * The host's part: a window that holds one Variable Editor panel, a list of variables to hand it,
 * the playback mode switch and a step of the playback time, as the tool's playback control would
 * send them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LanroRen;

namespace LanroRen.Example
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			// The graph is each variable's Owner, so a default edit marks it dirty through
			// SetDirtyFlagsOnParents and MakeTopGraphDirty.
			hkNode graph = new hkNode();
			graph.Name = "Example graph";
			// The arguments become each variable's limits, default and current value; for example,
			// speed starts at 2.5 within -10..10.
			hkFloatVariable[] variables =
			{
				MakeVariable(graph, "speed", hkVariableTypeEnum.eVariableTypeFloat, -10.0, 10.0, 2.5),
				MakeVariable(graph, "count", hkVariableTypeEnum.eVariableTypeInt8, -100.0, 100.0, 7.0),
				MakeVariable(graph, "enabled", hkVariableTypeEnum.eVariableTypeBool, 0.0, 1.0, 1.0),
				MakeVariable(graph, "offset", hkVariableTypeEnum.eVariableTypeVector4, -50.0, 50.0, 1.0),
				MakeVariable(graph, "rotation", hkVariableTypeEnum.eVariableTypeQuaternion, -1.0, 1.0, 0.5)
			};
			// This is the playback time in seconds. Each step adds 1/30, so three steps give 0.1.
			double elapsed = 0.0;

			Form form = new Form();
			form.Text = "Variable Editor example";
			form.ClientSize = new Size(820, 350);
			hkVariableEditor panel = new hkVariableEditor();
			panel.Dock = DockStyle.Fill;

			FlowLayoutPanel hostBar = new FlowLayoutPanel();
			hostBar.Dock = DockStyle.Bottom;
			hostBar.Height = 32;
			ComboBox picker = new ComboBox();
			picker.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (hkFloatVariable var in variables)
			{
				picker.Items.Add(var.Name);
			}
			// The items were added in array order, so SelectedIndex indexes variables directly.
			picker.SelectedIndexChanged += delegate { panel.SetNode(variables[picker.SelectedIndex]); };
			CheckBox recording = new CheckBox();
			recording.Text = "Recording";
			recording.CheckedChanged += delegate
			{
				// ViewportState is set before OnMessage, so the global mode already matches the
				// message's text when the panel receives it.
				hkDataStore.ViewportState = recording.Checked
					? hkPlaybackControlModeEnum.ePlaybackControlModeRecordingSimulation
					: hkPlaybackControlModeEnum.ePlaybackControlModeStopped;
				panel.OnMessage(form, "PlaybackControlModeChange", recording.Checked ? "Recording" : "Stopped", null, null);
			};
			Button step = new Button();
			step.Text = "Step time";
			step.Click += delegate
			{
				// The running simulation moves the shown variable's runtime value.
				hkFloatVariable shown = variables[picker.SelectedIndex];
				// The vector types move by 0.1, because a Quaternion component lies within -1..1
				// and a step of 1 would cross half that range.
				bool vector = shown.VariableType == hkVariableTypeEnum.eVariableTypeVector4
					|| shown.VariableType == hkVariableTypeEnum.eVariableTypeQuaternion;
				hkRuntimeSDK.Advance(shown, vector ? 0.1 : 1.0);
				elapsed += 1.0 / 30.0;
				panel.OnMessage(form, "PlaybackControlElapsedTimeChange", elapsed, null, null);
			};
			hostBar.Controls.Add(picker);
			hostBar.Controls.Add(recording);
			hostBar.Controls.Add(step);

			form.Controls.Add(panel);
			form.Controls.Add(hostBar);
			// This is set after the handler is attached, so the handler runs and the panel shows
			// speed at once; the step button also needs a selection, since index -1 would fail.
			picker.SelectedIndex = 0;
			Application.Run(form);
		}

		/// <summary>
		/// The runtime starts each variable at its default value.
		/// </summary>
		static hkFloatVariable MakeVariable(hkNode graph, string name, hkVariableTypeEnum type, double min, double max, double value)
		{
			hkFloatVariable var = new hkFloatVariable();
			// No undo step is collecting here, so the setters' RecordChange calls keep nothing.
			var.Name = name;
			var.Owner = graph;
			var.VariableType = type;
			var.MinValue = min;
			var.MaxValue = max;
			var.DefaultValue = value;
			var.Value = value;
			// All four components start at the scalar value, so offset starts at (1, 1, 1, 1).
			var.DefaultComponents = new double[] { value, value, value, value };
			var.CurrentComponents = new double[] { value, value, value, value };
			// This hands the starting value to the runtime before any edit or step.
			var.PushCurrentValue();
			return var;
		}
	}
}

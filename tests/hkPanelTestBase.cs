/*
 * What the tests share: each test starts with an empty undo history and the playback stopped, and
 * shows its panels in a window that it closes at the end. The tests run one at a time, since the
 * undo history, the playback mode and the runtime are global.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using LanroRen;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanroRen.Tests
{
	public class hkPanelTestBase : IDisposable
	{
		protected Form m_form = new Form();

		public hkPanelTestBase()
		{
			while (hkUndoSystem.Undo())
			{
			}
			hkDataStore.ViewportState = hkPlaybackControlModeEnum.ePlaybackControlModeStopped;
			m_form.Show();
		}

		public void Dispose()
		{
			m_form.Dispose();
		}

		protected hkVariableEditor ShowPanel(hkFloatVariable var)
		{
			hkVariableEditor panel = new hkVariableEditor();
			m_form.Controls.Add(panel);
			panel.SetNode(var);
			return panel;
		}

		protected static hkFloatVariable MakeVariable(hkVariableTypeEnum type, double min, double max, double value)
		{
			hkFloatVariable var = new hkFloatVariable();
			var.Name = "var";
			var.VariableType = type;
			var.MinValue = min;
			var.MaxValue = max;
			var.DefaultValue = value;
			var.Value = value;
			var.DefaultComponents = new double[] { value, value, value, value };
			var.CurrentComponents = new double[] { value, value, value, value };
			return var;
		}

		protected static T Find<T>(Control root, string name) where T : Control
		{
			return (T)root.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Raises a control's input as WinForms does, through its protected On method.
		/// </summary>
		protected static void Raise(Control control, string method, EventArgs e)
		{
			control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
		}

		protected static void Press(Control control, string method, int x)
		{
			Raise(control, method, new MouseEventArgs(MouseButtons.Left, 1, x, 5, 0));
		}

		/// <summary>
		/// A click opens the spinner's typing box; Enter applies what is typed.
		/// </summary>
		protected static void Type(Control spinner, string text)
		{
			Press(spinner, "OnMouseDown", 10);
			Press(spinner, "OnMouseUp", 10);
			TextBox box = (TextBox)spinner.Controls[0];
			box.Text = text;
			Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Enter));
		}
	}
}

/*
 * A number field that the user changes by dragging the mouse across it or by typing. A press that
 * moves more than Slop pixels starts a drag, and a press released where it began opens a box to
 * type the value in. Value always lies within Minimum..Maximum, and ValueChanged is raised
 * whenever it changes, and once more when a drag ends. The graph shows where Value lies in
 * CurrentMin..CurrentMax.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace CustomControls
{
	public class hkSpinnerControl : UserControl, ISupportInitialize
	{
		#region Member data
		private decimal m_value = 0;
		private decimal m_minimum = 0;
		private decimal m_maximum = 100;
		private int m_decimalPlaces = 0;
		private TextBox m_textBox = new TextBox();
		private bool m_pressed = false;
		private int m_pressX;
		private decimal m_pressValue;
		#endregion

		public event EventHandler ValueChanged;

		public hkSpinnerControl()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			Cursor = Cursors.SizeWE;
			m_textBox.Visible = false;
			m_textBox.Dock = DockStyle.Fill;
			m_textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);
			m_textBox.Leave += new EventHandler(textBox_Leave);
			Controls.Add(m_textBox);
			Sensitivity = 100;
			Increment = 1;
			ValueMultiplier = 1;
			Slop = 3;
		}

		#region Properties
		public decimal Value
		{
			get { return m_value; }
			set
			{
				value = Math.Max(m_minimum, Math.Min(m_maximum, value));
				if (value != m_value)
				{
					m_value = value;
					Invalidate();
					OnValueChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// A minimum set past Maximum or Value moves them along.
		/// </summary>
		public decimal Minimum
		{
			get { return m_minimum; }
			set
			{
				m_minimum = value;
				m_maximum = Math.Max(m_maximum, value);
				Value = m_value;
			}
		}

		/// <summary>
		/// A maximum set below Minimum or Value moves them along.
		/// </summary>
		public decimal Maximum
		{
			get { return m_maximum; }
			set
			{
				m_maximum = value;
				m_minimum = Math.Min(m_minimum, value);
				Value = m_value;
			}
		}

		/// <summary>
		/// The range that the graph shows, and that Sensitivity pixels of a drag cover when
		/// SensitivityIsRelativeToRange.
		/// </summary>
		public decimal CurrentMin { get; set; }
		public decimal CurrentMax { get; set; }

		// Kept as set: the editors record the default range and value here.
		public decimal DefaultMin { get; set; }
		public decimal DefaultMax { get; set; }
		public decimal DefaultValue { get; set; }
		public decimal ValueMultiplier { get; set; }

		/// <summary>
		/// Pixels of drag that cover the CurrentMin..CurrentMax range, or one Increment when the
		/// sensitivity is not relative to the range.
		/// </summary>
		public decimal Sensitivity { get; set; }
		public bool SensitivityIsRelativeToRange { get; set; }
		public decimal Increment { get; set; }

		/// <summary>
		/// Pixels that a press may move before it becomes a drag.
		/// </summary>
		public int Slop { get; set; }
		public bool ShowGraph { get; set; }

		/// <summary>
		/// True while a drag lasts.
		/// </summary>
		public bool Spinning { get; private set; }
		#endregion

		/// <summary>
		/// Sets the decimal places shown, the value, its limits and the graph's range from min
		/// and max, and the default range from defMin and defMax.
		/// </summary>
		public void Init(double value, int decimalPlaces, double min, double max, double defMin, double defMax)
		{
			m_decimalPlaces = decimalPlaces;
			Minimum = (decimal)min;
			Maximum = (decimal)max;
			CurrentMin = (decimal)min;
			CurrentMax = (decimal)max;
			DefaultMin = (decimal)defMin;
			DefaultMax = (decimal)defMax;
			Value = (decimal)value;
			Invalidate();
		}

		protected virtual void OnValueChanged(EventArgs e)
		{
			if (ValueChanged != null)
			{
				ValueChanged(this, e);
			}
		}

		// The designers set the properties in an order that needs no deferral.
		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		#region Mouse and typing
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
			{
				m_pressed = true;
				m_pressX = e.X;
				m_pressValue = m_value;
				Capture = true;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!m_pressed)
			{
				return;
			}
			int moved = e.X - m_pressX;
			if (!Spinning && Math.Abs(moved) > Slop)
			{
				Spinning = true;
			}
			if (Spinning)
			{
				decimal perPixel = (SensitivityIsRelativeToRange ? (CurrentMax - CurrentMin) : Increment) / Sensitivity;
				Value = Math.Round(m_pressValue + moved * perPixel, m_decimalPlaces);
			}
		}

		/// <summary>
		/// The end of a drag raises ValueChanged once more, with Spinning false, so that a listener
		/// can close what the drag opened.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (!m_pressed)
			{
				return;
			}
			m_pressed = false;
			Capture = false;
			if (Spinning)
			{
				Spinning = false;
				OnValueChanged(EventArgs.Empty);
			}
			else
			{
				m_textBox.Text = FormatValue();
				m_textBox.Visible = true;
				m_textBox.Focus();
				m_textBox.SelectAll();
			}
		}

		void textBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				e.SuppressKeyPress = true;
				ApplyTypedValue();
			}
		}

		void textBox_Leave(object sender, EventArgs e)
		{
			ApplyTypedValue();
		}

		/// <summary>
		/// The box is hidden first, so the Leave that hiding it may raise finds nothing to apply.
		/// Text that is not a number leaves the value as it was.
		/// </summary>
		private void ApplyTypedValue()
		{
			if (!m_textBox.Visible)
			{
				return;
			}
			m_textBox.Visible = false;
			decimal typed;
			if (decimal.TryParse(m_textBox.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out typed))
			{
				Value = Math.Round(typed, m_decimalPlaces);
			}
		}
		#endregion

		private string FormatValue()
		{
			return m_value.ToString("F" + m_decimalPlaces, CultureInfo.CurrentCulture);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.Clear(Enabled ? SystemColors.Window : SystemColors.Control);
			if (ShowGraph && CurrentMax > CurrentMin)
			{
				decimal fraction = Math.Max(0, Math.Min(1, (m_value - CurrentMin) / (CurrentMax - CurrentMin)));
				e.Graphics.FillRectangle(Brushes.LightSteelBlue, 1, 1, (int)(fraction * (Width - 2)), Height - 2);
			}
			TextRenderer.DrawText(e.Graphics, FormatValue(), Font, ClientRectangle,
				Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
			ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
		}
	}
}

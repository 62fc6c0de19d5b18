/*
 * A label with a border drawn around it in BorderColor.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
	public class hkLabel : Label
	{
		private Color m_borderColor = Color.Black;

		public Color BorderColor
		{
			get { return m_borderColor; }
			set { m_borderColor = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (Pen pen = new Pen(m_borderColor))
			{
				e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
			}
		}
	}
}

/*
 * The title strip of a scratch-pad panel: the panel's title, and beside it the name of the node
 * that the panel shows.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LanroRen
{
	public class hkScratchPadBar : Control
	{
		private string m_titleString = "";
		private string m_nodeName = "";

		public hkScratchPadBar()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
		}

		public string TitleString
		{
			get { return m_titleString; }
			set { m_titleString = value; Invalidate(); }
		}

		public string NodeName
		{
			get { return m_nodeName; }
			set { m_nodeName = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (Font titleFont = new Font(Font.FontFamily, 12.0f, FontStyle.Bold))
			{
				int titleWidth = TextRenderer.MeasureText(m_titleString, titleFont).Width;
				TextRenderer.DrawText(e.Graphics, m_titleString, titleFont, new Point(6, 12), ForeColor);
				TextRenderer.DrawText(e.Graphics, m_nodeName, Font, new Point(6 + titleWidth + 12, 16), ForeColor);
			}
			e.Graphics.DrawLine(SystemPens.ControlDark, 0, Height - 1, Width, Height - 1);
		}
	}
}

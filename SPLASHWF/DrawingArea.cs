using System;
using System.Drawing;
using System.Windows.Forms;

namespace SPLASHWF
{
	/// <summary>
	/// A panel that a subclass draws on: OnDraw is called each time the panel paints.
	/// </summary>
	public abstract class DrawingArea : System.Windows.Forms.Panel
	{
		protected abstract void OnDraw();

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			OnDraw();
		}

		/// <summary>
		/// Draws through a Graphics of its own, not the paint's: hiding a child inside OnDraw
		/// repaints the panel at once, which leaves the paint's Graphics unusable. The text's
		/// background is filled first, so that text drawn again by such a repaint stays as it was.
		/// </summary>
		protected void DrawText(string text, string fontFamily, float size, FontStyle style, Brush brush, Point location)
		{
			using (Graphics g = this.CreateGraphics())
			using (Font font = new Font(fontFamily, size, style))
			using (Brush background = new SolidBrush(this.BackColor))
			{
				g.FillRectangle(background, new RectangleF(location, g.MeasureString(text, font)));
				g.DrawString(text, font, brush, location);
			}
		}
	}
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Chart.Standard
{
	internal enum ButtonImageType { None, Arrow }

	/// <summary>
	/// A button that draws an image of its own: after the standard face is painted, subclasses draw
	/// into GetDrawRectangle() in OnPaint(sender, e) and then call the base, which adds the drop-down
	/// arrow and the image bound rectangle. Clicks reach OnClick(sender, e).
	/// </summary>
	internal class NBaseOwnerDrawButton : Button
	{
		const int ArrowWidth = 12;
		const int Margin = 5;
		protected bool m_bDrawImageBoundRect;

		public ButtonImageType ButtonImageType { get; set; }
		public bool DrawImageBoundRect { get { return m_bDrawImageBoundRect; } set { m_bDrawImageBoundRect = value; } }

		/// <summary>
		/// The area inside the button face (left of the arrow, when there is one) for the image.
		/// </summary>
		protected Rectangle GetDrawRectangle()
		{
			Rectangle r = Rectangle.Inflate(ClientRectangle, -Margin, -Margin);
			if (ButtonImageType == ButtonImageType.Arrow)
				r.Width -= ArrowWidth;
			return r;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			OnPaint(this, e);
		}

		protected virtual void OnPaint(object sender, PaintEventArgs e)
		{
			Rectangle r = GetDrawRectangle();
			if (m_bDrawImageBoundRect)
				e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, r.X, r.Y, r.Width - 1, r.Height - 1);
			if (ButtonImageType == ButtonImageType.Arrow)
			{
				int x = r.Right + ArrowWidth / 2, y = ClientRectangle.Height / 2 - 1;
				Brush brush = Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText;
				e.Graphics.FillPolygon(brush, new Point[] { new Point(x - 3, y), new Point(x + 4, y), new Point(x, y + 4) });
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			OnClick(this, e);
		}

		/// <summary>
		/// Subclasses act on a click here (the Click event has already been raised).
		/// </summary>
		protected virtual void OnClick(object sender, EventArgs e)
		{
		}
	}

	/// <summary>
	/// Shows a colour swatch; a click picks a new colour in a ColorDialog.
	/// </summary>
	internal class NColorButton : NBaseOwnerDrawButton
	{
		Color m_Color = Color.Black;

		public event EventHandler ColorChanged;

		public Color Color
		{
			get { return m_Color; }
			set
			{
				if (value == m_Color)
					return;
				m_Color = value;
				Invalidate();
				if (ColorChanged != null)
					ColorChanged(this, EventArgs.Empty);
			}
		}

		protected override void OnPaint(object sender, PaintEventArgs e)
		{
			using (SolidBrush brush = new SolidBrush(m_Color))
				e.Graphics.FillRectangle(brush, GetDrawRectangle());
			base.OnPaint(sender, e);
		}

		protected override void OnClick(object sender, EventArgs e)
		{
			using (ColorDialog dlg = new ColorDialog())
			{
				dlg.Color = m_Color;
				if (dlg.ShowDialog() == DialogResult.OK)
					Color = dlg.Color;
			}
		}
	}
}

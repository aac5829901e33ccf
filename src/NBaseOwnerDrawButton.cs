using System;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Chart.Standard
{
	internal enum ButtonImageType { None, Arrow }

	// SKELETON: issue 4 fills this in.
	internal class NBaseOwnerDrawButton : Button
	{
		protected bool m_bDrawImageBoundRect;
		public ButtonImageType ButtonImageType { get; set; }
		public bool DrawImageBoundRect { get { return m_bDrawImageBoundRect; } set { m_bDrawImageBoundRect = value; } }
		protected Rectangle GetDrawRectangle() { throw new NotImplementedException(); }
		protected virtual void OnPaint(object sender, PaintEventArgs e) { }
		protected virtual void OnClick(object sender, EventArgs e) { }
	}

	internal class NColorButton : NBaseOwnerDrawButton
	{
		public Color Color { get; set; }
		public event EventHandler ColorChanged;
	}
}

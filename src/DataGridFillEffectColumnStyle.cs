/*
 * A grid column whose cells hold FillEffect objects, edited with a fill-effect button. The button
 * receives the result of Clone rather than the cell's own object, and Commit writes the button's
 * FillEffect back. Painting renders the effect to a bitmap the size of the cell's inner rectangle,
 * draws it, and then disposes it.
 */
namespace Xceed.Chart.Standard
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Xceed.Chart.GLCore;
	using Xceed.Chart.Utilities;

	public sealed class DataGridFillEffectColumnStyle : DataGridControlColumnStyleBase
	{
		public DataGridFillEffectColumnStyle() : base()
		{
			NFillEffectButton feBtn = new NFillEffectButton();
			m_Control = feBtn;
			m_Control.Visible = false;

			feBtn.FillEffectChanged += new System.EventHandler(this.OnEditedObjectChanged);
		}

		public override object GetControlObject() 
		{
			NFillEffectButton feBtn = (NFillEffectButton)m_Control;
			return(feBtn.FillEffect);
		}
		public override void SetControlObject(object obj) 
		{
			// The cell value must be a FillEffect, because the cast throws otherwise.
			FillEffect fe = (FillEffect)(((FillEffect)obj).Clone());
			NFillEffectButton feBtn = (NFillEffectButton)m_Control;
			feBtn.FillEffect = fe;
		}

		public override void PaintObject(object obj, Rectangle bounds, Graphics g) 
		{
			FillEffect fe = (FillEffect)obj;
			// The bitmap is sized to the bounds and drawn at the same size, so no scaling takes
			// place.
			System.Drawing.Bitmap bmp = fe.RenderToBitmap(new Size(bounds.Width, bounds.Height));

			g.DrawImage(bmp, bounds.Left, bounds.Top, bounds.Width, bounds.Height);

			bmp.Dispose();
		}
	}
}

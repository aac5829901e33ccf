/*
 * A grid column whose cells hold LineProperties, edited with a line button in editor image mode.
 * The button receives a clone of the cell's object, and Commit writes the button's object back.
 * Painting clears the cell's inner rectangle to white and draws a horizontal preview of the line's
 * color, factor, pattern and width through its middle.
 */
namespace Xceed.Chart.Standard
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Xceed.Chart.GLCore;
	using Xceed.Chart.Utilities;

	public sealed class DataGridLinePropertiesColumnStyle : DataGridControlColumnStyleBase
	{
		public DataGridLinePropertiesColumnStyle() : base()
		{
			NLineButton liBtn = new NLineButton();
			m_Control = liBtn;
			m_Control.Visible = false;
			liBtn.LineImageType = LineImageType.litEditor;

			liBtn.LineChanged += new System.EventHandler(this.OnEditedObjectChanged);
		}

		public override object GetControlObject() 
		{
			NLineButton liBtn = (NLineButton)m_Control;
			return(liBtn.LineProperties);
		}
		public override void SetControlObject(object obj) 
		{
			LineProperties lp = (LineProperties)(((LineProperties)obj).Clone());
			NLineButton liBtn = (NLineButton)m_Control;
			liBtn.LineProperties = lp;
		}

		public override void PaintObject(object obj, Rectangle bounds, Graphics g) 
		{
			// A rectangle narrower than 2 pixels leaves no room between the 1-pixel end insets, so
			// nothing is drawn.
			if(bounds.Width < 2)
				return;

			LineProperties lp = (LineProperties)obj;

			g.FillRectangle(Brushes.White, bounds.Left, bounds.Top, bounds.Width, bounds.Height); 

			NLinePreviewDrawer lpd = new NLinePreviewDrawer();
			lpd.m_cLineColor = lp.Color;
			lpd.m_nLineFactor = lp.Factor;
			lpd.m_nLinePattern = lp.Pattern;
			lpd.m_nLineWidth = lp.Width;

			// The line runs 1 pixel in from each side at mid-height, so bounds (2,2,46,16) give a
			// line from (3,10) to (47,10).
			lpd.DrawLine(g, new Point(bounds.Left + 1, bounds.Top + (bounds.Height / 2)), 
                          new Point(bounds.Right - 1, bounds.Top + (bounds.Height / 2)));
		}
	}
}

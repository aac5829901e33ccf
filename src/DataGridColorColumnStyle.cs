/*
 * A grid column whose cells hold a Color. Editing goes through a color button that stays hidden
 * until an edit starts, and its ColorChanged event feeds the base class's change tracking.
 * Painting fills the cell's inner rectangle with the color.
 */
namespace Xceed.Chart.Standard
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Xceed.Chart.GLCore;
	using Xceed.Chart.Utilities;

	public sealed class DataGridColorColumnStyle : DataGridControlColumnStyleBase
	{
		public DataGridColorColumnStyle() : base()
		{
			NColorButton cpBtn = new NColorButton();
			m_Control = cpBtn;
			m_Control.Visible = false;
			cpBtn.FlatStyle = FlatStyle.Standard;

			cpBtn.ColorChanged += new System.EventHandler(this.OnEditedObjectChanged);
		}

		public override object GetControlObject() 
		{
			NColorButton cpBtn = (NColorButton)m_Control;
			return(cpBtn.Color);
		}
		public override void SetControlObject(object obj) 
		{
			// The cell value must be a boxed Color; the unboxing cast throws for anything else,
			// including DBNull.
			Color c = (Color)obj;
			NColorButton cpBtn = (NColorButton)m_Control;
			cpBtn.Color = c;
		}

		public override void PaintObject(object obj, Rectangle bounds, Graphics g) 
		{
			Color c = (Color)obj;
			using(SolidBrush brush = new SolidBrush(c))
				g.FillRectangle(brush, bounds.Left, bounds.Top, bounds.Width, bounds.Height); 
		}
	}
}

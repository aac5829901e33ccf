/*
 * Shared edit lifecycle for grid columns that edit a cell through a hosted control. Edit reads the
 * cell, keeps the value for rollback, places the control inside the cell margins and loads it.
 * User changes in the control reach OnEditedObjectChanged, which tells the grid through reflection
 * that editing began. Commit writes GetControlObject back to the cell, while Abort restores the
 * old value; both end by hiding the control. Subclasses create m_Control and supply
 * GetControlObject, SetControlObject and PaintObject.
 */
namespace Xceed.Chart.Standard
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using Xceed.Chart.GLCore;
	using Xceed.Chart.Utilities;

	public class DataGridControlColumnStyleBase : DataGridColumnStyle
	{
		/// <summary>
		/// Pixels removed from each side of the cell when the control is placed.
		/// </summary>
		protected int m_nXMargin = 1;
		protected int m_nYMargin = 1;

		/// <summary>
		/// The cell value read when editing began, which RollBack loads back into the control.
		/// </summary>
		protected object m_OldObject = null;
		protected bool m_bIsEditing = false;
		/// <summary>
		/// -1 until the first edit; Commit only writes when asked for this row.
		/// </summary>
		protected int m_nEditingRow = -1;

		/// <summary>
		/// Set by every change event, including internal loads; cleared by EndEditSession and
		/// RollBack. Commit in this class does not read it.
		/// </summary>
		protected bool m_bObjectChanged = false;
		/// <summary>
		/// True while this class itself loads the control, so the change handler does not report an
		/// edit to the grid.
		/// </summary>
		protected bool m_bInternalObjectChange = false;

		/// <summary>
		/// Created by each subclass constructor, and it must be set before the grid or an edit
		/// touches it.
		/// </summary>
		protected Control m_Control = null;

		public DataGridControlColumnStyleBase() : base()
		{
		}

		public void OnEditedObjectChanged(object sender, System.EventArgs args)
		{
			this.m_bObjectChanged = true;
			// Only user changes reach the grid; the flag above is set either way.
			if(!m_bInternalObjectChange)
			{
				this.ColumnStartedEditing(m_Control);
				// Mono leaves no control focused when a button's dialog closes; the grid sees
				// Escape only through the focused control.
				m_Control.Focus();
			}
		}

		protected override void ColumnStartedEditing(Control editingControl)
		{
			// Mono's base does not tell the grid, which then would not abort the edit on Escape;
			// this makes the call the base makes on .NET.
			typeof(DataGrid).GetMethod("ColumnStartedEditing", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(Control) }, null)
				.Invoke(this.DataGridTableStyle.DataGrid, new object[] { editingControl });
		}


		public virtual object GetControlObject() 
		{
			return(null);
		}

		public virtual void SetControlObject(object obj) 
		{
		}

		public virtual void PaintObject(object obj, Rectangle bounds, Graphics g) 
		{
		}

		/// <summary>
		/// RollBack runs first, while the session is still open, and it loads the old value with
		/// the internal flag set so that no new edit is reported.
		/// </summary>
		protected override void Abort(int RowNum)
		{
			this.RollBack();
			this.EndEditSession();
		}

		protected override bool Commit(CurrencyManager DataSource, int RowNum)
		{
			// A commit for another row, or with no edit open, succeeds without writing anything.
			if(!m_bIsEditing || m_nEditingRow != RowNum)
				return(true);

			try
			{
				object newobj = this.GetControlObject();
                SetColumnValueAtRow( DataSource, RowNum, newobj );
			}
			catch
			{
				this.RollBack();
				return(false);
			}

			this.EndEditSession();

			return(true);
		}

		protected override void ConcedeFocus()
		{
			m_Control.Visible = false;
		}

		protected override void Edit(CurrencyManager Source, int Rownum, Rectangle Bounds, bool ReadOnly, string InstantText, bool CellIsVisible)
		{
			// An edit already open is committed to its own row before the new cell is read.
			if(m_bIsEditing)
				this.Commit(Source, m_nEditingRow);

			object currentobj = GetColumnValueAtRow(Source, Rownum);

			m_OldObject = currentobj;

			Rectangle newbounds = Bounds;

			if(CellIsVisible)
			{
				// The bounds shrink by the margins, so a cell (10,20,100,18) with margins of 1
				// places the control at (11,21,98,16).
				Bounds.Offset(m_nXMargin, m_nYMargin);
				Bounds.Width -= (m_nXMargin * 2);
				Bounds.Height -= (m_nYMargin * 2);
  
				m_Control.Bounds = Bounds;
				m_Control.Visible = true;
			}
			else
			{
				// A cell off screen keeps the control at full size but hidden.
				m_Control.Bounds = newbounds;
				m_Control.Visible = false;
			}
			
			// The flag covers both the load and the focus call, so change events raised by either
			// are treated as internal.
			this.m_bInternalObjectChange = true;
			this.SetControlObject(currentobj);
			m_Control.Focus();
			this.m_bInternalObjectChange = false;

			if(m_Control.Visible)
			{
				// The full cell rectangle, margins included, is repainted.
				DataGridTableStyle.DataGrid.Invalidate(newbounds);
				m_Control.Refresh();	// If we don't refresh, there is annoying repainting problems.
			}

			// These are set last, so the Commit at the top of this method still sees the previous
			// session.
			m_bIsEditing = true;
			m_nEditingRow = Rownum;
		}

		private int DataGridTableGridLineWidth 
		{ 
			get 
			{
				// 1 for solid grid lines, 0 otherwise.
				return this.DataGridTableStyle.GridLineStyle == DataGridLineStyle.Solid ? 1 : 0;
			}
		}

		/// <summary>
		/// Fixed 10-pixel sizes, which subclasses may override.
		/// </summary>
		protected override int GetMinimumHeight()
		{
			return(10);
		}

		protected override int GetPreferredHeight(Graphics g, Object Value)
		{
			return(10);
		}

		protected override Size GetPreferredSize(Graphics g, Object Value)
		{
			Size preferredSize = new Size(10,10);
			return(preferredSize);
		}

		protected override void SetDataGridInColumn(DataGrid Value)
 		{
			base.SetDataGridInColumn(Value);
			// The control moves out of any other parent. A null grid only detaches it.
			if(m_Control.Parent != Value && m_Control.Parent != null)
			{
				m_Control.Parent.Controls.Remove(m_Control);
			}

			if (Value != null)
				Value.Controls.Add(m_Control);
		}

		public void EndEditSession()
		{

			// When the control holds focus, focus returns to the grid before the control is
			// hidden.
			if( m_Control.Focused )
			{
				this.DataGridTableStyle.DataGrid.Focus();
			}

			m_Control.Visible = false;
			m_bIsEditing = false;
			m_bObjectChanged = false;
			Invalidate();
		}

		/// <summary>
		/// This restores the control's value but leaves the session open; callers end it.
		/// </summary>
		private void RollBack()
		{			
			this.m_bInternalObjectChange = true;
			SetControlObject(m_OldObject);
			this.m_bInternalObjectChange = false;

			m_bObjectChanged = false;

		}

		/// <summary>
		/// Draws a 1-pixel white frame, then a black frame inset by 1, and the subclass's object in
		/// the rectangle inset by 2. For bounds (0,0,50,20) the object gets (2,2,46,16). Empty
		/// bounds draw nothing, and any exception is shown in a message box instead of propagating.
		/// </summary>
		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum)
		{
			try
			{
				if( g == null)
					return;

				int ncx = bounds.Width;
				int ncy = bounds.Height;
				if(ncx == 0 || ncy == 0)
					return;

				g.DrawRectangle(Pens.White, bounds.Left, bounds.Top, ncx - 1, ncy - 1);
				g.DrawRectangle(Pens.Black, bounds.Left + 1, bounds.Top + 1, ncx - 3, ncy - 3);

				object obj = GetColumnValueAtRow(source, rowNum);
				Rectangle rcn = new Rectangle(bounds.Left + 2, bounds.Top + 2, ncx - 4, ncy - 4);
				this.PaintObject(obj, rcn, g);
			}
			catch(Exception exc)
			{
				MessageBox.Show(exc.Message);
			}
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, bool alignToRight)
		{
			this.Paint(g,bounds,source,rowNum);
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			// Mono's DataGrid paints cells only through this overload, whose base draws nothing.
			this.Paint(g,bounds,source,rowNum);
		}
	}
}

/*
 * The same edit lifecycle as DataGridControlColumnStyleBase, built on DataGridTextBoxColumn so
 * that cells keep text-box painting and formatting while editing goes through a hosted control.
 * Edit loads the cell into the control and shows it, and user changes mark the value changed and
 * notify the grid. Commit writes the control's value only when it changed, and Abort restores the
 * old one. Subclasses create m_Control and convert values in GetControlObject and
 * SetControlObject.
 */
namespace Xceed.Chart.Standard
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using Xceed.Chart.GLCore;
	using Xceed.Chart.Utilities;

	public class DataGridTextControlColumnStyleBase : DataGridTextBoxColumn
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
		/// Set only by user changes; Commit writes the cell only when it is true.
		/// </summary>
		protected bool m_bObjectChanged = false;
		/// <summary>
		/// True while this class loads the control, so those change events are ignored entirely.
		/// </summary>
		protected bool m_bInternalObjectChange = false;

		protected Control m_Control = null;

		public DataGridTextControlColumnStyleBase() : base()
		{
		}

		public void OnEditedObjectChanged(object sender, System.EventArgs args)
		{
			// Internal loads neither mark the value changed nor notify the grid, so a value that
			// was only loaded is never written back.
			if(!this.m_bInternalObjectChange)
			{
				this.m_bObjectChanged = true;
				this.ColumnStartedEditing(this.m_Control);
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

		/// <summary>
		/// RollBack runs while the session is still open, and EndEditSession then hides the
		/// control.
		/// </summary>
		protected override void Abort(int RowNum)
		{
			this.RollBack();
			this.EndEditSession();
		}

		protected override bool Commit(CurrencyManager DataSource, int RowNum)
		{
			// A commit for a row other than the one being edited succeeds without writing
			// anything, and a value the user did not change is not written back.
			if(!this.m_bIsEditing || this.m_nEditingRow != RowNum)
				return(true);

			try
			{
				object newobj = this.GetControlObject();
				if(this.m_bObjectChanged)
					SetColumnValueAtRow(DataSource, RowNum, newobj);
			}
			catch
			{
				this.RollBack();
				return(false);
			}

			this.EndEditSession();

			return(true);
		}

		/// <summary>
		/// This hides the control without committing.
		/// </summary>
		protected override void ConcedeFocus()
		{
			this.m_Control.Visible = false;
		}

		protected override void Edit(CurrencyManager Source, int Rownum, Rectangle Bounds, bool ReadOnly, string InstantText, bool CellIsVisible)
		{
			// An edit already open is committed to its own row before the new cell is read.
			if(this.m_bIsEditing)
				this.Commit(Source, m_nEditingRow);

			object currentobj = GetColumnValueAtRow(Source, Rownum);

			m_OldObject = currentobj;

			Rectangle newbounds = Bounds;

			if(CellIsVisible)
			{
				// The control sits inside the margins, so a cell (10,20,100,18) gives
				// (11,21,98,16).
				Bounds.Offset(m_nXMargin, m_nYMargin);
				Bounds.Width -= (m_nXMargin * 2);
				Bounds.Height -= (m_nYMargin * 2);
  
				this.m_Control.Bounds = Bounds;
				this.m_Control.Visible = true;
			}
			else
			{
				this.m_Control.Bounds = newbounds;
				this.m_Control.Visible = false;
			}

			// Loading and focusing under the flag keeps Commit from seeing a change that only came
			// from loading.
			this.m_bInternalObjectChange = true;
			this.SetControlObject(currentobj);
			this.m_Control.Focus();
			this.m_bInternalObjectChange = false;

			if(this.m_Control.Visible)
			{
				this.DataGridTableStyle.DataGrid.Invalidate(newbounds);
				this.m_Control.Refresh();	// If we don't refresh, there is annoying repainting problems.
			}

			// These are set last, so the Commit above still sees the previous session.
			this.m_bIsEditing = true;
			this.m_nEditingRow = Rownum;
		}

		private int DataGridTableGridLineWidth 
		{ 
			get 
			{
				return this.DataGridTableStyle.GridLineStyle == DataGridLineStyle.Solid ? 1 : 0;
			}
		}

		/// <summary>
		/// Fixed 10-pixel sizes, which subclasses override with their control's height.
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
			if(this.m_Control.Parent != Value && this.m_Control.Parent != null)
			{
				this.m_Control.Parent.Controls.Remove(this.m_Control);
			}

			if (Value != null)
				Value.Controls.Add(m_Control);
		}

		public void EndEditSession()
		{

			// Focus returns to the grid before the control is hidden.
			if( this.m_Control.Focused )
			{
				this.DataGridTableStyle.DataGrid.Focus();
			}

			this.m_Control.Visible = false;
			this.m_bIsEditing = false;
			this.m_bObjectChanged = false;

			this.Invalidate();
		}

		/// <summary>
		/// This restores the old value and clears the changed flag but leaves the session open.
		/// </summary>
		private void RollBack()
		{
			this.m_bInternalObjectChange = true;
			SetControlObject(m_OldObject);
			this.m_bInternalObjectChange = false;

			this.m_bObjectChanged = false;
		}
	}
}

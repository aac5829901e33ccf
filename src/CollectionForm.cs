/*
 * Edits copies of a collection's items, so Cancel leaves the caller's collection untouched.
 * Setting Collection clones each item into a list from CreateCollection, and the caller reads that
 * list back after OK. FillList rebuilds the ListView and selects an item, whose selection event
 * puts it into the property grid. Add and Delete change the list and call FillList again, and
 * derived forms supply new objects, names and image indexes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Chart.Standard
{
	/// <summary>
	/// A dialog that edits a copy of a collection: a list of its items, Add and Delete buttons, a
	/// property grid on the selected item, OK and Cancel. Derived forms create the collection,
	/// the objects to add and the names and images of the items.
	/// </summary>
	public class CollectionForm : Form
	{
		protected string m_sAddButtonTooltip;
		protected string m_sDeleteButtonTooltip;

		internal ListView m_List;
		internal Button m_AddButton;
		internal Button m_DeleteButton;
		internal PropertyGrid m_PropertyGrid;
		internal Button m_OKButton;
		internal Button m_CancelButton;
		internal ToolTip m_ToolTip;
		private ImageList m_ImageList;
		private IContainer components;
		/// <summary>
		/// This is null until Collection is set, which must happen before the user can select, add
		/// or delete.
		/// </summary>
		private IList m_Collection;

		protected CollectionForm(string title, bool bTopLevel)
		{
			InitializeComponent();
			Text = title;
			// A top level form is shown as a dialog; neither kind shows in the taskbar.
			TopLevel = bTopLevel;
			ShowInTaskbar = false;
		}

		/// <summary>
		/// The collection edited. Setting it fills a new collection from CreateCollection with
		/// copies of its items; reading it returns that new collection.
		/// </summary>
		public object Collection
		{
			get { return m_Collection; }
			set
			{
				m_Collection = (IList)CreateCollection();
				// Every item must be ICloneable and value must be an IList, or the casts throw.
				foreach (ICloneable item in (IList)value)
					m_Collection.Add(item.Clone());
				FillList(0);
			}
		}

		/// <summary>
		/// Returning null adds nothing.
		/// </summary>
		protected virtual object OnAddButtonClicked()
		{
			return null;
		}

		protected virtual object CreateCollection()
		{
			return new ArrayList();
		}

		protected virtual string GetObjectName(object obj, int index)
		{
			return obj.ToString();
		}

		protected virtual int GetImageIndex(object obj, int index)
		{
			// -1 shows no image, and the image list holds twelve blank placeholders.
			return -1;
		}

		protected override void OnLoad(EventArgs e)
		{
			// the derived constructor sets the strings after this form's constructor has run
			m_ToolTip.SetToolTip(m_AddButton, m_sAddButtonTooltip);
			m_ToolTip.SetToolTip(m_DeleteButton, m_sDeleteButtonTooltip);
			base.OnLoad(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void FillList(int selected)
		{
			m_List.Items.Clear();
			for (int i = 0; i < m_Collection.Count; i++)
				m_List.Items.Add(GetObjectName(m_Collection[i], i), GetImageIndex(m_Collection[i], i));

			// Selecting raises SelectedIndexChanged, which shows the item in the property grid;
			// when there is nothing to select, the grid is cleared directly.
			if (selected >= 0 && selected < m_List.Items.Count)
				m_List.Items[selected].Selected = true;
			else
				m_PropertyGrid.SelectedObject = null;
		}

		private void OnListSelectedIndexChanged(object sender, EventArgs e)
		{
			m_PropertyGrid.SelectedObject = m_List.SelectedIndices.Count == 0 ? null : m_Collection[m_List.SelectedIndices[0]];
		}

		private void OnAddClick(object sender, EventArgs e)
		{
			object obj = OnAddButtonClicked();
			if (obj == null)
				return;

			// IList.Add returns the new item's index, so the new item is the one selected.
			FillList(m_Collection.Add(obj));
		}

		private void OnDeleteClick(object sender, EventArgs e)
		{
			if (m_List.SelectedIndices.Count == 0)
				return;

			int index = m_List.SelectedIndices[0];
			m_Collection.RemoveAt(index);
			// Deleting index 2 of three items selects Min(2, 1) = 1, the new last item; deleting
			// the only item gives -1 and clears the grid.
			FillList(Math.Min(index, m_Collection.Count - 1));
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_List = new System.Windows.Forms.ListView();
			this.m_AddButton = new System.Windows.Forms.Button();
			this.m_DeleteButton = new System.Windows.Forms.Button();
			this.m_PropertyGrid = new System.Windows.Forms.PropertyGrid();
			this.m_OKButton = new System.Windows.Forms.Button();
			this.m_CancelButton = new System.Windows.Forms.Button();
			this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// m_ImageList: blank placeholders, one per image index the derived forms use
			// 
			this.m_ImageList.ImageSize = new System.Drawing.Size(16, 16);
			for (int i = 0; i < 12; i++)
				this.m_ImageList.Images.Add(new System.Drawing.Bitmap(16, 16));
			// 
			// m_List
			// 
			this.m_List.Columns.Add("", 180, HorizontalAlignment.Left);
			this.m_List.FullRowSelect = true;
			this.m_List.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.m_List.HideSelection = false;
			this.m_List.Location = new System.Drawing.Point(8, 8);
			this.m_List.MultiSelect = false;
			this.m_List.Name = "m_List";
			this.m_List.Size = new System.Drawing.Size(200, 264);
			this.m_List.SmallImageList = this.m_ImageList;
			this.m_List.TabIndex = 0;
			this.m_List.View = System.Windows.Forms.View.Details;
			this.m_List.SelectedIndexChanged += new System.EventHandler(this.OnListSelectedIndexChanged);
			// 
			// m_AddButton
			// 
			this.m_AddButton.Location = new System.Drawing.Point(8, 280);
			this.m_AddButton.Name = "m_AddButton";
			this.m_AddButton.Size = new System.Drawing.Size(96, 24);
			this.m_AddButton.TabIndex = 1;
			this.m_AddButton.Text = "Add...";
			this.m_AddButton.Click += new System.EventHandler(this.OnAddClick);
			// 
			// m_DeleteButton
			// 
			this.m_DeleteButton.Location = new System.Drawing.Point(112, 280);
			this.m_DeleteButton.Name = "m_DeleteButton";
			this.m_DeleteButton.Size = new System.Drawing.Size(96, 24);
			this.m_DeleteButton.TabIndex = 2;
			this.m_DeleteButton.Text = "Delete";
			this.m_DeleteButton.Click += new System.EventHandler(this.OnDeleteClick);
			// 
			// m_PropertyGrid
			// 
			this.m_PropertyGrid.Location = new System.Drawing.Point(216, 8);
			this.m_PropertyGrid.Name = "m_PropertyGrid";
			this.m_PropertyGrid.Size = new System.Drawing.Size(256, 296);
			this.m_PropertyGrid.TabIndex = 3;
			this.m_PropertyGrid.ToolbarVisible = false;
			// 
			// m_OKButton
			// 
			this.m_OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_OKButton.Location = new System.Drawing.Point(316, 312);
			this.m_OKButton.Name = "m_OKButton";
			this.m_OKButton.Size = new System.Drawing.Size(75, 24);
			this.m_OKButton.TabIndex = 4;
			this.m_OKButton.Text = "OK";
			// 
			// m_CancelButton
			// 
			this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_CancelButton.Location = new System.Drawing.Point(397, 312);
			this.m_CancelButton.Name = "m_CancelButton";
			this.m_CancelButton.Size = new System.Drawing.Size(75, 24);
			this.m_CancelButton.TabIndex = 5;
			this.m_CancelButton.Text = "Cancel";
			// 
			// CollectionForm
			// 
			this.AcceptButton = this.m_OKButton;
			this.CancelButton = this.m_CancelButton;
			this.ClientSize = new System.Drawing.Size(480, 344);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_List,
																		  this.m_AddButton,
																		  this.m_DeleteButton,
																		  this.m_PropertyGrid,
																		  this.m_OKButton,
																		  this.m_CancelButton});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CollectionForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
	}
}

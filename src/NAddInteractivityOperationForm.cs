/*
 * A fixed dialog that lists six interactivity operations; picking an entry stores its index in
 * m_nSelOp. OK and Cancel close it through their DialogResult, so callers read m_nSelOp after
 * ShowDialog.
 */
using System;
using System.Windows.Forms;

namespace Xceed.Chart.Standard
{
	/// <summary>
	/// Asks which interactivity operation to add. The list order is the one
	/// InteractivityOperationsCollectionForm.OnAddButtonClicked switches on.
	/// </summary>
	internal class NAddInteractivityOperationForm : Form
	{
		/// <summary>The index of the chosen operation, or -1 if none is chosen.</summary>
		internal int m_nSelOp = -1;

		internal ListBox m_List;
		internal Button m_OKButton;
		internal Button m_CancelButton;

		public NAddInteractivityOperationForm()
		{
			InitializeComponent();
		}

		private void OnListSelectedIndexChanged(object sender, EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected, which matches the field's starting
			// value.
			m_nSelOp = m_List.SelectedIndex;
		}

		private void InitializeComponent()
		{
			this.m_List = new System.Windows.Forms.ListBox();
			this.m_OKButton = new System.Windows.Forms.Button();
			this.m_CancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_List
			// 
			this.m_List.IntegralHeight = false;
			this.m_List.Items.AddRange(new object[] {
														"Trackball",
														"Zoom",
														"Offset (Panning)",
														"Event",
														"Tooltips",
														"Cursor Change"});
			this.m_List.Location = new System.Drawing.Point(8, 8);
			this.m_List.Name = "m_List";
			this.m_List.Size = new System.Drawing.Size(224, 120);
			this.m_List.TabIndex = 0;
			this.m_List.SelectedIndexChanged += new System.EventHandler(this.OnListSelectedIndexChanged);
			// 
			// m_OKButton
			// 
			this.m_OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_OKButton.Location = new System.Drawing.Point(76, 136);
			this.m_OKButton.Name = "m_OKButton";
			this.m_OKButton.Size = new System.Drawing.Size(75, 24);
			this.m_OKButton.TabIndex = 1;
			this.m_OKButton.Text = "OK";
			// 
			// m_CancelButton
			// 
			this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_CancelButton.Location = new System.Drawing.Point(157, 136);
			this.m_CancelButton.Name = "m_CancelButton";
			this.m_CancelButton.Size = new System.Drawing.Size(75, 24);
			this.m_CancelButton.TabIndex = 2;
			this.m_CancelButton.Text = "Cancel";
			// 
			// NAddInteractivityOperationForm
			// 
			this.AcceptButton = this.m_OKButton;
			this.CancelButton = this.m_CancelButton;
			this.ClientSize = new System.Drawing.Size(240, 168);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_List,
																		  this.m_OKButton,
																		  this.m_CancelButton});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NAddInteractivityOperationForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Interactivity Operation";
			this.ResumeLayout(false);
		}
	}
}

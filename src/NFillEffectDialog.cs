/*
 * Modal fill-effect dialog hosting an NFillEffectUC, plus a UITypeEditor that opens it from a
 * property grid. The constructor hands the control a clone, and OK makes the control write its
 * edits into that clone. The editor returns the clone after OK, or else the value it was given.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Xceed.Chart.Standard
{
	/// <summary>
	/// Edits a copy of a fill effect in an NFillEffectUC; the input is never changed. After OK,
	/// FillEffect is the edited copy.
	/// </summary>
	internal class NFillEffectDialog : Form
	{
		private NFillEffectUC m_FillEffectUC;
		private Button m_OKButton;
		private Button m_CancelButton;

		public NFillEffectDialog(ref FillEffect fillEffect)
		{
			m_FillEffectUC = new NFillEffectUC((FillEffect)fillEffect.Clone());
			InitializeComponent();
		}

		public FillEffect FillEffect
		{
			get { return m_FillEffectUC.FillEffect; }
		}

		private void InitializeComponent()
		{
			this.m_OKButton = new System.Windows.Forms.Button();
			this.m_CancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// m_FillEffectUC
			//
			this.m_FillEffectUC.Location = new System.Drawing.Point(8, 8);
			this.m_FillEffectUC.Name = "m_FillEffectUC";
			this.m_FillEffectUC.Size = new System.Drawing.Size(435, 347);
			this.m_FillEffectUC.TabIndex = 0;
			//
			// m_OKButton
			//
			this.m_OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_OKButton.Location = new System.Drawing.Point(287, 363);
			this.m_OKButton.Name = "m_OKButton";
			this.m_OKButton.Size = new System.Drawing.Size(75, 23);
			this.m_OKButton.TabIndex = 1;
			this.m_OKButton.Text = "OK";
			this.m_OKButton.Click += new System.EventHandler(this.OKButton_Click);
			//
			// m_CancelButton
			//
			this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_CancelButton.Location = new System.Drawing.Point(368, 363);
			this.m_CancelButton.Name = "m_CancelButton";
			this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
			this.m_CancelButton.TabIndex = 2;
			this.m_CancelButton.Text = "Cancel";
			//
			// NFillEffectDialog
			//
			this.AcceptButton = this.m_OKButton;
			this.CancelButton = this.m_CancelButton;
			this.ClientSize = new System.Drawing.Size(451, 394);
			this.Controls.Add(this.m_FillEffectUC);
			this.Controls.Add(this.m_OKButton);
			this.Controls.Add(this.m_CancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NFillEffectDialog";
			this.ShowInTaskbar = false;
			this.Text = "Fill Effect";
			this.ResumeLayout(false);
		}

		private void OKButton_Click(object sender, EventArgs e)
		{
			// This runs before the dialog closes with OK, so FillEffect already holds the edits
			// when ShowDialog returns. The registry collections are written in the same step.
			m_FillEffectUC.UpdateFillEffectProperties();
			m_FillEffectUC.UpdateRegistryCollections();
		}
	}

	/// <summary>
	/// Opens the fill effect dialog on a BackgroundFillEffect. The dialog edits a clone, which is a
	/// BackgroundFillEffect too, and OK returns it.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class NBackgroundFillEffectTypeEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// The cast throws InvalidCastException for any value that is not a
			// BackgroundFillEffect.
			FillEffect fillEffect = (BackgroundFillEffect)value;
			NFillEffectDialog dialog = new NFillEffectDialog(ref fillEffect);
			dialog.StartPosition = FormStartPosition.CenterParent;
			if (dialog.ShowDialog() != DialogResult.OK)
				return value;
			return dialog.FillEffect;
		}
	}
}

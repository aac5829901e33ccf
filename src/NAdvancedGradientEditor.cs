/*
 * Modal editor for one advanced gradient plus its alias and gallery flag. OnLoad builds m_Edited
 * from the incoming description. Every later edit changes m_Edited and re-renders the preview: the
 * background colour, a point's colour, position and size, and adding or removing points. The list
 * box holds one text line per point, in the same order as m_Edited.Points. The OK handler makes
 * m_Edited the description and takes the alias and check box values, so callers read the
 * properties after ShowDialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Chart.GLCore;

namespace Xceed.Chart.Standard
{
	/// <summary>
	/// Edits an advanced gradient: its background colour and its points, the alias and whether it is
	/// kept in the gallery. The properties change only on OK.
	/// </summary>
	internal class NAdvancedGradientEditor : Form
	{
		private Button m_BackgroundButton;
		private ListBox m_PointsListBox;
		private Button m_AddButton;
		private Button m_RemoveButton;
		private Button m_ColorButton;
		private NumericUpDown m_XUpDown;
		private NumericUpDown m_YUpDown;
		private NumericUpDown m_SizeUpDown;
		private PictureBox m_PreviewBox;
		private TextBox m_AliasTextBox;
		private CheckBox m_StoreInGalleryCheckBox;
		private Button m_OKButton;
		private Button m_CancelButton;

		private GLAdvancedGradientDescription m_Description;
		private string m_Alias = string.Empty;
		private bool m_bStoreInGallery;
		// The copy being edited; it becomes the description on OK.
		private GLAdvancedGradientDescription m_Edited;
		/// <summary>
		/// Set while the code itself writes to the list box or the up-downs, so their change
		/// handlers do nothing. Without it, loading X in UpdatePointControls would fire
		/// PointUpDown_ValueChanged. That would write the still-stale Y and Size controls into the
		/// newly selected point.
		/// </summary>
		private bool m_bUpdating;

		public NAdvancedGradientEditor()
		{
			InitializeComponent();
		}

		public GLAdvancedGradientDescription AdvancedGradientDescription
		{
			get { return m_Description; }
			set { m_Description = value; }
		}

		public string Alias
		{
			get { return m_Alias; }
			set { m_Alias = value; }
		}

		public bool StoreInGallery
		{
			get { return m_bStoreInGallery; }
			set { m_bStoreInGallery = value; }
		}

		private void InitializeComponent()
		{
			this.m_BackgroundButton = NewButton(null, 84, 8, new EventHandler(this.BackgroundButton_Click));
			this.m_PointsListBox = new ListBox();
			this.m_AddButton = NewButton("Add", 248, 38, new EventHandler(this.AddButton_Click));
			this.m_RemoveButton = NewButton("Remove", 248, 66, new EventHandler(this.RemoveButton_Click));
			this.m_ColorButton = NewButton(null, 84, 130, new EventHandler(this.ColorButton_Click));
			this.m_PreviewBox = new PictureBox();
			this.m_AliasTextBox = new TextBox();
			this.m_StoreInGalleryCheckBox = new CheckBox();
			this.m_OKButton = NewButton("OK", 296, 252, new EventHandler(this.OKButton_Click));
			this.m_CancelButton = NewButton("Cancel", 377, 252, null);
			NewLabel("Background:", 8, 12, 72);
			NewLabel("Points:", 8, 40, 72);
			NewLabel("Point color:", 8, 134, 72);
			NewLabel("Preview:", 336, 12, 100);
			NewLabel("Alias:", 8, 198, 72);
			// 
			// m_PointsListBox
			// 
			this.m_PointsListBox.IntegralHeight = false;
			this.m_PointsListBox.Location = new Point(84, 38);
			this.m_PointsListBox.Size = new Size(158, 84);
			this.m_PointsListBox.SelectedIndexChanged += new EventHandler(this.PointsListBox_SelectedIndexChanged);
			// 
			// X, Y and size: fractions of the area
			// 
			this.m_XUpDown = NewUpDown("X:", 8, 84);
			this.m_YUpDown = NewUpDown("Y:", 146, 170);
			this.m_SizeUpDown = NewUpDown("Size:", 232, 268);
			this.m_SizeUpDown.Maximum = 2;
			// 
			// m_PreviewBox
			// 
			this.m_PreviewBox.BorderStyle = BorderStyle.Fixed3D;
			this.m_PreviewBox.Location = new Point(336, 38);
			this.m_PreviewBox.Size = new Size(116, 116);
			// 
			// m_AliasTextBox
			// 
			this.m_AliasTextBox.Location = new Point(84, 196);
			this.m_AliasTextBox.Size = new Size(239, 20);
			// 
			// m_StoreInGalleryCheckBox
			// 
			this.m_StoreInGalleryCheckBox.Location = new Point(84, 222);
			this.m_StoreInGalleryCheckBox.Size = new Size(200, 20);
			this.m_StoreInGalleryCheckBox.Text = "Store in gallery";
			// 
			// NAdvancedGradientEditor
			// 
			this.m_OKButton.DialogResult = DialogResult.OK;
			this.m_CancelButton.DialogResult = DialogResult.Cancel;
			this.AcceptButton = this.m_OKButton;
			this.CancelButton = this.m_CancelButton;
			this.ClientSize = new Size(460, 284);
			this.Controls.AddRange(new Control[] {
													 this.m_PointsListBox, this.m_PreviewBox, this.m_AliasTextBox,
													 this.m_StoreInGalleryCheckBox});
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.Text = "Advanced Gradient Editor";
		}

		private void NewLabel(string text, int x, int y, int width)
		{
			Label label = new Label();
			label.Location = new Point(x, y);
			label.Size = new Size(width, 16);
			label.Text = text;
			this.Controls.Add(label);
		}

		private Button NewButton(string text, int x, int y, EventHandler click)
		{
			Button button = new Button();
			button.Location = new Point(x, y);
			button.Size = new Size(75, 23);
			button.Text = text;
			button.Click += click;
			this.Controls.Add(button);
			return button;
		}

		private NumericUpDown NewUpDown(string text, int labelX, int upDownX)
		{
			NewLabel(text, labelX, 164, upDownX - labelX - 2);
			NumericUpDown upDown = new NumericUpDown();
			upDown.Location = new Point(upDownX, 162);
			upDown.Size = new Size(55, 20);
			upDown.DecimalPlaces = 2;
			upDown.Increment = 0.05m;
			upDown.Maximum = 1;
			upDown.ValueChanged += new EventHandler(this.PointUpDown_ValueChanged);
			this.Controls.Add(upDown);
			return upDown;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// AdvancedGradientDescription must be assigned before the form loads, since everything
			// here is built from it.
			m_Edited = new GLAdvancedGradientDescription(m_Description);
			m_BackgroundButton.BackColor = m_Edited.BackgroundColor;
			m_AliasTextBox.Text = m_Alias;
			m_StoreInGalleryCheckBox.Checked = m_bStoreInGallery;

			for (int i = 0; i < m_Edited.Points.Count; i++)
				m_PointsListBox.Items.Add(PointText(i));
			// Selecting index 0 raises SelectedIndexChanged, which already updates the controls.
			// The explicit call below also covers a gradient with no points: the controls are
			// disabled and the preview is still drawn.
			m_PointsListBox.SelectedIndex = m_Edited.Points.Count > 0 ? 0 : -1;
			UpdatePointControls();
		}

		private string PointText(int index)
		{
			GLAdvancedGradientPoint p = m_Edited.Points[index];
			return string.Format("{0}: {1:0.00}, {2:0.00}  size {3:0.00}", index + 1, p.X, p.Y, p.Size);
		}

		private GLAdvancedGradientPoint SelectedPoint
		{
			get
			{
				int index = m_PointsListBox.SelectedIndex;
				// This returns null when nothing is selected. The colour and up-down handlers
				// dereference it, relying on their controls being disabled in that case by
				// UpdatePointControls.
				return index < 0 ? null : m_Edited.Points[index];
			}
		}

		/// <summary>
		/// Shows the selected point in the colour and position controls, and redraws the preview.
		/// </summary>
		private void UpdatePointControls()
		{
			GLAdvancedGradientPoint p = SelectedPoint;

			m_bUpdating = true;
			m_ColorButton.Enabled = m_XUpDown.Enabled = m_YUpDown.Enabled = m_SizeUpDown.Enabled = m_RemoveButton.Enabled = p != null;
			if (p != null)
			{
				m_ColorButton.BackColor = p.Color;
				// X and Y must lie in 0 to 1 and Size in 0 to 2, or NumericUpDown.Value throws
				// ArgumentOutOfRangeException.
				m_XUpDown.Value = (decimal)p.X;
				m_YUpDown.Value = (decimal)p.Y;
				m_SizeUpDown.Value = (decimal)p.Size;
			}
			m_bUpdating = false;

			UpdatePreview();
		}

		private void UpdatePreview()
		{
			FillEffect fillEffect = new FillEffect();
			fillEffect.SetAdvancedGradient(m_Edited);

			// The previous bitmap is disposed only after the new one is assigned, so the
			// PictureBox never holds a disposed image.
			Image old = m_PreviewBox.Image;
			m_PreviewBox.Image = fillEffect.RenderToBitmap(m_PreviewBox.ClientSize);
			if (old != null)
				old.Dispose();
		}

		private static bool PickColor(Button button)
		{
			using (ColorDialog dialog = new ColorDialog())
			{
				dialog.Color = button.BackColor;
				if (dialog.ShowDialog() != DialogResult.OK)
					return false;
				button.BackColor = dialog.Color;
				return true;
			}
		}

		private void BackgroundButton_Click(object sender, EventArgs e)
		{
			if (PickColor(m_BackgroundButton))
			{
				m_Edited.BackgroundColor = m_BackgroundButton.BackColor;
				UpdatePreview();
			}
		}

		private void ColorButton_Click(object sender, EventArgs e)
		{
			if (PickColor(m_ColorButton))
			{
				// SelectedPoint is an element of m_Edited.Points, so changing its colour edits the
				// gradient directly.
				SelectedPoint.Color = m_ColorButton.BackColor;
				UpdatePreview();
			}
		}

		private void PointsListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!m_bUpdating)
				UpdatePointControls();
		}

		private void PointUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (m_bUpdating)
				return;

			GLAdvancedGradientPoint p = SelectedPoint;
			p.X = (float)m_XUpDown.Value;
			p.Y = (float)m_YUpDown.Value;
			p.Size = (float)m_SizeUpDown.Value;

			// Guarded so that replacing the item's text cannot call back into UpdatePointControls
			// while the new values are being shown.
			m_bUpdating = true;
			m_PointsListBox.Items[m_PointsListBox.SelectedIndex] = PointText(m_PointsListBox.SelectedIndex);
			m_bUpdating = false;
			UpdatePreview();
		}

		private void AddButton_Click(object sender, EventArgs e)
		{
			// New points start white, centred at 0.5, 0.5 with size 0.5. Selecting the new entry
			// raises SelectedIndexChanged, which loads it into the controls and redraws the
			// preview.
			m_Edited.Points.Add(new GLAdvancedGradientPoint(Color.White, 0.5f, 0.5f, 0.5f));
			m_PointsListBox.Items.Add(PointText(m_Edited.Points.Count - 1));
			m_PointsListBox.SelectedIndex = m_Edited.Points.Count - 1;
		}

		private void RemoveButton_Click(object sender, EventArgs e)
		{
			int index = m_PointsListBox.SelectedIndex;

			m_bUpdating = true;
			m_Edited.Points.RemoveAt(index);
			// The whole list is rebuilt because PointText numbers entries by position, so every
			// point after the removed one moves up by one.
			m_PointsListBox.Items.Clear();
			for (int i = 0; i < m_Edited.Points.Count; i++)
				m_PointsListBox.Items.Add(PointText(i));
			// Example: removing index 2 of three points selects Math.Min(2, 1) = 1, the new last
			// entry. Removing the only point gives Math.Min(0, -1) = -1, so nothing is selected
			// and UpdatePointControls disables the point controls.
			m_PointsListBox.SelectedIndex = Math.Min(index, m_Edited.Points.Count - 1);
			m_bUpdating = false;
			UpdatePointControls();
		}

		private void OKButton_Click(object sender, EventArgs e)
		{
			// The edited object itself becomes the description. On Cancel this handler does not
			// run and m_Description stays as it was set.
			m_Description = m_Edited;
			m_Alias = m_AliasTextBox.Text;
			m_bStoreInGallery = m_StoreInGalleryCheckBox.Checked;
		}
	}
}

/*
 * A button that shows a line preview and edits the line in a dialog, plus the dialog itself.
 * Clicking NLineButton passes its LineProperties to NLinePropertiesDialog, which clones it and
 * loads the controls. Each control change is written back into the clone and the preview is
 * repainted. On OK the button takes the clone, raises LineChanged and repaints. Both classes draw
 * through the static DrawPreview.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Chart.Standard
{
	internal enum LineImageType { litEditor }

	/// <summary>
	/// A button that shows a line and edits it in NLinePropertiesDialog when clicked.
	/// </summary>
	internal class NLineButton : NBaseOwnerDrawButton
	{
		private LineImageType m_LineImageType = LineImageType.litEditor;
		/// <summary>
		/// A default line lets the button paint before any line is assigned.
		/// </summary>
		private LineProperties m_LineProperties = new LineProperties();

		public LineImageType LineImageType
		{
			get { return m_LineImageType; }
			set
			{
				m_LineImageType = value;
				Invalidate();
			}
		}

		public LineProperties LineProperties
		{
			get { return m_LineProperties; }
			set
			{
				m_LineProperties = value;
				// LineChanged is raised on every assignment, even of the same value.
				if (LineChanged != null)
					LineChanged(this, EventArgs.Empty);
				Invalidate();
			}
		}

		public event EventHandler LineChanged;

		/// <summary>
		/// litEditor draws the line across the middle of the draw rectangle.
		/// </summary>
		protected override void OnPaint(object sender, PaintEventArgs e)
		{
			Rectangle r = GetDrawRectangle();
			if (m_LineImageType == LineImageType.litEditor)
			{
				// Clipping to the draw rectangle keeps a wide line inside the button face. Restore
				// removes the clip before the base paint runs.
				System.Drawing.Drawing2D.GraphicsState state = e.Graphics.Save();
				e.Graphics.IntersectClip(r);
				NLinePropertiesDialog.DrawPreview(e.Graphics, m_LineProperties, r);
				e.Graphics.Restore(state);
			}
			base.OnPaint(sender, e);
		}

		/// <summary>
		/// The dialog edits a copy; only OK replaces the line and raises LineChanged.
		/// </summary>
		protected override void OnClick(object sender, EventArgs e)
		{
			NLinePropertiesDialog dialog = new NLinePropertiesDialog();
			dialog.LineProperties = m_LineProperties;
			dialog.StartPosition = FormStartPosition.CenterParent;
			if (dialog.ShowDialog() == DialogResult.OK)
				LineProperties = dialog.LineProperties;
		}
	}

	/// <summary>
	/// Edits a copy of a line: its width, color, stipple pattern and factor.
	/// </summary>
	internal class NLinePropertiesDialog : Form
	{
		/// <summary>
		/// PatternNames and Patterns are parallel arrays: a named pattern's combo index is also its
		/// index in Patterns.
		/// </summary>
		private static readonly string[] PatternNames = { "Solid", "Dash", "Dot", "Dash dot" };
		private static readonly int[] Patterns = { 0xFFFF, 0xF0F0, 0xAAAA, 0xFF18 };

		private LineProperties m_LineProperties = new LineProperties();
		/// <summary>
		/// True while UpdateControls loads values, so Control_Changed does not copy them back.
		/// </summary>
		private bool m_bUpdatingControls;

		internal NumericUpDown m_WidthUpDown;
		internal NColorButton m_ColorButton;
		internal ComboBox m_PatternComboBox;
		internal NumericUpDown m_FactorUpDown;
		internal Panel m_PreviewPanel;
		internal Button m_OKButton;
		internal Button m_CancelButton;

		public NLinePropertiesDialog()
		{
			InitializeComponent();
			UpdateControls();
		}

		public LineProperties LineProperties
		{
			get { return m_LineProperties; }
			set
			{
				m_LineProperties = (LineProperties)value.Clone();
				UpdateControls();
			}
		}

		/// <summary>
		/// Draws the line with NLinePreviewDrawer, centred on the rectangle's middle row, from its
		/// left to its right side.
		/// </summary>
		internal static void DrawPreview(Graphics g, LineProperties lp, Rectangle r)
		{
			NLinePreviewDrawer drawer = new NLinePreviewDrawer();
			drawer.m_cLineColor = lp.Color;
			drawer.m_nLineWidth = lp.Width;
			drawer.m_nLinePattern = lp.Pattern;
			drawer.m_nLineFactor = lp.Factor;
			// Half the line width is taken off the offset: a rectangle 36 high at top 0 with width
			// 4 gives y = (36 - 4) / 2 = 16.
			int y = r.Top + (r.Height - lp.Width) / 2;
			drawer.DrawLine(g, new Point(r.Left, y), new Point(r.Right, y));
		}

		private void InitializeComponent()
		{
			this.m_WidthUpDown = new System.Windows.Forms.NumericUpDown();
			this.m_ColorButton = new Xceed.Chart.Standard.NColorButton();
			this.m_PatternComboBox = new System.Windows.Forms.ComboBox();
			this.m_FactorUpDown = new System.Windows.Forms.NumericUpDown();
			this.m_PreviewPanel = new System.Windows.Forms.Panel();
			this.m_OKButton = new System.Windows.Forms.Button();
			this.m_CancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// editing controls
			//
			this.m_WidthUpDown.Maximum = 100;
			this.m_WidthUpDown.ValueChanged += new System.EventHandler(this.Control_Changed);
			this.m_ColorButton.ColorChanged += new System.EventHandler(this.Control_Changed);
			this.m_PatternComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_PatternComboBox.SelectedIndexChanged += new System.EventHandler(this.Control_Changed);
			this.m_FactorUpDown.Minimum = 1;
			this.m_FactorUpDown.Maximum = 256;
			this.m_FactorUpDown.ValueChanged += new System.EventHandler(this.Control_Changed);
			AddRow("Width:", this.m_WidthUpDown, 12);
			AddRow("Color:", this.m_ColorButton, 42);
			AddRow("Pattern:", this.m_PatternComboBox, 72);
			AddRow("Factor:", this.m_FactorUpDown, 102);
			//
			// m_PreviewPanel
			//
			this.m_PreviewPanel.BackColor = System.Drawing.Color.White;
			this.m_PreviewPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_PreviewPanel.Location = new System.Drawing.Point(8, 134);
			this.m_PreviewPanel.Name = "m_PreviewPanel";
			this.m_PreviewPanel.Size = new System.Drawing.Size(240, 40);
			this.m_PreviewPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.PreviewPanel_Paint);
			//
			// m_OKButton
			//
			this.m_OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_OKButton.Location = new System.Drawing.Point(92, 186);
			this.m_OKButton.Name = "m_OKButton";
			this.m_OKButton.Size = new System.Drawing.Size(75, 23);
			this.m_OKButton.Text = "OK";
			//
			// m_CancelButton
			//
			this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_CancelButton.Location = new System.Drawing.Point(173, 186);
			this.m_CancelButton.Name = "m_CancelButton";
			this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
			this.m_CancelButton.Text = "Cancel";
			//
			// NLinePropertiesDialog
			//
			this.AcceptButton = this.m_OKButton;
			this.CancelButton = this.m_CancelButton;
			this.ClientSize = new System.Drawing.Size(256, 219);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.m_PreviewPanel, this.m_OKButton, this.m_CancelButton });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.Name = "NLinePropertiesDialog";
			this.Text = "Line Properties";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Labels start at x 8, and controls start at 92 and are 156 wide, ending at 248, which is
		/// the preview panel's right edge (8 + 240).
		/// </summary>
		private void AddRow(string text, Control control, int y)
		{
			Label label = new Label();
			label.Text = text;
			label.Location = new Point(8, y + 3);
			label.Size = new Size(80, 20);
			control.Location = new Point(92, y);
			control.Size = new Size(156, 23);
			this.Controls.Add(label);
			this.Controls.Add(control);
		}

		/// <summary>
		/// A pattern that is none of the named ones is listed by its hex value, so it is kept.
		/// </summary>
		private void UpdateControls()
		{
			m_bUpdatingControls = true;
			m_WidthUpDown.Value = m_LineProperties.Width;
			m_ColorButton.Color = m_LineProperties.Color;
			// The list is rebuilt on each load so that a hex entry from an earlier line does not
			// remain.
			m_PatternComboBox.Items.Clear();
			m_PatternComboBox.Items.AddRange(PatternNames);
			int nIndex = Array.IndexOf(Patterns, m_LineProperties.Pattern);
			if (nIndex < 0)
				nIndex = m_PatternComboBox.Items.Add("0x" + m_LineProperties.Pattern.ToString("X4"));
			m_PatternComboBox.SelectedIndex = nIndex;
			// Factor must lie within 1 to 256, or NumericUpDown throws.
			m_FactorUpDown.Value = m_LineProperties.Factor;
			m_bUpdatingControls = false;
			m_PreviewPanel.Invalidate();
		}

		private void Control_Changed(object sender, EventArgs e)
		{
			if (m_bUpdatingControls)
				return;

			m_LineProperties.Width = (int)m_WidthUpDown.Value;
			m_LineProperties.Color = m_ColorButton.Color;
			// Index 4 is the hex entry, and choosing it leaves the copy's pattern unchanged.
			if (m_PatternComboBox.SelectedIndex < Patterns.Length)
				m_LineProperties.Pattern = Patterns[m_PatternComboBox.SelectedIndex];
			m_LineProperties.Factor = (int)m_FactorUpDown.Value;
			m_PreviewPanel.Invalidate();
		}

		private void PreviewPanel_Paint(object sender, PaintEventArgs e)
		{
			Size size = m_PreviewPanel.ClientSize;
			DrawPreview(e.Graphics, m_LineProperties, new Rectangle(8, 0, size.Width - 16, size.Height));
		}
	}
}

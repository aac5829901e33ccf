/*
 * A modal form that edits a cloned FrameProperties through combo boxes, numeric fields and colour
 * buttons, and previews the result as it changes. Assigning the property copies the value and
 * loads it into the controls with UpdateControls. Each control change runs Control_Changed, which
 * writes every control back into the copy and repaints the preview. Choosing a predefined style
 * applies it to the copy and reloads all controls, and m_bUpdatingControls keeps that reload from
 * writing half-loaded values back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Chart.Standard
{
	/// <summary>
	/// Edits a copy of a frame: setting FrameProperties clones the value, and after OK the property
	/// is the edited copy. The preview draws the copy with NFrameDrawer.RenderFrameGDI.
	/// </summary>
	internal class NFramePropertiesDialog : Form
	{
		/// <summary>
		/// Gap in pixels between the preview panel's edges and the drawn frame, used on all four
		/// sides.
		/// </summary>
		internal const int PreviewMargin = 8;

		/// <summary>
		/// Starts as a default frame so the constructor's UpdateControls has values to show before
		/// any caller assigns the property.
		/// </summary>
		private FrameProperties m_FrameProperties = new FrameProperties();
		/// <summary>
		/// True only while UpdateControls loads values; Control_Changed returns early then.
		/// </summary>
		private bool m_bUpdatingControls;

		internal ComboBox m_PredefinedStyleComboBox;
		internal ComboBox m_OuterStyleComboBox;
		internal ComboBox m_InnerStyleComboBox;
		internal NumericUpDown m_BevelWidthUpDown;
		internal NumericUpDown m_BevelDistanceUpDown;
		internal NumericUpDown m_LineWidthUpDown;
		internal NColorButton m_LineColorButton;
		internal NColorButton m_OuterLightButton;
		internal NColorButton m_OuterDarkButton;
		internal NColorButton m_InnerLightButton;
		internal NColorButton m_InnerDarkButton;
		internal NColorButton m_BevelDistanceColorButton;
		internal Panel m_PreviewPanel;
		internal Button m_OKButton;
		internal Button m_CancelButton;

		public NFramePropertiesDialog()
		{
			InitializeComponent();
			// Must follow InitializeComponent, since UpdateControls writes into the controls it
			// creates.
			UpdateControls();
		}

		public FrameProperties FrameProperties
		{
			get { return m_FrameProperties; }
			set
			{
				m_FrameProperties = (FrameProperties)value.Clone();
				// the copy tells no control of its edits: the frame it is copied back to does, on OK
				m_FrameProperties.SetControl(null);
				UpdateControls();
			}
		}

		private void InitializeComponent()
		{
			this.m_PredefinedStyleComboBox = new System.Windows.Forms.ComboBox();
			this.m_OuterStyleComboBox = new System.Windows.Forms.ComboBox();
			this.m_InnerStyleComboBox = new System.Windows.Forms.ComboBox();
			this.m_BevelWidthUpDown = new System.Windows.Forms.NumericUpDown();
			this.m_BevelDistanceUpDown = new System.Windows.Forms.NumericUpDown();
			this.m_LineWidthUpDown = new System.Windows.Forms.NumericUpDown();
			this.m_LineColorButton = new Xceed.Chart.Standard.NColorButton();
			this.m_OuterLightButton = new Xceed.Chart.Standard.NColorButton();
			this.m_OuterDarkButton = new Xceed.Chart.Standard.NColorButton();
			this.m_InnerLightButton = new Xceed.Chart.Standard.NColorButton();
			this.m_InnerDarkButton = new Xceed.Chart.Standard.NColorButton();
			this.m_BevelDistanceColorButton = new Xceed.Chart.Standard.NColorButton();
			this.m_PreviewPanel = new System.Windows.Forms.Panel();
			this.m_OKButton = new System.Windows.Forms.Button();
			this.m_CancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// left column: styles and sizes
			//
			this.m_PredefinedStyleComboBox.Items.AddRange(Enum.GetNames(typeof(PredefinedFrameStyle)));
			this.m_OuterStyleComboBox.Items.AddRange(Enum.GetNames(typeof(BevelStyle)));
			this.m_InnerStyleComboBox.Items.AddRange(Enum.GetNames(typeof(BevelStyle)));
			AddRow("Predefined style:", this.m_PredefinedStyleComboBox, 8, 12);
			AddRow("Outer style:", this.m_OuterStyleComboBox, 8, 42);
			AddRow("Inner style:", this.m_InnerStyleComboBox, 8, 72);
			AddRow("Bevel width:", this.m_BevelWidthUpDown, 8, 102);
			AddRow("Bevel distance:", this.m_BevelDistanceUpDown, 8, 132);
			AddRow("Line width:", this.m_LineWidthUpDown, 8, 162);
			AddRow("Line color:", this.m_LineColorButton, 8, 192);
			this.m_PredefinedStyleComboBox.SelectedIndexChanged += new System.EventHandler(this.PredefinedStyle_Changed);
			//
			// right column: bevel colors
			//
			AddRow("Outer light:", this.m_OuterLightButton, 248, 12);
			AddRow("Outer dark:", this.m_OuterDarkButton, 248, 42);
			AddRow("Inner light:", this.m_InnerLightButton, 248, 72);
			AddRow("Inner dark:", this.m_InnerDarkButton, 248, 102);
			AddRow("Distance color:", this.m_BevelDistanceColorButton, 248, 132);
			//
			// m_PreviewPanel
			//
			this.m_PreviewPanel.Location = new System.Drawing.Point(248, 162);
			this.m_PreviewPanel.Name = "m_PreviewPanel";
			this.m_PreviewPanel.Size = new System.Drawing.Size(224, 88);
			this.m_PreviewPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.PreviewPanel_Paint);
			//
			// m_OKButton
			//
			this.m_OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_OKButton.Location = new System.Drawing.Point(316, 262);
			this.m_OKButton.Name = "m_OKButton";
			this.m_OKButton.Size = new System.Drawing.Size(75, 23);
			this.m_OKButton.Text = "OK";
			//
			// m_CancelButton
			//
			this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_CancelButton.Location = new System.Drawing.Point(397, 262);
			this.m_CancelButton.Name = "m_CancelButton";
			this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
			this.m_CancelButton.Text = "Cancel";
			//
			// NFramePropertiesDialog
			//
			this.AcceptButton = this.m_OKButton;
			this.CancelButton = this.m_CancelButton;
			this.ClientSize = new System.Drawing.Size(480, 295);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.m_PreviewPanel, this.m_OKButton, this.m_CancelButton });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.Name = "NFramePropertiesDialog";
			this.Text = "Frame Properties";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Places a label and its editing control on one row, and makes a change in the control
		/// update the edited frame.
		/// </summary>
		private void AddRow(string text, Control control, int x, int y)
		{
			Label label = new Label();
			label.Text = text;
			label.Location = new Point(x, y + 3);
			label.Size = new Size(100, 20);
			// Controls sit 104 pixels right of their label, just past its 100-pixel width: the
			// left column at x 8 spans 112 to 232 and the right column at x 248 spans 352 to 472,
			// inside the 480-wide client area.
			control.Location = new Point(x + 104, y);
			control.Size = new Size(120, 23);
			this.Controls.Add(label);
			this.Controls.Add(control);

			// Numeric fields are capped at 100 and keep the default minimum of 0. The predefined
			// style combo gets no Control_Changed handler because InitializeComponent wires it to
			// PredefinedStyle_Changed.
			if (control is NumericUpDown)
			{
				((NumericUpDown)control).Maximum = 100;
				((NumericUpDown)control).ValueChanged += new EventHandler(Control_Changed);
			}
			else if (control is NColorButton)
				((NColorButton)control).ColorChanged += new EventHandler(Control_Changed);
			else if (control != m_PredefinedStyleComboBox)
				((ComboBox)control).SelectedIndexChanged += new EventHandler(Control_Changed);

			// DropDownList limits the choice to the enum names, whose indexes are cast back to the
			// enum.
			if (control is ComboBox)
				((ComboBox)control).DropDownStyle = ComboBoxStyle.DropDownList;
		}

		/// <summary>
		/// Shows the edited frame in the controls. The predefined style combo is not set from the
		/// frame: a frame does not remember which style made it.
		/// </summary>
		private void UpdateControls()
		{
			m_bUpdatingControls = true;
			// The enum value is used directly as the list index, in the order Enum.GetNames filled
			// the list.
			m_OuterStyleComboBox.SelectedIndex = (int)m_FrameProperties.OuterStyle;
			m_InnerStyleComboBox.SelectedIndex = (int)m_FrameProperties.InnerStyle;
			// NumericUpDown throws when Value lies outside its 0 to 100 range.
			m_BevelWidthUpDown.Value = m_FrameProperties.BevelWidth;
			m_BevelDistanceUpDown.Value = m_FrameProperties.BevelDistance;
			m_LineWidthUpDown.Value = m_FrameProperties.Width;
			m_LineColorButton.Color = m_FrameProperties.Color;
			m_OuterLightButton.Color = m_FrameProperties.OuterLight;
			m_OuterDarkButton.Color = m_FrameProperties.OuterDark;
			m_InnerLightButton.Color = m_FrameProperties.InnerLight;
			m_InnerDarkButton.Color = m_FrameProperties.InnerDark;
			m_BevelDistanceColorButton.Color = m_FrameProperties.BevelDistanceColor;
			m_bUpdatingControls = false;
			// Control_Changed skipped its repaint during the load, so the preview is invalidated
			// here.
			m_PreviewPanel.Invalidate();
		}

		private void Control_Changed(object sender, EventArgs e)
		{
			// Loading the controls raises their change events; the frame already holds those values.
			if (m_bUpdatingControls)
				return;

			// Every value is copied on each change, not only the sender's, so one handler serves
			// all controls.
			m_FrameProperties.OuterStyle = (BevelStyle)m_OuterStyleComboBox.SelectedIndex;
			m_FrameProperties.InnerStyle = (BevelStyle)m_InnerStyleComboBox.SelectedIndex;
			m_FrameProperties.BevelWidth = (int)m_BevelWidthUpDown.Value;
			m_FrameProperties.BevelDistance = (int)m_BevelDistanceUpDown.Value;
			m_FrameProperties.Width = (int)m_LineWidthUpDown.Value;
			m_FrameProperties.Color = m_LineColorButton.Color;
			m_FrameProperties.OuterLight = m_OuterLightButton.Color;
			m_FrameProperties.OuterDark = m_OuterDarkButton.Color;
			m_FrameProperties.InnerLight = m_InnerLightButton.Color;
			m_FrameProperties.InnerDark = m_InnerDarkButton.Color;
			m_FrameProperties.BevelDistanceColor = m_BevelDistanceColorButton.Color;
			m_PreviewPanel.Invalidate();
		}

		private void PredefinedStyle_Changed(object sender, EventArgs e)
		{
			if (m_PredefinedStyleComboBox.SelectedIndex < 0)
				return;

			// This changes the copy directly, so UpdateControls must reload every control
			// afterwards.
			m_FrameProperties.SetPredefinedFrameStyle((PredefinedFrameStyle)m_PredefinedStyleComboBox.SelectedIndex);
			UpdateControls();
		}

		/// <summary>
		/// Draws the frame around the panel's client area, PreviewMargin pixels in from each side.
		/// </summary>
		private void PreviewPanel_Paint(object sender, PaintEventArgs e)
		{
			Size size = m_PreviewPanel.ClientSize;
			NFrameDrawer drawer = new NFrameDrawer();
			drawer.SetFrameProperties(m_FrameProperties);
			// The right and bottom edges subtract 1 because the last pixel is at size minus 1. For
			// the 224 by 88 client area, the frame runs from (8, 8) to (215, 79).
			drawer.RenderFrameGDI(e.Graphics, PreviewMargin, PreviewMargin, size.Width - 1 - PreviewMargin, size.Height - 1 - PreviewMargin);
		}
	}
}

/*
 * Dialog that edits the material and texture-mapping parts of an NFillEffectTypeDependentState.
 * OnLoad copies the state into the controls. The two default check boxes enable or disable their
 * groups. The OK handler writes the flags back and builds a fresh GLMaterial or GLTextureMapper
 * for each group that is not left on default.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Chart.GLCore;

namespace Xceed.Chart.Standard
{
	/// <summary>
	/// Edits a fill's material and texture mapping, each either the default or its own settings.
	/// OK writes them into m_FETypeDependentState; Cancel leaves it as it was.
	/// </summary>
	internal class NAdvancedFillEffectPropsForm : Form
	{
		/// <summary>
		/// This must be set before the form loads, because OnLoad reads it without a null check. OK
		/// writes back into this same object.
		/// </summary>
		internal NFillEffectTypeDependentState m_FETypeDependentState;

		private CheckBox m_DefaultMaterialCheckBox;
		private Button m_SpecularButton;
		private Button m_EmissionButton;
		private NumericUpDown m_ShininessUpDown;
		private CheckBox m_DefaultMapperCheckBox;
		private ComboBox m_LayoutComboBox;
		private NumericUpDown m_RotationUpDown;
		private Button m_OKButton;
		private Button m_CancelButton;

		public NAdvancedFillEffectPropsForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Each row sits at a fixed y. NewLabel adds the row's label and hands y back, so one
		/// nested call places both the label and the control of a row.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_DefaultMaterialCheckBox = NewCheckBox("Use default material", 8);
			this.m_SpecularButton = NewButton(NewLabel("Specular:", 34), new EventHandler(this.ColorButton_Click));
			this.m_EmissionButton = NewButton(NewLabel("Emission:", 62), new EventHandler(this.ColorButton_Click));
			this.m_ShininessUpDown = NewUpDown(NewLabel("Shininess:", 90), 0, 128);
			this.m_DefaultMapperCheckBox = NewCheckBox("Use default texture mapping", 126);
			this.m_LayoutComboBox = new ComboBox();
			this.m_RotationUpDown = NewUpDown(NewLabel("Rotation:", 180), -360, 360);
			this.m_OKButton = new Button();
			this.m_CancelButton = new Button();
			// 
			// m_LayoutComboBox
			// 
			this.m_LayoutComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_LayoutComboBox.Location = new Point(110, NewLabel("Layout:", 152));
			this.m_LayoutComboBox.Size = new Size(90, 21);
			this.m_LayoutComboBox.Items.AddRange(Enum.GetNames(typeof(MapLayout)));
			// 
			// m_OKButton
			// 
			this.m_OKButton.DialogResult = DialogResult.OK;
			this.m_OKButton.Location = new Point(72, 218);
			this.m_OKButton.Size = new Size(75, 23);
			this.m_OKButton.Text = "OK";
			this.m_OKButton.Click += new EventHandler(this.OKButton_Click);
			// 
			// m_CancelButton
			// 
			this.m_CancelButton.DialogResult = DialogResult.Cancel;
			this.m_CancelButton.Location = new Point(153, 218);
			this.m_CancelButton.Size = new Size(75, 23);
			this.m_CancelButton.Text = "Cancel";
			// 
			// NAdvancedFillEffectPropsForm
			// 
			this.AcceptButton = this.m_OKButton;
			this.CancelButton = this.m_CancelButton;
			this.ClientSize = new Size(236, 250);
			this.Controls.AddRange(new Control[] { this.m_LayoutComboBox, this.m_OKButton, this.m_CancelButton });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.Text = "Advanced";
		}

		/// <summary>Adds a label in the left column of the row at y; returns y for the row's control.</summary>
		private int NewLabel(string text, int y)
		{
			Label label = new Label();
			// Returning y unchanged lets the call be passed straight in as the y of the control it
			// labels, as in NewButton(NewLabel(...), ...).
			label.Location = new Point(24, y + 4);
			label.Size = new Size(80, 16);
			label.Text = text;
			this.Controls.Add(label);
			return y;
		}

		private CheckBox NewCheckBox(string text, int y)
		{
			CheckBox checkBox = new CheckBox();
			checkBox.Location = new Point(8, y);
			checkBox.Size = new Size(220, 20);
			checkBox.Text = text;
			// Both check boxes share one handler, which recomputes the enabled state of both
			// groups whichever box changed.
			checkBox.CheckedChanged += new EventHandler(this.DefaultCheckBox_CheckedChanged);
			this.Controls.Add(checkBox);
			return checkBox;
		}

		private Button NewButton(int y, EventHandler click)
		{
			Button button = new Button();
			button.Location = new Point(110, y);
			button.Size = new Size(90, 23);
			button.Click += click;
			this.Controls.Add(button);
			return button;
		}

		private NumericUpDown NewUpDown(int y, int minimum, int maximum)
		{
			NumericUpDown upDown = new NumericUpDown();
			upDown.Location = new Point(110, y + 2);
			upDown.Size = new Size(90, 20);
			upDown.Minimum = minimum;
			upDown.Maximum = maximum;
			this.Controls.Add(upDown);
			return upDown;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			GLMaterial material = m_FETypeDependentState.m_Material;
			GLTextureMapper mapper = m_FETypeDependentState.m_TextureMapper;

			m_DefaultMaterialCheckBox.Checked = m_FETypeDependentState.m_bUseDefaultMaterial;
			m_SpecularButton.BackColor = material.Specular;
			m_EmissionButton.BackColor = material.Emission;
			// NumericUpDown.Value throws ArgumentOutOfRangeException if shininess lies outside 0
			// to 128. The same applies to rotation outside -360 to 360.
			m_ShininessUpDown.Value = (decimal)material.Shininess;

			m_DefaultMapperCheckBox.Checked = m_FETypeDependentState.m_bUseDefaultTextureMapper;
			// The combo items come from Enum.GetNames. The index therefore matches the right name
			// only while MapLayout's values run 0, 1, 2 and so on in declaration order.
			m_LayoutComboBox.SelectedIndex = (int)mapper.TextureMapLayout;
			m_RotationUpDown.Value = (decimal)mapper.Rotation;

			// Setting Checked raises CheckedChanged only when the value actually changes, so the
			// handler is called directly to set the enabled state. It ignores its arguments, so
			// null is accepted.
			DefaultCheckBox_CheckedChanged(null, null);
		}

		private void DefaultCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			m_SpecularButton.Enabled = m_EmissionButton.Enabled = m_ShininessUpDown.Enabled = !m_DefaultMaterialCheckBox.Checked;
			m_LayoutComboBox.Enabled = m_RotationUpDown.Enabled = !m_DefaultMapperCheckBox.Checked;
		}

		private void ColorButton_Click(object sender, EventArgs e)
		{
			Button button = (Button)sender;

			using (ColorDialog dialog = new ColorDialog())
			{
				dialog.Color = button.BackColor;
				if (dialog.ShowDialog() == DialogResult.OK)
					button.BackColor = dialog.Color;
			}
		}

		private void OKButton_Click(object sender, EventArgs e)
		{
			// The flags are always written. A group left on default keeps whatever object the
			// state already held.
			m_FETypeDependentState.m_bUseDefaultMaterial = m_DefaultMaterialCheckBox.Checked;
			m_FETypeDependentState.m_bUseDefaultTextureMapper = m_DefaultMapperCheckBox.Checked;

			// New objects, because the state may share its material with the fill it came from.
			if (!m_DefaultMaterialCheckBox.Checked)
			{
				GLMaterial material = new GLMaterial();
				material.Specular = m_SpecularButton.BackColor;
				material.Emission = m_EmissionButton.BackColor;
				material.Shininess = (float)m_ShininessUpDown.Value;
				m_FETypeDependentState.m_Material = material;
			}

			if (!m_DefaultMapperCheckBox.Checked)
			{
				GLTextureMapper mapper = new GLTextureMapper();
				mapper.TextureMapLayout = (MapLayout)m_LayoutComboBox.SelectedIndex;
				mapper.Rotation = (float)m_RotationUpDown.Value;
				m_FETypeDependentState.m_TextureMapper = mapper;
			}
		}
	}
}

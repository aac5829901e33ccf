/*
 * A WinForms user control that edits one FillEffect through five tabs: solid color, gradient,
 * image, pattern and advanced gradient. It also has a shared transparency scroll bar and a preview
 * box. On Load, InitSelectors first lays out the selectors and creates the image and
 * advanced-gradient galleries, and then the FillEffect given to the constructor (or a new black
 * one) is read into the controls. Several selection handlers write their choice straight into
 * m_FillEffect and rebuild the preview from the selected panel. UpdateFillEffectProperties then
 * copies the remaining control values and calls the setter for the chosen type. The type-dependent
 * state is created on Load and applied last, so Load must run before UpdateFillEffectProperties or
 * the Advanced button.
 */
namespace Xceed.Chart.Standard
{
	#region Using Directives

	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using Xceed.Chart.GLCore;
	using System.IO;
	using System.Resources;

	#endregion

	/// <summary>
	/// UI Editor for FillEffect
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	internal class NFillEffectUC : UserControl
	{
		/// <summary>
		/// The selected tab index is cast straight to FillEffectType, so the page order set in
		/// InitSelectors is what ties each tab to a type.
		/// </summary>
		private System.Windows.Forms.TabControl fillEffectType;
		private System.Windows.Forms.TabPage SolidColorPage;
		private System.Windows.Forms.TabPage GradientTabPage;
		private System.Windows.Forms.TabPage ImageTabPage;
		private System.Windows.Forms.TabPage PatternTabPage;
		private System.Windows.Forms.TabPage AdvancedGradientTabPage;
		private NColorImageSelector nColorImageSelector1;
		private NPatternImageSelector nPatternImageSelector1;
		private System.Windows.Forms.Button ChooseColorButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox VariantsgroupBox;
		private System.Windows.Forms.GroupBox ShadingStylesGroupBox;
		private System.Windows.Forms.GroupBox ImagePreviewGroup;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.HScrollBar TransparencyScrollBar;
		private System.Windows.Forms.Label TransparencyPercentLabel;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.RadioButton HorizontalRadioButton;
		private System.Windows.Forms.RadioButton VerticalRadioButton;
		private System.Windows.Forms.RadioButton DiagonalUpRadioButton;
		private System.Windows.Forms.RadioButton DiagonalDownRadioButton;
		private System.Windows.Forms.RadioButton FromCornerRadioButton;
		private System.Windows.Forms.RadioButton FromCenterRadioButton;
		private NGradientImageSelector nGradientImageSelector1;
		private System.Windows.Forms.TextBox ImageFileNameTextBox;
		private System.Windows.Forms.Button SelectImageButton;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label PatternNameLabel;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox AliasTextBox;
		private System.Windows.Forms.CheckBox StoreInGalleryCheckBox;
		private NColorButton nEndPatternColorButton;
		private NColorButton nBeginPatternColorButton;
		private NColorButton nBeginGradientColorButton;
		private NColorButton nEndGradientColorButton;
		private System.Windows.Forms.ToolBar ImageManagerToolBar;
		private System.Windows.Forms.ImageList ToolbarImageList;
		private System.Windows.Forms.ToolBarButton ZoomInButton;
		private System.Windows.Forms.ToolBarButton ZoomOutButton;
		private System.Windows.Forms.ToolBarButton DeleteImageButton;
		private NScollableImageSelector nScollableImageSelector1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label8;
		private NImageSelector nPreviewImageSelector1;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ComboBox PredefinedAGComboBox;
		private NScollableImageSelector nScollableImageSelector2;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ToolBar AGManagerToolBar;
		private System.Windows.Forms.ToolBarButton AGEditToolBarButton;
		private System.Windows.Forms.ToolBarButton AGDeleteToolBarButton;
		private System.Windows.Forms.ToolBarButton AGZoomInToolBarButton;
		private System.Windows.Forms.ToolBarButton AGZoomOutToolBarButton;
		/// <summary>
		/// Created in InitSelectors rather than InitializeComponent and shown through
		/// nScollableImageSelector1, so it stays null until Load has run.
		/// </summary>
		private NFileImageSelector nFileImageSelector1;
		private System.Windows.Forms.ToolBarButton AGAddToCustomToolBarButton;
		private System.Windows.Forms.Button AdvancedButton;
		/// <summary>
		/// Like the file gallery, created in InitSelectors and shown through
		/// nScollableImageSelector2, so it is null before Load.
		/// </summary>
		private NAdvancedGradientSelector nAdvancedGradientSelector1;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox AGAliasTextBox;
		/// <summary>
		/// Created in Load and then read by UpdateFillEffectProperties and the Advanced dialog; it
		/// is null until Load has run.
		/// </summary>
		private NFillEffectTypeDependentState m_FillEffectTypeDependentState;
		/// <summary>
		/// The instance being edited; handlers change it in place, and the FillEffect property
		/// returns this same object.
		/// </summary>
		protected FillEffect m_FillEffect;

		/// <summary>
		/// Sizes the selectors from their current client areas and hooks up the two galleries; Load
		/// calls it first because the rest of Load uses the selectors it creates.
		/// </summary>
		void InitSelectors()
		{
			// The single preview panel is 2 pixels smaller than the preview control each way, so
			// the 90x92 control gives an 88x90 panel.
			nPreviewImageSelector1.PanelSize = new Size( nPreviewImageSelector1.Size.Width - 2, nPreviewImageSelector1.Size.Height - 2 );
			nColorImageSelector1.LayoutStrategy = LayoutStrategy.lsHorizontalMaxCol;
			nColorImageSelector1.MaxColCount = 8;
			nColorImageSelector1.RearrangePanels();
			Size colorImageSelectorSize = nColorImageSelector1.GetSize();
			nColorImageSelector1.Width = colorImageSelectorSize.Width;
			nColorImageSelector1.Height = colorImageSelectorSize.Height;
			// The color grid was just resized to fit its panels, so the button is moved 3 pixels
			// below it and given the same width.
			ChooseColorButton.Top = nColorImageSelector1.Top + nColorImageSelector1.Height + 3;
			ChooseColorButton.Width = colorImageSelectorSize.Width;
			nGradientImageSelector1.LayoutStrategy = LayoutStrategy.lsHorizontalMaxCol;
			nGradientImageSelector1.MaxColCount = 2;
			int panelDist = 2;
			// Two columns of square panels with 2-pixel gaps, minus 2 * 2 * 2 = 8 pixels for the
			// gaps; a client width of 155 gives (155 - 8) / 2 = 73.
			int nPanelSize = ( nGradientImageSelector1.ClientRectangle.Width - panelDist * 2 * 2 ) / 2;

			nGradientImageSelector1.PanelSize = new Size( nPanelSize, nPanelSize );
			nGradientImageSelector1.PanelDistance = new Size( panelDist, panelDist );
			nGradientImageSelector1.RearrangePanels();

			this.nFileImageSelector1 = new NFileImageSelector();
			this.nFileImageSelector1.SelectedItemChanged += new EventHandler( nFileImageSelector1_SelectedItemChanged );
			this.nScollableImageSelector1.ImageSelector = this.nFileImageSelector1;

			nPatternImageSelector1.LayoutStrategy = LayoutStrategy.lsHorizontalMaxCol;
			nPatternImageSelector1.MaxColCount = 8;
			panelDist = 1;
			// Eight columns and six rows with 1-pixel gaps, so there are 9 gaps across and 7 down;
			// a 275x181 client area gives (275 - 9) / 8 = 33 by (181 - 7) / 6 = 29.
			int nPatternWidthSetting = ( nPatternImageSelector1.ClientRectangle.Width - panelDist * 9 ) / 8;
			int nPatternHeightSetting = ( nPatternImageSelector1.ClientRectangle.Height - panelDist * 7 ) / 6;
			nPatternImageSelector1.PanelSize = new Size( nPatternWidthSetting, nPatternHeightSetting );
			nPatternImageSelector1.PanelDistance = new Size( panelDist, panelDist );
			nPatternImageSelector1.RearrangePanels();

			this.nAdvancedGradientSelector1 = new NAdvancedGradientSelector();
			this.nAdvancedGradientSelector1.SelectedItemChanged += new EventHandler( nAdvancedGradientSelector1_SelectedItemChanged );
			this.nScollableImageSelector2.ImageSelector = this.nAdvancedGradientSelector1;

			// Initialize tabs
			this.fillEffectType.Controls.Clear();
			// The pages are re-added in this order, not the InitializeComponent order, so that
			// SelectedIndex 0 to 4 lines up with the FillEffectType values cast from it.
			this.fillEffectType.Controls.AddRange( new Control[]{SolidColorPage, GradientTabPage, 
				                                                ImageTabPage, PatternTabPage, AdvancedGradientTabPage} );
			// Attached only after the pages are cleared and re-added, so reshuffling the pages
			// does not run the handler before Load has read the fill effect.
			fillEffectType.SelectedIndexChanged += new System.EventHandler( this.fillEffectType_SelectedIndexChanged );
		}

		/// <summary>
		/// Works on a Clone of the given panel, so the border distance, state and full-size
		/// position changed here do not touch the selector's own panel. A null panel, which is what
		/// an empty selection passes, shows a plain Control-colored panel instead.
		/// </summary>
		void SetActivePreviewPanel( NBasePanel previewPanel )
		{
			nPreviewImageSelector1.Panels.Clear();
			NBasePanel aPanel;
			if( previewPanel == null )
				aPanel = new NColorPanel( nPreviewImageSelector1, Color.FromKnownColor( KnownColor.Control ), 0 );
			else
				aPanel = (NBasePanel)previewPanel.Clone();
			aPanel.DistanceFromBorder = 0;
			aPanel.PanelState = PanelState.psNormal;
			aPanel.Position = new Rectangle( 0, 0, nPreviewImageSelector1.Width, nPreviewImageSelector1.Height );
			nPreviewImageSelector1.AddPanel( aPanel );
		}

		/// <summary>
		/// Both galleries are created in InitSelectors, so this needs Load to have run first.
		/// </summary>
		internal void UpdateRegistryCollections()
		{
			this.nFileImageSelector1.StoreGallery();
			this.nAdvancedGradientSelector1.StoreGallery();
		}

		#region Constructor
		public NFillEffectUC( FillEffect fillEffect )
		{
			m_FillEffect = fillEffect;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Without an argument, the control edits a new FillEffect built from Color.Black.
		/// </summary>
		public NFillEffectUC()
		{
			m_FillEffect = new FillEffect( Color.Black );
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion

		/// <summary>
		/// Copies values that live only in the controls into m_FillEffect, then calls the setter
		/// for the selected tab's type. Begin and end colors come from the gradient buttons or from
		/// the pattern buttons, depending on that type. The image file name is copied whatever the
		/// type, and so is the advanced gradient description whenever a panel is selected.
		/// </summary>
		public void UpdateFillEffectProperties()
		{
			m_FillEffect.FEType = (FillEffectType) fillEffectType.SelectedIndex;

			// Gradient selected.
			if( m_FillEffect.FEType == FillEffectType.Gradient)
			{
				m_FillEffect.BeginColor = this.nBeginGradientColorButton.Color;
				m_FillEffect.EndColor = this.nEndGradientColorButton.Color;
			}

			m_FillEffect.ImageFileName = this.nFileImageSelector1.SelectedImageFile;

			if( m_FillEffect.FEType == FillEffectType.Pattern)
			{
				m_FillEffect.BeginColor = nBeginPatternColorButton.Color;
				m_FillEffect.EndColor = nEndPatternColorButton.Color;
			}

			if( this.nAdvancedGradientSelector1.SelectedPanel != null )
			{
				NAdvancedGradientPanel panel = 
					(NAdvancedGradientPanel) this.nAdvancedGradientSelector1.SelectedPanel;

				m_FillEffect.AdvancedGradientDescription = panel.AdvancedGradientDescription;
			}

			// Each case feeds values already stored on m_FillEffect back through the setter for
			// that type; the Color case uses the color written by the color grid or the color
			// dialog.
			switch( m_FillEffect.FEType )
			{
				case FillEffectType.Color:
					m_FillEffect.SetSolidColor( m_FillEffect.Color );
					break;
				case FillEffectType.Gradient:
					m_FillEffect.SetGradient( m_FillEffect.GradientStyle, m_FillEffect.GradientVariant, 
						                                  m_FillEffect.BeginColor, m_FillEffect.EndColor );
					break;
				case FillEffectType.Image:
					m_FillEffect.SetImage( m_FillEffect.ImageFileName );
					break;
				case FillEffectType.Pattern:
					m_FillEffect.SetPattern( m_FillEffect.PatternType, 
						                                  m_FillEffect.BeginColor, m_FillEffect.EndColor );
					break;
				case FillEffectType.AdvancedGradient:
					m_FillEffect.SetAdvancedGradient( m_FillEffect.AdvancedGradientDescription );
					break;
			}

			m_FillEffect.SetTransparencyPercent( TransparencyScrollBar.Value );

			// Needs Load to have created this state; it is applied after the setters and the
			// transparency so its settings are not replaced by them.
			m_FillEffectTypeDependentState.ApplyToFillEffect( m_FillEffect );
		}

		/// <summary>
		/// Index 0 loads the Custom gradients, passing WhiteOnBlack as the scheme argument. Any
		/// other index i loads the scheme cast from i - 1, so "WhiteOnBlack" at index 1 loads the
		/// scheme whose value is 0.
		/// </summary>
		private void PredefinedAGComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int savedSelectedIndex = this.nAdvancedGradientSelector1.SelectedPanelIndex;

			int index = this.PredefinedAGComboBox.SelectedIndex;
			if( index == 0 )
			{
				this.nAdvancedGradientSelector1.LoadGradientsInSelector( true, AdvancedGradientScheme.WhiteOnBlack );
			}
			else
			{
				this.nAdvancedGradientSelector1.LoadGradientsInSelector( false, ( AdvancedGradientScheme ) ( index - 1 ) );
			}
				
			// Keeps the previous selection position where possible: saved index 5 with a new list
			// of 3 panels becomes 2. An empty list gives -1, and then no selection is set.
			if( savedSelectedIndex >= this.nAdvancedGradientSelector1.Panels.Count )
			{
				savedSelectedIndex = this.nAdvancedGradientSelector1.Panels.Count - 1;
			}

			if( savedSelectedIndex >= 0 )
			{
				this.nAdvancedGradientSelector1.SelectedPanelIndex = savedSelectedIndex;
	
			}

			this.UpdateAGButtons();
			this.nAdvancedGradientSelector1.Invalidate();
			// Called with null arguments to bring the alias box, the fill effect and the preview
			// in line with whatever panel is now selected.
			this.nAdvancedGradientSelector1_SelectedItemChanged( null, null );
		}

		#region IDisposable


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		public FillEffect FillEffect
		{
			get
			{
				return m_FillEffect;
			}
		}
		protected void UpdateUserControl()
		{
		}

		/// <summary>
		/// Creates, places and wires every control; the toolbar images come from the resource
		/// stream. The tab pages are added here in an order that InitSelectors later replaces.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NFillEffectUC));
			this.fillEffectType = new System.Windows.Forms.TabControl();
			this.SolidColorPage = new System.Windows.Forms.TabPage();
			this.nColorImageSelector1 = new Xceed.Chart.Standard.NColorImageSelector();
			this.ChooseColorButton = new System.Windows.Forms.Button();
			this.PatternTabPage = new System.Windows.Forms.TabPage();
			this.nEndPatternColorButton = new Xceed.Chart.Standard.NColorButton();
			this.nBeginPatternColorButton = new Xceed.Chart.Standard.NColorButton();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.nPatternImageSelector1 = new Xceed.Chart.Standard.NPatternImageSelector();
			this.PatternNameLabel = new System.Windows.Forms.Label();
			this.ImageTabPage = new System.Windows.Forms.TabPage();
			this.StoreInGalleryCheckBox = new System.Windows.Forms.CheckBox();
			this.AliasTextBox = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.SelectImageButton = new System.Windows.Forms.Button();
			this.ImageFileNameTextBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.ImagePreviewGroup = new System.Windows.Forms.GroupBox();
			this.nScollableImageSelector1 = new Xceed.Chart.Standard.NScollableImageSelector();
			this.ImageManagerToolBar = new System.Windows.Forms.ToolBar();
			this.ZoomInButton = new System.Windows.Forms.ToolBarButton();
			this.ZoomOutButton = new System.Windows.Forms.ToolBarButton();
			this.DeleteImageButton = new System.Windows.Forms.ToolBarButton();
			this.ToolbarImageList = new System.Windows.Forms.ImageList(this.components);
			this.AdvancedGradientTabPage = new System.Windows.Forms.TabPage();
			this.AGAliasTextBox = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.AGManagerToolBar = new System.Windows.Forms.ToolBar();
			this.AGEditToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.AGDeleteToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.AGZoomInToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.AGZoomOutToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.AGAddToCustomToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.nScollableImageSelector2 = new Xceed.Chart.Standard.NScollableImageSelector();
			this.PredefinedAGComboBox = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.GradientTabPage = new System.Windows.Forms.TabPage();
			this.nEndGradientColorButton = new Xceed.Chart.Standard.NColorButton();
			this.nBeginGradientColorButton = new Xceed.Chart.Standard.NColorButton();
			this.VariantsgroupBox = new System.Windows.Forms.GroupBox();
			this.nGradientImageSelector1 = new Xceed.Chart.Standard.NGradientImageSelector();
			this.ShadingStylesGroupBox = new System.Windows.Forms.GroupBox();
			this.FromCenterRadioButton = new System.Windows.Forms.RadioButton();
			this.FromCornerRadioButton = new System.Windows.Forms.RadioButton();
			this.DiagonalDownRadioButton = new System.Windows.Forms.RadioButton();
			this.DiagonalUpRadioButton = new System.Windows.Forms.RadioButton();
			this.VerticalRadioButton = new System.Windows.Forms.RadioButton();
			this.HorizontalRadioButton = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.TransparencyScrollBar = new System.Windows.Forms.HScrollBar();
			this.TransparencyPercentLabel = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.nPreviewImageSelector1 = new Xceed.Chart.Standard.NImageSelector();
			this.AdvancedButton = new System.Windows.Forms.Button();
			this.fillEffectType.SuspendLayout();
			this.SolidColorPage.SuspendLayout();
			this.PatternTabPage.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.ImageTabPage.SuspendLayout();
			this.ImagePreviewGroup.SuspendLayout();
			this.AdvancedGradientTabPage.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.GradientTabPage.SuspendLayout();
			this.VariantsgroupBox.SuspendLayout();
			this.ShadingStylesGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// fillEffectType
			// 
			this.fillEffectType.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.SolidColorPage,
																						 this.PatternTabPage,
																						 this.ImageTabPage,
																						 this.AdvancedGradientTabPage,
																						 this.GradientTabPage});
			this.fillEffectType.Location = new System.Drawing.Point(1, 2);
			this.fillEffectType.Name = "fillEffectType";
			this.fillEffectType.Padding = new System.Drawing.Point(3, 3);
			this.fillEffectType.SelectedIndex = 0;
			this.fillEffectType.Size = new System.Drawing.Size(316, 308);
			this.fillEffectType.TabIndex = 0;
			// 
			// SolidColorPage
			// 
			this.SolidColorPage.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.nColorImageSelector1,
																						 this.ChooseColorButton});
			this.SolidColorPage.Location = new System.Drawing.Point(4, 22);
			this.SolidColorPage.Name = "SolidColorPage";
			this.SolidColorPage.Size = new System.Drawing.Size(308, 282);
			this.SolidColorPage.TabIndex = 0;
			this.SolidColorPage.Text = "Color";
			// 
			// nColorImageSelector1
			// 
			this.nColorImageSelector1.AcceptDeleteButton = false;
			this.nColorImageSelector1.AcceptEnterKey = false;
			this.nColorImageSelector1.AllowMultipleSelection = false;
			this.nColorImageSelector1.LayoutStrategy = LayoutStrategy.lsHorizontalOverflow;
			this.nColorImageSelector1.Location = new System.Drawing.Point(14, 13);
			this.nColorImageSelector1.LockInvalidate = false;
			this.nColorImageSelector1.MaxColCount = 8;
			this.nColorImageSelector1.MaxRowCount = 8;
			this.nColorImageSelector1.Name = "nColorImageSelector1";
			this.nColorImageSelector1.PanelDistance = new Size(2, 2);
			this.nColorImageSelector1.PanelSize = new Size(22, 22);
			this.nColorImageSelector1.RespondToKeyboardEvents = true;
			this.nColorImageSelector1.RespondToMouseEvents = true;
			this.nColorImageSelector1.SelectedColor = System.Drawing.Color.Black;
			this.nColorImageSelector1.SelectedPanel = null;
			this.nColorImageSelector1.SelectedPanelIndex = -1;
			this.nColorImageSelector1.Size = new System.Drawing.Size(248, 213);
			this.nColorImageSelector1.TabIndex = 2;
			this.nColorImageSelector1.SelectedItemChanged += new System.EventHandler(this.nColorImageSelector1_SelectedItemChanged);
			// 
			// ChooseColorButton
			// 
			this.ChooseColorButton.Location = new System.Drawing.Point(16, 233);
			this.ChooseColorButton.Name = "ChooseColorButton";
			this.ChooseColorButton.Size = new System.Drawing.Size(251, 23);
			this.ChooseColorButton.TabIndex = 1;
			this.ChooseColorButton.Text = "Choose color...";
			this.ChooseColorButton.Click += new System.EventHandler(this.ChooseColorButton_Click);
			// 
			// PatternTabPage
			// 
			this.PatternTabPage.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.nEndPatternColorButton,
																						 this.nBeginPatternColorButton,
																						 this.label6,
																						 this.label5,
																						 this.groupBox1});
			this.PatternTabPage.Location = new System.Drawing.Point(4, 22);
			this.PatternTabPage.Name = "PatternTabPage";
			this.PatternTabPage.Size = new System.Drawing.Size(308, 282);
			this.PatternTabPage.TabIndex = 3;
			this.PatternTabPage.Text = "Pattern";
			// 
			// nEndPatternColorButton
			// 
			this.nEndPatternColorButton.ButtonImageType = ButtonImageType.Arrow;
			this.nEndPatternColorButton.DrawImageBoundRect = true;
			this.nEndPatternColorButton.Location = new System.Drawing.Point(224, 7);
			this.nEndPatternColorButton.Name = "nEndPatternColorButton";
			this.nEndPatternColorButton.TabIndex = 6;
			this.nEndPatternColorButton.ColorChanged += new System.EventHandler(this.nEndPatternColorButton_ColorChanged);
			// 
			// nBeginPatternColorButton
			// 
			this.nBeginPatternColorButton.ButtonImageType = ButtonImageType.Arrow;
			this.nBeginPatternColorButton.DrawImageBoundRect = true;
			this.nBeginPatternColorButton.Location = new System.Drawing.Point(76, 7);
			this.nBeginPatternColorButton.Name = "nBeginPatternColorButton";
			this.nBeginPatternColorButton.TabIndex = 5;
			this.nBeginPatternColorButton.ColorChanged += new System.EventHandler(this.nBeginPatternColorButton_ColorChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(157, 13);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(62, 14);
			this.label6.TabIndex = 4;
			this.label6.Text = "End color:";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(4, 13);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(70, 14);
			this.label5.TabIndex = 3;
			this.label5.Text = "Begin color:";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.nPatternImageSelector1,
																					this.PatternNameLabel});
			this.groupBox1.Location = new System.Drawing.Point(4, 41);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(298, 237);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Patterns";
			// 
			// nPatternImageSelector1
			// 
			this.nPatternImageSelector1.AcceptDeleteButton = false;
			this.nPatternImageSelector1.AcceptEnterKey = false;
			this.nPatternImageSelector1.AllowMultipleSelection = false;
			this.nPatternImageSelector1.BeginColor = System.Drawing.Color.White;
			this.nPatternImageSelector1.EndColor = System.Drawing.Color.Black;
			this.nPatternImageSelector1.LayoutStrategy = LayoutStrategy.lsHorizontalOverflow;
			this.nPatternImageSelector1.Location = new System.Drawing.Point(11, 20);
			this.nPatternImageSelector1.LockInvalidate = false;
			this.nPatternImageSelector1.MaxColCount = 8;
			this.nPatternImageSelector1.MaxRowCount = 8;
			this.nPatternImageSelector1.Name = "nPatternImageSelector1";
			this.nPatternImageSelector1.PanelDistance = new Size(2, 2);
			this.nPatternImageSelector1.PanelSize = new Size(40, 40);
			this.nPatternImageSelector1.RespondToKeyboardEvents = true;
			this.nPatternImageSelector1.RespondToMouseEvents = true;
			this.nPatternImageSelector1.SelectedPanel = null;
			this.nPatternImageSelector1.SelectedPanelIndex = -1;
			this.nPatternImageSelector1.Size = new System.Drawing.Size(275, 181);
			this.nPatternImageSelector1.TabIndex = 2;
			this.nPatternImageSelector1.SelectedItemChanged += new System.EventHandler(this.nPatternImageSelector1_SelectedItemChanged);
			// 
			// PatternNameLabel
			// 
			this.PatternNameLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PatternNameLabel.Location = new System.Drawing.Point(14, 208);
			this.PatternNameLabel.Name = "PatternNameLabel";
			this.PatternNameLabel.Size = new System.Drawing.Size(270, 23);
			this.PatternNameLabel.TabIndex = 1;
			this.PatternNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ImageTabPage
			// 
			this.ImageTabPage.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.StoreInGalleryCheckBox,
																					   this.AliasTextBox,
																					   this.label7,
																					   this.SelectImageButton,
																					   this.ImageFileNameTextBox,
																					   this.label3,
																					   this.ImagePreviewGroup});
			this.ImageTabPage.Location = new System.Drawing.Point(4, 22);
			this.ImageTabPage.Name = "ImageTabPage";
			this.ImageTabPage.Size = new System.Drawing.Size(308, 282);
			this.ImageTabPage.TabIndex = 2;
			this.ImageTabPage.Text = "Image";
			// 
			// StoreInGalleryCheckBox
			// 
			this.StoreInGalleryCheckBox.Location = new System.Drawing.Point(67, 257);
			this.StoreInGalleryCheckBox.Name = "StoreInGalleryCheckBox";
			this.StoreInGalleryCheckBox.Size = new System.Drawing.Size(130, 18);
			this.StoreInGalleryCheckBox.TabIndex = 6;
			this.StoreInGalleryCheckBox.Text = "Store in gallery";
			this.StoreInGalleryCheckBox.CheckedChanged += new System.EventHandler(this.StoreInGalleryCheckBox_CheckedChanged);
			// 
			// AliasTextBox
			// 
			this.AliasTextBox.Location = new System.Drawing.Point(67, 234);
			this.AliasTextBox.Name = "AliasTextBox";
			this.AliasTextBox.Size = new System.Drawing.Size(203, 20);
			this.AliasTextBox.TabIndex = 5;
			this.AliasTextBox.Text = "";
			this.AliasTextBox.TextChanged += new System.EventHandler(this.AliasTextBox_TextChanged);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(4, 236);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(62, 18);
			this.label7.TabIndex = 4;
			this.label7.Text = "Alias:";
			// 
			// SelectImageButton
			// 
			this.SelectImageButton.Location = new System.Drawing.Point(274, 210);
			this.SelectImageButton.Name = "SelectImageButton";
			this.SelectImageButton.Size = new System.Drawing.Size(28, 22);
			this.SelectImageButton.TabIndex = 3;
			this.SelectImageButton.Text = "&...";
			this.SelectImageButton.Click += new System.EventHandler(this.SelectImageButton_Click);
			// 
			// ImageFileNameTextBox
			// 
			this.ImageFileNameTextBox.Enabled = false;
			this.ImageFileNameTextBox.Location = new System.Drawing.Point(67, 211);
			this.ImageFileNameTextBox.Name = "ImageFileNameTextBox";
			this.ImageFileNameTextBox.ReadOnly = true;
			this.ImageFileNameTextBox.Size = new System.Drawing.Size(203, 20);
			this.ImageFileNameTextBox.TabIndex = 2;
			this.ImageFileNameTextBox.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(4, 213);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(62, 18);
			this.label3.TabIndex = 1;
			this.label3.Text = "File name:";
			// 
			// ImagePreviewGroup
			// 
			this.ImagePreviewGroup.Controls.AddRange(new System.Windows.Forms.Control[] {
																							this.nScollableImageSelector1,
																							this.ImageManagerToolBar});
			this.ImagePreviewGroup.Location = new System.Drawing.Point(4, 1);
			this.ImagePreviewGroup.Name = "ImagePreviewGroup";
			this.ImagePreviewGroup.Size = new System.Drawing.Size(299, 205);
			this.ImagePreviewGroup.TabIndex = 0;
			this.ImagePreviewGroup.TabStop = false;
			this.ImagePreviewGroup.Text = "Preview";
			// 
			// nScollableImageSelector1
			// 
			this.nScollableImageSelector1.AutoScroll = true;
			this.nScollableImageSelector1.ImageSelector = null;
			this.nScollableImageSelector1.Location = new System.Drawing.Point(5, 15);
			this.nScollableImageSelector1.Name = "nScollableImageSelector1";
			this.nScollableImageSelector1.Size = new System.Drawing.Size(290, 158);
			this.nScollableImageSelector1.TabIndex = 2;
			// 
			// ImageManagerToolBar
			// 
			this.ImageManagerToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																								   this.ZoomInButton,
																								   this.ZoomOutButton,
																								   this.DeleteImageButton});
			this.ImageManagerToolBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ImageManagerToolBar.DropDownArrows = true;
			this.ImageManagerToolBar.ImageList = this.ToolbarImageList;
			this.ImageManagerToolBar.Location = new System.Drawing.Point(3, 177);
			this.ImageManagerToolBar.Name = "ImageManagerToolBar";
			this.ImageManagerToolBar.ShowToolTips = true;
			this.ImageManagerToolBar.Size = new System.Drawing.Size(293, 25);
			this.ImageManagerToolBar.TabIndex = 1;
			this.ImageManagerToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ImageManagerToolBar_ButtonClick);
			// 
			// ZoomInButton
			// 
			this.ZoomInButton.ImageIndex = 0;
			this.ZoomInButton.ToolTipText = "Zoom in";
			// 
			// ZoomOutButton
			// 
			this.ZoomOutButton.Enabled = false;
			this.ZoomOutButton.ImageIndex = 1;
			this.ZoomOutButton.ToolTipText = "Zoom out";
			// 
			// DeleteImageButton
			// 
			this.DeleteImageButton.Enabled = false;
			this.DeleteImageButton.ImageIndex = 2;
			this.DeleteImageButton.ToolTipText = "Delete";
			// 
			// ToolbarImageList
			// 
			this.ToolbarImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.ToolbarImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.ToolbarImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ToolbarImageList.ImageStream")));
			this.ToolbarImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// AdvancedGradientTabPage
			// 
			this.AdvancedGradientTabPage.Controls.AddRange(new System.Windows.Forms.Control[] {
																								  this.AGAliasTextBox,
																								  this.label10,
																								  this.groupBox2,
																								  this.PredefinedAGComboBox,
																								  this.label9});
			this.AdvancedGradientTabPage.Location = new System.Drawing.Point(4, 22);
			this.AdvancedGradientTabPage.Name = "AdvancedGradientTabPage";
			this.AdvancedGradientTabPage.Size = new System.Drawing.Size(308, 282);
			this.AdvancedGradientTabPage.TabIndex = 4;
			this.AdvancedGradientTabPage.Text = "Advanced Gradient";
			// 
			// AGAliasTextBox
			// 
			this.AGAliasTextBox.Location = new System.Drawing.Point(131, 228);
			this.AGAliasTextBox.Name = "AGAliasTextBox";
			this.AGAliasTextBox.Size = new System.Drawing.Size(172, 20);
			this.AGAliasTextBox.TabIndex = 6;
			this.AGAliasTextBox.Text = "";
			this.AGAliasTextBox.TextChanged += new System.EventHandler(this.AGAliasTextBox_TextChanged);
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(4, 231);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(113, 17);
			this.label10.TabIndex = 5;
			this.label10.Text = "Alias:";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.AGManagerToolBar,
																					this.nScollableImageSelector2});
			this.groupBox2.Location = new System.Drawing.Point(4, 1);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(299, 216);
			this.groupBox2.TabIndex = 4;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Preview";
			// 
			// AGManagerToolBar
			// 
			this.AGManagerToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																								this.AGEditToolBarButton,
																								this.AGDeleteToolBarButton,
																								this.AGZoomInToolBarButton,
																								this.AGZoomOutToolBarButton,
																								this.AGAddToCustomToolBarButton});
			this.AGManagerToolBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.AGManagerToolBar.DropDownArrows = true;
			this.AGManagerToolBar.ImageList = this.ToolbarImageList;
			this.AGManagerToolBar.Location = new System.Drawing.Point(3, 188);
			this.AGManagerToolBar.Name = "AGManagerToolBar";
			this.AGManagerToolBar.ShowToolTips = true;
			this.AGManagerToolBar.Size = new System.Drawing.Size(293, 25);
			this.AGManagerToolBar.TabIndex = 4;
			this.AGManagerToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.AGManagerToolBar_ButtonClick);
			// 
			// AGEditToolBarButton
			// 
			this.AGEditToolBarButton.ImageIndex = 3;
			this.AGEditToolBarButton.ToolTipText = "Edit";
			// 
			// AGDeleteToolBarButton
			// 
			this.AGDeleteToolBarButton.ImageIndex = 2;
			this.AGDeleteToolBarButton.ToolTipText = "Delete";
			// 
			// AGZoomInToolBarButton
			// 
			this.AGZoomInToolBarButton.ImageIndex = 0;
			this.AGZoomInToolBarButton.ToolTipText = "Zoom in";
			// 
			// AGZoomOutToolBarButton
			// 
			this.AGZoomOutToolBarButton.ImageIndex = 1;
			this.AGZoomOutToolBarButton.ToolTipText = "Zoom out";
			// 
			// AGAddToCustomToolBarButton
			// 
			this.AGAddToCustomToolBarButton.ImageIndex = 4;
			this.AGAddToCustomToolBarButton.ToolTipText = "Add to Custom";
			// 
			// nScollableImageSelector2
			// 
			this.nScollableImageSelector2.AutoScroll = true;
			this.nScollableImageSelector2.ImageSelector = null;
			this.nScollableImageSelector2.Location = new System.Drawing.Point(5, 15);
			this.nScollableImageSelector2.Name = "nScollableImageSelector2";
			this.nScollableImageSelector2.Size = new System.Drawing.Size(290, 171);
			this.nScollableImageSelector2.TabIndex = 3;
			// 
			// PredefinedAGComboBox
			// 
			this.PredefinedAGComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PredefinedAGComboBox.Location = new System.Drawing.Point(131, 252);
			this.PredefinedAGComboBox.Name = "PredefinedAGComboBox";
			this.PredefinedAGComboBox.Size = new System.Drawing.Size(172, 21);
			this.PredefinedAGComboBox.TabIndex = 1;
			this.PredefinedAGComboBox.SelectedIndexChanged += new System.EventHandler(this.PredefinedAGComboBox_SelectedIndexChanged);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(4, 256);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(125, 17);
			this.label9.TabIndex = 0;
			this.label9.Text = "Predefined gradients:";
			// 
			// GradientTabPage
			// 
			this.GradientTabPage.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this.nEndGradientColorButton,
																						  this.nBeginGradientColorButton,
																						  this.VariantsgroupBox,
																						  this.ShadingStylesGroupBox,
																						  this.label2,
																						  this.label1});
			this.GradientTabPage.Location = new System.Drawing.Point(4, 22);
			this.GradientTabPage.Name = "GradientTabPage";
			this.GradientTabPage.Size = new System.Drawing.Size(308, 282);
			this.GradientTabPage.TabIndex = 1;
			this.GradientTabPage.Text = "Gradient";
			// 
			// nEndGradientColorButton
			// 
			this.nEndGradientColorButton.ButtonImageType = ButtonImageType.Arrow;
			this.nEndGradientColorButton.DrawImageBoundRect = true;
			this.nEndGradientColorButton.Location = new System.Drawing.Point(116, 34);
			this.nEndGradientColorButton.Name = "nEndGradientColorButton";
			this.nEndGradientColorButton.TabIndex = 7;
			this.nEndGradientColorButton.ColorChanged += new System.EventHandler(this.nEndGradientColorButton_ColorChanged);
			// 
			// nBeginGradientColorButton
			// 
			this.nBeginGradientColorButton.ButtonImageType = ButtonImageType.Arrow;
			this.nBeginGradientColorButton.DrawImageBoundRect = true;
			this.nBeginGradientColorButton.Location = new System.Drawing.Point(12, 34);
			this.nBeginGradientColorButton.Name = "nBeginGradientColorButton";
			this.nBeginGradientColorButton.TabIndex = 6;
			this.nBeginGradientColorButton.ColorChanged += new System.EventHandler(this.nBeginGradientColorButton_ColorChanged);
			// 
			// VariantsgroupBox
			// 
			this.VariantsgroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.nGradientImageSelector1});
			this.VariantsgroupBox.Location = new System.Drawing.Point(136, 81);
			this.VariantsgroupBox.Name = "VariantsgroupBox";
			this.VariantsgroupBox.Size = new System.Drawing.Size(166, 173);
			this.VariantsgroupBox.TabIndex = 5;
			this.VariantsgroupBox.TabStop = false;
			this.VariantsgroupBox.Text = "Variants";
			// 
			// nGradientImageSelector1
			// 
			this.nGradientImageSelector1.AcceptDeleteButton = false;
			this.nGradientImageSelector1.AcceptEnterKey = false;
			this.nGradientImageSelector1.AllowMultipleSelection = false;
			this.nGradientImageSelector1.BeginColor = System.Drawing.Color.White;
			this.nGradientImageSelector1.EndColor = System.Drawing.Color.Black;
			this.nGradientImageSelector1.GradientStyle = Xceed.Chart.GLCore.GradientStyle.Horizontal;
			this.nGradientImageSelector1.LayoutStrategy = LayoutStrategy.lsHorizontalOverflow;
			this.nGradientImageSelector1.Location = new System.Drawing.Point(3, 15);
			this.nGradientImageSelector1.LockInvalidate = false;
			this.nGradientImageSelector1.MaxColCount = 8;
			this.nGradientImageSelector1.MaxRowCount = 8;
			this.nGradientImageSelector1.Name = "nGradientImageSelector1";
			this.nGradientImageSelector1.PanelDistance = new Size(2, 2);
			this.nGradientImageSelector1.PanelSize = new Size(40, 40);
			this.nGradientImageSelector1.RespondToKeyboardEvents = true;
			this.nGradientImageSelector1.RespondToMouseEvents = true;
			this.nGradientImageSelector1.SelectedPanel = null;
			this.nGradientImageSelector1.SelectedPanelIndex = -1;
			this.nGradientImageSelector1.Size = new System.Drawing.Size(155, 155);
			this.nGradientImageSelector1.TabIndex = 0;
			this.nGradientImageSelector1.SelectedItemChanged += new System.EventHandler(this.nGradientImageSelector1_SelectedItemChanged);
			// 
			// ShadingStylesGroupBox
			// 
			this.ShadingStylesGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
																								 this.FromCenterRadioButton,
																								 this.FromCornerRadioButton,
																								 this.DiagonalDownRadioButton,
																								 this.DiagonalUpRadioButton,
																								 this.VerticalRadioButton,
																								 this.HorizontalRadioButton});
			this.ShadingStylesGroupBox.Location = new System.Drawing.Point(9, 81);
			this.ShadingStylesGroupBox.Name = "ShadingStylesGroupBox";
			this.ShadingStylesGroupBox.Size = new System.Drawing.Size(121, 173);
			this.ShadingStylesGroupBox.TabIndex = 4;
			this.ShadingStylesGroupBox.TabStop = false;
			this.ShadingStylesGroupBox.Text = "Shading styles";
			// 
			// FromCenterRadioButton
			// 
			this.FromCenterRadioButton.Location = new System.Drawing.Point(8, 147);
			this.FromCenterRadioButton.Name = "FromCenterRadioButton";
			this.FromCenterRadioButton.Size = new System.Drawing.Size(110, 16);
			this.FromCenterRadioButton.TabIndex = 5;
			this.FromCenterRadioButton.Text = "From Center";
			this.FromCenterRadioButton.CheckedChanged += new System.EventHandler(this.FromCenterRadioButton_CheckedChanged);
			// 
			// FromCornerRadioButton
			// 
			this.FromCornerRadioButton.Location = new System.Drawing.Point(8, 121);
			this.FromCornerRadioButton.Name = "FromCornerRadioButton";
			this.FromCornerRadioButton.Size = new System.Drawing.Size(110, 16);
			this.FromCornerRadioButton.TabIndex = 4;
			this.FromCornerRadioButton.Text = "From Corner";
			this.FromCornerRadioButton.CheckedChanged += new System.EventHandler(this.FromCornerRadioButton_CheckedChanged);
			// 
			// DiagonalDownRadioButton
			// 
			this.DiagonalDownRadioButton.Location = new System.Drawing.Point(8, 95);
			this.DiagonalDownRadioButton.Name = "DiagonalDownRadioButton";
			this.DiagonalDownRadioButton.Size = new System.Drawing.Size(110, 16);
			this.DiagonalDownRadioButton.TabIndex = 3;
			this.DiagonalDownRadioButton.Text = "Diagonal Down";
			this.DiagonalDownRadioButton.CheckedChanged += new System.EventHandler(this.DiagonalDownRadioButton_CheckedChanged);
			// 
			// DiagonalUpRadioButton
			// 
			this.DiagonalUpRadioButton.Location = new System.Drawing.Point(8, 69);
			this.DiagonalUpRadioButton.Name = "DiagonalUpRadioButton";
			this.DiagonalUpRadioButton.Size = new System.Drawing.Size(110, 16);
			this.DiagonalUpRadioButton.TabIndex = 2;
			this.DiagonalUpRadioButton.Text = "Diagonal Up";
			this.DiagonalUpRadioButton.CheckedChanged += new System.EventHandler(this.DiagonalUpRadioButton_CheckedChanged);
			// 
			// VerticalRadioButton
			// 
			this.VerticalRadioButton.Location = new System.Drawing.Point(8, 43);
			this.VerticalRadioButton.Name = "VerticalRadioButton";
			this.VerticalRadioButton.Size = new System.Drawing.Size(110, 16);
			this.VerticalRadioButton.TabIndex = 1;
			this.VerticalRadioButton.Text = "Vertical";
			this.VerticalRadioButton.CheckedChanged += new System.EventHandler(this.VerticalRadioButton_CheckedChanged);
			// 
			// HorizontalRadioButton
			// 
			this.HorizontalRadioButton.Location = new System.Drawing.Point(8, 17);
			this.HorizontalRadioButton.Name = "HorizontalRadioButton";
			this.HorizontalRadioButton.Size = new System.Drawing.Size(110, 16);
			this.HorizontalRadioButton.TabIndex = 0;
			this.HorizontalRadioButton.Text = "Horizontal";
			this.HorizontalRadioButton.CheckedChanged += new System.EventHandler(this.HorizontalRadioButton_CheckedChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(116, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(83, 18);
			this.label2.TabIndex = 3;
			this.label2.Text = "End color:";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 18);
			this.label1.TabIndex = 2;
			this.label1.Text = "Begin color:";
			// 
			// TransparencyScrollBar
			// 
			this.TransparencyScrollBar.Location = new System.Drawing.Point(84, 317);
			this.TransparencyScrollBar.Maximum = 110;
			this.TransparencyScrollBar.Name = "TransparencyScrollBar";
			this.TransparencyScrollBar.Size = new System.Drawing.Size(172, 16);
			this.TransparencyScrollBar.TabIndex = 1;
			this.TransparencyScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.TransparencyScrollBar_Scroll);
			// 
			// TransparencyPercentLabel
			// 
			this.TransparencyPercentLabel.Location = new System.Drawing.Point(267, 318);
			this.TransparencyPercentLabel.Name = "TransparencyPercentLabel";
			this.TransparencyPercentLabel.Size = new System.Drawing.Size(44, 15);
			this.TransparencyPercentLabel.TabIndex = 2;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(2, 318);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(78, 15);
			this.label4.TabIndex = 3;
			this.label4.Text = "Transparency:";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(327, 195);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(58, 14);
			this.label8.TabIndex = 5;
			this.label8.Text = "Preview:";
			// 
			// nPreviewImageSelector1
			// 
			this.nPreviewImageSelector1.AcceptDeleteButton = false;
			this.nPreviewImageSelector1.AcceptEnterKey = false;
			this.nPreviewImageSelector1.AllowMultipleSelection = false;
			this.nPreviewImageSelector1.LayoutStrategy = LayoutStrategy.lsHorizontalOverflow;
			this.nPreviewImageSelector1.Location = new System.Drawing.Point(327, 217);
			this.nPreviewImageSelector1.LockInvalidate = false;
			this.nPreviewImageSelector1.MaxColCount = 8;
			this.nPreviewImageSelector1.MaxRowCount = 8;
			this.nPreviewImageSelector1.Name = "nPreviewImageSelector1";
			this.nPreviewImageSelector1.PanelDistance = new Size(1, 1);
			this.nPreviewImageSelector1.PanelSize = new Size(10, 10);
			this.nPreviewImageSelector1.RespondToKeyboardEvents = true;
			this.nPreviewImageSelector1.RespondToMouseEvents = true;
			this.nPreviewImageSelector1.SelectedPanel = null;
			this.nPreviewImageSelector1.SelectedPanelIndex = -1;
			this.nPreviewImageSelector1.Size = new System.Drawing.Size(90, 92);
			this.nPreviewImageSelector1.TabIndex = 6;
			// 
			// AdvancedButton
			// 
			this.AdvancedButton.Location = new System.Drawing.Point(327, 162);
			this.AdvancedButton.Name = "AdvancedButton";
			this.AdvancedButton.Size = new System.Drawing.Size(91, 23);
			this.AdvancedButton.TabIndex = 7;
			this.AdvancedButton.Text = "Advanced...";
			this.AdvancedButton.Click += new System.EventHandler(this.AdvancedButton_Click);
			// 
			// NFillEffectUC
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.AdvancedButton,
																		  this.nPreviewImageSelector1,
																		  this.label8,
																		  this.label4,
																		  this.TransparencyPercentLabel,
																		  this.TransparencyScrollBar,
																		  this.fillEffectType});
			this.Name = "NFillEffectUC";
			this.Size = new System.Drawing.Size(435, 347);
			this.Load += new System.EventHandler(this.NFillEffectUC_Load);
			this.fillEffectType.ResumeLayout(false);
			this.SolidColorPage.ResumeLayout(false);
			this.PatternTabPage.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ImageTabPage.ResumeLayout(false);
			this.ImagePreviewGroup.ResumeLayout(false);
			this.AdvancedGradientTabPage.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.GradientTabPage.ResumeLayout(false);
			this.VariantsgroupBox.ResumeLayout(false);
			this.ShadingStylesGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Each section sets controls from m_FillEffect, then calls the matching handler with null
		/// arguments to refresh labels, fill effect fields and preview. The tab is chosen last, so
		/// the preview ends on the fill effect's own type.
		/// </summary>
		private void NFillEffectUC_Load(object sender, System.EventArgs e)
		{
			InitSelectors();

			// Init Color Selector
			Color aColor = m_FillEffect.Color;
			// Converts alpha to a transparency percent: A = 255 gives 0, and A = 128 gives 127 *
			// 100 / 255 = 49.8, truncated to 49.
			TransparencyScrollBar.Value = (int) ( ( 255 - aColor.A ) * 100.0f / 255 );
			TransparencyScrollBar_Scroll( null, null );
			// Only RGB goes to the grid, because transparency is edited separately through the
			// scroll bar.
			nColorImageSelector1.SelectedColor = Color.FromArgb( aColor.R, aColor.G, aColor.B );
			nColorImageSelector1_SelectedItemChanged( null, null );

			// Init Gradient
			switch( m_FillEffect.GradientStyle )
			{
				case GradientStyle.Horizontal:
					HorizontalRadioButton.Checked = true;
					break;
				case GradientStyle.Vertical:
					VerticalRadioButton.Checked = true;
					break;
				case GradientStyle.DiagonalUp:
					DiagonalUpRadioButton.Checked = true;
					break;
				case GradientStyle.DiagonalDown:
					DiagonalDownRadioButton.Checked = true;
					break;
				case GradientStyle.FromCorner:
					FromCornerRadioButton.Checked = true;
					break;
				case GradientStyle.FromCenter:
					FromCenterRadioButton.Checked = true;
					break;
				default:
					HorizontalRadioButton.Checked = true;
					break;
			}
			nBeginGradientColorButton.Color = m_FillEffect.BeginColor;
			nEndGradientColorButton.Color = m_FillEffect.EndColor;
			nGradientImageSelector1.BeginColor = m_FillEffect.BeginColor;
			nGradientImageSelector1.EndColor = m_FillEffect.EndColor;
			// The variant value is used as the panel index;
			// nGradientImageSelector1_SelectedItemChanged casts the index back the same way.
			nGradientImageSelector1.SelectedPanelIndex = (int) m_FillEffect.GradientVariant;

			// Init Image
			nFileImageSelector1.SelectedImageFile = m_FillEffect.ImageFileName;
			nFileImageSelector1.RearrangePanels();

			nFileImageSelector1_SelectedItemChanged( null, null );

			// Init Pattern
			nBeginPatternColorButton.Color = m_FillEffect.BeginColor;
			nEndPatternColorButton.Color = m_FillEffect.EndColor;
			nPatternImageSelector1.BeginColor = m_FillEffect.BeginColor;
			nPatternImageSelector1.EndColor = m_FillEffect.EndColor;
			// PatternType is used directly as the panel index, the reverse of the cast in
			// nPatternImageSelector1_SelectedItemChanged.
			nPatternImageSelector1.SelectedPanelIndex = (int) m_FillEffect.PatternType;
			PatternNameLabel.Text = FillEffect.GetPatternName( m_FillEffect.PatternType );

			// Init Advanced gradient
			string[] predefinedList = new string[] {
																		"Custom",
																		"WhiteOnBlack", "WhiteOnRed", "WhiteOnGreen", "WhiteOnBlue",
																		"Red", "Green", "Blue", "Sunset", "NightFall1", "NightFall2", 
																		"Ocean1", "Ocean2", "Ocean3", "Ocean4",
																		"CalmWater1", "CalmWater2", "Desert1", "Desert2", "Fire1", "Fire2",
																		"Fog1", "Fog2", "Mahogany1", "Mahogany2" };
			// Each name's position minus one is the scheme value
			// PredefinedAGComboBox_SelectedIndexChanged loads, so this order must line up with the
			// scheme values; "Custom" takes position 0.
			for( int i = 0; i < predefinedList.Length; i++ ) 
				PredefinedAGComboBox.Items.Add( predefinedList[i] );

			PredefinedAGComboBox.SelectedIndex = 0; /* Custom gradients */
			PredefinedAGComboBox_SelectedIndexChanged( null, null ); // Load custom gradients


			// Init Advanced fill effect properties.
			this.nAdvancedGradientSelector1.SelectedAdvancedGradientDescription = 
				this.m_FillEffect.AdvancedGradientDescription;
			// Runs after the Custom list is loaded and the fill effect's description is selected
			// in it, so the alias box and preview reflect that selection.
			this.nAdvancedGradientSelector1_SelectedItemChanged( null, null );

			this.m_FillEffectTypeDependentState = new NFillEffectTypeDependentState();
			// Captures the type-dependent settings from the fill effect as it was passed in.
			this.m_FillEffectTypeDependentState.InitFromFillEffect( m_FillEffect );

			// Update FillEffectType TabControl
			this.fillEffectType.SelectedIndex = (int) m_FillEffect.FEType;
			// Setting SelectedIndex to the index already selected raises no SelectedIndexChanged,
			// so the handler is called directly to build the preview for the initial type.
			fillEffectType_SelectedIndexChanged( null, null );
		}

		/// <summary>
		/// Load also calls this with null arguments just to fill in the label.
		/// </summary>
		private void TransparencyScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			int transparency = TransparencyScrollBar.Value;
			if( transparency < 0 )
				transparency = 0;
			// The value is clamped to 0–100 before it is shown and applied. With Maximum 110 and
			// the scroll bar's default LargeChange of 10, the thumb can reach 101, which becomes
			// 100.
			if( transparency > 100 )
				transparency = 100;
			TransparencyPercentLabel.Text = Convert.ToString( transparency ) + "%";
			m_FillEffect.SetTransparencyPercent( transparency );
		}

		private void ChooseColorButton_Click(object sender, System.EventArgs e)
		{
			ColorDialog dlg = new ColorDialog();
			dlg.Color = m_FillEffect.Color;
			dlg.SolidColorOnly = false;
			// Cancel leaves the grid, the fill effect and the preview as they were.
			if( dlg.ShowDialog() == DialogResult.OK )
			{
				nColorImageSelector1.SelectedColor = dlg.Color;
				m_FillEffect.Color = dlg.Color;
				// The preview is built from a new NColorPanel with no owner; SetActivePreviewPanel
				// clones it anyway.
				SetActivePreviewPanel( new NColorPanel( null, dlg.Color, 0 ) );
			}
		}

		/// <summary>
		/// An index outside the Color..AdvancedGradient range, such as -1 with no page selected,
		/// leaves FEType as it was and previews that type.
		/// </summary>
		private void fillEffectType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Update the fill effect type
			if( ( fillEffectType.SelectedIndex <= (int) FillEffectType.AdvancedGradient ) && 
				( fillEffectType.SelectedIndex >= (int) FillEffectType.Color )
				)
				m_FillEffect.FEType = (FillEffectType) fillEffectType.SelectedIndex;

			switch( m_FillEffect.FEType )
			{
				case FillEffectType.Color:
					SetActivePreviewPanel( new NColorPanel( null, m_FillEffect.Color, 0 ) );
					break;
				case FillEffectType.Gradient:
					SetActivePreviewPanel( nGradientImageSelector1.SelectedPanel );
					break;
				case FillEffectType.Image:
					SetActivePreviewPanel( nFileImageSelector1.SelectedPanel );
					break;
				case FillEffectType.Pattern:
					SetActivePreviewPanel( nPatternImageSelector1.SelectedPanel );
					break;
				case FillEffectType.AdvancedGradient:
					SetActivePreviewPanel( nAdvancedGradientSelector1.SelectedPanel );
					break;
			}
		}

		private void nColorImageSelector1_SelectedItemChanged(object sender, System.EventArgs e)
		{
			m_FillEffect.Color = nColorImageSelector1.SelectedColor;
			SetActivePreviewPanel( nColorImageSelector1.SelectedPanel );
		}

		/// <summary>
		/// CheckedChanged fires both for the button losing its check and for the one gaining it.
		/// The early return ignores the first, so each style change is applied once, from the newly
		/// checked button.
		/// </summary>
		protected void ChangeGradientStyle( object sender, Xceed.Chart.GLCore.GradientStyle nGradientStyle )
		{
			if( !(sender as RadioButton).Checked )
				return;

			m_FillEffect.GradientStyle = nGradientStyle;

			int currentIndex = nGradientImageSelector1.SelectedPanelIndex;
			nGradientImageSelector1.GradientStyle = nGradientStyle;
			// FromCenter keeps the selection among the first two panels: index 2 becomes 0 and
			// index 3 becomes 1, while 0 and 1 stay as they are.
			if( ( nGradientStyle == GradientStyle.FromCenter ) && ( currentIndex > 1 ) )
				currentIndex = currentIndex % 2;
			nGradientImageSelector1.SelectedPanelIndex = currentIndex;
			// FromCenter gets a full Invalidate, while the other styles use SmartInvalidate.
			if( nGradientStyle == GradientStyle.FromCenter )
				nGradientImageSelector1.Invalidate();
			else
				nGradientImageSelector1.SmartInvalidate();
			// Rebuilds the preview and stores the variant for the newly styled selection.
			nGradientImageSelector1_SelectedItemChanged( null, null );
		}

		private void HorizontalRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			ChangeGradientStyle( sender, GradientStyle.Horizontal );
		}

		private void VerticalRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			ChangeGradientStyle( sender, GradientStyle.Vertical );
		}

		private void DiagonalUpRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			ChangeGradientStyle( sender, GradientStyle.DiagonalUp );
		}

		private void DiagonalDownRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			ChangeGradientStyle( sender, GradientStyle.DiagonalDown );
		}

		private void FromCornerRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			ChangeGradientStyle( sender, GradientStyle.FromCorner );
		}

		private void FromCenterRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			ChangeGradientStyle( sender, GradientStyle.FromCenter );
		}

		private void nGradientImageSelector1_SelectedItemChanged(object sender, System.EventArgs e)
		{
			SetActivePreviewPanel( nGradientImageSelector1.SelectedPanel );
			// With no panel selected, the preview goes blank and GradientVariant keeps its old
			// value.
			if( nGradientImageSelector1.SelectedPanel != null )
				m_FillEffect.GradientVariant = (GradientVariant) nGradientImageSelector1.SelectedPanelIndex;
		}

		/// <summary>
		/// Only the variants grid and the preview get the new color; m_FillEffect.BeginColor is
		/// taken from the button later, in UpdateFillEffectProperties.
		/// </summary>
		private void nBeginGradientColorButton_ColorChanged(object sender, System.EventArgs e)
		{
			nGradientImageSelector1.BeginColor = nBeginGradientColorButton.Color;
			nGradientImageSelector1_SelectedItemChanged( null, null );
			nGradientImageSelector1.SmartInvalidate();
		}

		private void nEndGradientColorButton_ColorChanged(object sender, System.EventArgs e)
		{
			nGradientImageSelector1.EndColor = nEndGradientColorButton.Color;
			nGradientImageSelector1_SelectedItemChanged( null, null );
			nGradientImageSelector1.SmartInvalidate();
		}

		/// <summary>
		/// Both colors are set while LockInvalidate is on, then it is released and SmartInvalidate
		/// is called once. As with the gradient buttons, m_FillEffect's colors are only written in
		/// UpdateFillEffectProperties.
		/// </summary>
		private void UpdatePattern( Color beginColor, Color endColor )
		{
			nPatternImageSelector1.LockInvalidate = true;
			nPatternImageSelector1.BeginColor = beginColor;
			nPatternImageSelector1.EndColor = endColor;
			nPatternImageSelector1.LockInvalidate = false;
			nPatternImageSelector1.SmartInvalidate();
			SetActivePreviewPanel( nPatternImageSelector1.SelectedPanel );
		}

		private void nBeginPatternColorButton_ColorChanged(object sender, System.EventArgs e)
		{
			// Either button passes both current colors, so one handler path serves begin and end
			// changes alike.
			UpdatePattern( nBeginPatternColorButton.Color, nEndPatternColorButton.Color );
		}

		private void nEndPatternColorButton_ColorChanged(object sender, System.EventArgs e)
		{
			UpdatePattern( nBeginPatternColorButton.Color, nEndPatternColorButton.Color );
		}

		private void nPatternImageSelector1_SelectedItemChanged(object sender, System.EventArgs e)
		{
			int patternIndex = nPatternImageSelector1.SelectedPanelIndex;
			// -1 means no pattern is selected; the label, preview and PatternType then keep their
			// previous values.
			if( patternIndex != -1 )
			{
				PatternNameLabel.Text = FillEffect.GetPatternName( (PatternType) patternIndex );
				SetActivePreviewPanel( nPatternImageSelector1.SelectedPanel );
				m_FillEffect.PatternType = (PatternType) patternIndex;
			}
		}

		private void SelectImageButton_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "Bitmap Files (*.bmp)|*.bmp|JPEG Files (*.jpg)|*.jpg" + "|Tiff Files (*.tif)|*.tif|Targa Files (*.tga)|*.tga" + "|Windows Metafiles (*.wmf)|*.wmf|Gif Files (.gif)|*.gif" + "|PNG Files (.png)|*.png|All Files (*.*)|*.*";
			if( dlg.ShowDialog() == DialogResult.OK )
			{
				// The new image becomes a selected gallery panel, and the handler call refreshes the
				// file fields and preview.
				nFileImageSelector1.AddPanel( new NImagePanel( nFileImageSelector1, (int)ExBorderStyles.sbsRaisedInner, dlg.FileName, String.Empty, true ) );
				// AddPanel appends, so the new image is the last panel, and selecting Count - 1
				// selects it.
				nFileImageSelector1.SelectedPanelIndex = nFileImageSelector1.Panels.Count - 1;
				nFileImageSelector1_SelectedItemChanged( null, null );
			}
		}

		private void EnableFileControls( bool bEnable )
		{
			ImageFileNameTextBox.Enabled = bEnable;
			AliasTextBox.Enabled = bEnable;
			StoreInGalleryCheckBox.Enabled = bEnable;
			DeleteImageButton.Enabled = bEnable;
			// The zoom buttons also need the scrollable view to allow another step in that
			// direction.
			ZoomInButton.Enabled = bEnable && nScollableImageSelector1.CanZoomIn();
			ZoomOutButton.Enabled = bEnable && nScollableImageSelector1.CanZoomOut();
		}

		/// <summary>
		/// Filling the alias box and the checkbox raises their own change handlers, which write the
		/// same values back into the selected panel. With no panel selected, those handlers return
		/// early.
		/// </summary>
		private void nFileImageSelector1_SelectedItemChanged(object sender, System.EventArgs e)
		{
			NImagePanel imgPanel = (NImagePanel) nFileImageSelector1.SelectedPanel;

			if( imgPanel == null )
			{
				ImageFileNameTextBox.Text = String.Empty;
				AliasTextBox.Text = String.Empty;
				StoreInGalleryCheckBox.Checked = false;
				this.EnableFileControls( false );
			}
			else
			{
				// The controls are enabled before they are filled, so they show the selected
				// image's values in an editable state.
				this.EnableFileControls( true );

				ImageFileNameTextBox.Text = imgPanel.FileName;
				AliasTextBox.Text = imgPanel.Alias;
				StoreInGalleryCheckBox.Checked = imgPanel.StoreInGallery;
			}

			SetActivePreviewPanel( imgPanel );
		}

		private void AliasTextBox_TextChanged(object sender, System.EventArgs e)
		{
			NImagePanel imgPanel = (NImagePanel) nFileImageSelector1.SelectedPanel;
			if( imgPanel == null )
				return;
			// Alias edits go straight into the selected image panel, with no separate save step.
			imgPanel.Alias = this.AliasTextBox.Text;
		}

		private void ImageManagerToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// After each zoom step, both zoom buttons are re-evaluated, so reaching a limit
			// disables the matching button.
			if( e.Button == ZoomInButton )
			{
				nScollableImageSelector1.ZoomIn();
				ZoomInButton.Enabled = nScollableImageSelector1.CanZoomIn();
				ZoomOutButton.Enabled = nScollableImageSelector1.CanZoomOut();
			}
			if( e.Button == ZoomOutButton )
			{
				nScollableImageSelector1.ZoomOut();
				ZoomInButton.Enabled = nScollableImageSelector1.CanZoomIn();
				ZoomOutButton.Enabled = nScollableImageSelector1.CanZoomOut();
			}
			if( e.Button == DeleteImageButton )
			{
				int imgIndex = nFileImageSelector1.SelectedPanelIndex;
				// -1 means nothing is selected, and then nothing is deleted.
				if( imgIndex != -1 )
					nFileImageSelector1.DeletePanel( imgIndex );
			}
		}

		private void StoreInGalleryCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			NImagePanel imgPanel = (NImagePanel) nFileImageSelector1.SelectedPanel;
			// Nothing is stored when no image is selected.
			if( imgPanel != null )
				imgPanel.StoreInGallery = StoreInGalleryCheckBox.Checked;
		}

		private void UpdateAGButtons()
		{
			bool bHasSelectedPanel = ( nAdvancedGradientSelector1.SelectedPanel != null );


			// Edit, delete and alias editing apply only to the Custom list (combo index 0) and
			// need a selected panel.
			AGEditToolBarButton.Enabled = 
					bHasSelectedPanel && 
					( this.PredefinedAGComboBox.SelectedIndex == 0 );

			AGDeleteToolBarButton.Enabled = 
					bHasSelectedPanel && 
					( this.PredefinedAGComboBox.SelectedIndex == 0 );

			this.AGAliasTextBox.Enabled = 
					bHasSelectedPanel && 
					( this.PredefinedAGComboBox.SelectedIndex == 0 );
			if( !this.AGAliasTextBox.Enabled )
			{
				this.AGAliasTextBox.Text = String.Empty;
			}

			// Zooming needs a selection as well as room for another step in the scrollable view.
			AGZoomInToolBarButton.Enabled = bHasSelectedPanel && nScollableImageSelector2.CanZoomIn();
			AGZoomOutToolBarButton.Enabled = bHasSelectedPanel && nScollableImageSelector2.CanZoomOut();

			// This reduces to "Custom list shown, or any panel selected": a predefined list needs
			// a selection to copy from, while Custom can always add a blank gradient.
			AGAddToCustomToolBarButton.Enabled = 
				( bHasSelectedPanel && ( this.PredefinedAGComboBox.SelectedIndex != 0 ) ) ||
				( this.PredefinedAGComboBox.SelectedIndex == 0 );
		}

		private void nAdvancedGradientSelector1_SelectedItemChanged(object sender, System.EventArgs e)
		{
			NAdvancedGradientPanel panel = (NAdvancedGradientPanel) nAdvancedGradientSelector1.SelectedPanel;

			// Setting the alias text raises AGAliasTextBox_TextChanged, which writes the same
			// alias back into this panel.
			if( panel != null )
			{
				m_FillEffect.AdvancedGradientDescription = panel.AdvancedGradientDescription;

				this.AGAliasTextBox.Enabled = true;
				this.AGAliasTextBox.Text = panel.Alias;
			}
			else
			{
				// With no selection, the alias box is disabled and emptied and the preview goes
				// blank; the fill effect keeps its last description.
				this.AGAliasTextBox.Enabled = false;
				this.AGAliasTextBox.Text = String.Empty;
			}

			SetActivePreviewPanel( nAdvancedGradientSelector1.SelectedPanel );

			this.UpdateAGButtons();
		}

		/// <summary>
		/// Each button is checked in turn, and UpdateAGButtons runs at the end so enabled states
		/// follow the new selection and zoom level.
		/// </summary>
		private void AGManagerToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if( e.Button == AGZoomInToolBarButton )
			{
				nScollableImageSelector2.ZoomIn();
			}
			if( e.Button == AGZoomOutToolBarButton )
			{
				nScollableImageSelector2.ZoomOut();
			}

			if( e.Button == AGDeleteToolBarButton )
			{
				int imgIndex = nAdvancedGradientSelector1.SelectedPanelIndex;
				if( imgIndex != -1 )
				{
					// Removes the same position from the displayed panels and from
					// CustomAdvancedGradients. Delete is enabled only while the Custom list is
					// shown, where panel i is expected to be item i of that collection.
					nAdvancedGradientSelector1.DeletePanel( imgIndex );
					nAdvancedGradientSelector1.CustomAdvancedGradients.RemoveAt( imgIndex );
				}
			}

			if( e.Button == AGAddToCustomToolBarButton )
			{
				if( this.PredefinedAGComboBox.SelectedIndex != 0 )
				{
					// From a predefined list, a new panel with the selected description goes into
					// CustomAdvancedGradients only; the displayed predefined panels are left
					// unchanged.
					NAdvancedGradientPanel selectedPanel = (NAdvancedGradientPanel) this.nAdvancedGradientSelector1.SelectedPanel;
					if( selectedPanel != null )
					{
						// Any predefined gradient::Make a copy and Add to 'Custom' collection.
						NAdvancedGradientPanel panel = 
							new NAdvancedGradientPanel( this.nAdvancedGradientSelector1, 
								(int)ExBorderStyles.sbsRaisedInner, 
								selectedPanel.AdvancedGradientDescription );

						panel.StoreInGallery = true;

						this.nAdvancedGradientSelector1.CustomAdvancedGradients.Add( panel );
					}
				}
				else
				{
					// Add a new custom gradient into Custom collection.
					NAdvancedGradientPanel panel = 
						new NAdvancedGradientPanel( this.nAdvancedGradientSelector1, 
						(int)ExBorderStyles.sbsRaisedInner,
													new GLAdvancedGradientDescription( null ) );

					panel.StoreInGallery = true;

					// In the Custom view, the new blank gradient is added to both lists so their
					// positions stay aligned. It is then laid out, selected as the last panel and
					// synced through the selection handler.
					this.nAdvancedGradientSelector1.CustomAdvancedGradients.Add( panel );
					this.nAdvancedGradientSelector1.Panels.Add( panel );
					this.nAdvancedGradientSelector1.RearrangePanels();

					this.nAdvancedGradientSelector1.SelectedPanelIndex = this.nAdvancedGradientSelector1.Panels.Count - 1;
					this.nAdvancedGradientSelector1_SelectedItemChanged( null, null );

					this.nAdvancedGradientSelector1.SmartInvalidate();
				}
			}

			if( e.Button == AGEditToolBarButton )
			{
				// Launch the advanced gradient editor form.
				using NAdvancedGradientEditor agEditor = new NAdvancedGradientEditor();

				// Edit is enabled only when a panel is selected, so panel is not null here. The
				// editor, disposed when this block ends, gets a Clone of the description so Cancel
				// leaves the panel untouched.
				NAdvancedGradientPanel panel =
					(NAdvancedGradientPanel) this.nAdvancedGradientSelector1.SelectedPanel;

				agEditor.AdvancedGradientDescription = (GLAdvancedGradientDescription) 
					panel.AdvancedGradientDescription.Clone();
				
				agEditor.StartPosition = FormStartPosition.CenterParent;
				agEditor.Alias = panel.Alias;
				agEditor.StoreInGallery = panel.StoreInGallery;

				if( agEditor.ShowDialog() == DialogResult.OK )
				{
					// On OK, the edited description, alias and gallery flag are copied back.
					// ClearBitmap is called before the selection handler and SmartInvalidate, so
					// the panel is redrawn from the new description.
					panel.AdvancedGradientDescription = agEditor.AdvancedGradientDescription;
					panel.Alias = agEditor.Alias;
					panel.StoreInGallery = agEditor.StoreInGallery;
					panel.ClearBitmap();
					this.AGAliasTextBox.Text = agEditor.Alias;
					this.nAdvancedGradientSelector1_SelectedItemChanged( null, null );
					this.nAdvancedGradientSelector1.SmartInvalidate();
				}
			}

			this.UpdateAGButtons();
		}

		private void AdvancedButton_Click(object sender, System.EventArgs e)
		{
			NAdvancedFillEffectPropsForm advDlg = new NAdvancedFillEffectPropsForm();
			// Commits the current control values first, so the state captured from m_FillEffect is
			// up to date.
			this.UpdateFillEffectProperties();
			m_FillEffectTypeDependentState.InitFromFillEffect( m_FillEffect );
			// The dialog works on a Copy, so Cancel leaves this control's state as it was; on OK,
			// a copy of the result is kept and applied to the fill effect at once.
			advDlg.m_FETypeDependentState = m_FillEffectTypeDependentState.Copy();
			advDlg.StartPosition = FormStartPosition.CenterParent;

			if( advDlg.ShowDialog() == DialogResult.OK )
			{
				m_FillEffectTypeDependentState = advDlg.m_FETypeDependentState.Copy();
				m_FillEffectTypeDependentState.ApplyToFillEffect( this.m_FillEffect );
			}
		}

		private void AGAliasTextBox_TextChanged(object sender, System.EventArgs e)
		{
			NAdvancedGradientPanel panel = 
				(NAdvancedGradientPanel) this.nAdvancedGradientSelector1.SelectedPanel;

			if( panel != null )
			{
				// Alias edits go straight into the selected advanced gradient panel.
				panel.Alias = this.AGAliasTextBox.Text;
			}
		}
	}
}

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using Xceed.Chart.Utilities;
using System.Windows.Forms;
namespace Xceed.Chart.Standard
{
	/// <summary>
	/// Bevelled frame settings.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Serializable]
	[Editor(typeof(NFramePropertiesTypeEditor), typeof(UITypeEditor))]
	public class FrameProperties : LineProperties
	{
		protected BevelStyle m_nOuterStyle;
		protected BevelStyle m_nInnerStyle;
		protected int m_nBevelWidth;
		protected int m_nBevelDistance;
		protected Color m_BevelDistanceColor;
		protected Color m_InnerLight;
		protected Color m_OuterLight;
		protected Color m_InnerDark;
		protected Color m_OuterDark;

		[NonSerialized()]
		private IBaseControl m_Control;

		/// <summary>
		/// The defaults give no bevels and a zero-width line, so the frame draws nothing until a
		/// style is set. The colors follow the system control colors.
		/// </summary>
		public FrameProperties()
			: base()
		{
			m_nOuterStyle = BevelStyle.None;
			m_nInnerStyle = BevelStyle.None;
			m_nBevelWidth = 1;
			m_nBevelDistance = 0;
			m_nWidth = 0;
			m_BevelDistanceColor = Color.FromKnownColor(KnownColor.ControlDark);
			m_InnerLight = Color.FromKnownColor(KnownColor.Control);
			m_OuterLight = Color.FromKnownColor(KnownColor.ControlLightLight);
			m_InnerDark = Color.FromKnownColor(KnownColor.ControlDarkDark);
			m_OuterDark = Color.FromKnownColor(KnownColor.ControlDark);
		}
		#region Outer style
		/// <summary>
		/// Gets or sets the outer style.
		/// </summary>
		/// <value>The type of the outer <see cref="BevelStyle" />.</value>
		public BevelStyle OuterStyle
		{
			get
			{
				return (m_nOuterStyle);
			}
			set
			{
				m_nOuterStyle = value;
				UpdateControl();
			}
		}
		#endregion

		#region Inner style
		/// <summary>
		/// Gets or sets the inner style.
		/// </summary>
		/// <value>The type of the inner <see cref="BevelStyle" />.</value>
		public BevelStyle InnerStyle
		{
			get
			{
				return (m_nInnerStyle);
			}
			set
			{
				m_nInnerStyle = value;
				UpdateControl();
			}
		}
		#endregion

		#region Bevel width
		/// <summary>
		/// Gets or sets the width of the bevel in pixels.
		/// </summary>
		/// <value>The width of the bevel.</value>
		public int BevelWidth
		{
			get
			{
				return (m_nBevelWidth);
			}
			set
			{
				m_nBevelWidth = value;
				UpdateControl();
			}
		}
		#endregion

		#region Bevel distance
		/// <summary>
		/// Gets or sets the inner and outer bevel distance in pixels.
		/// </summary>
		/// <value>The bevel distance.</value>
		public int BevelDistance
		{
			get
			{
				return (m_nBevelDistance);
			}
			set
			{
				m_nBevelDistance = value;
				UpdateControl();
			}
		}
		#endregion

		#region Inner Light color
		/// <summary>
		/// Gets or sets the color of the inner light.  This property is used only in
		/// the custom drawing functions.
		/// </summary>
		/// <value>The <see cref="Color" /> of the inner light.</value>
		public Color InnerLight
		{
			get
			{
				return (m_InnerLight);
			}
			set
			{
				m_InnerLight = value;
				UpdateControl();
			}
		}
		#endregion

		#region Inner Dark color
		/// <summary>
		/// Gets or sets the color of the inner dark.  This property is used only in
		/// the custom drawing functions.
		/// </summary>
		/// <value>The <see cref="Color" /> of the inner dark.</value>
		public Color InnerDark
		{
			get
			{
				return (m_InnerDark);
			}
			set
			{
				m_InnerDark = value;
				UpdateControl();
			}
		}
		#endregion

		#region Outer Light color
		/// <summary>
		/// Gets or sets the color of the outer light.  This property is used only in
		/// the custom drawing functions.
		/// </summary>
		/// <value>The <see cref="Color" /> of the outer light.</value>
		public Color OuterLight
		{
			get
			{
				return (m_OuterLight);
			}
			set
			{
				m_OuterLight = value;
				UpdateControl();
			}
		}
		#endregion

		#region Outer Dark color
		/// <summary>
		/// Gets or sets the color of the outer dark.  This property is used only in
		/// the custom drawing functions.
		/// </summary>
		/// <value>The <see cref="Color" /> of the outer dark.</value>
		public Color OuterDark
		{
			get
			{
				return (m_OuterDark);
			}
			set
			{
				m_OuterDark = value;
				UpdateControl();
			}
		}
		#endregion

		#region Distance between inner and outer bevels color
		/// <summary>
		/// Gets or sets the distance between inner and outer bevels color.  This property is used only in
		/// the custom drawing functions.
		/// </summary>
		/// <value>The <see cref="Color" /> of the distance between inner and outer bevels.</value>
		public System.Drawing.Color BevelDistanceColor
		{
			get
			{
				return m_BevelDistanceColor;
			}
			set
			{
				m_BevelDistanceColor = value;
				UpdateControl();
			}
		}
		#endregion Bevelling distance color

		#region Public methods

		/// <summary>
		/// Copies the bevel fields and the line width and color.
		/// </summary>
		public void InitFromFrameProperties(FrameProperties frameProperties)
		{
			m_nOuterStyle = frameProperties.m_nOuterStyle;
			m_nInnerStyle = frameProperties.m_nInnerStyle;
			m_nBevelWidth = frameProperties.m_nBevelWidth;
			m_nBevelDistance = frameProperties.m_nBevelDistance;
			m_BevelDistanceColor = frameProperties.m_BevelDistanceColor;
			m_InnerLight = frameProperties.m_InnerLight;
			m_OuterLight = frameProperties.m_OuterLight;
			m_InnerDark = frameProperties.m_InnerDark;
			m_OuterDark = frameProperties.m_OuterDark;
			m_nWidth = frameProperties.m_nWidth;
			m_Color = frameProperties.m_Color;
			UpdateControl();
		}

		#region Show editor
		public bool ShowEditor()
		{
			return ShowEditor( FormStartPosition.WindowsDefaultLocation, new Point(0, 0) );
		}

		public bool ShowEditor(FormStartPosition startPosition, Point location)
		{
			// Initializes a new instance of the NFramePropertiesDialog class.
			using NFramePropertiesDialog dialog = new NFramePropertiesDialog();
			// The dialog edits a copy of this instance, so a cancelled dialog leaves it as it was.
			dialog.FrameProperties = this;
			dialog.StartPosition = startPosition;
			dialog.Location = location;
			dialog.ShowDialog();
			if (dialog.DialogResult == DialogResult.OK)
			{
				// Runs only when the result is OK. It copies the dialog's bevel and line settings back
				// into this object.
				this.InitFromFrameProperties(dialog.FrameProperties);
			}
			return dialog.DialogResult == DialogResult.OK;
		}
		#endregion

		#region Predefined Frame Style
		/// <summary>
		/// Each style sets only some fields. None and SingleFixed leave the bevel width, bevel
		/// distance and colors as they were. The bevelled styles set the line width to 0 and leave
		/// the line color alone. An unknown value changes nothing.
		/// </summary>
		public void SetPredefinedFrameStyle( PredefinedFrameStyle style )
		{
			switch ( style )
			{
				case PredefinedFrameStyle.None :
				{
					m_nOuterStyle = BevelStyle.None;
					m_nInnerStyle = BevelStyle.None;
					m_nWidth = 0;
					break;
				}
				case PredefinedFrameStyle.SingleFixed :
				{
					m_nOuterStyle = BevelStyle.None;
					m_nInnerStyle = BevelStyle.None;
					m_nWidth = 1;
					m_Color = Color.Black;
					break;
				}
				case PredefinedFrameStyle.Sunken :
				{
					m_nOuterStyle = BevelStyle.Sunken;
					m_nInnerStyle = BevelStyle.Sunken;
					m_nWidth = 0;
					m_nBevelWidth = 1;
					m_nBevelDistance = 0;			
					break;
				}
				case PredefinedFrameStyle.Raised :
				{
					m_nOuterStyle = BevelStyle.Raised;
					m_nInnerStyle = BevelStyle.Raised;
					m_nWidth = 0;
					m_nBevelWidth = 1;
					m_nBevelDistance = 0;			
					break;
				}
				case PredefinedFrameStyle.SunkenRaised :
				{
					m_nOuterStyle = BevelStyle.Sunken;
					m_nInnerStyle = BevelStyle.Raised;
					m_nWidth = 0;
					// The mixed sunken and raised styles use a bevel width of 2, where the
					// single-bevel styles use 1.
					m_nBevelWidth = 2;
					m_nBevelDistance = 0;			
					break;
				}
				case PredefinedFrameStyle.RaisedSunken :
				{
					m_nOuterStyle = BevelStyle.Raised;
					m_nInnerStyle = BevelStyle.Sunken;
					m_nWidth = 0;
					m_nBevelWidth = 2;
					m_nBevelDistance = 0;			
					break;
				}
			}
			UpdateControl();
		}
		#endregion Predefined Frame Style
		#endregion Public methods

		#region Private methods

		#region Update control server
		[EditorBrowsable( EditorBrowsableState.Never )]
		private void UpdateControl()
		{
			// No update is sent until SetControl has been given a control. The control is not
			// serialized, so it has to be set again after deserialization.
			if ( m_Control != null )
			{
				m_Control.Update(UpdateHint.VisuaAndStateUpdate);
			}
		}
		#endregion

		#region Set control server
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void SetControl( IBaseControl ctrl )
		{
			m_Control = ctrl;
		}
		#endregion

		#endregion
	}
}

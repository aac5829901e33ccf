using System;
using System.Drawing;
using Xceed.Chart.GLCore;

namespace Xceed.Chart.Standard
{
	public enum BevelStyle
	{
		None = 0,
		Raised,
		Sunken
	}

	public enum PredefinedFrameStyle
	{
		None,
		SingleFixed,
		Sunken,
		Raised,
		SunkenRaised,
		RaisedSunken
	}

	/// <summary>
	/// The width, color and stipple of a line. Pattern is a 16-bit mask (0xFFFF is solid) whose
	/// bits each cover Factor pixels.
	/// </summary>
	[Serializable]
	public class LineProperties : ICloneable
	{
		protected int m_nWidth;
		protected Color m_Color;
		protected int m_nPattern;
		protected int m_nFactor;

		public LineProperties()
		{
			m_nWidth = 1;
			m_Color = Color.Black;
			m_nPattern = 0xFFFF;
			m_nFactor = 1;
		}

		public LineProperties(int nWidth, Color color) : this()
		{
			m_nWidth = nWidth;
			m_Color = color;
		}

		public int Width
		{
			get { return m_nWidth; }
			set { m_nWidth = value; }
		}

		public Color Color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public int Pattern
		{
			get { return m_nPattern; }
			set { m_nPattern = value & 0xFFFF; }
		}

		public int Factor
		{
			get { return m_nFactor; }
			set { m_nFactor = value; }
		}

		public object Clone()
		{
			return MemberwiseClone();
		}

		/// <summary>
		/// A line draws something only when it has a width, a lit pattern bit and a visible color.
		/// </summary>
		public bool CanRender()
		{
			return m_nWidth > 0 && m_nPattern != 0 && m_nFactor > 0 && m_Color.A != 0;
		}

		/// <summary>
		/// Sets the device up to draw this line.
		/// </summary>
		public void Activate(GLDevice device)
		{
			device.FlushArrays();
			device.SetLinePropertiesNF(m_nWidth, m_nPattern, m_nFactor);
			Color color = m_Color;
			device.SetColorNF(ref color);
		}

		/// <summary>
		/// Pushes the filled faces back, further when this line will be drawn over them, so the
		/// outline drawn in the line pass stays visible.
		/// </summary>
		public void ActivateOffset(GLDevice device)
		{
			device.SetPolygonOffset(CanRender() ? CommonFunctions.s_fStippleFixPL : CommonFunctions.s_fStippleFixPP);
		}

		/// <summary>
		/// Sets the device up for the frame's own line: frames draw it as nested one-unit lines.
		/// </summary>
		internal void ActivateFrame(GLDevice device)
		{
			device.FlushArrays();
			device.SetLinePropertiesNF(1f, m_nPattern, m_nFactor);
			Color color = m_Color;
			device.SetColorNF(ref color);
		}
	}
}

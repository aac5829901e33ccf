using System.ComponentModel;
using System.Drawing;

namespace Xceed.Chart.Standard
{
	#region NLinePreviewDrawer
	// TECHTIPS(Name=Form System; Area=Line Editor; SubArea=Implementation)
	/// <summary>
	/// internal class to draw a small line with the same properties as a chart line
	/// output goes in a graphics object
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	internal class NLinePreviewDrawer
	{
		// TECHTIPS(Name=Form System; Area=Line Editor; SubArea=Implementation)
		// initialize the drawer with the same params as the chart line
		public NLinePreviewDrawer()
		{
			// These defaults give a solid black line 1 pixel wide with no stretching of the
			// pattern.
			m_cLineColor  = Color.Black;
			m_nLineWidth  = 1;
			// All 16 low bits are set, so every pixel of the dash pattern is lit.
			m_nLinePattern= 65535; // solid line
			m_nLineFactor = 1;
		}

		// TECHTIPS(Name=Form System; Area=Line Editor; SubArea=Implementation)
		// routine to draw the line in a graphics object
		public void DrawLine( Graphics g, Point pt1, Point pt2 )
		{
			// always return if factor is 0
			if( m_nLineFactor == 0 )
				return;

			// need to replicate order of line drawing
			// and replicate OpenGL line conventions
			//
			// 1, if line is vertical, draw from top down
			// 2, if line is horizontal, draw from left to right
			SolidBrush brush = new SolidBrush(m_cLineColor);
			// The line width is made by filling a 1-pixel strip, m_nLineWidth pixels long,
			// perpendicular to the line for each lit pixel.
			int nRepeat;
			bool bIsLitBit;

			// case 1: line is vertical (draw from top down)
			if( pt1.X == pt2.X )
			{
				nRepeat = 0;
				// Only a top-down line draws anything: if pt2.Y is not greater than pt1.Y, the
				// loop never runs and nothing is drawn.
				for( int y = pt1.Y; y < pt2.Y; y++ )
				{
					// pattern bit index
					int nBitIndex = (nRepeat/m_nLineFactor)%16;

					// determine if the bit in the bitpattern at the nBitIndex position is 1 or 0
					bIsLitBit = (((1 << nBitIndex) & m_nLinePattern) != 0);

					// draw only if the bit is high
					if( bIsLitBit == true )
						g.FillRectangle( brush, pt1.X, y, m_nLineWidth, 1 );

					// process next repetition
					nRepeat++;
				}
			}
			else // (must be horiz) draw from left to right
			{
				// A line that is neither vertical nor horizontal is treated as horizontal, drawn
				// along pt1.Y from pt1.X to pt2.X.
				nRepeat = 0;
				// Each bit of the pattern covers m_nLineFactor pixels. With a factor of 2, for
				// example, pixels 0 and 1 use bit 0, pixels 2 and 3 use bit 1, and the pattern
				// repeats every 32 pixels.
				for( int x = pt1.X; x < pt2.X; x++ )
				{
					// pattern bit index
					int nBitIndex = (nRepeat/m_nLineFactor)%16;

					// determine if the bit in the bitpattern at the nBitIndex position is 1 or 0
					bIsLitBit = (((1 << nBitIndex) & m_nLinePattern) != 0);

					// draw only if the bit is high
					if( bIsLitBit == true )
						g.FillRectangle( brush, x, pt1.Y, 1, m_nLineWidth );

					// process next repetition
					nRepeat++;
				}
			}

			// The brush is not released if a draw call throws.
			brush.Dispose();
		}

		public Color  m_cLineColor;
		public int    m_nLineWidth;
		public int    m_nLinePattern;
		/// <summary>
		/// The factor must be positive: 0 is rejected above, and a negative factor gives negative
		/// bit indices.
		/// </summary>
		public int    m_nLineFactor;
	}
	#endregion
}

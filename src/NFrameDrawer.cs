/*
 * Draws a chart frame as nested rectangular bands, either with GDI+ onto a Graphics or as lines
 * through a GLDevice. Both render paths read the FrameProperties given to SetFrameProperties and
 * work from the outside in: outer bevel, a gap band in BevelDistanceColor, inner bevel, then the
 * frame line. After each band they shrink the rectangle on every side by that band's thickness.
 * Bevels draw top and left edges in one color and bottom and right in another, and the bevel style
 * decides which of the Light and Dark properties goes to which side.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using Xceed.Chart.GLCore;

namespace Xceed.Chart.Standard;

[ClassInterface(ClassInterfaceType.AutoDual)]
[EditorBrowsable(EditorBrowsableState.Never)]
internal class NFrameDrawer
{
	/// <summary>
	/// Null until SetFrameProperties is called, and every render method dereferences it, so that
	/// call must come first.
	/// </summary>
	protected FrameProperties m_FrameProperties;

	internal NFrameDrawer()
	{
		m_FrameProperties = null;
	}

	internal void SetFrameProperties(FrameProperties pFrameProperties)
	{
		m_FrameProperties = pFrameProperties;
	}

	internal void RenderFrameGDI(Graphics graphics, int nLeft, int nTop, int nRight, int nBottom)
	{
		Color rcColor = default(Color);
		Color cLineColor = default(Color);
		// Example: BevelWidth 2 and BevelDistance 3 with both bevels on turn 0,0,100,60 into
		// 2,2,98,58 after the outer bevel, 5,5,95,55 after the gap and 7,7,93,53 for the frame
		// line.
		if (m_FrameProperties.OuterStyle != BevelStyle.None)
		{
			// The helper takes dark first, then light, so cLineColor receives the dark color and
			// rcColor the light one, matching RenderBevelGDI's light-then-dark order.
			GetColorsFromOuterStyle(m_FrameProperties.OuterStyle, ref cLineColor, ref rcColor);
			RenderBevelGDI(graphics, nLeft, nTop, nRight, nBottom, m_FrameProperties.BevelWidth, ref rcColor, ref cLineColor);
			nLeft += m_FrameProperties.BevelWidth;
			nTop += m_FrameProperties.BevelWidth;
			nRight -= m_FrameProperties.BevelWidth;
			nBottom -= m_FrameProperties.BevelWidth;
		}
		if (m_FrameProperties.BevelDistance != 0)
		{
			// The gap band uses fixed factor 1 and pattern 65535; the frame's own Factor and
			// Pattern apply only to the final frame line.
			RenderFrameSizeGDI(graphics, nLeft, nTop, nRight, nBottom, m_FrameProperties.BevelDistance, m_FrameProperties.BevelDistanceColor, 1, 65535);
			nLeft += m_FrameProperties.BevelDistance;
			nTop += m_FrameProperties.BevelDistance;
			nRight -= m_FrameProperties.BevelDistance;
			nBottom -= m_FrameProperties.BevelDistance;
		}
		if (m_FrameProperties.InnerStyle != BevelStyle.None)
		{
			GetColorsFromInnerStyle(m_FrameProperties.InnerStyle, ref cLineColor, ref rcColor);
			RenderBevelGDI(graphics, nLeft, nTop, nRight, nBottom, m_FrameProperties.BevelWidth, ref rcColor, ref cLineColor);
			nLeft += m_FrameProperties.BevelWidth;
			nTop += m_FrameProperties.BevelWidth;
			nRight -= m_FrameProperties.BevelWidth;
			nBottom -= m_FrameProperties.BevelWidth;
		}
		if (m_FrameProperties.Width != 0)
		{
			RenderFrameSizeGDI(graphics, nLeft, nTop, nRight, nBottom, m_FrameProperties.Width, m_FrameProperties.Color, m_FrameProperties.Factor, m_FrameProperties.Pattern);
		}
	}

	internal void RenderFrame(GLDevice device, float fLeft, float fTop, float fRight, float fBottom, float fZ)
	{
		// Four one-unit edges go round the rectangle: left, top, right, then bottom, each starting
		// where the previous one ended.
		GLLine line = device.Line;
		line.v1.x = fLeft;
		line.v1.y = fBottom;
		line.v1.z = fZ;
		line.v2.x = fLeft;
		line.v2.y = fTop;
		line.v2.z = fZ;
		line.RenderBorderSinglePass();
		line.v1 = line.v2;
		line.v2.x = fRight;
		line.v2.y = fTop;
		line.RenderBorderSinglePass();
		line.v1 = line.v2;
		line.v2.x = fRight;
		// The right edge is carried to fBottom + 1 so the bottom-right corner pixel is included;
		// the bottom edge then restarts at fBottom.
		line.v2.y = fBottom + 1f;
		line.RenderBorderSinglePass();
		line.v1 = line.v2;
		line.v1.y = fBottom;
		line.v2.x = fLeft;
		line.v2.y = fBottom;
		line.RenderBorderSinglePass();
	}

	internal void RenderFrame(GLDevice device, ref GLVector Center, ref GLVector Dimensions, float fZ)
	{
		Color cLightColor = default(Color);
		Color cDarkColor = default(Color);
		GLLine line = device.Line;
		device.FlushArrays();
		device.SetLinePropertiesNF(1f, -1, 1);
		float fHalfWidth = Dimensions.x / 2f;
		float fHalfHeight = Dimensions.y / 2f;
		// Corners are snapped to whole units by truncation, and top and bottom add 0.5 first.
		// Example: Center (100, 50) and Dimensions (41, 20) give left (int)79.5 = 79, top
		// (int)40.5 = 40, right (int)120.5 = 120 and bottom (int)60.5 = 60.
		float fLeft = (int)(Center.x - fHalfWidth);
		float fTop = (int)(Center.y - fHalfHeight + 0.5);
		float fRight = (int)(Center.x + fHalfWidth);
		float fBottom = (int)(Center.y + fHalfHeight + 0.5);
		if (m_FrameProperties.OuterStyle != BevelStyle.None)
		{
			GetColorsFromOuterStyle(m_FrameProperties.OuterStyle, ref cDarkColor, ref cLightColor);
			RenderBevel(device, fLeft, fTop, fRight, fBottom, fZ, m_FrameProperties.BevelWidth, ref cLightColor, ref cDarkColor);
			fLeft += m_FrameProperties.BevelWidth;
			fTop += m_FrameProperties.BevelWidth;
			fRight -= m_FrameProperties.BevelWidth;
			fBottom -= m_FrameProperties.BevelWidth;
		}
		if (m_FrameProperties.BevelDistance != 0)
		{
			// Copied to a local because SetColorNF takes its color by ref, which a property cannot
			// supply.
			Color color = m_FrameProperties.BevelDistanceColor;
			device.SetColorNF(ref color);
			RenderFrameSize(device, fLeft, fTop, fRight, fBottom, fZ, m_FrameProperties.BevelDistance);
			fLeft += m_FrameProperties.BevelDistance;
			fTop += m_FrameProperties.BevelDistance;
			fRight -= m_FrameProperties.BevelDistance;
			fBottom -= m_FrameProperties.BevelDistance;
		}
		if (m_FrameProperties.InnerStyle != BevelStyle.None)
		{
			GetColorsFromInnerStyle(m_FrameProperties.InnerStyle, ref cDarkColor, ref cLightColor);
			RenderBevel(device, fLeft, fTop, fRight, fBottom, fZ, m_FrameProperties.BevelWidth, ref cLightColor, ref cDarkColor);
			fLeft += m_FrameProperties.BevelWidth;
			fTop += m_FrameProperties.BevelWidth;
			fRight -= m_FrameProperties.BevelWidth;
			fBottom -= m_FrameProperties.BevelWidth;
		}
		if (m_FrameProperties.Width != 0)
		{
			// The frame line's device settings come from ActivateFrame, not from a SetColorNF call
			// as with the gap band.
			m_FrameProperties.ActivateFrame(device);
			RenderFrameSize(device, fLeft, fTop, fRight, fBottom, fZ, m_FrameProperties.Width);
		}
	}

	/// <summary>
	/// The rectangle includes nRight and nBottom. The right and bottom strokes are pulled in by
	/// nSize - 1 so that a line nSize thick ends on them. The bottom stroke is extended by one unit
	/// to close the corner.
	/// </summary>
	internal void RenderFrameSizeGDI(Graphics graphics, int nLeft, int nTop, int nRight, int nBottom, int nSize, Color rcColor, int nFactor, int nPattern)
	{
		NLinePreviewDrawer drawer = new NLinePreviewDrawer();
		drawer.m_cLineColor = rcColor;
		drawer.m_nLineWidth = nSize;
		drawer.m_nLinePattern = nPattern;
		drawer.m_nLineFactor = nFactor;
		Point p = new Point(nLeft, nTop);
		Point p2 = new Point(nRight, nTop);
		drawer.DrawLine(graphics, p, p2);
		p = new Point(nLeft, nTop);
		p2 = new Point(nLeft, nBottom);
		drawer.DrawLine(graphics, p, p2);
		// Example: nRight 100 and nSize 3 put the right stroke at x = 98; the bottom stroke
		// likewise sits at nBottom - 2.
		p = new Point(nRight - nSize + 1, nTop);
		p2 = new Point(nRight - nSize + 1, nBottom);
		drawer.DrawLine(graphics, p, p2);
		p = new Point(nLeft, nBottom - nSize + 1);
		p2 = new Point(nRight + 1, nBottom - nSize + 1);
		drawer.DrawLine(graphics, p, p2);
	}

	/// <summary>
	/// Draws nSize nested one-unit rectangles, each inset by one on every side, so the band grows
	/// inward. For example, nSize 3 on 10,10,50,40 draws 10,10,50,40, then 11,11,49,39, then
	/// 12,12,48,38. Zero or negative nSize draws nothing.
	/// </summary>
	internal void RenderFrameSize(GLDevice device, float fLeft, float fTop, float fRight, float fBottom, float fZ, int nSize)
	{
		if (nSize == 1)
		{
			RenderFrame(device, fLeft, fTop, fRight, fBottom, fZ);
			return;
		}
		for (int i = 0; i < nSize; i++)
		{
			RenderFrame(device, fLeft, fTop, fRight, fBottom, fZ);
			fLeft += 1f;
			fTop += 1f;
			fRight -= 1f;
			fBottom -= 1f;
		}
	}

	internal void RenderBevel(GLDevice device, float fLeft, float fTop, float fRight, float fBottom, float fZ, int nSize, ref Color ColorLight, ref Color ColorDark)
	{
		// Each pass draws nSize nested L shapes one unit apart. Every step moves the corner
		// diagonally inward and pulls both ends in by one, so the light and dark bands meet along
		// diagonals at the bottom-left and top-right corners.
		GLLine line = device.Line;
		GLVector vFirst = default(GLVector);
		vFirst.x = fLeft;
		vFirst.y = fBottom;
		vFirst.z = fZ;
		GLVector vCorner = default(GLVector);
		vCorner.x = fLeft;
		vCorner.y = fTop;
		vCorner.z = fZ;
		GLVector vLast = default(GLVector);
		vLast.x = fRight;
		vLast.y = fTop;
		vLast.z = fZ;
		device.SetColorNF(ref ColorLight);
		for (int i = 0; i < nSize; i++)
		{
			line.v1 = vFirst;
			line.v2 = vCorner;
			line.RenderBorderSinglePass();
			line.v1 = vLast;
			line.v2 = vCorner;
			// The top edge runs one unit past the corner: a line leaves out its last point, so the
			// corner pixel that the left edge ends on is drawn here.
			line.v2.x -= 1f;
			line.RenderBorderSinglePass();
			vFirst.x += 1f;
			vFirst.y -= 1f;
			vCorner.x += 1f;
			vCorner.y += 1f;
			vLast.x -= 1f;
			vLast.y += 1f;
		}
		vFirst.x = fLeft;
		vFirst.y = fBottom;
		vFirst.z = fZ;
		vCorner.x = fRight;
		vCorner.y = fBottom;
		vCorner.z = fZ;
		vLast.x = fRight;
		vLast.y = fTop;
		vLast.z = fZ;
		// The dark pass draws the bottom and right edges from the same outer rectangle. It runs
		// after the light pass, so wherever the two passes share a point, the dark color is drawn
		// last.
		device.SetColorNF(ref ColorDark);
		for (int j = 0; j < nSize; j++)
		{
			line.v1 = vFirst;
			line.v2 = vCorner;
			line.RenderBorderSinglePass();
			line.v1 = vCorner;
			line.v2 = vLast;
			line.RenderBorderSinglePass();
			vFirst.x += 1f;
			vFirst.y -= 1f;
			vCorner.x -= 1f;
			vCorner.y -= 1f;
			vLast.x -= 1f;
			vLast.y += 1f;
		}
	}

	internal void RenderBevelGDI(Graphics graphics, int nLeft, int nTop, int nRight, int nBottom, int nSize, ref Color ColorLight, ref Color ColorDark)
	{
		// Uses the same nested-L scheme as RenderBevel but with GDI+ pens. The top edge is drawn
		// from ptEnd to ptCorner without the extra unit that RenderBevel adds.
		Point ptStart = new Point(nLeft, nBottom);
		Point ptCorner = new Point(nLeft, nTop);
		Point ptEnd = new Point(nRight, nTop);
		Pen pen = new Pen(ColorLight);
		for (int i = 0; i < nSize; i++)
		{
			graphics.DrawLine(pen, ptStart, ptCorner);
			graphics.DrawLine(pen, ptEnd, ptCorner);
			ptStart = new Point(ptStart.X + 1, ptStart.Y - 1);
			ptCorner = new Point(ptCorner.X + 1, ptCorner.Y + 1);
			ptEnd = new Point(ptEnd.X - 1, ptEnd.Y + 1);
		}
		pen.Dispose();
		ptStart = new Point(nLeft, nBottom);
		ptCorner = new Point(nRight, nBottom);
		ptEnd = new Point(nRight, nTop);
		pen = new Pen(ColorDark);
		for (int j = 0; j < nSize; j++)
		{
			graphics.DrawLine(pen, ptStart, ptCorner);
			graphics.DrawLine(pen, ptEnd, ptCorner);
			ptStart = new Point(ptStart.X + 1, ptStart.Y - 1);
			ptCorner = new Point(ptCorner.X - 1, ptCorner.Y - 1);
			ptEnd = new Point(ptEnd.X - 1, ptEnd.Y + 1);
		}
		pen.Dispose();
	}

	/// <summary>
	/// Raised puts the Light color on the top and left edges and the Dark color on the bottom and
	/// right; every other style swaps them.
	/// </summary>
	protected void GetColorsFromOuterStyle(BevelStyle nStyle, ref Color ColorDark, ref Color ColorLight)
	{
		if (nStyle == BevelStyle.Raised)
		{
			ColorLight = m_FrameProperties.OuterLight;
			ColorDark = m_FrameProperties.OuterDark;
		}
		else
		{
			ColorDark = m_FrameProperties.OuterLight;
			ColorLight = m_FrameProperties.OuterDark;
		}
	}

	/// <summary>
	/// Same mapping as GetColorsFromOuterStyle, using the Inner colors.
	/// </summary>
	protected void GetColorsFromInnerStyle(BevelStyle nStyle, ref Color ColorDark, ref Color ColorLight)
	{
		if (nStyle == BevelStyle.Raised)
		{
			ColorLight = m_FrameProperties.InnerLight;
			ColorDark = m_FrameProperties.InnerDark;
		}
		else
		{
			ColorDark = m_FrameProperties.InnerLight;
			ColorLight = m_FrameProperties.InnerDark;
		}
	}
}

/*
 * Static helpers for the GL chart renderer: a 2D orientation test on the XY coordinates of three
 * points, and a dispatcher that draws a primitive's fill on polygon and alpha passes or its border
 * on line passes.
 */
namespace Xceed.Chart.Standard
{
	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using Xceed.Chart.GLCore;
	
	[ClassInterface( ClassInterfaceType.AutoDual )]
	[EditorBrowsable( EditorBrowsableState.Never )]
	public sealed class CommonFunctions
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static float s_fStippleFixPP = 0.1f;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static float s_fStippleFixPL = 0.5f;

		/// <summary>
		/// Returns the z component of the cross product (q - p) x (r - p). It is positive when r
		/// lies counterclockwise of the line p to q with y pointing up, negative when clockwise,
		/// and zero when the points are collinear. For example, p=(0,0), q=(1,0), r=(0,1) gives
		/// (1-0)*(1-0) - (0-0)*(0-0) = 1.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public static float TripleOrientationXY(GLVector p, GLVector q, GLVector r)
		{
			return((r.y - p.y) * (q.x - p.x) - (q.y - p.y) * (r.x - p.x));
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public static void RenderPrimitive(GLDevice device, RenderMode rm, GLPrimitive prim, FillEffect fe, LineProperties lp)
		{
			// Polygon and alpha passes activate the line offset and then the fill before drawing
			// the filled primitive. Line passes draw only the border, and only when the line
			// properties say they can render. Any other mode draws nothing.
			switch(rm)
			{
				case(RenderMode.rmPolygons):
				case(RenderMode.rmAlpha):
					lp.ActivateOffset(device);
					fe.Activate(device);
					prim.Render();
					break;
				case(RenderMode.rmLines):
					if(lp.CanRender())
					{
						lp.Activate(device);
						prim.RenderBorder();
					}
					break;
				default:
					break;
			}
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public static bool IsPolygonOrAlphaPass(RenderMode rm)
		{
			return(rm == RenderMode.rmPolygons || rm == RenderMode.rmAlpha);
		}
	}
}

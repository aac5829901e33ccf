using System.ComponentModel;
using System.Drawing;
using Xceed.Chart.Core;
using Xceed.Chart.GLCore;

namespace Xceed.Chart.Standard
{
	#region ThreeDimViewPreviewScene
	// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
	/// <summary>
	/// Summary description for ThreeDimViewPreviewScene
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	internal class ThreeDimViewPreviewScene : NPreviewScene
	{
		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		// default constructor
		public ThreeDimViewPreviewScene()
		{
			// graph object set up (fixed geometry/materials)
			m_FillEffectRed    = new FillEffect(Color.Red);
			// These fills and lines are created once and reused on every render pass.
			m_FillEffectGreen  = new FillEffect(Color.Green);
			m_FillEffectBlue   = new FillEffect(Color.Blue);
			m_FillEffectWhite  = new FillEffect(Color.White);
			m_LineRed          = new LineProperties(1,Color.DarkRed);
			m_LineGreen        = new LineProperties(1,Color.DarkGreen);
			m_LineBlue         = new LineProperties(1,Color.DarkBlue);
			m_LineWhite        = new LineProperties(1,Color.DimGray);
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		// render this phony 3d preview scene to start
		public void RenderScene(bool bRenderBorder)
		{
			// make effective scene size 87.5 x 40 x 40
			// 25 wide, with buffer around of 5px = 35px (out of 155 totalwidth)
			// 30 high, with buffer around of 5px = 40px. (out of 190 total)
			// 25 deep, with buffer around of 10px = 45px.  (out of 190 total)

			// left shape
			float fLeft = -31.25f;
			// The shapes are centred at -31.25, 0 and 31.25, which spreads them evenly across the
			// 87.5-wide scene.
			float fSpacing = 62.5f/2;
			RenderPyramid(new GLVector(fLeft,0,0),new GLVector(25,30,25),m_FillEffectRed,m_LineRed, bRenderBorder);
			fLeft+=fSpacing;

			// middle
			RenderSphere( new GLVector(fLeft,0,0), new GLVector(30, 30, 30), m_FillEffectGreen, m_LineGreen, bRenderBorder );
			fLeft+=fSpacing;

			// right shape
			RenderBar(new GLVector(fLeft,0,0),new GLVector(25,30,25),m_FillEffectBlue,m_LineBlue, bRenderBorder);

			// render the sides
			RenderBar( new GLVector(0,-20,0) , new GLVector(87.5f,2.5f,40) , m_FillEffectWhite , m_LineWhite, bRenderBorder);
			// The back wall sits at z = -20, half of the 40-unit depth.
			RenderBar( new GLVector(0,0,-20) , new GLVector(87.5f,40,2.5f) , m_FillEffectWhite , m_LineWhite, bRenderBorder);
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		// these are self contained functions to render stuff within the scene context.
		private void RenderSphere(GLVector vecCenter, GLVector vecDimensions, FillEffect fillEffect, LineProperties lineProps, bool bRenderBorder)
		{
			Sphere.Center     = vecCenter;
			Sphere.Dimensions = vecDimensions;

			// In the border pass the sphere draws nothing, so it has no outline.
			if( bRenderBorder == false )
			{
				// The offset line setting is applied before the filled geometry, so that the
				// outlines drawn later in the border pass stay visible over the faces.
				lineProps.ActivateOffset(this);
				fillEffect.Activate(this);
				Sphere.Render();
			}
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		// these are self contained functions to render stuff within the scene context.
		private void RenderPyramid(GLVector vecCenter, GLVector vecDimensions, FillEffect fillEffect, LineProperties lineProps, bool bRenderBorder)
		{
			Pyramid.Center     = vecCenter;
			Pyramid.Dimensions = vecDimensions;

			if( bRenderBorder == true )
			{
				lineProps.Activate(this);
				Pyramid.RenderBorder();
			}
			else
			{
				lineProps.ActivateOffset(this);
				fillEffect.Activate(this);
				Pyramid.Render();
			}
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		// these are self contained functions to render stuff within the scene context.
		private void RenderBar( GLVector vecCenter, GLVector vecDimensions, FillEffect fillEffect, LineProperties lineProps, bool bRenderBorder )
		{
			Bar.Center     = vecCenter;
			Bar.Dimensions = vecDimensions;

			if( bRenderBorder == true )
			{
				lineProps.Activate( this );
				Bar.RenderBorder();
			}
			else
			{
				lineProps.ActivateOffset( this );
				fillEffect.Activate( this );
				Bar.Render();
			}
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Overrides)
		// overrides from NPreviewScene
		public override void RenderPolygons()
		{
			// The same layout is drawn twice: filled in the polygon pass, and as outlines in the
			// line pass.
			RenderScene(false);
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Overrides)
		public override void RenderLines()
		{
			RenderScene(true);
		}

		// graphic objects
		private FillEffect m_FillEffectRed, m_FillEffectGreen, m_FillEffectBlue, m_FillEffectWhite;
		private LineProperties m_LineRed, m_LineGreen, m_LineBlue, m_LineWhite;
	}
	#endregion
}

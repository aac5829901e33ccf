/*
 * Draws an image-based background frame through a device and builds fill-effect backgrounds. A
 * component loads a color bitmap and a shadow bitmap from resources, using a key made of the frame
 * name, then "Color" or "Shadow", then a suffix. The first time it renders, it turns each bitmap
 * into a named texture, and later renders reuse that texture. Corner and edge subclasses supply
 * the suffix and work out where their piece sits in the drawing rectangle. Each edge measures
 * itself between two corners it holds, so those corners need their bitmaps before the edge
 * renders. The fill effect builds its background object on first activation and drops it whenever
 * UpdateControl runs, so the next activation rebuilds it from the current settings.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Xceed.Chart.Utilities;

using Xceed.Chart.GLCore;
namespace Xceed.Chart.Standard
{
	/// <summary>
	/// Owns a color bitmap, a shadow bitmap and the two textures made from them. Clear disposes or
	/// releases all four, and both Dispose and the finalizer call it.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[EditorBrowsable( EditorBrowsableState.Never )]
	[Serializable]
	internal class NImageBackgroundComponent : IDisposable
	{
		/////////////////////////
		/////////////////////////
		[NonSerialized()][ChildField]
		protected GLTexture m_Texture=null;
		/// <summary>
		/// Created on the first RenderShadow call, and stays null when no shadow bitmap was loaded.
		/// </summary>
		protected GLTexture m_ShadowTexture=null;
		protected Bitmap m_Bitmap=null;
		protected Bitmap m_ShadowBitmap=null;
		/// <summary>
		/// One mapper serves both textures; Render and RenderShadow each pass it to the device
		/// together with their texture.
		/// </summary>
		protected GLTextureMapper m_TextureMapper;
		/////////////////////////
		/////////////////////////
		public NImageBackgroundComponent()
			: base()
		{
			m_Bitmap=null;
			m_ShadowBitmap=null;
			m_Texture=null;
			m_ShadowTexture=null;
			m_TextureMapper=new GLTextureMapper();
		}

		/// <summary>
		/// Runs only when Dispose was never called, because Dispose suppresses finalization.
		/// </summary>
		~NImageBackgroundComponent()
		{
			this.Clear();
		}
		/////////////////////////
		/////////////////////////

		public virtual void Dispose()
		{
			// Suppressing first keeps the finalizer from running Clear a second time on the same
			// object.
			GC.SuppressFinalize( this );
			this.Clear();
		}
	
		/////////////////////////
		/////////////////////////
		public void Clear()
		{
			// Each resource is set to null after it is disposed or released, so a second call to
			// Clear finds nothing left and does nothing.
			if( m_Bitmap != null )
			{
				m_Bitmap.Dispose();
				m_Bitmap = null;
			}
			if( m_ShadowBitmap != null )
			{
				m_ShadowBitmap.Dispose();
				m_ShadowBitmap = null;
			}
			if( m_Texture != null )
			{
				// Release balances the AddRef made when the texture was requested in
				// AllocateTexture or AllocateShadowTexture.
				m_Texture.Release();
				m_Texture = null;
			}
			if( m_ShadowTexture != null )
			{
				m_ShadowTexture.Release();
				m_ShadowTexture = null;
			}
		}

		/////////////////////////
		/////////////////////////
		public void LoadBitmap(string FrameName, System.Resources.ResourceManager pResManager )
		{
			// For a frame named "Frame1" on a top-left corner, the key is
			// "Frame1ColorLeftTopCorner", and the shadow key swaps "Color" for "Shadow". The
			// allocate methods build these same strings as texture names.
			string strKeyName;
			System.Text.StringBuilder stb = new System.Text.StringBuilder();
			stb.Append(FrameName);
			stb.Append("Color" + this.GetNameSuffix() );
			strKeyName = stb.ToString();
			// A key that is missing from the resources leaves the bitmap null. A null shadow
			// bitmap later means no shadow is drawn.
			m_Bitmap = (Bitmap)( pResManager.GetObject( strKeyName ) );
			
			// Empties the builder so it can be reused for the shadow key.
			stb.Remove( 0, stb.Length );
			stb.Append(FrameName);
			stb.Append("Shadow" + this.GetNameSuffix() );
			strKeyName = stb.ToString();
			m_ShadowBitmap = (Bitmap)( pResManager.GetObject( strKeyName ) );
		}
		/////////////////////////
		/////////////////////////

		public Size GetBitmapSize()
		{
			// Needs LoadBitmap or SetBitmap to have run first, because it reads m_Bitmap directly.
			return( new Size( m_Bitmap.Width, m_Bitmap.Height ) );
		}

		/////////////////////////
		/////////////////////////
		public virtual string GetNameSuffix()
		{
			return( string.Empty );
		}
		/////////////////////////
		/////////////////////////
		public void SetBitmap( Bitmap pBitmap )
		{
			// The component then owns this bitmap, and Clear disposes it.
			m_Bitmap = pBitmap;
		}

		/////////////////////////
		/////////////////////////
		public virtual void Render(GLDevice device, BackgroundFrame frame, RectangleF rcDraw, float fZ)
		{
			GLRectangle2D pRectFillObject = device.Rectangle2D;

			// The texture is built only once; a new bitmap reaches the screen only after Clear has
			// set the texture back to null.
			if( m_Texture == null )
			{
				AllocateTexture( device, frame );
			}
			device.SetTexture( m_Texture, m_TextureMapper );
			pRectFillObject.Render( rcDraw, fZ );
		}
		/////////////////////////
		/////////////////////////
		public virtual void RenderShadow( GLDevice device, BackgroundFrame frame, RectangleF rcDraw, float fZ)
		{
			GLRectangle2D pRectFillObject = device.Rectangle2D;
			
			if( m_ShadowTexture == null )
			{
				AllocateShadowTexture( device, frame );
			}
			// The allocation can leave the texture null when there is no shadow bitmap, so this
			// check skips the draw instead of setting a null texture.
			if( m_ShadowTexture != null )
			{
				device.SetTexture( m_ShadowTexture, m_TextureMapper );
				pRectFillObject.Render(rcDraw, fZ);
			}
		}
		/////////////////////////
		/////////////////////////
		public virtual void RenderPageBackground(GLDevice device, RectangleF rcDraw, float fZ)
		{
			// Sets no texture here, so the rectangle is drawn with whatever state the device
			// already has.
			GLRectangle2D pRectFillObject = device.Rectangle2D;
			
			pRectFillObject.Render(rcDraw, fZ);
		}

		/////////////////////////
		/////////////////////////
		protected void AllocateShadowTexture(GLDevice device, BackgroundFrame frame )
		{
			if( m_ShadowBitmap == null )
			{
				return;
			}

			string frameName = frame.GetImageFrameName();
			System.Text.StringBuilder stb = new System.Text.StringBuilder();

			stb.Append(frameName);
			stb.Append("Shadow" + this.GetNameSuffix() );
			// The shadow is imported as RGBA so it keeps its alpha, while AllocateTexture imports
			// the color bitmap as RGB.
			m_ShadowTexture = device.TextureCollection.RequestNamedTexture( stb.ToString(), m_ShadowBitmap
				, false  
				, Color.Black
				, System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor
				, GLTextureImportMode.tmRGBA );

			// The added reference keeps the texture held by this component until Clear releases
			// it.
			if( m_ShadowTexture != null )
			{
				m_ShadowTexture.AddRef();
			}
		}
		/////////////////////////
		/////////////////////////
		protected void AllocateTexture(GLDevice device, BackgroundFrame frame )
		{
			string frameName = frame.GetImageFrameName();
			System.Text.StringBuilder stb = new System.Text.StringBuilder();

			stb.Append(frameName);
			stb.Append("Color" + this.GetNameSuffix() );
			m_Texture = device.TextureCollection.RequestNamedTexture( stb.ToString(), m_Bitmap
				, false  
				, Color.Black
				, System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor
				, GLTextureImportMode.tmRGB );

			if( m_Texture != null )
			{
				m_Texture.AddRef();
			}
		}
	}	

	/////////////////////////
	/////////////////////////
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[EditorBrowsable( EditorBrowsableState.Never )]
	internal class NImageBackgroundCorner : NImageBackgroundComponent
	{
		/////////////////////////
		/////////////////////////
		protected ImageCornerType m_nType;

		/////////////////////////
		/////////////////////////
		public NImageBackgroundCorner(ImageCornerType nType)
			: base()
		{
			// The type picks both the name suffix and which corner of the drawing area the piece
			// occupies.
			m_nType = nType;
		}
		/////////////////////////
		/////////////////////////
		public ImageCornerType Type
		{
			get
			{
				return( m_nType );
			}
		}
		/////////////////////////
		/////////////////////////
		public override string GetNameSuffix()
		{
			switch( m_nType )
			{
				case ImageCornerType.LeftTop:
					return( "LeftTopCorner" );

				case ImageCornerType.RightTop:
					return( "RightTopCorner" );

				case ImageCornerType.LeftBottom:
					return( "LeftBottomCorner" );

				case ImageCornerType.RightBottom:
					return( "RightBottomCorner" );

				default:
					return( string.Empty );
			}
		}
		/////////////////////////
		/////////////////////////
		public override void RenderPageBackground(GLDevice device, RectangleF rcDraw, float fZ)
		{
			// Draws an L-shaped pair of bands, each half as thick as the bitmap, along the
			// corner's two outer sides. For a 20x20 bitmap in a 200x100 area, RightBottom gets the
			// rectangle (180,80,20,20). It then draws (180,90,20,10) along the bottom and
			// (190,80,10,20) along the right.
			Size szBitmap = new Size( m_Bitmap.Width >> 1, m_Bitmap.Height >> 1 );
			Size szHorzDraw = new Size( m_Bitmap.Width, m_Bitmap.Height );
			RectangleF rcDrawHorz = GetDrawRectangle( rcDraw, szHorzDraw );
			RectangleF rcActualDraw = new RectangleF();
			switch( this.m_nType )
			{
				case ImageCornerType.LeftTop:
					rcActualDraw = new RectangleF( rcDrawHorz.Left, rcDrawHorz.Top, szBitmap.Width, m_Bitmap.Height );
					base.RenderPageBackground(device, rcActualDraw, fZ );

					rcActualDraw = new RectangleF( rcDrawHorz.Left, rcDrawHorz.Top, m_Bitmap.Width, szBitmap.Height );
					base.RenderPageBackground(device, rcActualDraw, fZ );
					break;
				case ImageCornerType.RightTop:
					rcActualDraw = new RectangleF( rcDrawHorz.Left, rcDrawHorz.Top, m_Bitmap.Width, szBitmap.Height );
					base.RenderPageBackground(device, rcActualDraw, fZ );

					rcActualDraw = new RectangleF( rcDrawHorz.Left + szBitmap.Width, rcDrawHorz.Top, szBitmap.Width, m_Bitmap.Height );
					base.RenderPageBackground(device, rcActualDraw, fZ );
					break;

				case ImageCornerType.LeftBottom:
					rcActualDraw = new RectangleF( rcDrawHorz.Left, rcDrawHorz.Top, szBitmap.Width, m_Bitmap.Height );
					base.RenderPageBackground(device, rcActualDraw, fZ );

					rcActualDraw = new RectangleF( rcDrawHorz.Left, rcDrawHorz.Top + szBitmap.Height, m_Bitmap.Width, szBitmap.Height );
					base.RenderPageBackground(device, rcActualDraw, fZ );
					break;

				case ImageCornerType.RightBottom:
					rcActualDraw = new RectangleF( rcDrawHorz.Left, rcDrawHorz.Top + szBitmap.Height, m_Bitmap.Width, szBitmap.Height );
					base.RenderPageBackground(device, rcActualDraw, fZ );

					rcActualDraw = new RectangleF( rcDrawHorz.Left + szBitmap.Width, rcDrawHorz.Top, szBitmap.Width, m_Bitmap.Height );
					base.RenderPageBackground(device, rcActualDraw, fZ );
					break;
			}
		}	
		/////////////////////////
		/////////////////////////
		public override void Render(GLDevice device, BackgroundFrame frame, RectangleF rcDraw, float fZ)
		{
			// Replaces the caller's rectangle with a bitmap-sized one placed in this corner.
			RectangleF rcActualDraw = GetRenderDrawRectangle( rcDraw );
			base.Render(device, frame, rcActualDraw, fZ );
		}
		/////////////////////////
		/////////////////////////
		public override void RenderShadow(GLDevice device, BackgroundFrame frame, RectangleF rcDraw, float fZ)
		{
			RectangleF rcActualDraw = GetRenderDrawRectangle( rcDraw );
			base.RenderShadow(device, frame, rcActualDraw, fZ );
		}

		/////////////////////////
		/////////////////////////
		public RectangleF GetRenderDrawRectangle( RectangleF rcDraw )
		{
			Size szDimensions = new Size( m_Bitmap.Width, m_Bitmap.Height );
			return( GetDrawRectangle( rcDraw, szDimensions ) );
		}

		/////////////////////////
		/////////////////////////
		public RectangleF GetDrawRectangle( RectangleF rcDraw, Size szDimensions )
		{
			// Positions are measured from (0,0), not from rcDraw's Left and Top; only its Width
			// and Height are used. For a 200x100 area and a 20x20 bitmap, RightTop gives
			// (180,0,20,20). An unknown type gives an empty rectangle.
			RectangleF rcActualDraw = new RectangleF();

			switch( this.m_nType )
			{
				case ImageCornerType.LeftTop:
					rcActualDraw = new RectangleF(0, 0, szDimensions.Width, szDimensions.Height);
				break;

				case ImageCornerType.RightTop:
					rcActualDraw = new RectangleF(rcDraw.Width - szDimensions.Width, 0
						, szDimensions.Width, szDimensions.Height);
				break;

				case ImageCornerType.LeftBottom:
					rcActualDraw = new RectangleF(0, rcDraw.Height - szDimensions.Height
						, szDimensions.Width, szDimensions.Height);
				break;

				case ImageCornerType.RightBottom:
					rcActualDraw = new RectangleF(rcDraw.Width - szDimensions.Width
						, rcDraw.Height - szDimensions.Height, szDimensions.Width, szDimensions.Height);
				break;

				default:
					rcActualDraw = new RectangleF();
				break;
			}

			return( rcActualDraw );
		}
	}
	/////////////////////////
	/////////////////////////
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[EditorBrowsable( EditorBrowsableState.Never )]
	internal class NImageBackgroundEdge : NImageBackgroundComponent
	{
		/////////////////////////
		/////////////////////////
		protected ImageEdgeType m_nType;
		/// <summary>
		/// The two corners this edge runs between. For a Left or Right edge, m_Left must be the
		/// upper corner and m_Right the lower one. For a Top or Bottom edge, m_Left is the left
		/// corner and m_Right the right one.
		/// </summary>
		private NImageBackgroundCorner m_Left;
		private NImageBackgroundCorner m_Right;

		/////////////////////////
		/////////////////////////
		public NImageBackgroundEdge(ImageEdgeType nType, ref NImageBackgroundCorner Left
			, ref NImageBackgroundCorner Right) : base()
		{
			m_nType = nType;
			m_Left = Left;
			m_Right = Right;
		}
		/////////////////////////
		/////////////////////////

		public ImageEdgeType Type
		{
			get
			{
				return( m_nType );
			}
		}
		/////////////////////////
		/////////////////////////
		public override string GetNameSuffix()
		{
			switch( m_nType )
			{
				case ImageEdgeType.Left:
					return( "LeftEdge" );

				case ImageEdgeType.Right:
					return( "RightEdge" );

				case ImageEdgeType.Top:
					return( "TopEdge" );

				case ImageEdgeType.Bottom:
					return( "BottomEdge" );

				default:
					return( string.Empty );
			}
		}
		/////////////////////////
		/////////////////////////
		public override void RenderPageBackground(GLDevice device, RectangleF rcDraw, float fZ)
		{
			// The page-background band is half as thick as the bitmap, matching the half-thickness
			// bands the corners draw.
			Size szDimensions = new Size( m_Bitmap.Width >> 1, m_Bitmap.Height >> 1 );
			RectangleF rcActualDraw = GetDrawRectangle( rcDraw, szDimensions );
			base.RenderPageBackground(device, rcActualDraw, fZ );
		}
		/////////////////////////
		/////////////////////////
		public override void Render(GLDevice device, BackgroundFrame frame, RectangleF rcDraw, float fZ)
		{
			Size szDimensions = new Size( m_Bitmap.Width, m_Bitmap.Height );
			RectangleF rcActualDraw = GetDrawRectangle( rcDraw, szDimensions );
			base.Render(device, frame, rcActualDraw, fZ );
		}
		/////////////////////////
		/////////////////////////
		public override void RenderShadow(GLDevice device, BackgroundFrame frame, RectangleF rcDraw, float fZ)
		{
			Size szDimensions = new Size( m_Bitmap.Width, m_Bitmap.Height );
			RectangleF rcActualDraw = GetDrawRectangle( rcDraw, szDimensions );
			base.RenderShadow(device, frame, rcActualDraw, fZ );
		}

		/////////////////////////
		/////////////////////////
		protected RectangleF GetDrawRectangle( RectangleF rcDraw, Size szDimensions )
		{
			RectangleF rcActualDraw;
			// Corner rectangles are measured at their full bitmap size. In a 200x100 area with
			// 20x20 corners, a Top edge spans from 20 to 180, giving (20,0,160,height). A Left
			// edge spans from 20 to 80, giving (0,20,width,60).
			RectangleF rcLeft = m_Left.GetRenderDrawRectangle( rcDraw );
			RectangleF rcRight = m_Right.GetRenderDrawRectangle( rcDraw );

			switch( this.m_nType )
			{
				case ImageEdgeType.Left:					
					// The height is the gap from the bottom of the upper corner to the top of the
					// lower corner.
					rcActualDraw = new RectangleF(0, rcLeft.Bottom, szDimensions.Width, rcRight.Top - rcLeft.Bottom );
					break;

				case ImageEdgeType.Right:
					rcActualDraw = new RectangleF(rcDraw.Width - szDimensions.Width, rcLeft.Bottom
						, szDimensions.Width, rcRight.Top - rcLeft.Bottom );
					break;

				case ImageEdgeType.Top:
					rcActualDraw = new RectangleF(rcLeft.Right, 0
						, rcRight.Left - rcLeft.Right, szDimensions.Height );
					break;

				case ImageEdgeType.Bottom:
					rcActualDraw = new RectangleF(rcLeft.Right
						, rcDraw.Height - szDimensions.Height, rcRight.Left - rcLeft.Right
						, szDimensions.Height );
					break;

				default:
					rcActualDraw = new RectangleF();
					break;
			}

			return( rcActualDraw );
		}
	}

	/// <summary>
	/// Fill effect that renders a background by color, gradient, image or pattern.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Serializable]
	[Editor( typeof(NBackgroundFillEffectTypeEditor), typeof(System.Drawing.Design.UITypeEditor) )]
	public sealed class BackgroundFillEffect : FillEffect
	{
		///////////////////////////
		///////////////////////////
		[NonSerialized()][ChildField]
		private GLBackground m_Background;
		///////////////////////////
		///////////////////////////

		///////////////////////////
		/// <summary>
		/// Init a new <see cref="BackgroundFillEffect"/>.
		/// </summary>
		///////////////////////////
		public BackgroundFillEffect()
		{
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		protected override void UpdateControl()
		{
			// Dropping the built background makes the next Activate call rebuild it from the
			// current settings.
			ClearBackgroundObject();
			base.UpdateControl();
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public override void Activate( GLDevice device )
		{
			// Builds the background on first use; later activations reuse it until
			// ClearBackgroundObject runs.
			if( m_Background == null )
				CreateBackgroundObject( device );
			m_Background.Render();
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ClearBackgroundObject()
		{
			// The field is set to null after disposal, so a repeated call does nothing more.
			if( m_Background != null )
				m_Background.Dispose();
			m_Background = null;
		}

		private void CreateBackgroundObject( GLDevice device )
		{
			bool bMipmap;
			Color BumpMapColor;

			// Initialize the BumpMapColor and the MipMap
			if ( TextureMapper.TextureMapLayout == MapLayout.BumpMap )
			{
				BumpMapColor = Color.Black;
				bMipmap = false;
			}
			else
			{
				BumpMapColor = base.Color;
				bMipmap = true;
			}

			GLTexture Texture;
			switch ( FEType )
			{
				case FillEffectType.Color:
					m_Background = new GLBackgroundColor( device, this.Color );
				break;
				case FillEffectType.Gradient:
					m_Background = new GLBackgroundGradient( device, new GLGradientDescription( GradientStyle, GradientVariant, BeginColor, EndColor ) );
				break;
				case FillEffectType.Image:
					// A set Bitmap takes priority over ImageFileName.
					if ( this.Bitmap == null )
					{
						Texture = device.TextureCollection.RequestImageTexture( this.ImageFileName, bMipmap, BumpMapColor );
					}
					else
					{
						Texture = device.TextureCollection.RequestAnonymousTexture( Bitmap, bMipmap, Color.Black );
					}
					// If no texture can be obtained, the fill falls back to the solid-color
					// background using this.Color.
					if ( Texture == null )
						goto case FillEffectType.Color;
					m_Background = new GLBackgroundTexture( device, Texture, TextureMapper );
				break;
				case FillEffectType.Pattern:
					// The pattern texture is built from the begin and end colors.
					Texture = device.TextureCollection.RequestPatternTexture( this.PatternType, BeginColor , EndColor, bMipmap, BumpMapColor );
					m_Background = new GLBackgroundTexture( device, Texture, TextureMapper );
				break;
				case FillEffectType.AdvancedGradient:
					Texture = device.TextureCollection.RequestAdvancedGradientTexture( AdvancedGradientDescription, bMipmap, BumpMapColor  );
					m_Background = new GLBackgroundTexture( device, Texture, TextureMapper );
				break;
			}

			// Called after the new background has taken its texture, so the texture it uses is
			// already referenced when the collection disposes objects that nothing references.
			device.TextureCollection.DisposeUnreferencedObjects();
		}		
	}
}

using System;
using System.Drawing;
using System.Resources;
using Xceed.Chart.GLCore;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Standard
{
	public enum ImageCornerType { LeftTop, RightTop, LeftBottom, RightBottom }

	public enum ImageEdgeType { Left, Right, Top, Bottom }

	/// <summary>
	/// The frame drawn around a background: the standard bevelled frame of FrameProperties, or,
	/// when ImageFrameName is set, the image frame of that name (from BackgroundFrames.resx).
	/// </summary>
	[Serializable]
	public class BackgroundFrame
	{
		private FrameProperties m_FrameProperties;
		private string m_sImageFrameName = string.Empty;

		[NonSerialized]
		private NImageBackgroundComponent[] m_ImagePieces;

		public BackgroundFrame()
		{
			m_FrameProperties = new FrameProperties();
			m_FrameProperties.SetPredefinedFrameStyle(PredefinedFrameStyle.Sunken);
		}

		public FrameProperties FrameProperties
		{
			get { return m_FrameProperties; }
			set { m_FrameProperties = value; }
		}

		/// <summary>
		/// The image frame to draw; empty draws the standard frame.
		/// </summary>
		public string ImageFrameName
		{
			get { return m_sImageFrameName; }
			set
			{
				ClearImagePieces();
				m_sImageFrameName = value;
			}
		}

		public string GetImageFrameName()
		{
			return m_sImageFrameName;
		}

		public void UpdateBackpointers(IRebindableParent parent)
		{
			new ReflectorReplicator().UpdateBackpointers(this, parent);
		}

		public void Render(GLDevice device, RectangleF rcDraw, float fZ)
		{
			if (m_sImageFrameName.Length == 0)
			{
				GLVector center = new GLVector(rcDraw.X + rcDraw.Width / 2, rcDraw.Y + rcDraw.Height / 2, fZ);
				GLVector dimensions = new GLVector(rcDraw.Width, rcDraw.Height, 0);
				NFrameDrawer drawer = new NFrameDrawer();
				drawer.SetFrameProperties(m_FrameProperties);
				drawer.RenderFrame(device, ref center, ref dimensions, fZ);
				return;
			}

			if (m_ImagePieces == null)
				m_ImagePieces = CreateImagePieces();

			foreach (NImageBackgroundComponent piece in m_ImagePieces)
			{
				piece.RenderShadow(device, this, rcDraw, fZ);
				piece.Render(device, this, rcDraw, fZ);
			}
		}

		/// <summary>
		/// The four corners, then the edges between them: left and right edges run from the top
		/// corner to the bottom one, top and bottom edges from the left corner to the right one.
		/// </summary>
		private NImageBackgroundComponent[] CreateImagePieces()
		{
			NImageBackgroundCorner leftTop = new NImageBackgroundCorner(ImageCornerType.LeftTop);
			NImageBackgroundCorner rightTop = new NImageBackgroundCorner(ImageCornerType.RightTop);
			NImageBackgroundCorner leftBottom = new NImageBackgroundCorner(ImageCornerType.LeftBottom);
			NImageBackgroundCorner rightBottom = new NImageBackgroundCorner(ImageCornerType.RightBottom);

			NImageBackgroundComponent[] pieces = new NImageBackgroundComponent[]
			{
				leftTop, rightTop, leftBottom, rightBottom,
				new NImageBackgroundEdge(ImageEdgeType.Left, ref leftTop, ref leftBottom),
				new NImageBackgroundEdge(ImageEdgeType.Right, ref rightTop, ref rightBottom),
				new NImageBackgroundEdge(ImageEdgeType.Top, ref leftTop, ref rightTop),
				new NImageBackgroundEdge(ImageEdgeType.Bottom, ref leftBottom, ref rightBottom)
			};

			ResourceManager resources = new ResourceManager(typeof(BackgroundFrame).Namespace + ".BackgroundFrames", typeof(BackgroundFrame).Assembly);
			foreach (NImageBackgroundComponent piece in pieces)
				piece.LoadBitmap(m_sImageFrameName, resources);

			return pieces;
		}

		private void ClearImagePieces()
		{
			if (m_ImagePieces == null)
				return;
			foreach (NImageBackgroundComponent piece in m_ImagePieces)
				piece.Dispose();
			m_ImagePieces = null;
		}
	}

	/// <summary>
	/// The background of a scene: its fill, drawn first, and its frame, drawn over the device's
	/// whole area last.
	/// </summary>
	[Serializable]
	public class Background
	{
		private BackgroundFillEffect m_FillEffect;
		private BackgroundFrame m_Frame;

		public Background()
		{
			m_FillEffect = new BackgroundFillEffect();
			m_Frame = new BackgroundFrame();
		}

		public BackgroundFillEffect FillEffect
		{
			get { return m_FillEffect; }
			set { m_FillEffect = value; }
		}

		public BackgroundFrame Frame
		{
			get { return m_Frame; }
			set { m_Frame = value; }
		}

		/// <summary>
		/// Hands the parent's control to the fill and to the frame's settings.
		/// </summary>
		public void UpdateBackpointers(IRebindableParent parent)
		{
			new ReflectorReplicator().UpdateBackpointers(this, parent);
		}

		public void ClearBackpointers()
		{
			UpdateBackpointers(null);
		}

		public void Render(GLDevice device)
		{
			m_FillEffect.Activate(device);
		}

		public void RenderFrame(GLDevice device)
		{
			m_Frame.Render(device, new RectangleF(PointF.Empty, device.ClientSize), 0);
		}
	}
}

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xceed.Chart.GLCore;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Standard
{
	public enum FillEffectType
	{
		Color = 0,
		Gradient = 1,
		Image = 2,
		Pattern = 3,
		AdvancedGradient = 4
	}

	/// <summary>
	/// How a surface is filled: a solid color, a gradient, an image, a hatch pattern or an advanced
	/// gradient. Every change is reported to the control given by SetControl.
	/// </summary>
	[Serializable]
	[Editor(typeof(NFillEffectTypeEditor), typeof(UITypeEditor))]
	public class FillEffect : ICloneable
	{
		internal GLMaterial m_Material = new GLMaterial();

		private FillEffectType m_FEType;
		private Color m_Color;
		private Color m_BeginColor;
		private Color m_EndColor;
		private GradientStyle m_GradientStyle;
		private GradientVariant m_GradientVariant;
		private PatternType m_PatternType;
		private string m_ImageFileName;
		private Bitmap m_Bitmap;
		private GLAdvancedGradientDescription m_AdvancedGradientDescription;
		private GLTextureMapper m_TextureMapper;
		[NonSerialized]
		private IBaseControl m_Control;

		public FillEffect() : this(Color.White)
		{
		}

		public FillEffect(Color color)
		{
			m_FEType = FillEffectType.Color;
			m_Color = color;
			m_BeginColor = Color.Black;
			m_EndColor = Color.White;
			m_ImageFileName = "";
			m_AdvancedGradientDescription = new GLAdvancedGradientDescription(null);
			m_TextureMapper = new GLTextureMapper();
		}

		#region Properties
		public FillEffectType FEType
		{
			get { return m_FEType; }
			set { m_FEType = value; UpdateControl(); }
		}

		public Color Color
		{
			get { return m_Color; }
			set { m_Color = value; UpdateControl(); }
		}

		/// <summary>
		/// First gradient color; for patterns the hatch (fore) color.
		/// </summary>
		public Color BeginColor
		{
			get { return m_BeginColor; }
			set { m_BeginColor = value; UpdateControl(); }
		}

		/// <summary>
		/// Second gradient color; for patterns the background color.
		/// </summary>
		public Color EndColor
		{
			get { return m_EndColor; }
			set { m_EndColor = value; UpdateControl(); }
		}

		public GradientStyle GradientStyle
		{
			get { return m_GradientStyle; }
			set { m_GradientStyle = value; UpdateControl(); }
		}

		public GradientVariant GradientVariant
		{
			get { return m_GradientVariant; }
			set { m_GradientVariant = value; UpdateControl(); }
		}

		public PatternType PatternType
		{
			get { return m_PatternType; }
			set { m_PatternType = value; UpdateControl(); }
		}

		public string ImageFileName
		{
			get { return m_ImageFileName; }
			set { m_ImageFileName = value; UpdateControl(); }
		}

		/// <summary>
		/// An image used instead of ImageFileName when not null.
		/// </summary>
		public Bitmap Bitmap
		{
			get { return m_Bitmap; }
			set { m_Bitmap = value; UpdateControl(); }
		}

		public GLAdvancedGradientDescription AdvancedGradientDescription
		{
			get { return m_AdvancedGradientDescription; }
			set { m_AdvancedGradientDescription = value; UpdateControl(); }
		}

		public GLTextureMapper TextureMapper
		{
			get { return m_TextureMapper; }
			set { m_TextureMapper = value; UpdateControl(); }
		}
		#endregion

		#region Setters
		public void SetSolidColor(Color color)
		{
			m_FEType = FillEffectType.Color;
			m_Color = color;
			UpdateControl();
		}

		public void SetGradient(GradientStyle style, GradientVariant variant, Color beginColor, Color endColor)
		{
			m_FEType = FillEffectType.Gradient;
			m_GradientStyle = style;
			m_GradientVariant = variant;
			m_BeginColor = beginColor;
			m_EndColor = endColor;
			UpdateControl();
		}

		public void SetImage(string fileName)
		{
			m_FEType = FillEffectType.Image;
			m_ImageFileName = fileName;
			m_Bitmap = null;
			UpdateControl();
		}

		public void SetPattern(PatternType pattern, Color beginColor, Color endColor)
		{
			m_FEType = FillEffectType.Pattern;
			m_PatternType = pattern;
			m_BeginColor = beginColor;
			m_EndColor = endColor;
			UpdateControl();
		}

		public void SetAdvancedGradient(GLAdvancedGradientDescription description)
		{
			m_FEType = FillEffectType.AdvancedGradient;
			m_AdvancedGradientDescription = description;
			UpdateControl();
		}

		/// <summary>
		/// Sets the alpha of Color, BeginColor and EndColor: 0 is opaque, 100 fully transparent.
		/// The alpha is rounded so that (255 - A) * 100 / 255, truncated, gives nPercent back. The
		/// percent is taken within 0..100: the dialog's scroll bar can report 101.
		/// </summary>
		public void SetTransparencyPercent(int nPercent)
		{
			nPercent = Math.Min(Math.Max(nPercent, 0), 100);
			int alpha = 255 - (nPercent * 255 + 99) / 100;
			m_Color = Color.FromArgb(alpha, m_Color);
			m_BeginColor = Color.FromArgb(alpha, m_BeginColor);
			m_EndColor = Color.FromArgb(alpha, m_EndColor);
			UpdateControl();
		}
		#endregion

		/// <summary>
		/// The pattern's name split into words, e.g. "Dark Downward Diagonal".
		/// </summary>
		public static string GetPatternName(PatternType pattern)
		{
			return Regex.Replace(pattern.ToString(), "(?<=[a-z])(?=[A-Z0-9])", " ");
		}

		/// <summary>
		/// A copy that shares only the material with this fill and has no control.
		/// </summary>
		public object Clone()
		{
			FillEffect fe = (FillEffect)Activator.CreateInstance(GetType());
			fe.CopyFrom(this);
			return fe;
		}

		private void CopyFrom(FillEffect fe)
		{
			m_Material = fe.m_Material;
			m_FEType = fe.m_FEType;
			m_Color = fe.m_Color;
			m_BeginColor = fe.m_BeginColor;
			m_EndColor = fe.m_EndColor;
			m_GradientStyle = fe.m_GradientStyle;
			m_GradientVariant = fe.m_GradientVariant;
			m_PatternType = fe.m_PatternType;
			m_ImageFileName = fe.m_ImageFileName;
			m_Bitmap = fe.m_Bitmap;
			m_AdvancedGradientDescription = fe.m_AdvancedGradientDescription == null ? null : (GLAdvancedGradientDescription)fe.m_AdvancedGradientDescription.Clone();
			m_TextureMapper = (GLTextureMapper)fe.m_TextureMapper.Clone();
			UpdateControl();
		}

		/// <summary>
		/// Opens the fill effect dialog on a copy; OK copies the edits into this fill effect.
		/// </summary>
		public bool ShowEditor(FormStartPosition startPosition, Point location)
		{
			FillEffect fe = this;
			NFillEffectDialog dialog = new NFillEffectDialog(ref fe);
			dialog.StartPosition = startPosition;
			dialog.Location = location;
			bool bOK = dialog.ShowDialog() == DialogResult.OK;
			if (bOK)
				CopyFrom(dialog.FillEffect);
			dialog.Dispose();
			return bOK;
		}

		#region Rendering
		/// <summary>
		/// Draws the fill with GDI+. Horizontal gradients run left to right, Vertical top to bottom,
		/// DiagonalDown top-left to bottom-right and DiagonalUp bottom-left to top-right. Variant1
		/// goes begin to end, Variant2 end to begin, Variant3 begin-end-begin, Variant4 end-begin-end.
		/// FromCorner starts with BeginColor at the top-left, top-right, bottom-left or bottom-right
		/// corner (Variant1..4); FromCenter has BeginColor (Variant1) or EndColor (Variant2) at the
		/// centre. Patterns draw BeginColor hatches over EndColor.
		/// </summary>
		public Bitmap RenderToBitmap(Size size)
		{
			Bitmap bitmap = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
			Rectangle rc = new Rectangle(0, 0, bitmap.Width, bitmap.Height);

			using (Graphics g = Graphics.FromImage(bitmap))
			{
				switch (m_FEType)
				{
					case FillEffectType.Gradient:
						RenderGradient(g, rc);
						break;
					case FillEffectType.Image:
						Image image = m_Bitmap != null ? m_Bitmap : LoadImage();
						if (image == null)
							goto default;
						// Pixel centres only: a stretched whole image fades out at its edges; a one-pixel side
						// keeps a sliver of its pixel, as an empty source draws nothing.
						g.DrawImage(image, rc, 0.5f, 0.5f, Math.Max(image.Width - 1, 0.01f), Math.Max(image.Height - 1, 0.01f), GraphicsUnit.Pixel);
						if (image != m_Bitmap)
							image.Dispose();
						break;
					case FillEffectType.Pattern:
						using (Brush brush = new HatchBrush((HatchStyle)(int)m_PatternType, m_BeginColor, m_EndColor))
							g.FillRectangle(brush, rc);
						break;
					case FillEffectType.AdvancedGradient:
						RenderAdvancedGradient(g, rc);
						break;
					default:
						using (Brush brush = new SolidBrush(m_Color))
							g.FillRectangle(brush, rc);
						break;
				}
			}
			return bitmap;
		}

		private Image LoadImage()
		{
			if (!File.Exists(m_ImageFileName))
				return null;
			try
			{
				return new Bitmap(m_ImageFileName);
			}
			catch (ArgumentException)
			{
				return null;
			}
		}

		private void RenderGradient(Graphics g, Rectangle rc)
		{
			int variant = (int)m_GradientVariant;
			Color c1 = m_BeginColor;
			Color c2 = m_EndColor;

			if (m_GradientStyle == GradientStyle.FromCorner || m_GradientStyle == GradientStyle.FromCenter)
			{
				PointF center;
				SizeF radius;
				if (m_GradientStyle == GradientStyle.FromCorner)
				{
					center = new PointF(variant % 2 == 0 ? rc.Left : rc.Right, variant < 2 ? rc.Top : rc.Bottom);
					radius = new SizeF(rc.Width * 1.4143f, rc.Height * 1.4143f);
				}
				else
				{
					if (variant % 2 == 1)
					{
						c1 = m_EndColor;
						c2 = m_BeginColor;
					}
					center = new PointF(rc.Left + rc.Width / 2f, rc.Top + rc.Height / 2f);
					radius = new SizeF(rc.Width * 0.7072f, rc.Height * 0.7072f);
				}

				using (GraphicsPath path = new GraphicsPath())
				{
					path.AddEllipse(center.X - radius.Width, center.Y - radius.Height, radius.Width * 2, radius.Height * 2);
					using (Brush back = new SolidBrush(c2))
						g.FillRectangle(back, rc);
					using (PathGradientBrush brush = new PathGradientBrush(path))
					{
						brush.CenterColor = c1;
						brush.SurroundColors = new Color[] { c2 };
						g.FillRectangle(brush, rc);
					}
				}
				return;
			}

			if (variant == 1 || variant == 3)
			{
				c1 = m_EndColor;
				c2 = m_BeginColor;
			}

			LinearGradientMode mode;
			switch (m_GradientStyle)
			{
				case GradientStyle.Vertical:
					mode = LinearGradientMode.Vertical;
					break;
				case GradientStyle.DiagonalDown:
					mode = LinearGradientMode.ForwardDiagonal;
					break;
				case GradientStyle.DiagonalUp:
					// BackwardDiagonal starts at the top-right corner; the triangular variants are symmetric.
					mode = LinearGradientMode.BackwardDiagonal;
					if (variant < 2)
					{
						Color c = c1;
						c1 = c2;
						c2 = c;
					}
					break;
				default:
					mode = LinearGradientMode.Horizontal;
					break;
			}

			using (LinearGradientBrush brush = new LinearGradientBrush(rc, c1, c2, mode))
			{
				if (variant >= 2)
					brush.SetBlendTriangularShape(0.5f);
				g.FillRectangle(brush, rc);
			}
		}

		private void RenderAdvancedGradient(Graphics g, Rectangle rc)
		{
			GLAdvancedGradientDescription agd = m_AdvancedGradientDescription;
			using (Brush back = new SolidBrush(agd.BackgroundColor))
				g.FillRectangle(back, rc);

			foreach (GLAdvancedGradientPoint point in agd.Points)
			{
				float radius = point.Size * Math.Max(rc.Width, rc.Height);
				if (radius <= 0)
					continue;

				using (GraphicsPath path = new GraphicsPath())
				{
					path.AddEllipse(rc.Left + point.X * rc.Width - radius, rc.Top + point.Y * rc.Height - radius, radius * 2, radius * 2);
					using (PathGradientBrush brush = new PathGradientBrush(path))
					{
						brush.CenterColor = point.Color;
						brush.SurroundColors = new Color[] { Color.FromArgb(0, point.Color) };
						g.FillPath(brush, path);
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Sets the device up to draw this fill: material, color and, for all types but Color, the
		/// texture from the device's texture collection. An image that cannot be loaded falls back
		/// to the color.
		/// </summary>
		public virtual void Activate(GLDevice device)
		{
			GLTextureCollection textures = device.TextureCollection;
			bool bBumpMap = m_TextureMapper.TextureMapLayout == MapLayout.BumpMap;
			Color bumpMapColor = bBumpMap ? Color.Black : m_Color;
			GLTexture texture = null;

			switch (m_FEType)
			{
				case FillEffectType.Gradient:
					texture = textures.RequestGradientTexture(new GLGradientDescription(m_GradientStyle, m_GradientVariant, m_BeginColor, m_EndColor), !bBumpMap, bumpMapColor);
					break;
				case FillEffectType.Image:
					if (m_Bitmap == null)
						texture = textures.RequestImageTexture(m_ImageFileName, !bBumpMap, bumpMapColor);
					else
						texture = textures.RequestAnonymousTexture(m_Bitmap, !bBumpMap, Color.Black);
					break;
				case FillEffectType.Pattern:
					texture = textures.RequestPatternTexture(m_PatternType, m_BeginColor, m_EndColor, !bBumpMap, bumpMapColor);
					break;
				case FillEffectType.AdvancedGradient:
					texture = textures.RequestAdvancedGradientTexture(m_AdvancedGradientDescription, !bBumpMap, bumpMapColor);
					break;
			}

			// A texture is modulated by the color, so textured fills keep only the color's alpha.
			Color color = texture == null ? m_Color : Color.FromArgb(m_Color.A, Color.White);
			device.SetMaterial(m_Material);
			device.SetColorNF(ref color);
			device.SetTexture(texture, texture == null ? null : m_TextureMapper);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SetControl(IBaseControl ctrl)
		{
			m_Control = ctrl;
		}

		/// <summary>
		/// Tells the control that the fill changed; no update is sent before SetControl.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual void UpdateControl()
		{
			if (m_Control != null)
				m_Control.Update(UpdateHint.VisuaAndStateUpdate);
		}
	}
}

// Stand-in for the 3D renderer's textures, materials and backgrounds (GLCore): plain data that is
// kept, cloned and compared; nothing is uploaded or rasterized.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace Xceed.Chart.GLCore
{
	public enum GradientStyle { Horizontal, Vertical, DiagonalUp, DiagonalDown, FromCorner, FromCenter }

	public enum GradientVariant { Variant1, Variant2, Variant3, Variant4 }

	/// <summary>The hatch patterns; each value equals the GDI+ HatchStyle of the same name.</summary>
	public enum PatternType
	{
		Horizontal, Vertical, ForwardDiagonal, BackwardDiagonal, Cross, DiagonalCross,
		Percent05, Percent10, Percent20, Percent25, Percent30, Percent40, Percent50, Percent60,
		Percent70, Percent75, Percent80, Percent90, LightDownwardDiagonal, LightUpwardDiagonal,
		DarkDownwardDiagonal, DarkUpwardDiagonal, WideDownwardDiagonal, WideUpwardDiagonal,
		LightVertical, LightHorizontal, NarrowVertical, NarrowHorizontal, DarkVertical, DarkHorizontal,
		DashedDownwardDiagonal, DashedUpwardDiagonal, DashedHorizontal, DashedVertical, SmallConfetti,
		LargeConfetti, ZigZag, Wave, DiagonalBrick, HorizontalBrick, Weave, Plaid, Divot, DottedGrid,
		DottedDiamond, Shingle, Trellis, Sphere
	}

	public enum MapLayout { Stretch, Tile, BumpMap }

	public enum GLTextureImportMode { tmRGB, tmRGBA }

	[Serializable]
	public class GLMaterial : ICloneable
	{
		public Color Specular = Color.Black;
		public Color Emission = Color.Black;
		public float Shininess;

		public object Clone()
		{
			return MemberwiseClone();
		}

		public override bool Equals(object obj)
		{
			GLMaterial m = obj as GLMaterial;
			return m != null && m.Specular == Specular && m.Emission == Emission && m.Shininess == Shininess;
		}

		public override int GetHashCode()
		{
			return Specular.GetHashCode() ^ Emission.GetHashCode() ^ Shininess.GetHashCode();
		}
	}

	[Serializable]
	public class GLTextureMapper : ICloneable
	{
		public MapLayout TextureMapLayout = MapLayout.Stretch;
		public float Rotation;

		public object Clone()
		{
			return MemberwiseClone();
		}

		public override bool Equals(object obj)
		{
			GLTextureMapper m = obj as GLTextureMapper;
			return m != null && m.TextureMapLayout == TextureMapLayout && m.Rotation == Rotation;
		}

		public override int GetHashCode()
		{
			return TextureMapLayout.GetHashCode() ^ Rotation.GetHashCode();
		}
	}

	[Serializable]
	public class GLGradientDescription
	{
		public GradientStyle Style;
		public GradientVariant Variant;
		public Color BeginColor;
		public Color EndColor;

		public GLGradientDescription(GradientStyle style, GradientVariant variant, Color beginColor, Color endColor)
		{
			Style = style;
			Variant = variant;
			BeginColor = beginColor;
			EndColor = endColor;
		}
	}

	/// <summary>One light spot of an advanced gradient: position and size are fractions of the area.</summary>
	[Serializable]
	public class GLAdvancedGradientPoint
	{
		public Color Color;
		public float X;
		public float Y;
		public float Size;

		public GLAdvancedGradientPoint(Color color, float x, float y, float size)
		{
			Color = color;
			X = x;
			Y = y;
			Size = size;
		}

		public override bool Equals(object obj)
		{
			GLAdvancedGradientPoint p = obj as GLAdvancedGradientPoint;
			return p != null && p.Color.ToArgb() == Color.ToArgb() && p.X == X && p.Y == Y && p.Size == Size;
		}

		public override int GetHashCode()
		{
			return Color.ToArgb() ^ X.GetHashCode() ^ Y.GetHashCode() ^ Size.GetHashCode();
		}
	}

	/// <summary>A background color with light spots over it.</summary>
	[Serializable]
	public class GLAdvancedGradientDescription : ICloneable
	{
		public Color BackgroundColor;
		public List<GLAdvancedGradientPoint> Points = new List<GLAdvancedGradientPoint>();

		/// <summary>Copies source; null gives the default: one white spot in the middle of black.</summary>
		public GLAdvancedGradientDescription(GLAdvancedGradientDescription source)
		{
			if (source == null)
			{
				BackgroundColor = Color.Black;
				Points.Add(new GLAdvancedGradientPoint(Color.White, 0.5f, 0.5f, 0.5f));
				return;
			}
			BackgroundColor = source.BackgroundColor;
			foreach (GLAdvancedGradientPoint p in source.Points)
				Points.Add(new GLAdvancedGradientPoint(p.Color, p.X, p.Y, p.Size));
		}

		public object Clone()
		{
			return new GLAdvancedGradientDescription(this);
		}

		public override bool Equals(object obj)
		{
			GLAdvancedGradientDescription d = obj as GLAdvancedGradientDescription;
			if (d == null || d.BackgroundColor.ToArgb() != BackgroundColor.ToArgb() || d.Points.Count != Points.Count)
				return false;
			for (int i = 0; i < Points.Count; i++)
				if (!Points[i].Equals(d.Points[i]))
					return false;
			return true;
		}

		public override int GetHashCode()
		{
			return BackgroundColor.ToArgb() ^ Points.Count;
		}
	}

	/// <summary>A texture handed out by the collection, counted by AddRef and Release.</summary>
	public class GLTexture
	{
		public readonly string Name;
		public int RefCount;

		public GLTexture(string name)
		{
			Name = name;
		}

		public void AddRef()
		{
			RefCount++;
		}

		public void Release()
		{
			RefCount--;
		}
	}

	/// <summary>Hands out textures by key; a key asked for again gets the same texture.</summary>
	public class GLTextureCollection
	{
		public readonly Dictionary<string, GLTexture> Textures = new Dictionary<string, GLTexture>();

		GLTexture Request(string key)
		{
			GLTexture texture;
			if (!Textures.TryGetValue(key, out texture))
			{
				texture = new GLTexture(key);
				Textures.Add(key, texture);
			}
			return texture;
		}

		public GLTexture RequestNamedTexture(string name, Bitmap bitmap, bool mipmap, Color bumpMapColor, InterpolationMode interpolation, GLTextureImportMode importMode)
		{
			if (bitmap == null)
				return null;
			return Request("named:" + name);
		}

		/// <summary>Null when the file is missing or does not load as an image.</summary>
		public GLTexture RequestImageTexture(string fileName, bool mipmap, Color bumpMapColor)
		{
			if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
				return null;
			try
			{
				new Bitmap(fileName).Dispose();
			}
			catch (ArgumentException)
			{
				return null;
			}
			return Request("image:" + fileName);
		}

		public GLTexture RequestAnonymousTexture(Bitmap bitmap, bool mipmap, Color bumpMapColor)
		{
			if (bitmap == null)
				return null;
			return Request("anonymous:" + bitmap.GetHashCode());
		}

		public GLTexture RequestPatternTexture(PatternType pattern, Color beginColor, Color endColor, bool mipmap, Color bumpMapColor)
		{
			return Request("pattern:" + pattern + ":" + beginColor.ToArgb() + ":" + endColor.ToArgb());
		}

		public GLTexture RequestGradientTexture(GLGradientDescription gradient, bool mipmap, Color bumpMapColor)
		{
			return Request("gradient:" + gradient.Style + ":" + gradient.Variant + ":" + gradient.BeginColor.ToArgb() + ":" + gradient.EndColor.ToArgb());
		}

		public GLTexture RequestAdvancedGradientTexture(GLAdvancedGradientDescription gradient, bool mipmap, Color bumpMapColor)
		{
			string key = "advancedgradient:" + gradient.BackgroundColor.ToArgb();
			foreach (GLAdvancedGradientPoint p in gradient.Points)
				key += ":" + p.Color.ToArgb() + "@" + p.X + "," + p.Y + "," + p.Size;
			return Request(key);
		}

		/// <summary>Drops the textures nobody holds a reference to.</summary>
		public void DisposeUnreferencedObjects()
		{
			List<string> unreferenced = new List<string>();
			foreach (KeyValuePair<string, GLTexture> pair in Textures)
				if (pair.Value.RefCount <= 0)
					unreferenced.Add(pair.Key);
			foreach (string key in unreferenced)
				Textures.Remove(key);
		}
	}

	/// <summary>A background the device draws behind the scene.</summary>
	public abstract class GLBackground : IDisposable
	{
		protected readonly GLDevice m_Device;

		protected GLBackground(GLDevice device)
		{
			m_Device = device;
		}

		public abstract void Render();

		public virtual void Dispose()
		{
		}
	}

	public class GLBackgroundColor : GLBackground
	{
		public readonly Color Color;

		public GLBackgroundColor(GLDevice device, Color color) : base(device)
		{
			Color = color;
		}

		public override void Render()
		{
			m_Device.Record("Background color " + Color.Name);
		}
	}

	public class GLBackgroundGradient : GLBackground
	{
		public readonly GLGradientDescription Gradient;

		public GLBackgroundGradient(GLDevice device, GLGradientDescription gradient) : base(device)
		{
			Gradient = gradient;
		}

		public override void Render()
		{
			m_Device.Record("Background gradient " + Gradient.Style + " " + Gradient.Variant + " " + Gradient.BeginColor.Name + " " + Gradient.EndColor.Name);
		}
	}

	public class GLBackgroundTexture : GLBackground
	{
		public readonly GLTexture Texture;
		public readonly GLTextureMapper Mapper;

		public GLBackgroundTexture(GLDevice device, GLTexture texture, GLTextureMapper mapper) : base(device)
		{
			Texture = texture;
			Mapper = mapper;
			if (texture != null)
				texture.AddRef();
		}

		public override void Render()
		{
			m_Device.Record("Background texture " + (Texture == null ? "none" : Texture.Name));
		}

		public override void Dispose()
		{
			if (Texture != null)
				Texture.Release();
		}
	}
}

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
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

	// SKELETON: issue 3 fills this in.
	[Serializable]
	[Editor(typeof(NFillEffectTypeEditor), typeof(UITypeEditor))]
	public class FillEffect : ICloneable
	{
		internal GLMaterial m_Material = new GLMaterial();

		public FillEffect() { }
		public FillEffect(Color color) { }

		public FillEffectType FEType { get; set; }
		public Color Color { get; set; }
		public Color BeginColor { get; set; }
		public Color EndColor { get; set; }
		public GradientStyle GradientStyle { get; set; }
		public GradientVariant GradientVariant { get; set; }
		public PatternType PatternType { get; set; }
		public string ImageFileName { get; set; }
		public Bitmap Bitmap { get; set; }
		public GLAdvancedGradientDescription AdvancedGradientDescription { get; set; }
		public GLTextureMapper TextureMapper { get; set; } = new GLTextureMapper();

		public object Clone() { throw new NotImplementedException(); }
		public void SetSolidColor(Color color) { throw new NotImplementedException(); }
		public void SetGradient(GradientStyle style, GradientVariant variant, Color beginColor, Color endColor) { throw new NotImplementedException(); }
		public void SetImage(string fileName) { throw new NotImplementedException(); }
		public void SetPattern(PatternType pattern, Color beginColor, Color endColor) { throw new NotImplementedException(); }
		public void SetAdvancedGradient(GLAdvancedGradientDescription description) { throw new NotImplementedException(); }
		public void SetTransparencyPercent(int nPercent) { throw new NotImplementedException(); }
		public static string GetPatternName(PatternType pattern) { throw new NotImplementedException(); }
		public Bitmap RenderToBitmap(Size size) { throw new NotImplementedException(); }
		public bool ShowEditor(FormStartPosition startPosition, Point location) { throw new NotImplementedException(); }
		public virtual void Activate(GLDevice device) { throw new NotImplementedException(); }
		public void SetControl(IBaseControl ctrl) { throw new NotImplementedException(); }
		protected virtual void UpdateControl() { }
	}
}

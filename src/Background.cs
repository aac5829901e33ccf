using System;
using Xceed.Chart.GLCore;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Standard
{
	public enum ImageCornerType { LeftTop, RightTop, LeftBottom, RightBottom }

	public enum ImageEdgeType { Left, Right, Top, Bottom }

	// SKELETON: issue 10 fills this in.
	[Serializable]
	public class BackgroundFrame
	{
		public string GetImageFrameName() { throw new NotImplementedException(); }
	}

	[Serializable]
	public class Background
	{
		public Background() { }
		public void UpdateBackpointers(IRebindableParent parent) { throw new NotImplementedException(); }
		public void ClearBackpointers() { throw new NotImplementedException(); }
		public void Render(GLDevice device) { throw new NotImplementedException(); }
		public void RenderFrame(GLDevice device) { throw new NotImplementedException(); }
	}
}

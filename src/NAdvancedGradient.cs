using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Chart.GLCore;

namespace Xceed.Chart.Standard
{
	internal enum AdvancedGradientScheme
	{
		WhiteOnBlack, WhiteOnRed, WhiteOnGreen, WhiteOnBlue, Red, Green, Blue, Sunset, NightFall1, NightFall2,
		Ocean1, Ocean2, Ocean3, Ocean4, CalmWater1, CalmWater2, Desert1, Desert2, Fire1, Fire2,
		Fog1, Fog2, Mahogany1, Mahogany2
	}

	// SKELETON: issue 6 fills this in.
	internal class NAdvancedGradientPanel : NBasePanel
	{
		public NAdvancedGradientPanel(NImageSelector owner, int borderStyle, GLAdvancedGradientDescription description) { }
		public GLAdvancedGradientDescription AdvancedGradientDescription { get; set; }
		public string Alias { get; set; }
		public bool StoreInGallery { get; set; }
		public void ClearBitmap() { }
	}

	internal class NAdvancedGradientSelector : NImageSelector
	{
		public ArrayList CustomAdvancedGradients { get; } = new ArrayList();
		public GLAdvancedGradientDescription SelectedAdvancedGradientDescription { set { } }
		public void LoadGradientsInSelector(bool bCustom, AdvancedGradientScheme scheme) { throw new NotImplementedException(); }
		public void StoreGallery() { throw new NotImplementedException(); }
	}

	internal class NAdvancedGradientEditor : Form
	{
		public GLAdvancedGradientDescription AdvancedGradientDescription { get; set; }
		public string Alias { get; set; }
		public bool StoreInGallery { get; set; }
	}

	internal class NAdvancedFillEffectPropsForm : Form
	{
		internal NFillEffectTypeDependentState m_FETypeDependentState;
	}
}

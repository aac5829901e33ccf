using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Xceed.Chart.Standard
{
	// SKELETON: issue 3/4 fill this in.
	internal class NFillEffectDialog : Form
	{
		public NFillEffectDialog(ref FillEffect fillEffect) { }
		public FillEffect FillEffect { get { throw new NotImplementedException(); } }
	}

	internal class NBackgroundFillEffectTypeEditor : UITypeEditor
	{
	}
}

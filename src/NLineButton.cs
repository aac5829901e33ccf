using System;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Chart.Standard
{
	internal enum LineImageType { litEditor }

	// SKELETON: issue 7 fills this in.
	internal class NLineButton : NBaseOwnerDrawButton
	{
		public LineImageType LineImageType { get; set; }
		public LineProperties LineProperties { get; set; }
		public event EventHandler LineChanged;
	}
}

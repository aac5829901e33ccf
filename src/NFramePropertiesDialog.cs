using System;
using System.Windows.Forms;

namespace Xceed.Chart.Standard
{
	// SKELETON: issue 7 fills this in.
	internal class NFramePropertiesDialog : Form
	{
		public FrameProperties FrameProperties { get; set; }
	}
}

using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Chart.Core;
using Xceed.Chart.GLCore;

namespace Xceed.Chart.Standard
{
	#region N3DPreviewUserControl
	// TECHTIPS(Name=Form System; Area=User Controls; SubArea=Implementation)
	[EditorBrowsable( EditorBrowsableState.Never )]
	internal class N3DPreviewUserControl : ThreeDimViewPreviewScene
	{
		/// <summary>
		/// The container is created but nothing is added to it or disposed.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The base scene constructors run first, so the geometry and the light model already exist
		/// when this runs.
		/// </summary>
		public N3DPreviewUserControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#region Component Designer generated code
		// TECHTIPS(Name=Form System; Area=User Controls; SubArea=Implementation)
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
	#endregion
}

using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Chart.Standard
{
	// SKELETON: issue 5 fills this in.
	internal class NImagePanel : NBasePanel
	{
		public NImagePanel(NImageSelector owner, int borderStyle, string fileName, string alias, bool storeInGallery) { }
		public string FileName { get; set; }
		public string Alias { get; set; }
		public bool StoreInGallery { get; set; }
	}

	internal class NImageGalleryItem
	{
		public NImageGalleryItem(string fileName, string alias) { }
		public string FileName { get; set; }
		public string Alias { get; set; }
	}

	internal class NImageGallery : ArrayList
	{
		public void WriteToRegistry() { throw new NotImplementedException(); }
	}

	internal class NScollableImageSelector : ScrollableControl
	{
		public NImageSelector ImageSelector { get; set; }
		public void ZoomIn() { throw new NotImplementedException(); }
		public void ZoomOut() { throw new NotImplementedException(); }
		public bool CanZoomIn() { throw new NotImplementedException(); }
		public bool CanZoomOut() { throw new NotImplementedException(); }
	}
}

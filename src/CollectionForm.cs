using System;
using System.Windows.Forms;
using System.Drawing.Design;

namespace Xceed.Chart.Standard
{
	// SKELETON: issue 9 fills this in.
	public class CollectionForm : Form
	{
		protected string m_sAddButtonTooltip;
		protected string m_sDeleteButtonTooltip;

		protected CollectionForm(string title, bool bTopLevel) { }
		protected virtual object OnAddButtonClicked() { return null; }
		protected virtual object CreateCollection() { return null; }
		protected virtual string GetObjectName(object obj, int index) { return string.Empty; }
		protected virtual int GetImageIndex(object obj, int index) { return -1; }
	}

	internal class NAddInteractivityOperationForm : Form
	{
		internal int m_nSelOp = -1;
	}

	internal class NInteractivityOperationsCollectionEditor : UITypeEditor
	{
	}
}

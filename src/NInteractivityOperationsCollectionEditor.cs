using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Xceed.Chart.Standard
{
	/// <summary>
	/// Opens InteractivityOperationsCollectionForm on the property's collection.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class NInteractivityOperationsCollectionEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		/// <summary>
		/// OK returns the form's edited copy; Cancel returns the untouched input.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			using (InteractivityOperationsCollectionForm form = new InteractivityOperationsCollectionForm(true))
			{
				form.Collection = value;
				if (form.ShowDialog() == DialogResult.Cancel)
					return value;

				return form.Collection;
			}
		}
	}
}

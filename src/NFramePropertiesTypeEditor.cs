/*
 * Implements a modal design-time editor for FrameProperties. It opens NFramePropertiesDialog
 * centered on its parent with the current value loaded, and returns the dialog's FrameProperties
 * unless the user cancels, in which case the incoming object is returned as it was.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Xceed.Chart.Standard;

[EditorBrowsable(EditorBrowsableState.Never)]
internal class NFramePropertiesTypeEditor : UITypeEditor
{
	public NFramePropertiesTypeEditor()
	{
	}

	public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
	{
		return UITypeEditorEditStyle.Modal;
	}

	public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object inObj)
	{
		// The cast throws if the edited value is not a FrameProperties.
		FrameProperties frameProperties = (FrameProperties)inObj;
		using NFramePropertiesDialog nFramePropertiesDialog = new NFramePropertiesDialog();
		nFramePropertiesDialog.FrameProperties = frameProperties;
		nFramePropertiesDialog.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		if (nFramePropertiesDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
		{
			return inObj;
		}
		return nFramePropertiesDialog.FrameProperties;
	}
}

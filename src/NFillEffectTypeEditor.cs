/*
 * Lets a property grid edit a FillEffect through a modal NFillEffectDialog centred on its parent;
 * cancelling returns the incoming object, and any other result returns the dialog's FillEffect.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;

using Xceed.Chart.Utilities;

namespace Xceed.Chart.Standard
{
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  internal class NFillEffectTypeEditor : UITypeEditor
  {
    public NFillEffectTypeEditor()
    {
    }

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.Modal;
    }

    public override object EditValue(
      ITypeDescriptorContext context,
      IServiceProvider provider,
      object inObj)
    {
      FillEffect fillEffect = (FillEffect)inObj;
      using NFillEffectDialog dialog = new NFillEffectDialog(ref fillEffect);
      dialog.StartPosition = FormStartPosition.CenterParent;
      DialogResult result = dialog.ShowDialog();

      // Only Cancel keeps the original object; every other dialog result takes the edited value.
      if (result == DialogResult.Cancel)
        return inObj;

      return dialog.FillEffect;
    }
  }
}

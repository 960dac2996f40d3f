/*
 * Provides a modal property-grid editor that picks an attribute path from the tree supplied by the
 * edited document object. If the tree cannot be built, it shows the error and returns the old
 * value. A cancelled selection also keeps the old value.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;

namespace Zenranix.Modeler.DomainModels.Paths
{
  public class AttributePathSelectorEditor : UITypeEditor
  {
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      var nodeResult = context.ExtractDocumentObject<IOldAttributePathContextProvider>()
        .GetAttributePathsNode((AttributePath) value);

      if (!nodeResult.Successful)
      {
        Dialogs.Error(nodeResult.ErrorMessage);
        return value;
      }

      // The current value is passed in as the preselection.
      var selection = CommonSelectors.Select<AttributePath>("Select Attribute", new[] { nodeResult.Value }, value, true);

      if (selection.HasValue)
      {
        return selection.Value;
      }

      return value;
    }

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.Modal;
    }
  }
}

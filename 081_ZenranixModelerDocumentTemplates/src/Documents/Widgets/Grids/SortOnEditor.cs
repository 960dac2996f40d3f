/*
 * Modal property-grid editor for sort settings. It finds the DocGridSortBar behind the edited
 * property, lets the bar edit its own sort items, and returns that bar's SortItems as the new
 * value.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids
{
    public class SortOnEditor : UITypeEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var sortBar = context.ExtractDocumentObject<DocGridSortBar>();
            sortBar.EditSortItems();
            return sortBar.SortItems;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }
}

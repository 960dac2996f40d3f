/*
 * Shows named documents in a property grid with a Common group. The Name box has only a getter,
 * while the Documentation box sets the value through the document's undo-aware property.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Common
{
    public class NamedDocumentPropertyGridForm<T> : DocumentObjectForm<T> where T : NamedDocument
    {
        protected readonly T document;

        public NamedDocumentPropertyGridForm(T document) : base(document)
        {
            this.document = document;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var group = grp.AddGroupBox("Common");
            group.AddTextBox("Name").Get(() => Element.Name);
            group.AddTextBox("Documentation").Get(() => Element.Documentation).Set((v) => Element.Documentation = v).SetEditorType(typeof(StringEditor));
        }
    }
}

/*
 * Base for modal forms bound to one document; it keeps the document, allows editing only when the
 * document's module is a user module, and titles the form with the document's type and name.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View
{
    public abstract class DocumentModalForm<T> : DefaultModalPropertiesSpec where T : IDocument
    {
        protected T Element { get; }

        protected DocumentModalForm(T element)
        {
            this.Element = element;
            // A document with no module gives null here, so its form is read-only.
            this.Editable = element.GetModule()?.Type == ModuleType.UserModule;
        }

        public override bool Editable { get; }

        public override LocalizableString Title => LocalizableDescription.TypeAndName(Element, false, true).TitleCase();
    }
}

/*
 * Describes the deprecated document-template document type: its display name, the prefix for new
 * document names, and identifiers that pair the owning module's identifier with a name.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DocumentTemplates.Documents
{
    [Service]
    public class DocumentTemplateDocumentType : NamedDocumentType<DocumentTemplate>
    {
        public override LocalizableString Name
        {
            get { return (LocalizableString)"Document template (Deprecated)"; }
        }

        /// <summary>
        /// Takes only the module's identifier from the module, so two templates with the same name
        /// in different modules get different identifiers.
        /// </summary>
        public override Identifier CreateIdentifier(IModule module, string name)
        {
            return new DocumentTemplateIdentifier(module.Identifier, name);
        }

        public override string NamePrefix
        {
            get { return "Document_template"; }
        }
    }
}

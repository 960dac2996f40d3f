using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DocumentTemplates.Documents
{
    /// <summary>
    /// Defines an identifier for an document template. This identifier contains the module identifier and the name.
    /// Furthermore it specifies which type of document this identifier is meant for.
    /// </summary>
    [UIName("Document template")]
    public class DocumentTemplateIdentifier : NamedDocumentIdentifier<DocumentTemplateIdentifier, DocumentTemplate>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentTemplateIdentifier"/> class.
        /// </summary>
        /// <param name="moduleIdentifier">The module identifier.</param>
        /// <param name="templateName">Name of the document template.</param>
        public DocumentTemplateIdentifier(ModuleIdentifier moduleIdentifier, string templateName) : base(moduleIdentifier, templateName) { }
    }
}

/*
 * Identifier for an MLMappingDocument, made of the parent module's identifier and the document
 * name; MLMappingDocument.Identifier builds a new one on each access.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MLKit;

[UINameAttribute("MLMappingDocument")]
public class MLMappingDocumentIdentifier : NamedDocumentIdentifier<MLMappingDocumentIdentifier, MLMappingDocument>
{
    public MLMappingDocumentIdentifier(ModuleIdentifier parentId, string name) : base(parentId, name)
    {
    }
}

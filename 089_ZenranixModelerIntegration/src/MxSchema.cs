/*
 * Declares an abstract named document, tagged with the XmlSchemas model class attribute, that adds
 * no members to its base.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration;

[ModelClass("XmlSchemas", "MxSchema", SdkName = "XmlSchemas$MxSchema")]
public abstract class MxSchema : NamedDocument
{
    protected MxSchema(IFolder container, string name)
        : base(container, name)
    {
    }
}

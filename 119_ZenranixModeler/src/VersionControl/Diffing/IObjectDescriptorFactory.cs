/*
 * Chooses an object descriptor for a document object based on its version control status.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    public interface IObjectDescriptorFactory
    {
        IObjectDescriptor Create(IDocumentObject documentObject, DocumentStatusKind status);
    }
}

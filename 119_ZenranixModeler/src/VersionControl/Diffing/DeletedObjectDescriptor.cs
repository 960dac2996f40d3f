/*
 * Wraps the base-side document object of a deleted object; ObjectDescriptorFactory creates it for
 * status Missing.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    public class DeletedObjectDescriptor : IObjectDescriptor
    {
        public DeletedObjectDescriptor(IDocumentObject baseObj)
        {
            DocumentObject = baseObj;
        }

        public IDocumentObject DocumentObject { get; }
    }
}

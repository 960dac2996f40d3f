/*
 * Wraps the mine-side document object of an added object; ObjectDescriptorFactory creates it for
 * status Added.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    public class AddedObjectDescriptor : IObjectDescriptor
    {
        public AddedObjectDescriptor(IDocumentObject mineObj)
        {
            DocumentObject = mineObj;
        }

        public IDocumentObject DocumentObject { get; }
    }
}

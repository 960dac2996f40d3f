/*
 * Wraps a changed object; ObjectDescriptorFactory returns it for any status other than Added,
 * Missing or Normal.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    public class ChangedObjectDescriptor : IObjectDescriptor
    {
        public ChangedObjectDescriptor(IDocumentObject mineObj)
        {
            DocumentObject = mineObj;
        }

        public IDocumentObject DocumentObject { get; }
    }
}

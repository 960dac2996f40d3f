/*
 * Wraps the document object of an object with status Normal, as chosen by ObjectDescriptorFactory.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    public class UnchangedObjectDescriptor : IObjectDescriptor
    {
        public UnchangedObjectDescriptor(IDocumentObject mineObj)
        {
            DocumentObject = mineObj;
        }

        public IDocumentObject DocumentObject { get; }
    }
}

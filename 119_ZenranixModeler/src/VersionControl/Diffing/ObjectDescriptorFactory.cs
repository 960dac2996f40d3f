/*
 * Maps a document status to one of four descriptor classes, each wrapping the same document
 * object.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    [Service]
    internal class ObjectDescriptorFactory : IObjectDescriptorFactory
    {
        /// <summary>
        /// A null object fails the precondition. Added, Missing and Normal pick the added, deleted
        /// and unchanged descriptors. Every other status, including any new enum member, yields a
        /// changed descriptor.
        /// </summary>
        public IObjectDescriptor Create(IDocumentObject documentObject, DocumentStatusKind status)
        {
            Validate.Precondition(documentObject != null, "Document object should exist.");
            if (status == DocumentStatusKind.Added) return new AddedObjectDescriptor(documentObject);
            else if (status == DocumentStatusKind.Missing) return new DeletedObjectDescriptor(documentObject);
            else if (status == DocumentStatusKind.Normal) return new UnchangedObjectDescriptor(documentObject);
            else return new ChangedObjectDescriptor(documentObject);
        }
    }
}

/*
 * After a document is duplicated, gives an ML mapping copy a model file name of its own. Every
 * other kind of document is ignored.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ObleVio.MLKit.Files;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MLKit.MLMappings
{
    [Service]
    public class PostCopyMLMappingDocumentRenameHandler : IPostCopyDocumentHandler
    {
        private readonly IFileSystem fileSystem;

        public PostCopyMLMappingDocumentRenameHandler(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
        }

        public void HandleDuplicatedDocument(INamedDocument document, Zenranix.Modeler.Common.Identifier originalIdentifier)
        {
            if (!(document is IMLMappingDocument mappingDocument))
            {
                return;
            }

            // The copy's file name is replaced only when a unique name is produced; otherwise it
            // keeps the name copied from the original. The original identifier is not used here.
            if (MLModelFiles.MakeUniqueFileName(fileSystem, mappingDocument, out _, out _, out var targetFileName))
            {
                mappingDocument.MlModelFileName = targetFileName;
            }
        }
    }
}

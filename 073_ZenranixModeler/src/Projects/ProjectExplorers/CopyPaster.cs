/*
 * Copies project explorer documents or folders to the clipboard under one fixed tag, along with
 * the bytes of each document's file read from the source project directory. Paste takes the
 * objects and the byte mapping back off the clipboard. It attaches documents first and then
 * folders to the target, and renames each affected document using its pre-paste identifier. It
 * then rewrites each document's file under the target project directory, saves the unit, and
 * raises one structure-changed notification at the end.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
    [Service]
    public class CopyPaster : ICopyPaster
    {
        private const string CLIPBOARD_TYPE = "project explorer";
        private readonly IClipboard clipboard;
        private readonly IStorageUI storageUI;
        private readonly ISafeDocumentRenamer safeDocumentRenamer;
        private readonly IFileSystem fileSystem;

        public CopyPaster(IClipboard clipboard, IStorageUI storageUI, ISafeDocumentRenamer safeDocumentRenamer, IFileSystem fileSystem)
        {
            this.clipboard = clipboard;
            this.storageUI = storageUI;
            this.safeDocumentRenamer = safeDocumentRenamer;
            this.fileSystem = fileSystem;
        }

        public void CopyDocuments([NotNull] IEnumerable<INamedDocument> documents)
        {
            var allDocuments = documents.ToList();

            // The module comes from the first document; an empty selection passes a null module
            // and an empty file mapping.
            clipboard.SetClipboardWithFiles(CLIPBOARD_TYPE, allDocuments.FirstOrDefault()?.GetModule(), allDocuments, CreateFileMapping(allDocuments));
        }

        public void CopyFolder([NotNull] IConcreteFolder folder)
        {
            var allDocuments = folder.GetDocuments(recursive: true).ToList();

            // Only the folder itself is placed as an object, but the file mapping covers every
            // document beneath it, recursively.
            clipboard.SetClipboardWithFiles(CLIPBOARD_TYPE, folder.GetModule(), new[] { folder }, CreateFileMapping(allDocuments));
        }

        public bool CanPaste([CanBeNull] IFolder target)
        {
            // Short-circuits on null, so a missing target yields false without touching the module
            // or the clipboard.
            return target != null
                && target.GetModule().IsEditable
                && clipboard.HasData(CLIPBOARD_TYPE);
        }

        public void Paste([NotNull] IFolder target)
        {
            var (storageObjects, fileMapping) = clipboard.GetObjectsAndFilesFromClipboard(CLIPBOARD_TYPE, target.GetProject());
            var objects = storageObjects.ToList();

            objects.OfType<INamedDocument>().ForEach(document => PasteDocument(document, target, fileMapping));
            objects.OfType<IConcreteFolder>().ForEach(folder => PasteFolder(folder, target, fileMapping));

            target.GetProject().RaiseStructureChanged();
        }

        private void PasteDocument(INamedDocument document, IFolder target, IReadOnlyDictionary<INamedDocument, byte[]> fileMapping)
        {
            // Read before AddDocument so the renamer receives the identifier the document carried
            // on the clipboard alongside its current state.
            var oldId = document.Identifier;
            target.AddDocument(document);

            safeDocumentRenamer.Rename(document, oldId, document.Name);
            // Documents without a relative path, or whose file was absent when copied, get no file
            // write.
            if (document.GetRelativeFilePath().HasValue && fileMapping.ContainsKey(document))
            {
                WriteDocumentFile(target, document.GetRelativeFilePath().Value, fileMapping[document]);
            }

            storageUI.SaveUnit(target.GetProject(), document);
        }

        private void PasteFolder(IConcreteFolder folder, IFolder target, IReadOnlyDictionary<INamedDocument, byte[]> fileMapping)
        {
            // The folder's name is replaced with one chosen by the module for the target before
            // the folder is attached.
            folder.Name = target.GetModule().GetUniqueFolderName(target, folder.Name);
            // Identifiers of every nested document are captured before AddFolder; each document is
            // then renamed and has its file written in the loop below, and the folder is saved
            // once as a single unit.
            var ids = folder.GetDocuments(recursive: true).ToDictionary(doc => doc, doc => doc.Identifier);
            target.AddFolder(folder);

            foreach (var (document, oldId) in ids)
            {
                safeDocumentRenamer.Rename(document, oldId, document.Name);
                if (document.GetRelativeFilePath().HasValue && fileMapping.ContainsKey(document))
                {
                    WriteDocumentFile(target, document.GetRelativeFilePath().Value, fileMapping[document]);
                }
            }

            storageUI.SaveUnit(folder.GetProject(), folder);
        }

        private void WriteDocumentFile(IFolder target, string relativeFilePath, byte[] fileContents)
        {
            var filePath = System.IO.Path.Combine(target.GetProject().ProjectDir, relativeFilePath);

            fileSystem.CreateDirectory(System.IO.Path.GetDirectoryName(filePath));
            fileSystem.WriteAllBytes(filePath, fileContents);
        }

        private IDictionary<ICopyable, byte[]> CreateFileMapping(IEnumerable<INamedDocument> documents)
        {
            var docs = documents.ToList();
            if (docs.Count == 0)
            {
                return new Dictionary<ICopyable, byte[]>();
            }

            // All documents are resolved against the first document's project directory; entries
            // whose read returned None are dropped, so the mapping holds only documents with an
            // existing file.
            var sourceProject = docs.First().GetProject();
            return docs.Select(d => (d, ReadWhenExists(d.GetRelativeFilePath(), sourceProject))).Where(tuple => tuple.Item2.HasValue).ToDictionary(tuple => (ICopyable)tuple.d, tuple => tuple.Item2.Value);
        }

        private Option<byte[]> ReadWhenExists(Option<string> relativeFilePath, IProject sourceProject)
        {
            if (!relativeFilePath.HasValue)
            {
                return Option.None;
            }

            var filePath = System.IO.Path.Combine(sourceProject.ProjectDir, relativeFilePath.Value);
            if (!fileSystem.FileExists(filePath))
            {
                return Option.None;
            }

            return fileSystem.ReadAllBytes(filePath);
        }
    }
}

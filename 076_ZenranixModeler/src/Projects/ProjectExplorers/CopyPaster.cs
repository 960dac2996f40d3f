/*
 * Copies project explorer documents or folders to the clipboard together with the bytes of their
 * files, and pastes them into a folder of a user module. Copying reads each document's file, if it
 * exists, from the source project directory into a mapping keyed by document. Pasting takes the
 * objects and that mapping back from the clipboard and adds the documents, then the folders, to
 * the target. Every post-copy handler sees each pasted document with its former identifier, and
 * the saved bytes are written under the target project directory. Each unit is saved, all inside a
 * progress dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.Clipboard;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
    [Service]
    public class CopyPaster : ICopyPaster
    {
        /// <summary>
        /// Clipboard format key shared by copying, CanPaste and Paste, so only data stored by this
        /// class is offered for pasting.
        /// </summary>
        private const string CLIPBOARD_TYPE = "project explorer";

        private readonly IClipboard clipboard;
        private readonly IStorageUI storageUI;
        private readonly IFileSystem fileSystem;
        private readonly IEnumerable<IPostCopyDocumentHandler> postCopyHandlers;
        private readonly IProgressDialog progressDialog;
        private readonly IProjectManager projectManager;
        private readonly IDocumentViewManager documentViewManager;

        public CopyPaster(IClipboard clipboard, IStorageUI storageUI, IFileSystem fileSystem, IEnumerable<IPostCopyDocumentHandler> postCopyHandlers,
            IProgressDialog progressDialog, IProjectManager projectManager, IDocumentViewManager documentViewManager)
        {
            this.clipboard = clipboard;
            this.storageUI = storageUI;
            this.fileSystem = fileSystem;
            this.postCopyHandlers = postCopyHandlers;
            this.progressDialog = progressDialog;
            this.projectManager = projectManager;
            this.documentViewManager = documentViewManager;
        }

        public void CopyDocuments([NotNull] IEnumerable<INamedDocument> documents)
        {
            var documentList = documents.ToList();

            // The module comes from the first document, or is null for an empty list; file bytes
            // are read now, at copy time, not at paste time.
            clipboard.SetClipboardWithFiles(CLIPBOARD_TYPE, documentList.FirstOrDefault()?.GetModule(), documentList, CreateFileMapping(documentList));
        }

        /// <summary>
        /// The folder object itself goes on the clipboard, while file bytes are gathered from the
        /// documents returned by GetDocuments(true).
        /// </summary>
        public void CopyFolder([NotNull] IConcreteFolder folder) => 
            clipboard.SetClipboardWithFiles(CLIPBOARD_TYPE, folder.GetModule(), new[] {folder}, CreateFileMapping(folder.GetDocuments(true).ToList()));

        public bool CanPaste([CanBeNull] IFolder target)
        {
            if (target == null)
                return false;

            // Pasting is allowed only into folders of a USER module.
            if (target.GetModule().Type != ModuleType.USER)
                return false;

            return clipboard.HasData(CLIPBOARD_TYPE);
        }

        public void Paste([NotNull] IFolder target)
        {
            var (objects, fileMapping) = clipboard.GetObjectsAndFilesFromClipboard(CLIPBOARD_TYPE, target.GetProject());

            var unitsList = objects.ToList();

            var documents = unitsList.OfType<INamedDocument>().ToList();
            var folders = unitsList.OfType<IConcreteFolder>().ToList();

            progressDialog.Do(true, false, info =>
            {
                // The total counts every clipboard object plus two steps for the project-file and
                // structure notifications; for example, 3 documents and 1 folder give 6, reported
                // as 1 to 3, then 4, 5 and 6.
                var allUnitsCount = unitsList.Count + 2;
                for (var i = 0; i < documents.Count; i++)
                {
                    var document = documents[i];

                    PasteDocument(document, target, fileMapping, info);

                    info.ReportProgress(i + 1, allUnitsCount);
                }

                for (int i = 0; i < folders.Count; i++)
                {
                    var folder = folders[i];

                    PasteFolder(folder, target, fileMapping, info);

                    info.ReportProgress(documents.Count + i + 1, allUnitsCount);
                }

                // Project-level notifications are raised once per paste, after all units are in
                // place.
                projectManager.RaiseProjectFileChanged(info);

                info.ReportProgress(allUnitsCount - 1, allUnitsCount);

                projectManager.Project?.RaiseStructureChanged(info);

                info.ReportProgress(allUnitsCount, allUnitsCount);
            });

            this.documentViewManager.EditDocument(documents.SingleOrDefaultSafe());
        }

        private void PasteDocument(INamedDocument document, IFolder target, IReadOnlyDictionary<IStorageObject, byte[]> fileMapping, IProgressInfo info)
        {
            // Read before AddDocument so post-copy handlers receive the identifier the document
            // had on the clipboard, even if adding assigns a new one.
            var oldIdentifier = document.Identifier;

            target.AddDocument(document, false, false, false, true, true, info);
            // Handlers and the file write run after the document is added and before it is saved.
            HandlePastedDocument(document, oldIdentifier, fileMapping);
            storageUI.SaveUnit(target.GetProject(), document, info, false);
        }

        private void PasteFolder(IConcreteFolder folder, IFolder target, IReadOnlyDictionary<IStorageObject, byte[]> fileMapping, IProgressInfo info)
        {
            // The name is replaced with the module's GetUniqueFolderName result for this target
            // before the folder is added.
            folder.Name = target.GetModule().GetUniqueFolderName(target, folder.Name);

            // Identifiers are captured per document before AddFolder, so handlers get the pre-add
            // values; the dictionary is keyed by document object.
            var oldIdentifiers = folder.GetDocuments(true).ToDictionary(doc => doc, doc => doc.Identifier);

            target.AddFolder(folder);

            foreach (var (document, oldIdentifier) in oldIdentifiers)
            {
                HandlePastedDocument(document, oldIdentifier, fileMapping);
            }

            // Documents are announced to the target project only after the handlers and file
            // writes for the whole folder have run.
            foreach (var document in folder.GetDocuments(true))
            {
                target.GetProject().RaiseDocumentAdded(document, true);
            }

            // The folder is saved as a single unit rather than document by document.
            storageUI.SaveUnit(folder.GetProject(), folder, info, false);
        }

        private void HandlePastedDocument(INamedDocument document, Identifier oldIdentifier, IReadOnlyDictionary<IStorageObject, byte[]> fileMapping)
        {
            foreach (var postCopyHandler in postCopyHandlers)
            {
                postCopyHandler.HandleDuplicatedDocument(document, oldIdentifier);
            }

            // A file is written only when the document has a relative path and bytes were captured
            // for it at copy time; otherwise nothing is written.
            if (document.GetRelativeFilePath().HasValue && fileMapping.ContainsKey(document))
            {
                // The destination comes from the pasted document's own project and relative path,
                // not from the source project.
                WriteDocumentFile(document.GetProject(), document.GetRelativeFilePath().Value, fileMapping[document]);
            }
        }

        private void WriteDocumentFile(IProject project, string relativeFilePath, byte[] fileContents)
        {
            var path = Path.Combine(project.ProjectDir, relativeFilePath);

            // The parent directory is created first so the write does not fail when the document
            // sits in a new subfolder.
            fileSystem.CreateDirectory(Path.GetDirectoryName(path));
            fileSystem.WriteAllBytes(path, fileContents);
        }

        private IDictionary<IStorageObject, byte[]> CreateFileMapping(IEnumerable<INamedDocument> documents)
        {
            var documentsList = documents.ToList();

            if (documentsList.Count == 0)
                return new Dictionary<IStorageObject, byte[]>();

            // Every relative path is resolved against the first document's project, so all
            // documents are expected to come from that project.
            var sourceProject = documentsList.First().GetProject();

            // Documents with no path, or with no file on disk, are left out; ToDictionary throws
            // if the same document appears twice.
            return documentsList.Select(d => (d, ReadWhenExists(d.GetRelativeFilePath(), sourceProject))).Where(tuple => tuple.Item2.HasValue).ToDictionary(tuple => (IStorageObject)tuple.Item1, tuple => tuple.Item2.Value);
        }

        /// <summary>
        /// Returns None when there is no relative path or the file does not exist; otherwise
        /// returns the file's full contents.
        /// </summary>
        private Option<byte[]> ReadWhenExists(Option<string> relativeFilePath, IProject sourceProject)
        {
            if (!relativeFilePath.HasValue)
                return Option.None;

            var path = Path.Combine(sourceProject.ProjectDir, relativeFilePath.Value);
            if (!fileSystem.FileExists(path)) 
                return Option.None;

            return fileSystem.ReadAllBytes(path);
        }
    }
}

/*
 * Renames named objects and updates every usage across the project. Rename validates the new name,
 * checks that it does not capture existing usages, and then performs the rename. Identifiable
 * objects take the identifier path: usages of the old identifiers are collected, the caller's
 * rename code runs, the updater rewrites each affected document, and a renamed event is raised.
 * Document objects that come with undo code are also registered as an undoable action. Other
 * objects just run the caller's rename code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Operations
{
    [Service]
    internal class Renamer : IRenamer
    {
        private readonly IRenamerUI renamerUI;
        private readonly IUpdaterFactory updaterFactory;
        private readonly IDialogs dialogs;
        private readonly IUsagesProvider usagesProvider;
        private readonly IProjectManager projectManager;

        public Renamer(IRenamerUI renamerUI, IUpdaterFactory updaterFactory, IDialogs dialogs, IUsagesProvider usagesProvider, IProjectManager projectManager)
        {
            this.renamerUI = renamerUI;
            this.updaterFactory = updaterFactory;
            this.dialogs = dialogs;
            this.usagesProvider = usagesProvider;
            this.projectManager = projectManager;
        }

        /// <summary>
        /// Do skips validation and Check only validates; any other mode does both. Equal names
        /// return true and do nothing. A failing updateFileSystem returns false before any rename.
        /// </summary>
        public bool Rename(IProject project, ActionMode mode, IStorageObject obj, NameConfig nameConfig, string oldName, string newName, IEnumerable<string> existingNames, Action doRename, Action undoRename = null, Func<bool> updateFileSystem = null, bool confirm = true, bool raiseStructureChanged = true)
        {
            if (oldName == newName)
                return true;

            // In Do mode no check runs, so ok stays true and the rename always goes ahead.
            var ok = true;

            if (mode != ActionMode.Do)
                ok = CheckRename(project, obj, nameConfig, oldName, newName, existingNames, confirm);

            if (ok && mode != ActionMode.Check)
            {
                if (updateFileSystem != null)
                {
                    // The file system is updated before the model. If it fails, nothing in the
                    // model has changed yet.
                    if (!updateFileSystem())
                        return false;
                }

                PerformRename(project, obj, newName, doRename, undoRename, raiseStructureChanged);
            }

            // In Check mode this is only the validation result, and nothing is renamed.
            return ok;
        }

        public bool CheckNameCaptureConfirm(IProject project, Identifier newIdentifier)
        {
            return CheckNameCapture(project, newIdentifier, true);
        }

        public bool CheckNameCapture(IProject project, Identifier newIdentifier)
        {
            return CheckNameCapture(project, newIdentifier, false);
        }

        public void RenameWithoutUndo(IProject project, IList<IdentifierRename> renames, Action renameCode, IProgressInfo info = null, bool save = true, bool raiseStructureChanged = true)
        {
            // Remove renames which change nothing
            renames.RemoveAll(r => r.OldIdentifier.Equals(r.NewIdentifier));

            Rename(project, renames, renameCode, save, raiseStructureChanged, info);
        }

        private bool CheckRename(IProject project, IStorageObject obj, NameConfig nameConfig, string oldName, string newName, IEnumerable<string> existingNames, bool confirm)
        {
            // An invalid name fails first. The error dialog appears only when confirm is set.
            var nameCheckResult = NameUtil.IsValidName(nameConfig, newName);
            if (!nameCheckResult.Successful)
            {
                if (confirm)
                    dialogs.Error(nameCheckResult.ErrorMessage);

                return false;
            }

            // Names match ignoring case, but an entry equal to the old name is skipped. For
            // example, renaming "Order" to "ORDER" with existing ["Order"] passes, because "Order"
            // matches both.
            if (existingNames != null && existingNames.Any(item => StringUtil.EqualsIgnoreCase(item, newName) && !StringUtil.EqualsIgnoreCase(item, oldName)))
            {
                if (confirm)
                    dialogs.Error("The name '" + newName + "' is already in use.");

                return false;
            }

            if (obj is IIdentifiable identifiable)
            {
                var newIdentifier = identifiable.Identifier;
                newIdentifier.Name = newName;
                // The capture check runs on the identifier as it would read after the rename.
                if (!CheckNameCapture(project, newIdentifier, confirm))
                    return false;
            }

            return true;
        }

        private void PerformRename(IProject project, IStorageObject obj, string newName, Action doRename, Action undoRename = null, bool raiseStructureChanged = true)
        {
            if (obj is IIdentifiable identifiable)
            {
                var newIdentifier = identifiable.Identifier;
                newIdentifier.Name = newName;

                // Undo is recorded only for objects inside a document that came with undo code.
                // Every other identifiable object is renamed and saved without undo.
                if (obj is IDocumentObject documentObject && undoRename != null)
                    RenameWithUndo(project, documentObject.GetDocument(), identifiable.Identifier, newIdentifier, doRename, undoRename, raiseStructureChanged);
                else
                    RenameWithoutUndo(project, ListUtil.New<IdentifierRename>(new IdentifierRename(identifiable.Identifier, newIdentifier)), doRename, null, true, raiseStructureChanged);

                return;
            }

            // Objects without an identifier have no usages to track, so only the caller's code
            // runs.
            doRename();
            if (raiseStructureChanged)
                project.RaiseStructureChanged();
        }

        private bool CheckNameCapture(IProject project, IIdentifier newIdentifier, bool confirm)
        {
            // Any existing usage of the new identifier counts as a capture.
            var allCaptures = usagesProvider.GetUsagesOf(newIdentifier, project, false).ToList();
            if (allCaptures.Count == 0)
                return true;

            // Without confirm, any capture fails. With confirm, the user decides in the renamer
            // UI.
            return confirm && renamerUI.ApproveUsageCapture(allCaptures);
        }

        private void RenameWithUndo(IProject project, IDocument document, Identifier oldIdentifier, Identifier newIdentifier, Action renameCode, Action undoRenameCode, bool raiseStructureChanged)
        {
            // JustDo performs the forward rename now. The "rename" step then registers a pair: its
            // redo repeats the forward rename, and its undo renames back using undoRenameCode.
            UndoManager.JustDo(document, () => Rename(project, oldIdentifier, newIdentifier, renameCode, raiseStructureChanged));
            UndoManager.Do(document, "rename", () =>
            {
                document.UndoManager.AddAction(() => Rename(project, oldIdentifier, newIdentifier, renameCode, raiseStructureChanged),
                    () => Rename(project, newIdentifier, oldIdentifier, undoRenameCode, raiseStructureChanged));
            });
        }

        private void Rename(IProject project, Identifier oldIdentifier, Identifier newIdentifier, Action renameCode, bool raiseStructureChanged)
        {
            Rename(project, ListUtil.New(new IdentifierRename(oldIdentifier, newIdentifier)), renameCode, true, raiseStructureChanged);
        }

        private void Rename(IProject project, IList<IdentifierRename> renames, Action renameCode, bool save, bool raiseStructureChanged, IProgressInfo info = null)
        {
            info?.ReportMessage("Analyzing...");
            // Usages are collected before renameCode runs, while the old identifiers are still the
            // current ones.
            var usagesOfOldNames = CollectUsagesOfOldNames(project, renames);
            var usagesPerDocument = GroupUsagesByUnit(usagesOfOldNames);

            info?.ReportMessage("Renaming...");
            renameCode();

            // Only documents that hold usages are updated, each with its own usages. The save flag
            // and the progress info are passed through.
            updaterFactory.Create(project).UpdateDocuments("Updating usages", usagesPerDocument.Keys, "update usages", doc => UsagesUtil.ApplyRenames(usagesPerDocument[doc], renames), save, info);

            // Listeners get the renames and the set of documents that were touched.
            projectManager.RaiseProjectIdentifiableRenamed(renames, usagesPerDocument.Keys);

            if (raiseStructureChanged)
                project.RaiseStructureChanged();
        }

        /// <summary>
        /// The static form that conversions and importers call on usages they collected themselves.
        /// </summary>
        public static void ApplyRenames(IList<IdentifierRename> renames, IEnumerable<Usage> usages)
        {
            UsagesUtil.ApplyRenames(usages, renames);
        }

        private IEnumerable<Usage> CollectUsagesOfOldNames(IProject project, IEnumerable<IdentifierRename> renames)
        {
            var result = new List<Usage>();
            foreach (var rename in renames)
            {
                result.AddRange(usagesProvider.GetUsagesOf(rename.OldIdentifier, project, false));
            }

            return result;
        }

        private static Dictionary<IDocument, List<Usage>> GroupUsagesByUnit(IEnumerable<Usage> usagesOfOldNames)
        {
            // Documents are the keys. Usages of several renames in one document share one list,
            // keeping the order in which they were collected.
            var result = new Dictionary<IDocument, List<Usage>>();
            foreach (var usage in usagesOfOldNames)
            {
                if (!result.ContainsKey(usage.Document))
                    result[usage.Document] = new List<Usage>();
                result[usage.Document].Add(usage);
            }

            return result;
        }
    }
}

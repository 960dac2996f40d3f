/*
 * Asks the user to confirm deletions and then deletes storage units. Usage counts come from one
 * project-wide usage collection. The warning dialogs either list the elements still in use or
 * offer a Delete/Find usages/Cancel choice. Choosing Find usages starts a usage search and does
 * not delete. After confirmation, DoDeleteUnit removes the unit in a fixed order: storage, file
 * system, model, version-control status, then a structure-changed event. Every confirm method
 * returns true only when the user picks Delete, or when there was nothing to warn about.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Status;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Common
{
    public class Deleter
    {
        /// <summary>
        /// Answer set for warnings about a single used element, where the user may jump to its
        /// usages instead of deleting.
        /// </summary>
        internal enum DeleteOrFindButton
        {
            Delete, FindUsages, Cancel
        }

        /// <summary>
        /// Answer set for warnings that offer no usage search.
        /// </summary>
        internal enum DeleteButton
        {
            Delete, Cancel
        }

        private readonly IUsageFinder usageFinder;
        private readonly IDialogs dialogs;
        private readonly IProject project;
        private readonly IStorageUI storageUI;
        private readonly IStatusCacheManager statusCacheManager;
        private readonly IOnlineServicesManager onlineServicesManager;
        private readonly IRevUtil revUtil;
        private readonly IFileSystemUpdater fileSystemUpdater;

        /// <summary>
        /// Callers such as tests can pass only the usage finder and the dialogs. The other services
        /// always come from the service locator.
        /// </summary>
        public Deleter(IHasContext context, IUsageFinder usageFinder = null, IDialogs dialogs = null)
        {
            // The project is fixed at construction, so every usage lookup and delete made by this
            // instance acts on it.
            project = context.GetProject();
            this.usageFinder = usageFinder ?? DIContainer.ServiceLocator.Resolve<IUsageFinder>();
            this.dialogs = dialogs ?? DIContainer.ServiceLocator.Resolve<IDialogs>();
            storageUI = DIContainer.ServiceLocator.Resolve<IStorageUI>();
            statusCacheManager = DIContainer.ServiceLocator.Resolve<IStatusCacheManager>();
            onlineServicesManager = DIContainer.ServiceLocator.Resolve<IOnlineServicesManager>();
            revUtil = DIContainer.ServiceLocator.Resolve<IRevUtil>();
            fileSystemUpdater = DIContainer.ServiceLocator.Resolve<IFileSystemUpdater>();
        }

        public bool ConfirmDelete(IIdentifiable identifiable)
        {
            return ConfirmDelete(ObjectUtil.Singleton(identifiable));
        }

        /// <summary>
        /// Only subjects that are still used affect the outcome, so unused subjects are deleted
        /// without any prompt.
        /// </summary>
        public bool ConfirmDelete(IEnumerable<IIdentifiable> subjects)
        {
            List<IIdentifiable> subjectList = subjects.ToList();
            // An empty selection counts as confirmed, and no dialog is shown.
            if (!subjectList.Any())
            {
                return true;
            }

            List<Usage> usages = GetUsageCounts(subjectList);
            switch (usages.Count)
            {
                // None of the subjects is used anywhere, so no warning is needed.
                case 0:
                    return true;
                // A single used subject gets the dialog that can also search for its usages.
                case 1:
                    Usage usage = usages[0];
                    return ShowDeleteOrFindDialog(usage);
                default:
                    // At most ten bullet lines are shown. With 13 used subjects, 10 bullets are
                    // followed by " • and 3 more".
                    IEnumerable<string> subjectTypesAndNames = usages.Select(uc => " • " + uc.description + " is used " + GetCountText(uc.count) + ".").Take(10);
                    IEnumerable<string> more = usages.Count <= 10 ? Enumerable.Empty<string>() : new[] { string.Format(" • and {0} more", usages.Count - 10) };

                    IEnumerable<string> elementsTexts = subjectTypesAndNames.Concat(more);
                    return ShowDeleteDialog(elementsTexts, "The following elements are still in use:");
            }
        }

        private bool ShowDeleteDialog(IEnumerable<string> elementsTexts, string warningMessage)
        {
            // The layout is the warning line, a blank line, the bullet lines, a blank line, then
            // the question.
            var message = string.Format("{2}{0}{0}{1}{0}{0}Are you sure you still want to delete?", Environment.NewLine, elementsTexts.NewlineSeparated(), warningMessage);
            return dialogs.AskWarning(message, DeleteButton.Cancel) == DeleteButton.Delete;
        }

        private bool ShowDeleteOrFindDialog(Usage usedPair)
        {
            string messageStart = "The " + usedPair.description.LowerCaseFirst() + " is still used " + GetCountText(usedPair.count) + ". ";
            var message = messageStart + "Are you sure you still want to delete it?";
            DeleteOrFindButton answer = dialogs.AskWarning(message, DeleteOrFindButton.Cancel);

            // Searching for usages is a separate answer from Delete, so this method still returns
            // false and nothing is deleted.
            if (answer == DeleteOrFindButton.FindUsages)
            {
                usageFinder.FindUsages(usedPair.subject);
            }

            return answer == DeleteOrFindButton.Delete;
        }

        /// <summary>
        /// Returns only subjects with at least one usage, sorted by their type-and-name
        /// description, so dialog lists have a stable order.
        /// </summary>
        private List<Usage> GetUsageCounts(IEnumerable<IIdentifiable> subjectList)
        {
            // The project's usages are collected once and then queried per subject, rather than
            // being collected again for each one.
            IUsages usages = project.CollectUsages();
            return subjectList
                .Select(subject => new { subject, value = new Usage { subject = subject, description = Description.TypeAndName(subject, false, true), count = usages.FindUsagesOf(subject, subject.Identifier).Count } })
                .Where(a => a.value.count > 0)
                .OrderBy(a => a.value.description)
                .Select(a => a.value)
                .ToList();
        }

        /// <summary>
        /// Pairs a subject with its display text and usage count for the dialogs.
        /// </summary>
        private struct Usage
        {
            public IIdentifiable subject;
            public string description;
            public int count;
        }

        /// <summary>
        /// Unlike ConfirmDelete, this always asks before deleting, because the deletion cannot be
        /// undone.
        /// </summary>
        public bool ConfirmDeleteWithoutUndo(IEnumerable<IIdentifiable> subjects)
        {
            List<IIdentifiable> subjectList = subjects.ToList();
            switch (subjectList.Count)
            {
                case 0:
                    // An empty selection is refused here, whereas ConfirmDelete accepts it.
                    return false;
                case 1:
                    // Usages are checked only when exactly one subject is selected. If it is used,
                    // the find-usages dialog is shown instead of the plain one.
                    List<Usage> usageList = GetUsageCounts(subjectList);
                    return usageList.Count <= 0 ? ShowDeleteWithoutUndoDialog(subjectList) : ShowDeleteOrFindWithoutUndoDialog(usageList[0]);
                default:
                    // With several subjects, usages are not checked at all. Only the item count is
                    // shown.
                    return ShowDeleteWithoutUndoDialog(subjectList);
            }
        }

        private bool ShowDeleteWithoutUndoDialog(IList<IIdentifiable> subjects)
        {
            // One subject is named by type and name. Otherwise only the count is given, for
            // example "3 items".
            string subjectDescription = subjects.Count == 1 ? Description.TypeAndName(subjects[0], true, true) : $"{subjects.Count} items";
            string message = $"Are you sure you want to delete {subjectDescription}? {Environment.NewLine}{Environment.NewLine}You cannot undo this.";
            return dialogs.AskWarning(message, DeleteButton.Cancel) == DeleteButton.Delete;
        }

        private bool ShowDeleteOrFindWithoutUndoDialog(Usage usedPair)
        {
            string messageStart = "The " + usedPair.description.LowerCaseFirst() + " is still used " + GetCountText(usedPair.count) + ".";
            string message = $"{messageStart} Are you sure you want to delete it? {Environment.NewLine}{Environment.NewLine}You cannot undo this.";
            DeleteOrFindButton answer = dialogs.AskWarning(message, DeleteOrFindButton.Cancel);

            if (answer == DeleteOrFindButton.FindUsages)
            {
                usageFinder.FindUsages(usedPair.subject);
            }

            return answer == DeleteOrFindButton.Delete;
        }

        private static string GetCountText(int count)
        {
            // This is only reached with counts above zero. For example, 1 gives "one time" and 4
            // gives "4 times".
            return count == 1 ? "one time" : count + " times";
        }

        /// <summary>
        /// The unit itself serves as the identifiable, so its usages are counted before the
        /// confirmation.
        /// </summary>
        public void DeleteUnit<T>(T unit, [InstantHandle] Action removeFromModel, [InstantHandle] Func<bool> confirmDelete = null) where T : IStorageUnit, IIdentifiable
        {
            DoDeleteUnit(unit, unit, removeFromModel, confirmDelete);
        }

        public void DeleteUnidentifiableUnit(IStorageUnit unit, [InstantHandle] Action removeFromModel, [InstantHandle] Func<bool> confirmDelete = null)
        {
            // No identifiable is passed, so the confirmation reports zero usages and offers no
            // usage search.
            DoDeleteUnit(unit, null, removeFromModel, confirmDelete);
        }

        /// <summary>
        /// If confirmation fails, nothing is changed. Otherwise the unit is removed from storage
        /// and the file system before removeFromModel runs.
        /// </summary>
        private void DoDeleteUnit(IStorageUnit unit, IIdentifiable identifiable, [InstantHandle] Action removeFromModel, [InstantHandle] Func<bool> confirmDelete = null)
        {
            if (!ConfirmDeleteUnit(unit, identifiable, confirmDelete))
            {
                return;
            }

            storageUI.DeleteUnit(project, unit);
            fileSystemUpdater.UpdateForDelete(unit);
            removeFromModel();
            // Version-control status is refreshed only for version-controlled projects, after the
            // files are gone, so the status reflects the deletion.
            if (onlineServicesManager.IsVersionControlled(project))
            {
                ProgressUtil.Do(false, false, (Action<IProgressInfo>)(info => statusCacheManager.RefreshAll(info)));
                revUtil.ResolveProjectFileIfNoConflicts();
            }

            // Raised last, once storage, files, model and status all agree.
            project.RaiseStructureChanged();
        }

        internal bool ConfirmDeleteUnit(IStorageUnit unit, [CanBeNull] IIdentifiable identifiable, Func<bool> customDeleteConfirmation = null)
        {
            // A custom confirmation replaces the whole built-in dialog, including the usage check.
            if (customDeleteConfirmation != null)
            {
                return customDeleteConfirmation();
            }

            int usageCount = 0;
            if (identifiable != null)
            {
                // With no identifiable, the usage count stays 0.
                usageCount = project.CollectUsages().FindUsagesOf(unit, identifiable.Identifier).Count;
            }

            // For example, 2 usages give " • There are still 2 usages." followed by " • You cannot
            // undo this.". With none, the single unbulleted line "You cannot undo this." is used.
            string usageText = usageCount == 1 ? " • There is still one usage." : string.Format(" • There are still {0} usages.", usageCount);
            string[] messageLines = usageCount > 0 ? new[] { usageText, " • You cannot undo this." } : new[] { "You cannot undo this." };
            string message = string.Format("Are you sure you want to delete the {0}? {1}{1}{2}", Description.TypeAndName(unit, true, true), Environment.NewLine, messageLines.NewlineSeparated());
            // The usage search is offered only when there are usages to find.
            if (usageCount > 0)
            {
                DeleteOrFindButton answer = dialogs.AskWarning(message, DeleteOrFindButton.Cancel);
                if (answer == DeleteOrFindButton.FindUsages)
                {
                    usageFinder.FindUsages(identifiable);
                }

                return answer == DeleteOrFindButton.Delete;
            }

            return dialogs.AskWarning(message, DeleteButton.Cancel) == DeleteButton.Delete;
        }
    }
}

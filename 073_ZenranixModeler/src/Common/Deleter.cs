/*
 * Asks the user to confirm deletions and then carries out the deletion of storage units. The
 * public ConfirmDelete methods count each subject's usages (usages-provider usages plus
 * protected-module usages) and choose among warning dialogs. Some of those dialogs offer a Find
 * usages answer, which opens the usage finder instead of deleting. DeleteUnit and
 * DeleteUnidentifiableUnit both run DoDeleteUnit, which first confirms through ConfirmDeleteUnit
 * or a caller-supplied callback. It then deletes from storage, updates the file system and runs
 * the caller's model removal, and unless told not to it raises project and structure change
 * events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Profiling;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl;

#nullable enable

namespace Zenranix.Modeler.Common
{
	public class Deleter
	{
		private readonly IUsageFinder usageFinder;
		private readonly IDialogs dialogs;

		private readonly IProject project;
		private readonly IStorageUI storageUI;
		private readonly IProjectManager projectManager;
		private readonly IOnlineServicesManager onlineServicesManager;
		private readonly IRevUtil revUtil;
		private readonly IFileSystemUpdater fileSystemUpdater;
		private readonly IDeleterAnalytics analytics;
		private readonly IProtectedModuleUsageCollector protectedModuleUsageCollector;
		private readonly IProgressDialog progressDialog;
		private readonly IUsagesProvider usagesProvider;

		/// <summary>
		/// Only usageFinder, dialogs and usagesProvider can be supplied by the caller; a null
		/// argument, like every other service here, is resolved from ServiceLocator. The project is
		/// taken from the context once and is the project used for every usage count and deletion.
		/// </summary>
		public Deleter(IHasContext context, IUsageFinder? usageFinder = null, IDialogs? dialogs = null, IUsagesProvider? usagesProvider = null)
		{
			project = context.GetProject();

			this.usageFinder = usageFinder ?? ServiceLocator.ObsoleteResolve<IUsageFinder>();
			this.dialogs = dialogs ?? ServiceLocator.ObsoleteResolve<IDialogs>();
			this.usagesProvider = usagesProvider ?? ServiceLocator.ObsoleteResolve<IUsagesProvider>();
			storageUI = ServiceLocator.ObsoleteResolve<IStorageUI>();
			projectManager = ServiceLocator.ObsoleteResolve<IProjectManager>();
			onlineServicesManager = ServiceLocator.ObsoleteResolve<IOnlineServicesManager>();
			revUtil = ServiceLocator.ObsoleteResolve<IRevUtil>();
			fileSystemUpdater = ServiceLocator.ObsoleteResolve<IFileSystemUpdater>();
			analytics = ServiceLocator.ObsoleteResolve<IDeleterAnalytics>();
			protectedModuleUsageCollector = ServiceLocator.ObsoleteResolve<IProtectedModuleUsageCollector>();
			progressDialog = ServiceLocator.ObsoleteResolve<IProgressDialog>();
		}

		/// <summary>
		/// Wraps the single subject in a one-element sequence so it follows the same rules as a
		/// selection.
		/// </summary>
		public bool ConfirmDelete(IIdentifiable identifiable) => ConfirmDelete(ObjectUtil.Singleton(identifiable));

		/// <summary>
		/// Returns true with no dialog when the sequence is empty or when none of the subjects is
		/// used anywhere; the user is asked only about subjects that still have usages.
		/// </summary>
		public bool ConfirmDelete(IEnumerable<IIdentifiable> subjects)
		{
			var subjectList = subjects.ToList();
			if (!subjectList.Any())
			{
				return true;
			}

			var usageCounts = GetUsageCounts(subjectList);
			// The switch goes by how many subjects are used, not by how many were passed, so one
			// used subject among several still gets the delete-or-find dialog. Above ten used
			// subjects the list is cut to ten lines plus a summary: 12 used subjects show ten
			// bullets and " • and 2 more".
			return usageCounts.Count switch
			{
				0 => true,
				1 => ShowDeleteOrFindDialog(usageCounts[0]),
				_ => ShowDeleteDialog(usageCounts.Select(uc => $" • {uc.description} is used {GetCountText(uc.count)}.").Take(10).Concat(usageCounts.Count <= 10 ? Array.Empty<string>() : new[] { $" • and {usageCounts.Count - 10} more" }),
					warningMessage: "The following elements are still in use:"),
			};
		}

		/// <summary>
		/// Unlike ConfirmDelete, an empty selection returns false, and usages are counted only for
		/// a single subject; several subjects always get the plain cannot-undo dialog.
		/// </summary>
		public bool ConfirmDeleteWithoutUndo(IEnumerable<IIdentifiable> subjects)
		{
			var subjectList = subjects.ToList();
			switch (subjectList.Count)
			{
				case 0:
					return false;

				case 1:
					var usageCounts = GetUsageCounts(subjectList);
					return usageCounts.Count > 0
						? ShowDeleteOrFindWithoutUndoDialog(usageCounts[0])
						: ShowDeleteWithoutUndoDialog(subjectList);

				default:
					return ShowDeleteWithoutUndoDialog(subjectList);
			}
		}

		/// <summary>
		/// Passes the unit as both the storage unit and the identifiable, so the default
		/// confirmation can count and show its usages.
		/// </summary>
		public void DeleteUnit<T>(
			T unit,
			[InstantHandle] Action removeFromModel,
			[InstantHandle] Func<bool>? confirmDelete = null,
			bool raiseEvents = true,
			IProgressInfo? info = null
		)
			where T : IStorageUnit, IIdentifiable
		{
			DoDeleteUnit(unit, unit, removeFromModel, confirmDelete, raiseEvents, info);
		}

		/// <summary>
		/// Passes no identifiable, so without a custom confirmation the dialog reports no usages
		/// and offers no Find usages answer; events are always raised and no progress info is
		/// passed.
		/// </summary>
		public void DeleteUnidentifiableUnit(IStorageUnit unit, [InstantHandle] Action removeFromModel, [InstantHandle] Func<bool>? confirmDelete = null)
			=> DoDeleteUnit(unit, null, removeFromModel, confirmDelete);

		private bool ShowDeleteDialog(IEnumerable<string> elementsTexts, string warningMessage)
		{
			// The format puts the warning ({2}) first, then a blank line, the element lines ({1}),
			// another blank line and the question; only a Delete answer returns true.
			var message = string.Format("{2}{0}{0}{1}{0}{0}Are you sure you want to delete?", Environment.NewLine, elementsTexts.NewlineSeparated(), warningMessage);
			return dialogs.AskWarning(message, DeleteButton.Cancel) == DeleteButton.Delete;
		}

		/// <summary>
		/// Choosing Find usages opens the usage finder for the subject and returns false, so
		/// nothing is deleted.
		/// </summary>
		private bool ShowDeleteOrFindDialog(Usage usedPair)
		{
			var message = $"The {usedPair.description} is still used {GetCountText(usedPair.count)}. Are you sure you want to delete it?";
			var answer = dialogs.AskWarning(message, DeleteOrFindButton.Cancel);
			if (answer == DeleteOrFindButton.FindUsages)
			{
				usageFinder.FindUsages(usedPair.subject);
			}

			return answer == DeleteOrFindButton.Delete;
		}

		/// <summary>
		/// Subjects with zero usages are dropped, and the rest are ordered by their type-and-name
		/// description, which is the order of the dialog's list.
		/// </summary>
		private List<Usage> GetUsageCounts(IEnumerable<IIdentifiable> subjectList)
		{
			return subjectList
				   .Select(subject => new
				   {
					   subject,
					   result = new Usage()
					   {
						   subject = subject,
						   description = Description.TypeAndName(subject),
						   count = CountUsages(subject)
					   }
				   })
				   .Where(a => a.result.count > 0)
				   .OrderBy(a => a.result.description)
				   .Select(a => a.result)
				   .ToList();
		}

		/// <summary>
		/// Adds the usages-provider count to the protected-module usage count; for example 2 and 1
		/// give 3, shown as "3 times".
		/// </summary>
		private int CountUsages(IIdentifiable subject)
		{
			var usageCount = usagesProvider.GetUsagesOf(subject, project, true, true).Count();
			var protectedModuleUsageCount = protectedModuleUsageCollector.CollectUsages(project, subject, true).Count();

			return usageCount + protectedModuleUsageCount;
		}

		/// <summary>
		/// {0} is the subject's type and name when there is exactly one subject and the count
		/// otherwise, and {1} is a newline, so three subjects read "delete 3 items?" followed by a
		/// blank line and the undo warning.
		/// </summary>
		private bool ShowDeleteWithoutUndoDialog(IList<IIdentifiable> subjects)
		{
			var message = "Are you sure you want to delete {0}?{1}{1}You cannot undo this."
				.I18nPlural(
					"Are you sure you want to delete {0} items?{1}{1}You cannot undo this.",
					subjects.Count,
					subjects.Count == 1 ? Description.TypeAndName(subjects[0]) : subjects.Count,
					Environment.NewLine);

			return dialogs.AskWarning(message, DeleteButton.Cancel) == DeleteButton.Delete;
		}

		/// <summary>
		/// Same answers as ShowDeleteOrFindDialog, with the cannot-undo sentence added after a
		/// blank line.
		/// </summary>
		private bool ShowDeleteOrFindWithoutUndoDialog(Usage usedPair)
		{
			var descriptionText = $"The {usedPair.description} is still used {GetCountText(usedPair.count)}.";

			var message = $"{descriptionText} Are you sure you want to delete it? {Environment.NewLine}{Environment.NewLine}{"You cannot undo this."}";
			var answer = dialogs.AskWarning(message, DeleteOrFindButton.Cancel);
			if (answer == DeleteOrFindButton.FindUsages)
			{
				usageFinder.FindUsages(usedPair.subject);
			}

			return answer == DeleteOrFindButton.Delete;
		}

		/// <summary>
		/// Gives "one time" for 1 and the number followed by "times" otherwise, e.g. 4 gives "4
		/// times".
		/// </summary>
		private static string GetCountText(int count)
		{
			return count == 1 ? "one time" : count + " times";
		}

		// Try to use an overload with more specific types, to improve readability of the code
		private void DoDeleteUnit(
			IStorageUnit unit,
			IIdentifiable? identifiable,
			[InstantHandle] Action removeFromModel,
			[InstantHandle] Func<bool>? confirmDelete = null,
			bool raiseEvents = true,
			IProgressInfo? info = null)
		{
			// A refusal returns before anything is logged or changed.
			if (!ConfirmDeleteUnit(unit, identifiable, confirmDelete))
			{
				return;
			}

			using (PerformanceLogger.Measure(111, "Deleting items upon clicking 'Continue' on the confirmation dialog", -1, -1))
			{
				analytics.LogDeletion(unit);
				storageUI.DeleteUnit(project, unit, info);

				fileSystemUpdater.UpdateForDelete(unit);

				// The caller's model removal runs only after the storage deletion and the
				// file-system update.
				removeFromModel.Invoke();

				// With raiseEvents false none of the notifications below run.
				if (raiseEvents)
				{
					// Without progress info the project-file change is raised inside a progress
					// dialog that reports no progress and cannot be cancelled; with info it is
					// raised directly on that info.
					if (info is null)
					{
						progressDialog.Do(reportsProgress: false, supportsCancellation: false, projectManager.RaiseProjectFileChanged);
					}
					else
					{
						projectManager.RaiseProjectFileChanged(info);
					}

					// The project file is resolved through the revision utility only for
					// version-controlled projects.
					if (onlineServicesManager.IsVersionControlled(project))
					{
						revUtil.ResolveProjectFileIfNoConflicts();
					}

					project.RaiseStructureChanged();
				}
			}
		}

		/// <summary>
		/// Answers for dialogs that offer only delete or cancel.
		/// </summary>
		internal enum DeleteButton
		{
			Delete,
			Cancel
		}

		/// <summary>
		/// Answers for dialogs that also offer Find usages.
		/// </summary>
		internal enum DeleteOrFindButton
		{
			Delete,
			FindUsages,
			Cancel
		}

		/// <summary>
		/// Asks the user to confirm the deletion of a unit, mentioning the usages that still refer to it.
		/// </summary>
		/// <returns>True, if the deletion should proceed.</returns>
		internal bool ConfirmDeleteUnit(IStorageUnit unit, [CanBeNullAttribute] IIdentifiable? identifiable, Func<bool>? customDeleteConfirmation = null)
		{
			// A custom confirmation replaces the whole dialog, usage count included.
			if (customDeleteConfirmation != null)
			{
				return customDeleteConfirmation();
			}

			// Counts only usages-provider usages, without protected-module usages, and gives zero
			// when there is no identifiable.
			var relatedUsages = identifiable != null ? usagesProvider.GetUsagesOf(identifiable, project, true, true).Count() : 0;
			var timesUsed = relatedUsages == 1 ? " • There is still one usage." : $" • There are still {relatedUsages} usages.";
			// With one usage the lines read " • There is still one usage." and " • You cannot undo
			// this."; with none only "You cannot undo this." appears, without a bullet.
			var usageMessages = relatedUsages > 0 ? new[] {timesUsed, " • You cannot undo this."} : new [] {"You cannot undo this."};

			var message =
				$"Are you sure you want to delete the {Description.TypeAndName(unit)}? {Environment.NewLine}{Environment.NewLine}{usageMessages.NewlineSeparated()}";

			// Find usages is offered only when usages exist; picking it opens the finder and
			// returns false.
			if (relatedUsages > 0)
			{
				var deleteResult = dialogs.AskWarning(message, DeleteOrFindButton.Cancel);
				if (deleteResult == DeleteOrFindButton.FindUsages)
				{
					usageFinder.FindUsages(identifiable);
				}

				return deleteResult == DeleteOrFindButton.Delete;
			}

			return dialogs.AskWarning(message, DeleteButton.Cancel) == DeleteButton.Delete;
		}

		/// <summary>
		/// Pairs a subject with its dialog description and its total usage count.
		/// </summary>
		private struct Usage
		{
			public IIdentifiable subject;
			public string description;
			public int count;
		}
	}
}

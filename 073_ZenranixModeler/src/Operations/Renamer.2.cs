/*
 * Renames a storage object in three stages: it validates the new name, checks that no existing
 * usage already refers to the new identifier, then runs the caller's rename action and rewrites
 * every usage of the old identifier across the project. The ActionMode picks the stages. Every
 * mode except Do runs the checks, and every mode except Check performs the change. Usages
 * collected during the check are passed on to the rename, so one rename can reuse them. Document
 * objects with an undo action are renamed through the undo manager; other objects are renamed
 * directly. Rewritten usages are saved through the IUpdater, and the project's structure-changed
 * event is raised afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Undo;
using Form = System.Windows.Forms.Form;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Operations
{
	public class Renamer : IRenamer
	{
		private readonly IProject project;
		private readonly IUpdater updater;

		public Renamer([NotNull] IProject project, IUpdater updater = null)
		{
			this.project = project ?? throw new ArgumentNullException(nameof(project));
			// When no updater is given, one is built for this same project by the IUpdaterFactory
			// resolved from the service locator.
			this.updater = updater ?? DIContainer.ServiceLocator.Resolve<IUpdaterFactory>().Create(project);
		}

		public bool Rename(ActionMode mode, IStorageObject obj, NameConfig nameConfig, string oldName, string newName, IEnumerable<string> existingNames, Action doRename, Action undoRename = null, Func<bool> updateFileSystem = null, bool confirm = true)
		{
			// This uses ordinal string equality, so a rename that only changes letter case still
			// goes through the checks and the rename.
			if (oldName == newName)
			{
				return true;
			}

			bool success = true;
			IUsages usages = null;
			// In Do mode the checks are skipped and usages stays null, so the usages are collected
			// later, just before the rename.
			if (mode != ActionMode.Do)
			{
				success = CheckRename(obj, nameConfig, oldName, newName, existingNames, confirm, out usages);
			}

			if (success && mode != ActionMode.Check)
			{
				// The file-system step runs only after the checks pass and before the model
				// changes; if it returns false, nothing is renamed and the method returns false.
				if (updateFileSystem != null && !updateFileSystem())
				{
					return false;
				}

				PerformRename(usages, obj, newName, doRename, undoRename);
			}

			return success;
		}

		private bool CheckRename(IStorageObject obj, NameConfig nameConfig, string oldName, string newName, IEnumerable<string> existingNames, bool confirm, out IUsages usages)
		{
			usages = null;
			
			// The checks run in order (name rules, duplicates, then capture), and the first
			// failure returns false; an error dialog is shown only when confirm is set.
			Result validationResult = NameUtil.IsValidName(nameConfig, newName);
			if (!validationResult.Successful)
			{
				if (confirm)
				{
					Dialogs.Error(validationResult.ErrorMessage);
				}

				return false;
			}

			// The comparison ignores case and skips any entry equal to oldName. With existing
			// names {"Order","Customer"} and old name "Order", the new name "order" passes, while
			// "customer" fails as already in use.
			if (existingNames != null && existingNames.Any(item => StringUtil.EqualsIgnoreCase(item, newName) && !StringUtil.EqualsIgnoreCase(item, oldName)))
			{
				if (confirm)
				{
					Dialogs.Error("The name '" + newName + "' is already in use.");
				}

				return false;
			}

			if (obj is IIdentifiable identifiableObj)
			{
				Identifier newIdentifier = identifiableObj.Identifier;
				newIdentifier.Name = newName;

				// CheckNameCapture fills usages with the whole project's usages whether or not it
				// succeeds; they matter only when this returns true.
				if (!CheckNameCapture(newIdentifier, out usages, confirm))
				{
					return false;
				}
			}

			return true;
		}
		
		private void PerformRename([CanBeNull] IUsages usages, IStorageObject obj, string newName, Action doRename, Action undoRename = null)
		{
			if (obj is IIdentifiable identifiableObj)
			{
				Identifier oldIdentifier = identifiableObj.Identifier;
				Identifier newIdentifier = oldIdentifier;
				newIdentifier.Name = newName;

				// An undo entry is recorded only for document objects that also have an undoRename
				// action; every other identifiable object is renamed and saved without undo.
				if (obj is IDocumentObject documentObj && undoRename != null)
				{
					RenameWithUndo(usages, documentObj.GetDocument(), identifiableObj.Identifier, newIdentifier, doRename, undoRename);
				}
				else
				{
					RenameWithoutUndo(identifiableObj.Identifier, newIdentifier, doRename);
				}
			}
			else
			{
				// Objects without an identifier have no usages to rewrite, so only the action runs
				// and the structure change is raised.
				doRename();
				project.RaiseStructureChanged();
			}
		}

		public bool CheckNameCaptureConfirm(Identifier newIdentifier)
		{
			return CheckNameCapture(newIdentifier, out _, confirm: true);
		}

		public bool CheckNameCapture(Identifier newIdentifier)
		{
			return CheckNameCapture(newIdentifier, out _, confirm: false);
		}
		
		/// <summary>
		/// Any usage already found for the new identifier counts as a capture. Without confirm, any
		/// capture fails the check; with confirm, the user decides in the dialog, and only OK lets
		/// the rename go ahead.
		/// </summary>
		private bool CheckNameCapture(IIdentifier newIdentifier, out IUsages usages, bool confirm)
		{
			usages = project.CollectUsages();
			IList<Usage> captures = usages.FindUsagesOf(null, newIdentifier);

			if (captures.Count == 0)
			{
				return true;
			}

			if (!confirm)
			{
				return false;
			}

			using (var dialog = new UsageCaptureDialog(captures))
			{
				return dialog.ShowDialog() == DialogResult.OK;
			}
		}

		private void RenameWithUndo([CanBeNull] IUsages usages, IDocument document, Identifier oldIdentifier, Identifier newIdentifier, Action renameCode, Action undoRenameCode)
		{
			// JustDo runs the rename now, using the usages found during the check. The Do block
			// then records a do/undo pair whose lambdas pass no usages, so usages are collected
			// again whenever they replay.
			UndoManager.JustDo(document, () => Rename(oldIdentifier, newIdentifier, renameCode, usages));
			UndoManager.Do(document, "rename", () =>
			{
				UndoManager.AddAction(document, 
					() => Rename(oldIdentifier, newIdentifier, renameCode), 
					() => Rename(newIdentifier, oldIdentifier, undoRenameCode));
			});
		}
		
		public void RenameWithoutUndo(IList<IdentifierRename> renames, Action renameCode, IProgressInfo info = null, bool save = true)
		{
			// This removes entries whose old and new identifiers are equal from the caller's list
			// itself before renaming.
			renames.RemoveAll(r => r.OldIdentifier.Equals(r.NewIdentifier));
			Rename(renames, renameCode, save: save, info: info);
		}

		private void Rename(Identifier oldIdentifier, Identifier newIdentifier, Action renameCode, IUsages usages = null)
		{
			Rename(ListUtil.New(new IdentifierRename(oldIdentifier, newIdentifier)), renameCode, true, usages);
		}

		/// <summary>
		/// Usages are looked up by the old identifiers before renameCode changes the object; they
		/// are then rewritten document by document under the "update usages" undo description, and
		/// saved when save is true.
		/// </summary>
		private void Rename(IList<IdentifierRename> renames, Action renameCode, bool save, [CanBeNull] IUsages usages = null, IProgressInfo info = null)
		{
			info?.ReportMessage("Analyzing...");
			IEnumerable<Usage> usagesOfOldNames = CollectUsagesOfOldNames(usages, renames);
			var usagesPerDocument = GroupUsagesByUnit(usagesOfOldNames);
			
			info?.ReportMessage("Renaming...");
			renameCode();

			// Only documents holding at least one usage of an old identifier are opened and
			// updated.
			updater.UpdateDocuments("Updating usages", usagesPerDocument.Keys, "update usages", doc =>
			{
				ApplyRenames(renames, usagesPerDocument[doc]);
			}, save: save, info: info);

			project.RaiseStructureChanged();
		}

		private IEnumerable<Usage> CollectUsagesOfOldNames([CanBeNull] IUsages usages, IEnumerable<IdentifierRename> renames)
		{
			var usagesOfOldNames = new List<Usage>();
			// When no usages come from a check, the whole project's usages are collected here once
			// and searched for every rename.
			usages = usages ?? project.CollectUsages();
			foreach (IdentifierRename rename in renames)
			{
				usagesOfOldNames.AddRange(usages.FindUsagesOf(null, rename.OldIdentifier));
			}

			return usagesOfOldNames;
		}

		/// <summary>
		/// Usages are grouped by their document in order of arrival: usages A1, B1, A2 give {A:
		/// [A1, A2], B: [B1]}.
		/// </summary>
		private static Dictionary<IDocument, List<Usage>> GroupUsagesByUnit(IEnumerable<Usage> usagesOfOldNames)
		{
			var usagesPerDocument = new Dictionary<IDocument, List<Usage>>();

			foreach (Usage usage in usagesOfOldNames)
			{
				if (!usagesPerDocument.ContainsKey(usage.Document))
				{
					usagesPerDocument[usage.Document] = new List<Usage>();
				}
				usagesPerDocument[usage.Document].Add(usage);
			}

			return usagesPerDocument;
		}

		/// <summary>
		/// Each identifier inside each usage is compared with every rename, and matching
		/// identifiers are changed in place to the new identifier; nothing is saved here.
		/// </summary>
		public static void ApplyRenames(IList<IdentifierRename> renames, IEnumerable<Usage> usages)
		{
			foreach (Usage usage in usages)
			{
				foreach (IIdentifier identifier in usage.Identifiers)
				{
					foreach (IdentifierRename rename in renames)
					{
						if (identifier.Equals(rename.OldIdentifier))
						{
							identifier.MakeIdenticalTo(rename.NewIdentifier);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Runs without undo, with no progress reporting, and with save left at its default of
		/// true.
		/// </summary>
		private void RenameWithoutUndo(Identifier oldIdentifier, Identifier newIdentifier, Action renameCode)
		{
			RenameWithoutUndo(ListUtil.New(new IdentifierRename(oldIdentifier, newIdentifier)), renameCode);
		}
	}
}

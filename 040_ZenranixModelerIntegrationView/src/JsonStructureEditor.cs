/*
 * Builds a modal properties dialog for a JSON structure, with a documentation tab, a JSON snippet
 * text box and a tree of the elements. Each snippet edit is written straight to the structure and
 * queues a deferred rebuild. That rebuild reruns UpdateState and redraws the dialog only when the
 * snippet's validity or its consistency with the elements changes. The tree is rebuilt only when
 * isTreeViewUpdateRequired is set, which the constructor and the tree's refresh callback do.
 * BeforeCommit runs any queued work first, then blocks the commit on an invalid snippet, an
 * inconsistent structure, or invalid or duplicate exposed names.
 */
using Aga.Controls.Tree;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration.View
{
	public class JsonStructureEditor : DefaultModalPropertiesSpec
	{
		private readonly JsonStructure jsonStructure;
		private bool isTreeViewUpdateRequired;
		private readonly ElementTreeControl elementTreeControl;
		private IUIFrameworkControl dialogControl;
		private bool isJsonSnippetValid;
		private bool isJsonStructureConsistent;
		/// <summary>
		/// The deferred rebuild that snippet edits queue; BeforeCommit runs any pending action at
		/// once.
		/// </summary>
		private readonly DelayedAction delayedRebuildContents;
		private readonly List<ProblemDescription> validationErrors;

		public JsonStructureEditor(JsonStructure jsonStructure)
		{
			this.jsonStructure = jsonStructure;
			validationErrors = new List<ProblemDescription>();
			delayedRebuildContents = new DelayedAction(200);
			isTreeViewUpdateRequired = true;
			// RefreshJsonStructure is the tree's refresh callback, and the last argument returns
			// true for every node.
			elementTreeControl = new ElementTreeControl(MappingType.Json, false, RefreshJsonStructure, (TreeNodeAdv _) => true)
			{
				ExposedNameProperty = "ExposedName"
			};
			// Sets both flags before CollectControls reads them; the changed result is ignored
			// here.
			UpdateState();
		}

		public override void CollectControls(IGroup grp, IUIFrameworkControl control)
		{
			// Stored so that RebuildContents and RefreshJsonStructure can redraw the dialog, so
			// they depend on CollectControls having run first.
			dialogControl = control;

			var tabControl = grp.AddTabControl();
			var generalTab = tabControl.AddTabPage("General");
			var splitter = generalTab.AddSplitContainer();

			tabControl.AddTabPage("Documentation")
				.AddMultilineTextBox("Documentation", 5)
				.Get(() => jsonStructure.Documentation)
				.Set(v => jsonStructure.Documentation = v)
				.Resizable(true)
				.ShowLabel(false);

			var jsonSnippetGroup = splitter.FirstPanel.AddGroupBox("JSON snippet");
			// Refresh in the tree is enabled only while the snippet is valid.
			elementTreeControl.EnableRefresh(isJsonSnippetValid);

			var jsonSnippetTable = jsonSnippetGroup.AddTable();
			var formatButton = jsonSnippetTable.AddColumn(70, true).AddButton("Format", jsonStructure.FormatJson);
			jsonSnippetTable.AddColumn(3, false);
			formatButton.Enabled(isJsonSnippetValid && jsonStructure.CheckSnippetNeedsFormat());
			// At most one message is shown, and a validation error takes precedence over the
			// consistency warning.
			if (!isJsonSnippetValid)
			{
				AddValidationMessage(jsonSnippetTable, validationErrors.FirstOrDefault());
			}
			else if (!isJsonStructureConsistent)
			{
				AddValidationMessage(jsonSnippetTable, ProblemDescriptions.CE6535__STRUCTURE_NOT_CONSISTENT_WITH_SNIPPET);
			}

			jsonSnippetGroup.AddMultilineTextBox("JSON snippet", 11, null, true, false)
				.Get(() => jsonStructure.JsonSnippet)
				.Set(v =>
				{
					jsonStructure.JsonSnippet = v;
					// Validation is deferred rather than run on every edit.
					delayedRebuildContents.Trigger(RebuildContents);
				})
				.Resizable(true)
				.ShowLabel(false);

			var jsonStructureGroup = splitter.SecondPanel.AddGroupBox("Structure");
			jsonStructureGroup.AddUserControl(
				() => elementTreeControl,
				_ => UpdateTreeView(),
				null,
				250)
				.Resizable(true);
		}

		private static void AddValidationMessage(TableSpec table, ProblemDescription message)
		{
			table.AddColumn(20, true)
				.AddIcon(EtoIcons.Critical);
			table.AddColumn(150, false)
				.AddLabel(message.Message);
		}

		private void RebuildContents()
		{
			// A redraw happens only when a flag flips. For example, a further typo in an already
			// invalid snippet keeps isJsonSnippetValid false and leaves the dialog as it is.
			if (!UpdateState())
			{
				return;
			}
			dialogControl.RebuildContents();
		}

		private bool UpdateState()
		{
			validationErrors.Clear();
			var newIsJsonSnippetValid = jsonStructure.ValidateJsonSnippet(validationErrors);
			// An invalid snippet is always counted as inconsistent, because the consistency check
			// only runs when the snippet is valid.
			var newIsJsonStructureConsistent = newIsJsonSnippetValid && jsonStructure.CheckSnippetConsistency();
			var changed = newIsJsonSnippetValid != isJsonSnippetValid || newIsJsonStructureConsistent != isJsonStructureConsistent;
			isJsonSnippetValid = newIsJsonSnippetValid;
			isJsonStructureConsistent = newIsJsonStructureConsistent;
			return changed;
		}

		private void RefreshJsonStructure()
		{
			jsonStructure.RefreshElements();
			// Set directly after RefreshElements, without calling CheckSnippetConsistency again.
			isJsonStructureConsistent = true;
			isTreeViewUpdateRequired = true;
			dialogControl.RebuildContents();
		}

		private void UpdateTreeView()
		{
			if (!isTreeViewUpdateRequired)
			{
				return;
			}
			var nodes = new List<JsonElementNode>();
			if (jsonStructure.RootElement != null)
			{
				// The root node has a null parent; with no root element the tree model stays
				// empty.
				nodes.Add(new JsonElementNode(null, jsonStructure.RootElement, true));
			}
			var model = new CheckedTree<ElementNode>(nodes);
			elementTreeControl.CreateTreeView(model, MappingType.Json);
			model.ExpandRecursively();
			isTreeViewUpdateRequired = false;
		}

		public override bool BeforeCommit()
		{
			// Flushes a pending deferred rebuild so the checks below see the latest snippet.
			delayedRebuildContents.ExecuteAction();
			isJsonSnippetValid = jsonStructure.ValidateJsonSnippet(validationErrors);
			if (!isJsonSnippetValid)
			{
				Dialogs.Error(validationErrors.First().Message);
				return false;
			}
			isJsonStructureConsistent = jsonStructure.CheckSnippetConsistency();
			if (!isJsonStructureConsistent)
			{
				Dialogs.Error("The structure is not consistent with the snippet. Please click 'Refresh' in the structure tree.");
				return false;
			}
			var errorList = new List<string>();
			jsonStructure.CheckInvalidExposedNames(errorList);
			jsonStructure.CheckDuplicateExposedNames(errorList);
			if (errorList.Any())
			{
				// Each invalid or duplicate name message goes on its own line of the details text.
				string errorMessages = string.Join(",\r\n", errorList);
				Dialogs.Error("Some custom names are not valid. See details for more information.", errorMessages);
				return false;
			}
			return base.BeforeCommit();
		}
	}
}

/*
 * Searches a project for microflow object actions (create, retrieve, change, commit, delete,
 * rollback) on a chosen entity or its specializations. CollectControls binds form controls to
 * private fields, ValidateSearch checks that an entity and at least one action kind are chosen,
 * and PerformQuery reads those fields. PerformQuery first resets filters that do not apply to
 * Both, then runs one scan per checked kind and appends all matches to one result set. Each scan
 * filters by action type, then by the tri-state options, and last resolves the action's variable
 * and compares its data type with Entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	public class FindFlowActions : FindQueryBase
	{
		private readonly IProject project;

		/// <summary>
		/// Required by ValidateSearch; matches also include variables whose entity is a
		/// specialization of this one.
		/// </summary>
		public IEntity Entity { get; set; }

		public override string SearchText
		{
			get { return "actions in microflows, nanoflows and rules"; }
		}

		/// <summary>
		/// Each bool chooses whether that action kind is searched at all; the Trool fields after it
		/// filter that kind, where Yes requires the property, No forbids it and Both ignores it.
		/// </summary>
		private bool create;
		/// <summary>
		/// Yes matches any commit type other than CommitEnum.No; No matches only CommitEnum.No.
		/// </summary>
		private Trool createCommit = Trool.Both;
		/// <summary>
		/// Compared only against CommitEnum.Yes: Yes requires it, No rejects it.
		/// </summary>
		private Trool createEvents = Trool.Both;
		private Trool createRefresh = Trool.Both;
		/// <summary>
		/// Filters on whether the action has any member changes, that is, whether Items is
		/// non-empty.
		/// </summary>
		private Trool createItems = Trool.Both;

		private bool retrieve;
		/// <summary>
		/// Yes rejects database sources, No rejects association sources; a source of any other type
		/// passes either way.
		/// </summary>
		private Trool retrieveByAssociation = Trool.Both;

		private bool change;
		private Trool changeCommit = Trool.Both;
		private Trool changeEvents = Trool.Both;
		private Trool changeRefresh = Trool.Both;
		private Trool changeItems = Trool.Both;

		private bool commit;
		private Trool commitEvents = Trool.Both;
		private Trool commitRefresh = Trool.Both;

		private bool delete;
		private Trool deleteRefresh = Trool.Both;

		private bool rollback;
		private Trool rollbackRefresh = Trool.Both;

		public FindFlowActions([NotNull] IProject project)
		{
			this.project = project;
		}

		public override void CollectControls(IGroup form)
		{
			form
				.AddSelector<IEntity>("Entity", e => CommonSelectors.SelectEntity(project, e))
				.Get(() => Entity)
				.Set(v => Entity = v);

			var actions = form.AddGroupBox("Actions");

			actions
				.AddCheckBox("Create")
				.Get(() => create)
				.Set(v => create = v);

			// Editable receives the value of create at the moment the form is built, so enabling
			// follows the checkbox only when the form is collected again.
			actions
				.AddRadioButtonsEnum<Trool>("Commit")
				.Get(() => createCommit)
				.Set(v => createCommit = v)
				.Editable(create)
				;

			// Enabled only when commit is Yes, which matches PerformQuery resetting createEvents
			// to Both in every other case.
			actions
				.AddRadioButtonsEnum<Trool>("With events")
				.Get(() => createEvents)
				.Set(v => createEvents = v)
				.Editable(create && createCommit == Trool.Yes);

			actions
				.AddRadioButtonsEnum<Trool>("Create refresh")
				.Get(() => createRefresh)
				.Set(v => createRefresh = v)
				.Editable(create)
				;

			actions
				.AddRadioButtonsEnum<Trool>("Changes")
				.Get(() => createItems)
				.Set(v => createItems = v)
				.Editable(create)
				;

			actions
				.AddCheckBox("Retrieve")
				.Get(() => retrieve)
				.Set(v => retrieve = v)
				;

			// Maps labels to Trool so that Yes means association-only and No means database-only,
			// in line with the check in FindRetrieves.
			var retrieveChoices = new KeyValueList<Trool>();
			retrieveChoices.Add("By association", Trool.Yes);
			retrieveChoices.Add("From database", Trool.No);
			retrieveChoices.Add("Both", Trool.Both);
			actions
				.AddRadioButtons("Retrieval type", retrieveChoices.Values, retrieveChoices.FindKey)
				.Get(() => retrieveByAssociation)
				.Set(v => retrieveByAssociation = v)
				.Editable(retrieve)
				;

			actions
				.AddCheckBox("Change")
				.Get(() => change)
				.Set(v => change = v);

			actions
				.AddRadioButtonsEnum<Trool>("Commit")
				.Get(() => changeCommit)
				.Set(v => changeCommit = v)
				.Editable(change)
				;

			actions
				.AddRadioButtonsEnum<Trool>("With events")
				.Get(() => changeEvents)
				.Set(v => changeEvents = v)
				.Editable(change && changeCommit == Trool.Yes);

			actions
				.AddRadioButtonsEnum<Trool>("Refresh in client")
				.Get(() => changeRefresh)
				.Set(v => changeRefresh = v)
				.Editable(change)
				;

			actions
				.AddRadioButtonsEnum<Trool>("Changes")
				.Get(() => changeItems)
				.Set(v => changeItems = v)
				.Editable(change)
				;

			actions
				.AddCheckBox("Commit object(s)")
				.Get(() => commit)
				.Set(v => commit = v);

			actions
				.AddRadioButtonsEnum<Trool>("With events")
				.Get(() => commitEvents)
				.Set(v => commitEvents = v)
				.Editable(commit)
				;

			actions
				.AddRadioButtonsEnum<Trool>("Refresh in client")
				.Get(() => commitRefresh)
				.Set(v => commitRefresh = v)
				.Editable(commit)
				;

			actions
				.AddCheckBox("Delete")
				.Get(() => delete)
				.Set(v => delete = v)
				;

			actions
				.AddRadioButtonsEnum<Trool>("Refresh in client")
				.Get(() => deleteRefresh)
				.Set(v => deleteRefresh = v)
				.Editable(delete)
				;

			actions
				.AddCheckBox("Rollback")
				.Get(() => rollback)
				.Set(v => rollback = v)
				;

			actions
				.AddRadioButtonsEnum<Trool>("Refresh in client")
				.Get(() => rollbackRefresh)
				.Set(v => rollbackRefresh = v)
				.Editable(rollback)
				;

			// Computed when the form is built: if even one kind is unchecked, the button reads
			// Select All and checks all six kinds; otherwise it unchecks them all.
			var allSelected = create && retrieve && change && commit && delete && rollback;
			var buttons = form.AddTable();
			buttons.AddColumn(1);
			buttons.AddColumn(75, true).AddButton(allSelected ? "Deselect all" : "Select All", () => CheckAll(!allSelected));
		}

		/// <summary>
		/// Sets only the six action-kind flags; the Trool filters keep their values.
		/// </summary>
		public void CheckAll(bool value)
		{
			create = value;
			retrieve = value;
			change = value;
			commit = value;
			delete = value;
			rollback = value;
		}

		public override Result ValidateSearch()
		{
			// The entity check runs first, so a form with no entity and no kinds reports only the
			// entity message.
			if (Entity == null)
				return Result.Failure("Please select a valid entity.");
			if (!create && !retrieve && !change && !commit && !delete && !rollback)
				return Result.Failure("Please select at least one action type.");
			return Result.Success();
		}

		public override FindResultSet PerformQuery()
		{
			var result = new FindResultSet("Element");
			var findResults = result.Results;

			var selectAll = Trool.Both;

			// The resets write back to the fields, so they persist and the form shows Both next
			// time. For example, with create checked, createCommit Both and createEvents No,
			// createEvents becomes Both so that committed creates are not dropped by a disabled
			// control.
			if (!create)
			{
				createCommit = createEvents = createRefresh = createItems = selectAll;
			}
			else
			{
				if (createCommit != Trool.Yes)
					createEvents = selectAll;
			}

			if (!retrieve)
			{
				retrieveByAssociation = selectAll;
			}

			if (!change)
			{
				changeCommit = changeEvents = changeRefresh = changeItems = selectAll;
			}
			else
			{
				if (changeCommit != Trool.Yes)
					changeEvents = selectAll;
			}

			if (!commit)
			{
				commitEvents = commitRefresh = selectAll;
			}

			if (!delete)
			{
				deleteRefresh = selectAll;
			}

			if (!rollback)
			{
				rollbackRefresh = selectAll;
			}

			// Each checked kind runs its own full scan of the project, and results are appended in
			// this fixed order.
			if (create)
				FindCreates(findResults);
			if (retrieve)
				FindRetrieves(findResults);
			if (change)
				FindChanges(findResults);
			if (commit)
				FindCommits(findResults);
			if (delete)
				FindDeletes(findResults);
			if (rollback)
				FindRollbacks(findResults);

			return result;
		}

		private void FindCreates(List<FindResult> findResults)
		{
			FindActions(project, findResults, delegate (MicroflowAction action)
			{
				var a = action as CreateChangeAction;

				return a != null && ValidCreateAction(a, a.VariableName, a.Commit, a.RefreshInClient, a.Items.Any());
			});
		}

		/// <summary>
		/// Filters run in order and the first mismatch returns false. For example, createCommit Yes
		/// with commitType No fails the first test before the variable is looked up.
		/// </summary>
		private bool ValidCreateAction(MicroflowAction createAction, string variableName, CommitEnum commitType, bool refreshInClient, bool hasItems)
		{
			if (createCommit == Trool.No && commitType != CommitEnum.No || createCommit == Trool.Yes && commitType == CommitEnum.No)
				return false;
			if (createEvents == Trool.Yes && commitType != CommitEnum.Yes || createEvents == Trool.No && commitType == CommitEnum.Yes)
				return false;
			if (createRefresh == Trool.No && refreshInClient || createRefresh == Trool.Yes && !refreshInClient)
				return false;
			if (createItems == Trool.No && hasItems || createItems == Trool.Yes && !hasItems)
				return false;

			// The variable is looked up by name in the action's own microflow; if it is not found,
			// the action is not a match.
			var createVariable = createAction.GetMicroflow().FindVariable(variableName);
			if (createVariable == null)
				return false;

			return TypeMatchesEntity(createVariable.DataType, Entity);
		}

		private void FindRetrieves(List<FindResult> findResults)
		{
			FindActions(project, findResults, delegate (MicroflowAction action)
			{
				var retrieve = action as RetrieveAction;
				if (retrieve == null)
					return false;

				// Sources that are neither association nor database sources are only excluded by
				// neither setting.
				if (retrieveByAssociation == Trool.No && retrieve.RetrieveSource is AssociationRetrieveSource || retrieveByAssociation == Trool.Yes && retrieve.RetrieveSource is DatabaseRetrieveSource)
					return false;

				// The output variable's type decides the entity, so a retrieve that returns a list
				// of a specialization also matches.
				var retrieveVariable = retrieve.GetMicroflow().FindVariable(retrieve.VariableName);
				if (retrieveVariable == null)
					return false;

				return TypeMatchesEntity(retrieveVariable.DataType, Entity);
			});
		}

		private void FindChanges(List<FindResult> findResults)
		{
			FindActions(project, findResults, delegate (MicroflowAction action)
			{
				var change = action as ChangeAction;
				if (change == null)
					return false;

				// Same commit and events rules as for creates, applied to the ChangeAction's own
				// Commit value.
				if (changeCommit == Trool.No && change.Commit != CommitEnum.No || changeCommit == Trool.Yes && change.Commit == CommitEnum.No)
					return false;
				if (changeEvents == Trool.Yes && change.Commit != CommitEnum.Yes || changeEvents == Trool.No && change.Commit == CommitEnum.Yes)
					return false;
				if (changeRefresh == Trool.No && change.RefreshInClient || changeRefresh == Trool.Yes && !change.RefreshInClient)
					return false;

				var hasItems = change.Items.Any();
				if (changeItems == Trool.No && hasItems || changeItems == Trool.Yes && !hasItems)
					return false;

				var changeVariable = change.GetMicroflow().FindVariable(change.ChangeVariableName);
				if (changeVariable == null)
					return false;

				// Requires an object variable; a list variable is rejected here even though
				// TypeMatchesEntity would accept it.
				return changeVariable.DataType.IsObject && TypeMatchesEntity(changeVariable.DataType, Entity);
			});
		}

		private void FindCommits(List<FindResult> findResults)
		{
			FindActions(project, findResults, delegate (MicroflowAction action)
			{
				var commit = action as CommitAction;
				if (commit == null)
					return false;

				// Unlike create and change, the events filter reads the WithEvents flag directly
				// rather than deriving it from a CommitEnum value.
				if (commitEvents == Trool.No && commit.WithEvents || commitEvents == Trool.Yes && !commit.WithEvents)
					return false;
				if (commitRefresh == Trool.No && commit.RefreshInClient || commitRefresh == Trool.Yes && !commit.RefreshInClient)
					return false;

				var commitVariable = commit.GetMicroflow().FindVariable(commit.CommitVariableName);
				if (commitVariable == null)
					return false;

				// Accepts both a single object and a list of objects.
				return commitVariable.DataType.IsObjectOrList && TypeMatchesEntity(commitVariable.DataType, Entity);
			});
		}

		private void FindDeletes(List<FindResult> findResults)
		{
			FindActions(project, findResults, delegate (MicroflowAction action)
			{
				var delete = action as DeleteAction;
				if (delete == null)
					return false;

				// Delete has only the refresh filter; everything else depends on the variable's
				// entity.
				if (deleteRefresh == Trool.No && delete.RefreshInClient || deleteRefresh == Trool.Yes && !delete.RefreshInClient)
					return false;

				var deleteVariable = delete.GetMicroflow().FindVariable(delete.DeleteVariableName);
				if (deleteVariable == null)
					return false;

				return TypeMatchesEntity(deleteVariable.DataType, Entity);
			});
		}

		private void FindRollbacks(List<FindResult> findResults)
		{
			FindActions(project, findResults, delegate (MicroflowAction action)
			{
				var rollback = action as RollbackAction;
				if (rollback == null)
					return false;

				// Rollback, like delete, filters only on refresh in client before the entity
				// check.
				if (rollbackRefresh == Trool.No && rollback.RefreshInClient || rollbackRefresh == Trool.Yes && !rollback.RefreshInClient)
					return false;

				var rollbackVariable = rollback.GetMicroflow().FindVariable(rollback.RollbackVariableName);
				if (rollbackVariable == null)
					return false;

				return TypeMatchesEntity(rollbackVariable.DataType, Entity);
			});
		}

		/// <summary>
		/// Returns false for non-object, non-list types and for an entity id that cannot be
		/// resolved. Otherwise the result depends only on IsSpecializationOf against the selected
		/// entity.
		/// </summary>
		private static bool TypeMatchesEntity(DataType type, IEntity entity)
		{
			if (!type.IsObject && !type.IsList)
				return false;

			var varEntity = IdentifierUtil.Resolve<IEntity>(type.EntityId, entity);
			if (varEntity == null)
				return false;
			return varEntity.IsSpecializationOf(entity);
		}

		/// <summary>
		/// Walks every MicroflowBase document in AppStoreAndUser modules and every ActionActivity
		/// inside it, and tests the predicate against the activity's Action. Each match becomes a
		/// FindResult holding the document, the activity and its type-and-name description. ToArray
		/// completes the query before anything is appended to the list.
		/// </summary>
		private static void FindActions(IProject project, List<FindResult> findResults, Predicate<MicroflowAction> predicate)
		{
			findResults.AddRange(
				(from m in project.GetModules(ModuleCategory.AppStoreAndUser)
				 from microflow in m.GetDocuments<MicroflowBase>()
				 from actionActivity in microflow.GetAll<ActionActivity>()
				 where predicate(actionActivity.Action)
				 select new FindResult(microflow, actionActivity, Description.TypeAndName(actionActivity))).ToArray());
		}
	}
}

/*
 * Base for actions that assign values to members of an object. It keeps a list of ChangeActionItem
 * entries plus commit and refresh-in-client settings, each in an undo-aware field created by the
 * constructor. Subclasses supply the Entity, which drives the commit check in Check and the event
 * handlers found through MicroflowActionUtil. OnPostInsert adjusts settings for nanoflows, and
 * CopySettings carries all three into a new action.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.Microflows.Actions
{
	[ModelClass("Microflows", "ChangeItemsAction", SdkName = "Microflows$ChangeMembersAction")]
	public abstract class ChangeItemsAction : MicroflowAction, IUseVariable, ICommitAction, IRefreshInClient
	{
		public const bool DEFAULT_REFRESH_IN_CLIENT = false;

		public const CommitEnum DEFAULT_COMMIT = CommitEnum.No;

		private readonly UndoAwareList<ChangeActionItem> items;

		/// <summary>
		/// The ModelProperty attribute sits on this private view of the raw list. Code that edits
		/// items goes through the WrapWithDo wrapper returned by Items.
		/// </summary>
		[ModelProperty("Items", RetentionType.Modified, SdkName = "items")]
		private IList<ChangeActionItem> ItemsStorage => items;

		public IList<ChangeActionItem> Items => items.WrapWithDo();

		private readonly UndoAware<bool> _refreshInClient;

		[ModelProperty("RefreshInClient", RetentionType.Modified, SdkName = "refreshInClient")]
		public bool RefreshInClient { get => _refreshInClient.Value; set => _refreshInClient.Value = value; }
		
		/// <summary>
		/// May be null; then Check skips the commit test and no event handlers are computed.
		/// </summary>
		[CanBeNull]
		public abstract IEntity Entity { get; }

		public override void Check(IProblems problems)
		{
			base.Check(problems);
			
			if (Entity != null)
			{
				var result = Entity.Capabilities.CanCommit;
				// Reported only when the action commits, that is, when Commit is anything but No.
				if (result.Failed && Commit != CommitEnum.No)
				{
					problems.AddError(ProblemDescriptions.CE1061__ENTITY_CANNOT_BE_COMMITTED(Entity.Name, result.ErrorMessage)).At(this);
				}
			}

			foreach(ChangeActionItem item in Items)
			{
				item.Check(problems);
			}
		}

		public override LocalizableString GetCaption()
		{
			if (Entity == null)
			{
				return Localizations.I18nWithContext("Create", LocalizationContext);
			}
			if (!Items.Any())
			{
				return Localizations.I18nWithContext("Create {0}", LocalizationContext, Entity.Name);
			}
			return Localizations.I18nWithContext("Create {0} ({1})", LocalizationContext, Entity.Name, string.Join(", ", Items.Select(GetMemberName)));
		}

		public override void OnPostInsert()
		{
			base.OnPostInsert();

			// Nanoflows get Yes in place of YesWithoutEvents and always refresh in the client.
			// Microflow settings are left untouched.
			if (GetDocument() is Nanoflow)
			{
				if (Commit == CommitEnum.YesWithoutEvents)
				{
					Commit = CommitEnum.Yes;
				}
				RefreshInClient = true;
			}
		}

		protected override IEnumerable<EventHandler> ComputeApplicableEventHandlers()
		{
			return MicroflowActionUtil.ComputeApplicableEventHandlers(GetEventTypes().ToList(), Entity);
		}

		private static string GetMemberName(ChangeActionItem item)
		{
			if (item.AttributeId != null)
			{
				return item.AttributeId.Name;
			}
			else
			{
				return item.AssociationId.Name;
			}
		}

		/// <summary>
		/// Rename variables in microflow action
		/// </summary>
		/// <param name="oldName">old name of the variable</param>
		/// <param name="newName">new name of the variable</param>
		public virtual void RenameVariable(string oldName, string newName)
		{
			foreach (ChangeActionItem item in Items)
			{
				item.RenameVariable(oldName, newName);
			}
		}

		public IList<string> GetUsedVariables()
		{
			return Items.SelectMany(item => item.GetUsedVariables()).ToList();
		}

		/// <summary>
		/// In a nanoflow the effect comes from a plain commit; elsewhere it comes from the refresh
		/// flag. Example: a microflow with Commit Yes and RefreshInClient false reports no client
		/// side effect. The interface property returns this computed value, not the stored flag.
		/// </summary>
		public override bool HasClientSideEffect => GetDocument() is Nanoflow ? Commit == CommitEnum.Yes : RefreshInClient;
		bool IRefreshInClient.RefreshInClient => HasClientSideEffect;

		protected virtual IEnumerable<EventType> GetEventTypes()
		{
			// Only a plain commit raises the Commit event. YesWithoutEvents and No yield none, so
			// no handlers apply.
			switch (Commit)
			{
				case CommitEnum.Yes:
				{
					var result = ObjectUtil.Singleton(EventType.Commit);
					return result;
				}
				default:
					return Enumerable.Empty<EventType>();
			}
		}

		public override void CopySettings(ICopier copier, MicroflowAction newAction)
		{
			base.CopySettings(copier, newAction);

			if (newAction is ChangeItemsAction newChangeObjectAction)
			{
				newChangeObjectAction.Commit = Commit;
				newChangeObjectAction.RefreshInClient = RefreshInClient;
				// Clearing first drops items the target already held. Each item is then copied
				// with the new action as its owner.
				newChangeObjectAction.items.Clear();
				foreach (ChangeActionItem item in items)
				{
					newChangeObjectAction.items.Add(copier.MakeCopy(item, newChangeObjectAction));
				}
			}
		}

		private readonly UndoAware<CommitEnum> _commit;

		[ModelProperty("Commit", RetentionType.Modified, SdkName="commit")]
		public CommitEnum Commit { get => _commit.Value; set => _commit.Value = value; }
		
		protected ChangeItemsAction(ActionActivity container) : base(container)
		{
			// All undo-aware fields are created here, before any property reads them. The defaults
			// are no refresh and no commit.
			items = new UndoAwareList<ChangeActionItem>(this);
			_refreshInClient = new UndoAware<bool>(this, DEFAULT_REFRESH_IN_CLIENT);
			_commit = new UndoAware<CommitEnum>(this, DEFAULT_COMMIT);
		}
	}
}

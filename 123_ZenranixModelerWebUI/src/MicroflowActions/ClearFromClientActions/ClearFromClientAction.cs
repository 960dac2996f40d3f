using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.WebUI.MicroflowActions.ClearFromClientActions
{
	/// <summary>
	/// Represents a page action which clears objects of a specific entity from the client.
	/// </summary>
	[ModelClass("Microflows", "ClearFromClientAction", SdkName = "Microflows$ClearFromClientAction")]
	[UIName("Clear from device")]
	[AllowedFlows(AllowedIn.Nanoflows)]
	public sealed class ClearFromClientAction : MicroflowAction, IRemovesVariablesFromScope, IHasUsages
	{
		private readonly UndoAware<EntityIdentifier> _entityId;

		/// <summary>
		/// Null while no entity is chosen; otherwise the identifier is resolved against the
		/// container.
		/// </summary>
		public IEntity Entity => EntityId?.Resolve(Container);

		public override string GetCaption()
		{
			// The caption shows the full entity name once one is set, and otherwise falls back to
			// the base caption.
			return string.IsNullOrEmpty(EntityId?.FullName) ? base.GetCaption() : Localizations.I18nWithContext("Clear from device {0}", "Microflow activity", EntityId.FullName);
		}

		/// <inheritdoc/>
		public override void Check(IProblems problems)
		{
			base.Check(problems);

			// An empty entity is reported before persistability, and the else keeps Entity from
			// being read while the identifier is null.
			if (EntityId == null)
			{
				problems.AddError(ProblemDescriptions.CE2009__ENTITY_PROPERTY_REQUIRED).At(this);
			}
			else if (!Entity.Persistable)
			{
				problems.AddError(ProblemDescriptions.CE2010__ENTITY_PROPERTY_MUST_BE_PERSISTABLE_ENTITY(EntityId.FullName)).At(this);
			}
		}

		/// <summary>
		/// Lists the scope variables whose entity matches the selected one, meaning the variables
		/// this action takes out of scope.
		/// </summary>
		public List<Variable> Variables => Container.ScopeVariables.Where(variable => variable.DataType.EntityId == EntityId).ToList();

		/// <inheritdoc/>
		public override string GetHelpPageName()
		{
			return "clear-from-device";
		}

		public ClearFromClientAction(ActionActivity container)
			: base(container)
		{
			// Starts with no entity, which matches the property being optional and which Check
			// reports as an error.
			_entityId = new UndoAware<EntityIdentifier>(this, null);
		}

		/// <summary>
		/// The entity of which object are removed from the client's memory.
		/// </summary>
		[ModelProperty("Entity", RetentionType.Parser, SdkName = "entity", Optional = true)]
		public EntityIdentifier EntityId
		{
			get
			{
				return _entityId.Value;
			}
			set
			{
				_entityId.Value = value;
			}
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// The entity is recorded as a usage so references to it can be found and followed,
			// under the property name Entity.
			addUsage(this, EntityId, "Entity");
		}
	}
}

/*
 * An argument value that names an entity directly rather than through an expression. It counts as
 * filled in once an entity is set, and GetEntityId returns that entity without using the context.
 * Because it refers to no variables, postprocessing, renaming, the used-variable list and checking
 * do nothing. Its expression form is the entity identifier in single quotes, and CollectUsages
 * reports the entity as a usage.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;

// ReSharper disable once CheckNamespace
namespace Zenranix.Modeler.CodeActions
{
	[ModelClass("Microflows", "EntityTypeCodeActionParameterValue", SdkName = "Microflows$EntityTypeCodeActionParameterValue", OldQualifiedNames = new [] { "Microflows$EntityTypeJavaActionParameterValue" })]
	public sealed class EntityTypeCodeActionParameterValue : ExpressionBasedCodeActionParameterValue, IHasUsages
	{
		private readonly UndoAware<EntityIdentifier> _entityId;

		public override bool IsFilledIn => EntityId != null;

		public override void Postprocess(IMicroflowExpressionContext context)
		{
		}

		public override EntityIdentifier GetEntityId(IMicroflowExpressionContext context)
		{
			return EntityId;
		}

		public override IEnumerable<string> GetUsedVariables()
		{
			return Enumerable.Empty<string>();
		}

		public override void RenameVariable(string oldName, string newName)
		{
		}

	    public override void Check(IProblems problems, string parameterText)
	    {
	    }

		public override MicroflowExpression GetValueExpression()
		{
			// The identifier is wrapped in single quotes to form a string literal expression.
			return MicroflowExpression.FromString($"'{EntityId}'");
		}

		public EntityTypeCodeActionParameterValue(CodeActionParameterMapping container)
			: base(container)
		{
			// Starts without an entity, so IsFilledIn is false until EntityId is set.
			_entityId = new UndoAware<EntityIdentifier>(this, null);
		}

		[ModelProperty("Entity", RetentionType.Default, SdkName = "entity", Optional = true)]
		public EntityIdentifier EntityId
		{
			get => _entityId.Value;
			set => _entityId.Value = value;
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// Relevant to the user (the default), so the entity reference counts as a real usage of that entity.
			addUsage(this, EntityId, "Entity");
		}
	}
}

/*
 * Stores a Java action parameter value that names an entity directly instead of through an
 * expression. It references no variables, so postprocessing, renaming and checking do nothing. At
 * runtime the identifier becomes a quoted string-literal expression. The identifier is held
 * undo-aware and starts as null, so the value is not filled in until an entity is set.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.JavaActions.CallActions
{
	[ModelClass("Microflows", "EntityTypeJavaActionParameterValue")]
	public sealed class EntityTypeJavaActionParameterValue : JavaActionParameterValue, IHasUsages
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

		public override void Check(IProblemsInfo problems, string parameterText)
		{
		}

		public override MicroflowExpression GetRuntimeArgument()
		{
			// The identifier is wrapped in single quotes to form a string literal; if EntityId is
			// null, string.Format inserts an empty string, which gives "''".
			return MicroflowExpression.FromString(string.Format("'{0}'", EntityId));
		}

		public EntityTypeJavaActionParameterValue([NotNull] JavaActionParameterMapping container)
			: base(container)
		{
			_entityId = new UndoAware<EntityIdentifier>(this, null);
		}

		[ModelProperty("Entity", RetentionType.Included)]
		public EntityIdentifier EntityId
		{
			get { return _entityId.Value; }
			set { _entityId.Value = value; }
		}

		public void CollectUsages(UsagesInfo usages)
		{
			// The entity is recorded under the property name "Entity" on every call, including
			// when EntityId is null.
			usages.AddUsage(this, EntityId, "Entity");
		}
	}
}

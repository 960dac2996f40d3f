/*
 * Stores a Java action parameter value that names a microflow. It uses no variables and has no
 * entity, so postprocessing, renaming and checking do nothing, and GetEntityId returns null. At
 * runtime the microflow identifier is passed as a quoted string-literal expression. The identifier
 * is held undo-aware and starts as null, so the value is not filled in until a microflow is
 * chosen.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.JavaActions.CallActions
{
	[ModelClass("Microflows", "MicroflowJavaActionParameterValue")]
	public sealed class MicroflowJavaActionParameterValue : JavaActionParameterValue, IHasUsages
	{
		private readonly UndoAware<MicroflowIdentifier> _microflowId;

		public override bool IsFilledIn
		{
			get { return MicroflowId != null; }
		}

		public override void Postprocess(IMicroflowExpressionContext context)
		{
		}

		public override EntityIdentifier GetEntityId(IMicroflowExpressionContext context)
		{
			// A microflow reference never has an entity type, whatever the context.
			return null;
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
			// The identifier is wrapped in single quotes; a null MicroflowId formats as an empty
			// string, which gives "''".
			return MicroflowExpression.FromString(string.Format("'{0}'", MicroflowId));
		}

		public MicroflowJavaActionParameterValue([NotNull] JavaActionParameterMapping container)
			: base(container)
		{
			_microflowId = new UndoAware<MicroflowIdentifier>(this, null);
		}

		[ModelProperty("Microflow", RetentionType.Included)]
		public MicroflowIdentifier MicroflowId
		{
			get { return _microflowId.Value; }
			set { _microflowId.Value = value; }
		}

		public void CollectUsages(UsagesInfo usages)
		{
			// The microflow is recorded under the property name "Microflow" on every call, even
			// while it is null.
			usages.AddUsage(this, MicroflowId, "Microflow");
		}
	}
}

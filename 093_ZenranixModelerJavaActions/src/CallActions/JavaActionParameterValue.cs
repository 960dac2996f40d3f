/*
 * Abstract base for a value mapped to one Java action parameter, owned by a
 * JavaActionParameterMapping. Each subclass decides what counts as filled in, which variables it
 * references, how renames and checks apply, and which microflow expression stands for it at
 * runtime.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.JavaActions.CallActions
{
	[ModelClass("Microflows", "JavaActionParameterValue")]
	public abstract class JavaActionParameterValue : DocumentObject<JavaActionParameterMapping>
	{
		public abstract bool IsFilledIn { get; }
		public abstract void Postprocess(IMicroflowExpressionContext context);

		/// <summary>
		/// May return null when the value carries no entity.
		/// </summary>
		[CanBeNull]
		public abstract EntityIdentifier GetEntityId(IMicroflowExpressionContext context);

		public abstract IEnumerable<string> GetUsedVariables();
		public abstract void RenameVariable(string oldName, string newName);
		public abstract void Check(IProblemsInfo problems, string parameterText);
		/// <summary>
		/// Subclasses either return their stored expression or build a literal from an identifier.
		/// </summary>
		public abstract MicroflowExpression GetRuntimeArgument();

		protected JavaActionParameterValue([NotNull] JavaActionParameterMapping container) : base(container)
		{
		}
	}
}

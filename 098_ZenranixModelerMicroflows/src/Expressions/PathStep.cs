using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Parsers;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;
using TextRange = Zenranix.Modeler.Utility.Expressions.TextRange;

namespace Zenranix.Modeler.Microflows.Expressions
{
	/// <summary>
	/// One step of a member path after a variable. It is postprocessed and checked against the
	/// entity of the object that comes before it.
	/// </summary>
	public abstract class PathStep : IParsedNode
	{
		/// <summary>
		/// The text range to where this node refers to in the expression.
		/// </summary>
		public TextRange Range { get; set; }

		/// <summary>
		/// Receives the entity that the preceding part of the path resolves to.
		/// </summary>
		internal abstract void Postprocess(IEntity entity);

		internal abstract void CollectIdentifiers(List<Identifier> identifiers);

		/// <summary>
		/// Performs validation and type checking.
		/// </summary>
		internal abstract DataType Check(IMicroflowExpressionContext context, [NotNull] IEntity contextEntity, ErrorCollection errors);

		[PublicAPI]
		public abstract override string ToString();
	}
}

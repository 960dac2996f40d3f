using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
	/// <summary>
	/// One step in a member path following a variable, such as an attribute or an association.
	/// </summary>
	public abstract class PathStep
	{
		internal TextRange Range { get; set; }
		internal IPathStepContext ParentContext { get; set; }

		internal abstract void Postprocess(IEntity entity);
		internal abstract void CollectIdentifiers(List<Identifier> identifiers);
		/// <summary>
		/// contextEntity is the entity the step is resolved against and must not be null.
		/// </summary>
		internal abstract DataType Check(IMicroflowExpressionContext context, [NotNull] IEntity contextEntity, ErrorCollection errors);

		/// <summary>
		/// This ToString method MUST generate a path which can be used for 
		/// expression text. E.g., a link should be Order/Customer, not Customer)
		/// </summary>
		[PublicAPI]
		public abstract override string ToString();
	}
}

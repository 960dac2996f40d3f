/*
 * Wraps one XPath step chain as an expression and forwards postprocessing, identifier collection,
 * checking and printing to that path.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.XPathConstraints
{
	public class LocationPath : Expr
	{
		public LocationPath(XPathStep path)
		{
			this.Path = path;
		}

		public XPathStep Path { get; private set; }

		internal override void Postprocess(IXPathConstraintContext context)
		{
			Path.Postprocess(context);
		}

		internal override void CollectIdentifiers(List<Identifier> identifiers)
		{
			this.Path.CollectIdentifiers(identifiers);
		}

		/// <summary>
		/// Errors are reported into the collection before the path's Type is read, so the returned
		/// type reflects the checked path.
		/// </summary>
		public override DataType Check(IXPathConstraintContext context, ErrorCollection errors)
		{
			Path.CheckForErrors(context, errors);
			return Path.Type;
		}

		/// <summary>
		/// The path is not exposed as a child expression, so walks over GetChildren stop at this
		/// node.
		/// </summary>
		internal override IEnumerable<Expr> GetChildren()
		{
			yield break;
		}

		public override TResult Accept<TResult>(IExprVisitor<TResult> visitor)
		{
			return visitor.Visit(this);
		}

		public override string ToString()
		{
			return this.Path.ToString();
		}
	}
}

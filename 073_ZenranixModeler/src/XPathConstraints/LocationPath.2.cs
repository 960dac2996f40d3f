using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.XPathConstraints
{
	/// <summary>
	/// Represents a location path.
	/// </summary>
	public class LocationPath : Expr
	{
		private readonly XPathStep path;

		/// <summary>
		/// Initializes a new instance of <see cref="LocationPath"/>.
		/// </summary>
		/// <param name="path"></param>
		internal LocationPath(XPathStep path)
		{
			this.path = path;
		}

		/// <summary>
		/// Gets the path component of this location path.
		/// </summary>
		public XPathStep Path
		{
			get { return this.path; }
		}

		internal override void Postprocess(IXPathConstraintContext context)
		{
			this.path.Postprocess(context);
		}

		internal override void CollectIdentifiers(List<Identifier> identifiers)
		{
			this.path.CollectIdentifiers(identifiers);
		}

		/// <summary>
		/// The path stores its type when CheckForErrors runs, so Type is read only after that call.
		/// </summary>
		public override DataType Check(IXPathConstraintContext context, ErrorCollection errors)
		{
			this.path.CheckForErrors(context, errors);
			return this.path.Type;
		}

		/// <summary>
		/// A path's steps are not exposed as child expressions, so a walk over children does not
		/// descend into them.
		/// </summary>
		internal override IEnumerable<Expr> GetChildren()
		{
			return Enumerable.Empty<Expr>();
		}

		public override TResult Accept<TResult>(IExprVisitor<TResult> visitor)
		{
			return visitor.Visit(this);
		}
	}
}

using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.XPathConstraints
{
	/// <summary>
	/// Represents a single step in a location path.
	/// </summary>
	public abstract class XPathStep
	{
		private TextRange range;

		/// <summary>
		/// Gets the next step in this location path.
		/// </summary>
		public abstract XPathStep NextStep { get; }

		/// <summary>
		/// Gets the result type of this step.
		/// </summary>
		public abstract DataType Type { get; }

		internal abstract void Postprocess(IXPathConstraintContext context);

		internal abstract void CollectIdentifiers(List<Identifier> identifiers);

		internal abstract void CheckForErrors(IXPathConstraintContext context, ErrorCollection errors);

		internal TextRange Range
		{
			get { return this.range; }
			set { this.range = value; }
		}

		internal XPathStep LastStep
		{
			get
			{
				// This walks NextStep to the end, and a step with no successor returns itself.
				XPathStep last = this;
				while (last.NextStep != null)
					last = last.NextStep;

				return last;
			}
		}
	}
}

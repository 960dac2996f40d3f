/*
 * Looks up a variable by name in an XPath context, and defines the name-and-type pair that
 * describes one variable.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.XPathConstraints
{
	public static class XPathConstraintExtensions
	{
	    public static Option<XPathVariable> FindVariable(this IXPathConstraintContext context, string name)
	    {
	        // Names are compared with case-sensitive string equality; when nothing matches, the
	        // null default is passed to Option.From.
	        return Option.From(context.Variables.SingleOrDefaultSafe(x => x.Name == name, null));
	    }
    }
	
	public class XPathVariable
	{
		private readonly string name;
		private readonly Zenranix.Modeler.Common.DataType type;

		public XPathVariable(string name, Zenranix.Modeler.Common.DataType type)
		{
			// Only the name is checked; the type is stored as given.
			if (name == null)
				throw new ArgumentNullException("name");
			this.name = name;
			this.type = type;
		}

		public string Name
		{
			get { return name; }
		}

		public Zenranix.Modeler.Common.DataType Type
		{
			get { return type; }
		}
	}
}

/*
 * Abstract base for sources in a FROM clause. It keeps the scope given to PostProcess and, on
 * request, defines its alias and its columns in a scope.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
	public abstract class FromElement : OqlObject
	{
		private OqlScope scope;

		internal FromElement()
		{
			scope = null;
		}

		internal OqlScope Scope
		{
			get { return scope; }
		}

		internal virtual void PostProcess(OqlQueryContext context, OqlScope scope)
		{
			// Scope stays null until this runs.
			this.scope = scope;
		}

		internal virtual void AddToScope(IHasContext context, OqlScope oqlScope)
		{
			// A source without an alias contributes only its columns, each defined under its own
			// name.
			if(Alias != null)
			{
				oqlScope.Define(Alias, this);
			}

			foreach(OqlColumn column in GetColumns(context))
			{
				oqlScope.Define(column.Name, column);
			}
		}

		internal abstract void CollectIdentifiers(List<Identifier> identifiers);

		internal abstract void CheckForErrors(IHasContext context, ErrorCollection errors);

		internal abstract List<OqlColumn> GetColumns(IHasContext context);
	}
}

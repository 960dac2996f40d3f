/*
 * Abstract base for a source in a FROM clause. It can register its alias and columns in a scope,
 * and it remembers the scope it was post-processed in.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast
{
    public abstract class FromElement : OqlObject
    {
        internal FromElement()
        {
            Scope = null;
        }

        /// <summary>
        /// Null until PostProcess runs, then the scope passed to it.
        /// </summary>
        internal OqlScope Scope { get; private set; }

        internal abstract void CollectIdentifiers(List<Identifier> identifiers);

        internal override List<OqlAstNode> GetChildren()
        {
            return new List<OqlAstNode>();
        }

        internal virtual void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            Scope = scope;
        }

        internal virtual void AddToScope(IHasContext context, OqlScope oqlScope)
        {
            // The alias, when present, is defined as this element, then each column from
            // GetColumns is defined under its own name. With no alias, only the columns are
            // defined.
            if (Alias != null)
            {
                oqlScope.Define(Alias, this);
            }

            foreach (OqlColumn column in GetColumns(context))
            {
                oqlScope.Define(column.Name, column);
            }
        }

        public abstract IEnumerable<OqlColumn> GetColumns(IHasContext context);

        internal virtual void CheckForErrors(OqlQueryContext context, ErrorCollection errors)
        {
            // A null alias is not checked, and any alias containing '.' is reported at AliasRange.
            if (Alias != null && Alias.Contains('.'))
            {
                errors.LegacyAddError(Localizations.I18n("Alias '{0}' contains a dot and is invalid.", Alias), AliasRange);
            }
        }
    }
}

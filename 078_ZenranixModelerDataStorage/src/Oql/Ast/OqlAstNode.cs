/*
 * Base for OQL syntax-tree nodes, holding the source text range that error messages are reported
 * against.
 */
using Antlr.Runtime;
using Zenranix.Modeler.Utility.Expressions;
using System;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
    public abstract class OqlAstNode
    {
        private TextRange range;

        internal TextRange Range
        {
            get
            {
                return this.range;
            }
            set
            {
                this.range = value;
            }
        }
        internal static string GetTokenText(IToken token)
        {
            // Removes every double quote, so a token "Sales" gives Sales.
            return token.Text.Replace("\"", "");
        }
    }
}

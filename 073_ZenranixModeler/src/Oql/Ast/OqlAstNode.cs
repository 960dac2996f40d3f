/*
 * Base for OQL syntax tree nodes: each has a source range and lists its children. The shared
 * helper removes every double quote from a token's text, so a quoted Name becomes Name.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Parsers;
using Zenranix.Modeler.Utility.Expressions;


namespace Zenranix.Modeler.Oql.Ast
{
    public abstract class OqlAstNode : IParsedNode
    {
        public TextRange Range { get; set; }

        internal abstract List<OqlAstNode> GetChildren();

        // Common helper methods
        #region Common helper methods

        internal static string GetTokenText(ITextToken token)
        {
            return token.Text.Replace("\"", "");
        }
        
        #endregion
    }
}

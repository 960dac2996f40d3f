/*
 * Base for query parts that can carry an alias, exposing the alias token's text and the text range
 * that token occupies.
 */
using Antlr.Runtime;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
    public abstract class OqlObject : OqlAstNode
    {
        private IToken aliasToken;

        protected OqlObject()
        {
            this.aliasToken = null;
        }
        internal IToken AliasToken
        {
            get
            {
                return this.aliasToken;
            }
            set
            {
                this.aliasToken = value;
            }
        }
        internal TextRange AliasRange
        {
            get
            {
                if (this.aliasToken == null)
                {
                    // No alias yields an empty range rather than null, just as Alias yields null.
                    return TextRange.Empty;
                }
                // The range is built from the token's line, its start column and the length of its
                // text.
                return new TextRange(this.aliasToken.Line, this.aliasToken.CharPositionInLine, this.aliasToken.Text.Length);
            }
        }
        internal string Alias
        {
            get
            {
                if (this.aliasToken != null)
                {
                    return this.aliasToken.Text;
                }
                return null;
            }
        }
    }
}

using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast
{
    public abstract class OqlObject : OqlAstNode
    {
        public ITextToken AliasToken
        {
            set
            {
                // A null token sets the range to TextRange.Empty and the alias to null.
                AliasRange = value == null ? TextRange.Empty : new TextRange(value.Line, value.Column, value.Text.Length);
                Alias = value?.Text;
            }
        }
        
        public TextRange AliasRange { get; set; }

        public string Alias { get; set; }
    }
}

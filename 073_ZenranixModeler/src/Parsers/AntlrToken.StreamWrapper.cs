/*
 * Adapts an ANTLR CommonTokenStream to the ITextTokenStream interface; the class is private and
 * nested in the static partial AntlrToken, so only code of that class can create it. Enumeration
 * converts each ANTLR token through AntlrToken.From and drops tokens whose type is end-of-file,
 * while GetText reads directly from the wrapped stream.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr4.Runtime;
using Zenranix.Common;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Parsers
{
    public static partial class AntlrToken
    {
        private class Antlr4TokenStreamWrapper : ITextTokenStream
        {
            private readonly CommonTokenStream stream;

            public Antlr4TokenStreamWrapper(CommonTokenStream stream)
            {
                this.stream = stream;
            }

            public IEnumerable<ITextToken> Tokens
            { 
                // Nothing is cached: each access calls GetTokens again and converts every token
                // anew, so enumerating twice repeats the work.
                get { return stream.GetTokens().Select(AntlrToken.From).Where(t => t.Type != TokenConstants.EOF); }                                    
            }

            public IEnumerator<ITextToken> GetEnumerator() => Tokens.GetEnumerator();

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

            /// <summary>
            /// Justs returns a string obtained from concatenate all the token texts.
            /// </summary>
            /// <returns>Concatenation of the token texts.</returns>
            public string GetText()
            {
                // The text comes from the ANTLR stream itself, not from the filtered Tokens
                // sequence above.
                return stream.GetText();
            }
        }
    }
}

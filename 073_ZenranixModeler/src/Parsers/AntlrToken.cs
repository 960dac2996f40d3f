/*
 * Adapts ANTLR tokens and token streams to the modeler's ITextToken and ITextTokenStream
 * interfaces. Antlr4TokenWrapper forwards reads to the wrapped token and lets writes through only
 * for writable tokens. Stream.From wraps a CommonTokenStream, and when given a token source it
 * first fills the stream so the whole input is lexed at that call.
 */
using System;
using Antlr4.Runtime;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

#nullable enable

namespace Zenranix.Modeler.Parsers
{
    public static partial class AntlrToken
    {
        public class Antlr4TokenWrapper : ITextToken
        {
            private readonly IToken token;

            public Antlr4TokenWrapper(IToken token)
            {
                this.token = token;
            }


            public int Type => token.Type;

            public int Line => token.Line;

            public int Column => token.Column;

            public string Text
            {
                get => token.Text;
                set => ChangeText(value);
            }

            /// <summary>
            /// Setting Text throws unless the wrapped token implements IWritableToken; ANTLR's
            /// CommonToken implements it.
            /// </summary>
            private void ChangeText(string newText)
            {
                if (token is IWritableToken writableToken)
                {
                    writableToken.Text = newText;
                }
                else
                {
                    throw new Exception("ANTLR token does not support writing");
                }
            }
        }

        public static ITextToken From(this IToken token) => new Antlr4TokenWrapper(token);

        public static class Stream
        {
            public static ITextTokenStream From(ITokenSource stream)
            {
                var commonStream = new CommonTokenStream(stream);
                // Fill reads tokens up to EOF immediately, so lexing work and lexer errors happen
                // here and not on later access.
                commonStream.Fill();
                return From(commonStream);
            }

            public static ITextTokenStream From(CommonTokenStream stream) => new Antlr4TokenStreamWrapper(stream);
        }

    }
}

/*
 * Entry points for lexing and parsing OQL text. Both pass OQL-specific lexer and parser factories
 * to the shared ASTBuilder helpers. ParseOqlQuery also wraps the caller's listener in an
 * OqlParserListener and maps the result to its UnionQuery. A nested describer maps the grammar's
 * token types to display names and categories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr4.Runtime;
using Zenranix.Modeler.Oql.Ast;
using Zenranix.Modeler.Parsers;
using Zenranix.Modeler.Utility.Expressions;
using MoreLinq;

namespace Zenranix.Modeler.Oql.Parser
{
    public class OqlParser
    {
        public static ITextTokenStream ParseTokenStream(string text)
        {
            static Lexer createLexer(ICharStream src) => new OQLGrammarLexer(src);
            return ASTBuilder.ParseTokenStream(text, createLexer);
        }

        public static ASTBuilder.ParseResult<UnionQuery> ParseOqlQuery(string text, OqlBaseListener oqlListener = null)
        {
            // The start rule is oqlQuery. A null listener is replaced by the empty base listener,
            // so callers may omit it.
            return ASTBuilder.ParseIntoListener<OQLGrammarParser, OqlParserListener>(
                text,
                (stream) => new OQLGrammarLexer(stream),
                (p) => new OQLGrammarParser(p),
                (parse) => parse.oqlQuery(),
                new OqlParserListener(oqlListener ?? new OqlBaseListener()),
                (parser) => new OqlTokenDescriber(parser)
            ).Select(v => v.Query);
        }

        private class OqlTokenDescriber : TokenDescriberBase<OQLGrammarParser>
        {
            public OqlTokenDescriber(OQLGrammarParser parser) : base(parser, CreateTokenMap(parser))
            {
            }

            private static Dictionary<int, (Func<OQLGrammarParser, string[]>, TokenCategory)> CreateTokenMap(OQLGrammarParser parser)
            {
                var map = new Dictionary<int, (Func<OQLGrammarParser, string[]>, TokenCategory)>();

                // If Vocabulary is not a Vocabulary, the comparison with null is false and the
                // loop never runs. In that case the map holds only the FLOAT entry.
                for (var i = 0; i < (parser.Vocabulary as Vocabulary)?.getMaxTokenType(); i++)
                {
                    var name = parser.Vocabulary.GetSymbolicName(i);
                    if (!string.IsNullOrEmpty(name))
                    {
                        map[i] = (Fixed(name), TokenCategory.Values);
                    }
                }

                // This line comes after the loop, so it overrides FLOAT's Values category with
                // Hidden.
                map[OQLGrammarLexer.FLOAT] = (Fixed("FLOAT"), TokenCategory.Hidden);
                return map;
            }
        }
    }
}

/*
 * Runs ANTLR lexing and parsing over a string and collects syntax errors into a result object
 * instead of leaving them with ANTLR's default listeners. ParseIntoListener builds the lexer,
 * token stream and parser through caller-supplied factories. It attaches one shared ErrorHandler
 * to both lexer and parser, parses, and then walks the tree with the caller's listener, so the
 * listener runs even when errors were recorded. The result carries the listener, the token stream
 * and, only when something failed, the error list. ErrorHandler turns each ANTLR error into a
 * ParseError whose message is built from the expected tokens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Antlr4.Runtime;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;
using JetBrains.Annotations;
using Zenranix.Common;
using NotNullAttribute = Zenranix.Common.NotNullAttribute;

namespace Zenranix.Modeler.Parsers
{
    public static class ASTBuilder
    {
        /// <summary>
        /// Lexes only, with no ErrorHandler attached, so lexer errors go to whatever listeners the
        /// lexer from createLexer already has. AntlrToken.Stream.From fills the stream eagerly, so
        /// the whole input is lexed before this returns.
        /// </summary>
        public static ITextTokenStream ParseTokenStream(string input, Func<ICharStream, Lexer> createLexer)
        {
            var antStream = new AntlrInputStream(input);
            var lexer = createLexer(antStream);
            return AntlrToken.Stream.From(lexer);
        }

        public static ParseResult<TR> ParseIntoListener<T, TR>(
            string input,
            Func<ICharStream, Lexer> createLexer,
            Func<ITokenStream, T> createParser,
            Func<T, IParseTree> parse,
            TR listener,
            Func<T, ITokenDescriber>? createTokenDescriber = null)
            where T : Parser
            where TR : IParseTreeListener
        {
            var antStream = new AntlrInputStream(input);
            var lexer = createLexer(antStream);
            var tokens = new CommonTokenStream(lexer);
            var parser = createParser(tokens);

            try
            {
                ErrorHandler errorHandler;
                // The describer turns token types and expected-token sets into text for messages;
                // without a caller factory it falls back to the parser's vocabulary.
                ITokenDescriber tokenDescriber = createTokenDescriber != null
                    ? createTokenDescriber(parser)
                    : new DefaultTokenDescriber(parser.Vocabulary);
                errorHandler = new ErrorHandler(tokenDescriber);
                // Removing the existing listeners first means every lexer and parser error goes
                // into the same Errors list and nowhere else.
                lexer.RemoveErrorListeners();
                lexer.AddErrorListener(errorHandler);
                parser.RemoveErrorListeners();
                parser.AddErrorListener(errorHandler);
                var tree = parse(parser);

                // The walk runs whether or not errors occurred, so the listener has to cope with
                // trees that error recovery left partial.
                ParseTreeWalker.Default.Walk(listener, tree);

                // Success is signalled by a null error list, not an empty one, because IsSuccess
                // tests ParseErrors for null.
                return errorHandler.HasErrors()
                    ? new ParseResult<TR>(listener, errorHandler.Errors, tokens)
                    : new ParseResult<TR>(listener, tokens);
            }
            catch (RecognitionException e)
            {
                // Reached only when a RecognitionException escapes parsing or the walk; a missing
                // offending token gives line, column and length 0, and the result holds just this
                // one error.
                var error = new ParseError(
                    e.OffendingToken?.Line ?? 0,
                    e.OffendingToken?.Column ?? 0,
                    e.OffendingToken?.Text.Length ?? 0,
                    e.Message);
                return new ParseResult<TR>(listener, new List<ParseError>() { error }, tokens);
            }
        }

        /// <summary>
        /// Pairs a parsed value with its tokens and errors; ParseErrors is null exactly when the
        /// parse succeeded.
        /// </summary>
        public class ParseResult<T>
        {
            public ParseResult(T value, List<ParseError> parseErrors, CommonTokenStream tokens)
            {
                ParseErrors = parseErrors;
                Tokens = tokens;
                Value = value;
            }

            public List<ParseError> ParseErrors { [CanBeNull] get; }

            public CommonTokenStream Tokens { [CanBeNull] get; }

            public T Value { get; }

            public ParseResult(T value, CommonTokenStream tokens)
                : this(value, null, tokens)
            { }

            public bool IsSuccess => ParseErrors == null;

            /// <summary>
            /// Maps only the value and keeps the errors and tokens, so a failed result stays failed
            /// after Select.
            /// </summary>
            public ParseResult<TR> Select<TR>(Func<T, TR> mapping)
            {
                return new ParseResult<TR>(mapping(Value), ParseErrors, Tokens);
            }
        }

        /// <summary>
        /// Line and Column are ANTLR's line and character position in the line; Length is the
        /// offending text's length, or 0 for lexer errors and thrown errors without a token.
        /// </summary>
        public class ParseError
        {
            public ParseError(int line, int column, int length, string message)
            {
                Line = line;
                Column = column;
                Length = length;
                Message = message;
            }

            public int Line { get; }

            public int Column { get; }

            public int Length { get; }

            public string Message { get; }
        }

        /// <summary>
        /// One instance serves both the lexer, through the int-symbol overload, and the parser,
        /// through the token overload, and both append to the same Errors list.
        /// </summary>
        private class ErrorHandler : BaseErrorListener, IAntlrErrorListener<int>
        {
            private readonly ITokenDescriber tokenDescriber;

            public ErrorHandler(ITokenDescriber tokenDescriber)
            {
                this.tokenDescriber = tokenDescriber;
                Errors = new List<ParseError>();
            }

            public List<ParseError> Errors { get; }

            public override void SyntaxError(
                TextWriter output,
                IRecognizer recognizer,
                IToken offendingSymbol,
                int line,
                int charPositionInLine,
                string msg,
                RecognitionException e)
            {
                Errors.Add(new ParseError(
                    line,
                    charPositionInLine,
                    offendingSymbol.Text.Length,
                    GenerateMessage(e, recognizer, msg, offendingSymbol)));
            }

            public void SyntaxError(
                TextWriter output,
                IRecognizer recognizer,
                int offendingSymbol,
                int line,
                int charPositionInLine,
                string msg,
                RecognitionException e)
            {
                // A lexer error has no token, so the length is 0 and a CommonToken is built from
                // the int only to feed the message text.
                Errors.Add(new ParseError(
                    line,
                    charPositionInLine,
                    0,
                    GenerateMessage(e, recognizer, msg, new CommonToken(offendingSymbol))));
            }

            private string GenerateMessage(
                RecognitionException e,
                IRecognizer recognizer,
                string message,
                IToken offendingToken)
            {
                // Prefers the exception's expected set, then asks the recognizer when it is a
                // Parser, and otherwise uses the empty set.
                IntervalSet expectedTokens = e?.GetExpectedTokens() ??
                    (recognizer as Parser)?.GetExpectedTokens() ??
                    IntervalSet.EmptySet;

                // Example: the parser meets ')' where other tokens were expected, e is an
                // InputMismatchException and the set is non-empty, so the message calls the ')'
                // part incomplete and lists the described alternatives; an empty description drops
                // that second sentence.
                if ((e == null || e is InputMismatchException) && !expectedTokens.IsNil)
                {
                    return
                        $"The {GetInput(offendingToken)} part is incomplete or incorrect." +
                        AddWhenContentsNotEmpty(
                            " You could use here: ",
                            tokenDescriber.Describe(expectedTokens),
                            ".");
                }

                // Also catches e == null with nothing expected, so the final return is reached
                // only for other exception types that still have a non-empty expected set.
                if (e is NoViableAltException || expectedTokens.IsNil)
                {
                    return $"Unexpected character at input {GetInput(offendingToken)}.";
                }

                return e?.Message ?? message;
            }

            private static string AddWhenContentsNotEmpty(string pre, string contents, string post)
            {
                return contents.Length != 0 ? $"{pre}{contents}{post}" : "";
            }

            [NotNull]
            private string GetInput(IToken token)
            {
                if (token == null)
                {
                    return "<no data>";
                }

                if (token.Type == TokenConstants.EOF)
                {
                    return tokenDescriber.Describe(TokenConstants.EOF);
                }

                return (ReduceWhitespace(token.Text ?? tokenDescriber.Describe(token.Type))).Quote();
            }

            /// <summary>
            /// Collapses each run of line breaks and tabs into one space so a message stays on one
            /// line; for example, "a\r\n\tb" becomes "a b".
            /// </summary>
            [NotNull]
            private static string ReduceWhitespace([NotNull] string text)
            {
                return Regex.Replace(text, @"[\n\r\t]+", " ");
            }

            public bool HasErrors()
            {
                return Errors.Any();
            }
        }
    }
}

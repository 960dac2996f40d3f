/*
 * Exercises the microflow expression lexer on its own, with no parser. Each test lexes a string
 * into the full token list and compares token types, texts and positions. Where whitespace would
 * get in the way, only the default-channel tokens are kept. The last test uses the template editor
 * language instead and checks how a template is split into coloured runs.
 */
using System.Collections.Generic;
using System.Linq;
using Antlr.Runtime;
using Xunit;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// Microflow expression text as the expression editor reads it: the program's ANTLR3 lexer on a string stream,
    /// its tokens in a CommonTokenStream (as MicroflowExpression.CreateLexer and the editor's colouring and
    /// completion set it up).
    /// </summary>
    public class ExpressionTests
    {
        /// <summary>
        /// Fill reads the input up to its end, so the list holds every token, off-channel ones
        /// included, and always ends with the EOF token.
        /// </summary>
        private static List<IToken> Lex(string text)
        {
            var tokens = new CommonTokenStream(new MicroflowExpressionLexer(new ANTLRStringStream(text)));
            tokens.Fill();
            return tokens.GetTokens();
        }

        [Fact]
        public void AnIfExpressionIsSplitIntoTheTokensTheParserReadsWithTheirPositions()
        {
            var text = "if $Order/Total >= 10.5 then 'it''s big' else empty";

            var all = Lex(text);
            var tokens = all.Where(t => t.Channel == TokenChannels.Default).ToList();

            Assert.Equal(
                new[]
                {
                    MicroflowExpressionLexer.IF, MicroflowExpressionLexer.VARIABLE, MicroflowExpressionLexer.T__47,
                    MicroflowExpressionLexer.IDENTIFIER, MicroflowExpressionLexer.T__39, MicroflowExpressionLexer.FLOAT,
                    MicroflowExpressionLexer.THEN, MicroflowExpressionLexer.STRING, MicroflowExpressionLexer.ELSE,
                    MicroflowExpressionLexer.EMPTY, MicroflowExpressionLexer.EOF,
                },
                tokens.Select(t => t.Type));
            // The expected types end with EOF, while the texts and positions take only the first
            // ten tokens so that EOF is left out.
            Assert.Equal(
                new[] { "if", "$Order", "/", "Total", ">=", "10.5", "then", "'it''s big'", "else", "empty" },
                tokens.Take(10).Select(t => t.Text));
            // Positions are zero-based columns. "if" is at 0, "$Order" at 3 after one space, "/"
            // right after it at 9 and "Total" at 10. The quoted string starts at 29 and is 11
            // characters long, so "else" starts at 41.
            Assert.Equal(
                new[] { 0, 3, 9, 10, 16, 19, 24, 29, 41, 46 },
                tokens.Take(10).Select(t => t.CharPositionInLine));
            // The spaces stay in the stream (off the parser's channel), so the tokens cover the whole text.
            Assert.Equal(text, string.Concat(all.Where(t => t.Type != MicroflowExpressionLexer.EOF).Select(t => t.Text)));
        }

        [Fact]
        public void AKeywordIsOnlyTheWholeWordAndTheLongestTokenWins()
        {
            // "iffy" stays one identifier and is not IF followed by "fy". "ordinal<=" gives an
            // identifier and the two-character operator rather than "<" then "=", which the lone
            // "<" at the end, with a type of its own, makes visible.
            Assert.Equal(
                new[] { MicroflowExpressionLexer.IF, MicroflowExpressionLexer.IDENTIFIER, MicroflowExpressionLexer.IDENTIFIER, MicroflowExpressionLexer.T__38, MicroflowExpressionLexer.T__36, MicroflowExpressionLexer.EOF },
                Lex("if iffy ordinal<= <").Where(t => t.Channel == TokenChannels.Default).Select(t => t.Type));
        }

        [Theory]
        [InlineData("'unclosed", MicroflowExpressionLexer.INCOMPLETE_STRING)]
        [InlineData("$", MicroflowExpressionLexer.INCOMPLETE_VARIABLE)]
        [InlineData("Sales.", MicroflowExpressionLexer.INCOMPLETE_QUALIFIED_NAME)]
        [InlineData("Sales.Status.", MicroflowExpressionLexer.INCOMPLETE_ENUMERATION_VALUE)]
        [InlineData("Sales.Status.Open", MicroflowExpressionLexer.ENUMERATION_VALUE)]
        [InlineData("@Sales.", MicroflowExpressionLexer.INCOMPLETE_CONSTANT)]
        [InlineData("[%CurrentDate", MicroflowExpressionLexer.INCOMPLETE_RUNTIME_TOKEN)]
        public void TextTypedSoFarGivesTheTokenAutoCompletionWorksOn(string text, int expectedType)
        {
            var tokens = Lex(text);

            // Text that stops partway is one token of its own type covering all of it, not a lexer
            // error. These inputs hold no spaces, so exactly one token precedes EOF. The complete
            // enumeration value is listed for contrast.
            Assert.Equal(new[] { expectedType, MicroflowExpressionLexer.EOF }, tokens.Select(t => t.Type));
            Assert.Equal(text, tokens[0].Text);
        }

        [Fact]
        public void ACharacterOfNoTokenIsKeptAsAWildcardAndLexingGoesOn()
        {
            var tokens = Lex("1 # 2").Where(t => t.Channel == TokenChannels.Default).ToList();

            Assert.Equal(new[] { MicroflowExpressionLexer.INT, MicroflowExpressionLexer.WILDCARD, MicroflowExpressionLexer.INT, MicroflowExpressionLexer.EOF }, tokens.Select(t => t.Type));
            // In "1 # 2" the '#' is at index 2, and the INT after it shows that lexing went on
            // past it.
            Assert.Equal(2, tokens[1].StartIndex);
        }

        [Fact]
        public void ATemplateIsColouredWithItsNumberedPlaceholdersApartFromEscapedBracesAndNonPlaceholders()
        {
            try
            {
                ColorScheme.Init();
            }
            catch (System.InvalidOperationException)
            {
                // the theme colours were registered already
            }
            // as the microflow editor's template form part sets it up
            var language = new StringTemplateTextEditorLanguage(new ParameterPlaceholdersTemplateLanguage());

            // Placeholders count from 1. "{1}" splits into brace, number and brace. "{{" is an
            // escaped brace that stays in the plain text, so "{{2}" is no placeholder, while
            // "{{{3}" is an escaped brace followed by the placeholder {3}. "{0}" stays plain text.
            var items = language.GetSyntaxColoringString("Total: {1} of {{2} and {{{3}, not {0}").Items;

            Assert.Equal(
                new[] { "Total: ", "{", "1", "}", " of {{2} and {{", "{", "3", "}", ", not {0}" },
                items.Select(i => i.Text));
            var def = StyleSheet.DefaultStyle.Color;
            var fun = StyleSheet.FunctionStyle.Color;
            var variable = StyleSheet.VariableStyle.Color;
            // Braces take the function colour, the number between them the variable colour, and
            // all other text the default colour.
            Assert.Equal(new[] { def, fun, variable, fun, def, fun, variable, fun, def }, items.Select(i => i.Style.Color));
        }
    }
}

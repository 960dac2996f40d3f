/*
 * Gives template text a parse that splits it into numbered placeholder tokens and the plain text
 * between them, by running the shared tokenizer with the placeholder parser.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows;

public class ParameterPlaceholdersTemplateLanguage : ITemplateLanguage
{
    private readonly ITokenizer tokenizer;
    private readonly ITokenParser parser;

    public ParameterPlaceholdersTemplateLanguage()
    {
        tokenizer = new Tokenizer();
        parser = new ParameterPlaceholdersTemplateLanguageTokenParser();
    }

    public IEnumerable<Token> Parse(string text) => tokenizer.Tokenize(text, parser);
}

/*
 * Three text-processing contracts: a template language turns text into Tokens, a token parser
 * yields ParseResults, and a tokenizer takes any number of parsers through params.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows;

public interface ITemplateLanguage {
    IEnumerable<Token> Parse(string text);
}

public interface ITokenParser {
    IEnumerable<ParseResult> Parse(string text);
}

public interface ITokenizer {
    IEnumerable<Token> Tokenize(string text, params ITokenParser[] parsers);
}

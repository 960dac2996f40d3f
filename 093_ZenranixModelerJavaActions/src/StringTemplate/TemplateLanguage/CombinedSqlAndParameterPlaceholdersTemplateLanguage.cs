/*
 * Template language that tokenizes text with two parsers: SQL keywords first, then parameter
 * placeholders. The parser array is built once per instance and passed with the text to the shared
 * Tokenizer.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.JavaActions.StringTemplate.TemplateLanguage
{
	public class CombinedSqlAndParameterPlaceholdersTemplateLanguage : ITemplateLanguage
	{
		private readonly ITokenizer tokenizer;
		private readonly ITokenParser[] parsers;

		public CombinedSqlAndParameterPlaceholdersTemplateLanguage()
		{
			tokenizer = new Tokenizer();

			parsers = new ITokenParser[]
			{
				new CommonSqlKeyWordsTokenParser(),
				new ParameterPlaceholdersTemplateLanguageTokenParser()
			};
		}

		public IEnumerable<Token> Parse(string text)
		{
			return tokenizer.Tokenize(text, parsers);
		}
	}
}

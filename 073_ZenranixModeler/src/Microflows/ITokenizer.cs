/*
 * Tokenizes text using any number of token parsers passed as params.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows
{
	public interface ITokenizer
	{
		IEnumerable<Token> Tokenize(string text, params ITokenParser[] parsers);
	}
}

/*
 * Parses template text into a sequence of tokens.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows
{
	public interface ITemplateLanguage
	{
		IEnumerable<Token> Parse(string text);
	}
}

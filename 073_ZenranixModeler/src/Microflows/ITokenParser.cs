/*
 * Parses text into a sequence of parse results.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows
{
	public interface ITokenParser
	{
		IEnumerable<ParseResult> Parse(string text);
	}
}

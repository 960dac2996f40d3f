/*
 * Generates translations for named source texts and returns them keyed by string inside a Result;
 * it takes the destination language code before the source code.
 */
using System.Collections.Generic;
using Zenranix.Modeler.ProServiceConnector.Translator;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Texts.Maia
{
	public interface IMaiaTranslationsGenerator
	{
		Result<Dictionary<string, Translation>> Generate(string destinationLanguageCode, string sourceLanguageCode, IList<(string name, string sourceText)> textsToTranslate);
	}
}

/*
 * Base for sources that list auto-complete entries matching the typed text.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows.Expressions
{
	internal abstract class AutoCompleteScope
	{
		internal abstract IEnumerable<AutoCompleteOption> GetAutoCompleteOptions(string completionText);
	}
}

/*
 * Abstract base for auto-completion states; each subclass returns the suggestions for its
 * position.
 */
using System.Collections.Generic;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.XPathConstraints
{
	internal abstract class AutoCompletionState
	{
		internal abstract List<AutoCompleteViewModel> GetAutoCompletionItems();
	}
}

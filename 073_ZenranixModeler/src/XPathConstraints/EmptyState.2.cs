/*
 * Offers no suggestions; each call returns a fresh empty list, never null.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.XPathConstraints
{
	internal class EmptyState : AutoCompletionState
	{
		internal override List<AutoCompleteViewModel> GetAutoCompletionItems()
		{
			return new List<AutoCompleteViewModel>();
		}
	}
}

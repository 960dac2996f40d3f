/*
 * Base type for builders that turn one kind of parsed auto-completion state into the list of
 * suggestion items for the editor.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Controls.TextEditors;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.Core.View.XPathConstraints.AutoCompleteBuilders
{
    internal abstract class AutoCompleteBuilder
    {
        internal abstract List<AutoCompleteViewModel> GetAutoCompletionItems(AutoCompletionState state);
    }
}

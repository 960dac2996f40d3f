/*
 * Abstract base for scopes that each supply autocomplete options for completion text.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows.Expressions
{
    public abstract record AutoCompleteScope
    {
        public abstract IEnumerable<AutoCompleteOption> GetAutoCompleteOptions(string completionText);
    }
}

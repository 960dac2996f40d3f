/*
 * Anything that exposes a sequence of AutoCompleteSignature entries.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows.Expressions
{
    public interface IHasSignatures
    {
        IEnumerable<AutoCompleteSignature> Signatures { get;}
    }
}

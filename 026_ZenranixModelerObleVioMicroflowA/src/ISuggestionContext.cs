/*
 * Read-only context for a suggestion: a list of parameter types and a list of callers.
 */
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    public interface ISuggestionContext
    {
        IReadOnlyList<MxType> Parameters { get; }
        IReadOnlyList<MxCaller> Callers { get; }
    }
}

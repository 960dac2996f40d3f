/*
 * Context passed to predictions: the parameter types and the callers of the microflow.
 */
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.MarsService.Model;

namespace Zenranix.Modeler.ObleVio
{
    public interface ISuggestionContext
    {
        IReadOnlyList<MxType> Parameters { get; }

        IReadOnlyList<MxCaller> Callers { get; }
    }
}

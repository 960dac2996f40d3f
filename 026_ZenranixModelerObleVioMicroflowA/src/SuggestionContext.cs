/*
 * Carries the parameter types and callers that go with a suggestion request. Empty builds a new
 * context with zero-length arrays on each access, so neither list is null.
 */
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    public class SuggestionContext : ISuggestionContext
    {
        public static ISuggestionContext Empty =>
            new SuggestionContext(new MxType[0], new MxCaller[0]);

        public SuggestionContext(IReadOnlyList<MxType> parameters, IReadOnlyList<MxCaller> callers)
        {
            Parameters = parameters;
            Callers = callers;
        }

        public IReadOnlyList<MxType> Parameters { get; }
        public IReadOnlyList<MxCaller> Callers { get; }
    }
}

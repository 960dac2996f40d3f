/*
 * Holds the parameter types and callers that go with a suggestion request; Empty builds a fresh
 * instance with zero-length arrays on each access.
 */
namespace Zenranix.Modeler.ObleVio
{
    using System.Collections.Generic;
    using Zenranix.Modeler.ObleVio.MarsService.Model;

    public class SuggestionContext : ISuggestionContext
    {
        public static ISuggestionContext Empty => new SuggestionContext(new MxType[0], new MxCaller[0]);

        public SuggestionContext(IReadOnlyList<MxType> parameters, IReadOnlyList<MxCaller> callers)
        {
            this.Parameters = parameters;
            this.Callers = callers;
        }

        public IReadOnlyList<MxType> Parameters { get; }

        public IReadOnlyList<MxCaller> Callers { get; }
    }
}

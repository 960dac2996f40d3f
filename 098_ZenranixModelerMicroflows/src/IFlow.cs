/*
 * A flow that reports its own problem, or none, as an Option.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows
{
    public interface IFlow : IDocumentObject
    {
        Option<ProblemDescription> GetFlowProblem();
    }
}

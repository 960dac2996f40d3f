/*
 * Declares AddTask, which acts on a single reported problem.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.DomainModels.Conversions
{
    public interface IFloatToDecimalProblemEnricher
    {
        void AddTask(IProblem problem);
    }
}

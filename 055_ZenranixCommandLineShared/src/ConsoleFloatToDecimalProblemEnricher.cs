/*
 * Registers, through the Service attribute, a console float-to-decimal problem enricher whose
 * AddTask leaves every problem unchanged.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Conversions;
using Zenranix.Modeler.Utility;

namespace Zenranix.CommandLine.Shared
{
    [Service]
    class ConsoleFloatToDecimalProblemEnricher : IFloatToDecimalProblemEnricher
    {
        /// <summary>
        /// The empty body adds no task and never throws, even when the problem is null.
        /// </summary>
        public void AddTask(IProblem problem)
        {
        }
    }
}

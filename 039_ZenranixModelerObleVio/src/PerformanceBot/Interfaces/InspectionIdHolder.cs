/*
 * Exposes a single inspection identifier; IStaticCodeAnalysisController inherits it.
 */
using System;

namespace Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces
{
    public interface InspectionIdHolder
    {
        Guid InspectionId { get; }
    }
}

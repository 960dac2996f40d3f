/*
 * Accepts a microflow for the MXP006 nanoflow check only when its identifier is in the
 * MicroflowsOnlyUsedFromPageButton set, which is read through Value from the shared filter
 * context.
 */
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.MXP006MicroflowConvertibleToNanoflow.Filters;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.MXP006MicroflowConvertibleToNanoflow
{
    [Service]
    internal class OnlyCalledByPageButtonMicroflowFilter : IMXP006MicroflowConvertibleToNanoflowFilter
    {
        public bool Filter(IMicroflow microflow, StaticCodeAnalysisContext context, MXP006FilterContext m2FilterContext)
        {
            return m2FilterContext.MicroflowsOnlyUsedFromPageButton.Value.Contains(microflow.Identifier);
        }

        /// <summary>
        /// The filter reports the highest cost tier that this file uses.
        /// </summary>
        public MXP006FilterCost Cost => MXP006FilterCost.VeryHigh;
    }
}

/*
 * Contract for one filter step of the MXP006 check. A filter receives a microflow, the shared
 * analysis context and an MXP006FilterContext, and returns a yes/no verdict. Each filter also
 * reports its own relative cost.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.MXP006MicroflowConvertibleToNanoflow.Filters;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.MXP006MicroflowConvertibleToNanoflow {
    [RegisterAll]
    interface IMXP006MicroflowConvertibleToNanoflowFilter {
        bool Filter (Zenranix.Modeler.Microflows.IMicroflow microflow, StaticCodeAnalysisContext context, Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.MXP006MicroflowConvertibleToNanoflow.Filters.MXP006FilterContext m2FilterContext);

        /// <summary>
        /// The cost is given as one of the MXP006FilterCost levels, from Low to Extreme.
        /// </summary>
        MXP006FilterCost Cost { get; }
    }
}

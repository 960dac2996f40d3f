/*
 * Rejects a microflow that has any error when checked: a fresh Problems collector built on the
 * usage index is filled by the microflow's own Check and then queried. The cast assumes every
 * microflow passed in is the concrete Microflows.Microflow type, otherwise it throws
 * InvalidCastException.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.MXP006MicroflowConvertibleToNanoflow.Filters
{
    [Service]
    internal class NoErrorsMicroflowFilter : IMXP006MicroflowConvertibleToNanoflowFilter
    {
        public bool Filter(IMicroflow microflow, 
            StaticCodeAnalysisContext context, 
            MXP006FilterContext m2FilterContext)
        {
            return !HasErrors((Microflows.Microflow)microflow, context);
        }

        static bool HasErrors(Microflows.Microflow microflow, StaticCodeAnalysisContext context)
        {
            var problems = new Problems(context.Usages);
            microflow.Check(problems);
            return problems.HasErrors;
        }

        public MXP006FilterCost Cost => MXP006FilterCost.Extreme;
    }
}

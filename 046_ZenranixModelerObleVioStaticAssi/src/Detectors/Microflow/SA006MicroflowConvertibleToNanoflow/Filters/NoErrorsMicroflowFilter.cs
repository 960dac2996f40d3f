/*
 * Rejects a microflow if the model's own consistency check reports any error for it. It runs that
 * check into a fresh Problems collector built from the analysis context's usages, then reads
 * whether errors were recorded.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.SA006MicroflowConvertibleToNanoflow.Filters;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.SA006MicroflowConvertibleToNanoflow.Filters
{
  [Service]
  internal class NoErrorsMicroflowFilter : ISA006MicroflowConvertibleToNanoflowFilter
  {
    public bool Filter(IMicroflow microflow, StaticCodeAnalysisContext context, SA006FilterContext m2FilterContext)
    {
      // The interface is cast to the concrete Microflow class because the check is reached through
      // ICheckable.
      return !HasErrors((Zenranix.Modeler.Microflows.Microflow)microflow, context);
    }

    private static bool HasErrors(ICheckable microflow, StaticCodeAnalysisContext context)
    {

      // A new collector per call keeps one microflow's errors from leaking into another's result.
      var checkProblems = new Problems(context.Usages, null);
      microflow.Check(checkProblems);
      return checkProblems.HasErrors;
    }

    public M2FilterCost Cost
    {
      get
      {
        return M2FilterCost.Extreme;
      }
    }
  }

}

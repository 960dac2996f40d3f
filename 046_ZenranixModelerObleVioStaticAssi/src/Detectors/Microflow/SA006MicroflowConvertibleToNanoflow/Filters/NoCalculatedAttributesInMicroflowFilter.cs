/*
 * Keeps a microflow as a nanoflow candidate only when its identifier is absent from the ids that
 * the shared filter context lists as referencing calculated attributes.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.SA006MicroflowConvertibleToNanoflow.Filters;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.SA006MicroflowConvertibleToNanoflow.Filters
{
  [Service]
  internal class NoCalculatedAttributesInMicroflowFilter : ISA006MicroflowConvertibleToNanoflowFilter
  {
    public bool Filter(IMicroflow microflow, StaticCodeAnalysisContext context, SA006FilterContext m2FilterContext)
    {
      // The set is read through the shared context's Value, so every microflow checked with the
      // same context consults the same set.
      return !m2FilterContext.MicroflowIdsWithCalculatedAttributesReferences.Value.Contains(microflow.Identifier);
    }

    public M2FilterCost Cost
    {
      get
      {
        // The detector sorts filters by this value before running them, so cheaper filters can
        // reject first.
        return M2FilterCost.High;
      }
    }
  }

}

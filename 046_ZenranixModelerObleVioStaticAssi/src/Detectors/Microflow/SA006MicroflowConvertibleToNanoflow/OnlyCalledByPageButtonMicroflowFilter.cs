/*
 * Accepts a microflow only when its identifier appears in the shared filter context's set of
 * microflows that are used solely from a page button.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.SA006MicroflowConvertibleToNanoflow.Filters;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Utility;
using System.Linq;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.SA006MicroflowConvertibleToNanoflow
{
  [Service]
  internal class OnlyCalledByPageButtonMicroflowFilter : ISA006MicroflowConvertibleToNanoflowFilter
  {
    public bool Filter(IMicroflow microflow, StaticCodeAnalysisContext context, SA006FilterContext m2FilterContext)
    {
      // Membership is the whole test, so a microflow with no recorded usage fails this filter.
      return m2FilterContext.MicroflowsOnlyUsedFromPageButton.Value.Contains(microflow.Identifier);
    }

    public M2FilterCost Cost
    {
      get
      {
        // The detector orders filters by this cost before applying them.
        return M2FilterCost.VeryHigh;
      }
    }
  }

}

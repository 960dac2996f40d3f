/*
 * Rejects a microflow if any expression anywhere in its object collection refers to a variable
 * named in a fixed list of names.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.SA006MicroflowConvertibleToNanoflow.Filters;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Util;
using System.Linq;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.SA006MicroflowConvertibleToNanoflow.Filters
{
  [Service]
  internal class OnlyUsesNanoflowCompatibleVariablesMicroflowFilter : ISA006MicroflowConvertibleToNanoflowFilter
  {
    public bool Filter(IMicroflow microflow, StaticCodeAnalysisContext context, SA006FilterContext m2FilterContext)
    {
      // Each expression comes paired with its owner, and Item2 is the expression whose referred
      // variable names are collected. Intersect compares names with the default string comparer,
      // which is case-sensitive. For example, an expression that reads currentUser makes Any true,
      // and the filter returns false.
      return !microflow.ObjectCollection.GetAllExpressions()
        .Any(x => x.Item2.GetReferredVariables().Intersect(variablesBlackList).Any());
    }

    public M2FilterCost Cost
    {
      get
      {
        return M2FilterCost.High;
      }
    }

    readonly string[] variablesBlackList = new string[] 
      { "latestError", "latestSoapFault", "latestHttpResponse", "currentSession", "currentUser", "currentDeviceType" };
  }
}

/*
 * Rejects a microflow if any expression anywhere in its object collection refers to one of the
 * names in variablesBlackList.
 */
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.MXP006MicroflowConvertibleToNanoflow.Filters
{
    [Service]
    internal class OnlyUsesNanoflowCompatibleVariablesMicroflowFilter : IMXP006MicroflowConvertibleToNanoflowFilter
    {
        private readonly string[] variablesBlackList = { "latestError", "latestSoapFault", "latestHttpResponse", "currentSession", "currentUser", "currentDeviceType" };

        public bool Filter(IMicroflow microflow,
            StaticCodeAnalysisContext context,
            MXP006FilterContext m2FilterContext)
        {
            // Item2 of each tuple is the expression; Intersect compares names with the default
            // case-sensitive string comparison, and a microflow with no expressions passes because
            // Any is false.
            return microflow.ObjectCollection.GetAllExpressions()
                .Any(x => x.Item2.GetReferredVariables().Intersect(variablesBlackList).Any()) != true;
        }

        public MXP006FilterCost Cost => MXP006FilterCost.High;
    }
}

/*
 * A split with a condition type. It generates its set of case values, lists its outgoing sequence
 * flows and reports a problem for a given case value.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows {
    public interface ISplit {
        DataType ConditionType { get; }

        HashSet<CaseValue> GenerateCaseValues();

        /// <summary>
        /// Both filters default to false, so a call with no arguments applies neither exclusion.
        /// </summary>
        List<SequenceFlow> GetOutgoingSequenceFlows(bool excludeErrorFlows = false, bool excludeDisabledFlow = false);

        Option<ProblemDescription> GetCaseValueProblem(CaseValue caseValue);
    }
}

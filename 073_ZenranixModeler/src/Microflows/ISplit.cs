/*
 * Split with a condition type and case values kept in a HashSet, so duplicates collapse; each case
 * value can report an optional problem.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows
{
	public interface ISplit
	{
		DataType ConditionType { get; }
		HashSet<CaseValue> GetCaseValues();
		Option<ProblemDescription> GetCaseValueProblem(CaseValue caseValue);
		List<SequenceFlow> GetOutgoingSequenceFlows();
	}
}

/*
 * Flow that reports an optional problem, held in an Option.
 */
namespace Zenranix.Modeler.Microflows
{
	using Zenranix.Common;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Common;

	public interface IFlow : IDocumentObject
	{
		Option<ProblemDescription> GetFlowProblem();
	}
}

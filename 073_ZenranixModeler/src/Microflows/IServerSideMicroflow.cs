/*
 * Server-side microflow that reports ApplyEntityAccess and checks a call to another microflow,
 * reporting into problems.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Microflows
{
	public interface IServerSideMicroflow : IMicroflowBase
	{
		bool ApplyEntityAccess { get; }

		void CheckCallIsAllowed(IServerSideMicroflow other, IDocumentObject origin, IProblems problems);
	}
}

/*
 * A storage object checked for sending via CheckForSend, which takes an IProblems.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	public interface ISendChecker : IStorageObject
	{
		void CheckForSend(IProblems problems);
	}
}

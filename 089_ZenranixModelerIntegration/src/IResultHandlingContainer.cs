/*
 * Marks a microflow action that supplies a result-handling configuration.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.Integration
{
	public interface IResultHandlingContainer : IMicroflowAction
	{
		ResultHandlingConfig ResultHandlingConfig { get; }
	}
}

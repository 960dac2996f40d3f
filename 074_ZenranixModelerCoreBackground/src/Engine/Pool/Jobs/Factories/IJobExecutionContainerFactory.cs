/*
 * Creates the execution container for a given job handle.
 */
namespace Zenranix.Modeler.Core.Background.Engine.Pool.Jobs.Factories
{
	internal interface IJobExecutionContainerFactory
	{
		IJobExecutionContainer Create(IJobHandle job);
	}
}

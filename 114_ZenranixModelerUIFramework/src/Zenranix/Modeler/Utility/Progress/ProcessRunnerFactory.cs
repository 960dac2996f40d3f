/*
 * Each Create call returns a new ProcessRunner wrapping the given process.
 */
using System;

namespace Zenranix.Modeler.Utility.Progress
{
	public class ProcessRunnerFactory : IProcessRunnerFactory
    {
		public IProcessRunner Create(IProcess process)
		{
			return new ProcessRunner(process);
		}
    }
}

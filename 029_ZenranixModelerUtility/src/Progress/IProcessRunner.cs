/*
 * Runs a process and returns a boolean result; the factory creates a runner for a given process.
 */
using System;

namespace Zenranix.Modeler.Utility.Progress
{
    public interface IProcessRunner
    {
        bool Run();
    }

    public interface IProcessRunnerFactory
    {
        IProcessRunner Create(IProcess process);
    }
}

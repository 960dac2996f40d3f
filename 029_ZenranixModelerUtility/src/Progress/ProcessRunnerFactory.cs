/*
 * Creates a new ProcessRunner for each process it is given.
 */
using System;

namespace Zenranix.Modeler.Utility.Progress {
  public class ProcessRunnerFactory : IProcessRunnerFactory {
    public IProcessRunner Create(IProcess process) {
      return new ProcessRunner(process);
    }
  }
}

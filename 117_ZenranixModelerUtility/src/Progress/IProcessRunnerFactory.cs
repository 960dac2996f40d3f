/*
 * Creates an IProcessRunner for a supplied IProcess through a single method.
 */
namespace Zenranix.Modeler.Utility.Progress {

	public interface IProcessRunnerFactory {
		IProcessRunner Create(IProcess process);
	}

}

/*
 * Per-project operations: clean, deploy with an optional success dialog, build a deployment
 * archive, and run.
 */
namespace Zenranix.Modeler.Main
{
	using Core;

	public interface IDeployAndRunUtil
	{
		void Clean(IProject project);

		void Deploy(IProject project, bool showSuccessDialog);

		void CreateDeploymentArchive(IProject project);

		void Run(IProject project);
	}
}

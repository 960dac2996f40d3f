/*
 * Adds vacuum process steps per project file path and shows that path's process.
 */
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Core.View.VersionControl
{
	public interface IVacuumView
	{
		void AddVacuumProcessStep(string projectFilePath, IProcess process);
		void ShowVacuumProcess(string projectFilePath);
	}
}

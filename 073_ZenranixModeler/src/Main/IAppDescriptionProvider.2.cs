/*
 * Builds an AppDescription from a project file on disk or from a Sprintr project;
 * defaultLocationName defaults to null.
 */
using Zenranix.Modeler.SprintrConnector;

namespace Zenranix.Modeler.Main
{
	public interface IAppDescriptionProvider
	{
		AppDescription GetOnDiskAppDescription(string projectFilePath, string defaultLocationName = null);
		AppDescription GetOnlineAppDescription(ISprintrProject sprintrProject);
	}
}

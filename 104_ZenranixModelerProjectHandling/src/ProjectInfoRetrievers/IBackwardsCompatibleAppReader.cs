/*
 * Reads an app description from a local project file, optionally given a default location name.
 */
using Zenranix.Modeler.Main;

namespace Zenranix.Modeler.ProjectHandling.ProjectInfoRetrievers
{
    public interface IBackwardsCompatibleAppReader
    {
        AppDescription GetLocalAppDescription(string projectFilePath, string defaultLocationName = null);
    }
}

using System.Text.Json;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Sprintr.Api;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Main
{
    public interface IAppDescriptionProvider
    {
        /// <summary>
        /// Gets an app description based on the mxf and the mpr. `.mxver` is also used to fetch modeler info like
        /// version and build type.
        /// If no mxver exists, default values are used since modeler version can't be determined.
        /// </summary>
        /// <param name="projectFilePath">On-disk path of the project (mpr *or* mxf)</param>
        /// <param name="defaultLocationName">Defaults to project's parent folder name</param>
        AppDescription GetOnDiskAppDescription(string projectFilePath, string defaultLocationName = null);

        /// <summary>
        /// Counterpart of GetOnDiskAppDescription for projects that are identified online instead
        /// of by a file path.
        /// </summary>
        AppDescription GetOnlineAppDescription(ISprintrProject sprintrProject);

        /// <summary>
        /// Returns a description string for the given project.
        /// </summary>
        string GetSolutionVersionDescription(IProject project);
    }
}

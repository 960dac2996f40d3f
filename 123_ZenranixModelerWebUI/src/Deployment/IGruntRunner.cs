/*
 * Contract for running a build file against a deployment directory and returning a Result.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Deployment
{
    public interface IGruntRunner
    {
        Result RunGrunt(string buildFilePath, string deploymentDir);
    }
}

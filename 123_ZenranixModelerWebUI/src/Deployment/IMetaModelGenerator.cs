/*
 * Internal contract for generating output from a project and its deployment settings.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;

namespace Zenranix.Modeler.WebUI.Deployment
{
    interface IMetaModelGenerator
    {
        void Generate(IProject project, DeploymentSettings settings);
    }
}

/*
 * Contract for generating output from a project, with no return value.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.Deployment
{
    public interface IMicroflowsModelGenerator
    {
        void Generate(IProject project);
    }
}

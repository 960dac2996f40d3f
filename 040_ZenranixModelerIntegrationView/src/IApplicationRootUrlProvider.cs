/*
 * Reports whether the runtime is active and gives a project's application root URL.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Integration.View
{
    public interface IApplicationRootUrlProvider
    {
        bool RuntimeActive { get; }
        string ApplicationRootUrl(IProject project);
    }
}

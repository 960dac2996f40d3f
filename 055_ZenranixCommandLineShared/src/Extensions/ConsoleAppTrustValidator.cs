/*
 * Treats every project as trusted and records nothing.
 */
using Zenranix.Modeler.ProjectHandling.TrustModel;
using Zenranix.Modeler.Utility;

namespace Zenranix.CommandLine.Shared.Extensions;

[Service]
internal class ConsoleAppTrustValidator : IAppTrustValidator
{
    public bool IsAppTrusted(string projectFilePath)
    {
        // Holds for any path, including null, and TrustApp has no effect on it.
        return true;
    }

    public void TrustApp(string projectFilePath)
    {
    }
}

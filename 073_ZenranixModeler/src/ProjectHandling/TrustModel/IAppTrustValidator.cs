/*
 * Checks and records whether a project file's app is trusted.
 */
namespace Zenranix.Modeler.ProjectHandling.TrustModel;

public interface IAppTrustValidator
{
    bool IsAppTrusted(string projectFilePath);
    void TrustApp(string projectFilePath);
}

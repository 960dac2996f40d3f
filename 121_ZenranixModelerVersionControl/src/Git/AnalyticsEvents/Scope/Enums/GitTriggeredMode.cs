/*
 * Three enums in the Git analytics namespace: trigger mode (manual or automatic), client (LibGit2
 * or Git CLI), and operation mode (explicit or silent).
 */
namespace Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope.Enums
{
    public enum GitTriggeredMode
    {
        Manual,
        Automatic
    }
    public enum GitVersionControlClient
    {
        LibGit2,
        GitCLI
    }

    public enum OperationMode
    {
        Explicit,
        Silent,
    }
}

/*
 * Adds an operation id to a version control analytics scope.
 */
namespace Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Abstract
{
    public interface IVersionControlActionAnalyticsScope : IVersionControlAnalyticsScope
    {
        string OperationId { get; }
    }
}

/*
 * Two command modes: Manual, the default value, and Silent.
 */
namespace Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Common.Enums
{
    public enum CommandMode
    {
        Manual,
        Silent
    }
}

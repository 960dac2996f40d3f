/*
 * Outcome of a creation, sent by member name as "Success" or "Fail".
 */
namespace Zenranix.Modeler.ProjectHandling.Analytics.Enumerations
{
    internal enum AppHandlingResult
    {
        Success,
        Fail
    }
}

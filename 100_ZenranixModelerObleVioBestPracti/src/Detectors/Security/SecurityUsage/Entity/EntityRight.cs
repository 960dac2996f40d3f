/*
 * Entity rights tracked: permission to create and permission to delete.
 */
namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage.Entity
{
    public enum EntityRight
    {
        AllowCreate,
        AllowDelete
    }
}

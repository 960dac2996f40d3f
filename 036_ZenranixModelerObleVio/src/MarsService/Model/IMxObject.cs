/*
 * Base shape of a microflow object: a settable id and a read-only activity kind.
 */
namespace Zenranix.Modeler.ObleVio.MarsService.Model
{
    public interface IMxObject
    {
        string Id { get; set; }

        ActivityType ActivityType { get; }
    }
}

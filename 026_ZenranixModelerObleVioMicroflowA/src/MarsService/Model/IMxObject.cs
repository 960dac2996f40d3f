/*
 * Minimal model object: a settable id and a read-only activity type.
 */
namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model
{
    public interface IMxObject
    {
        string Id { get; set; }
        ActivityType ActivityType { get; }
    }
}

/*
 * Holds one read-write switch that turns simple progress on or off.
 */
namespace Zenranix.Modeler.UIFramework.Progress
{
    public interface IProgressSettings
    {
        bool EnableSimpleProgress { get; set; }
    }
}

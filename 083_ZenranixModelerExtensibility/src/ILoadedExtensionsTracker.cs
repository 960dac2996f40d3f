/*
 * Contract marking the start and the end of tracking for loaded extensions.
 */
namespace Zenranix.Modeler.Extensibility
{
    internal interface ILoadedExtensionsTracker
    {
        void StartTrackingLoadedExtensions();
        void FinishTrackingLoadedExtensions();
    }
}

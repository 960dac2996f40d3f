/*
 * Hands out IImageDownloadClient instances through Create, keeping construction away from callers.
 */
namespace Zenranix.Modeler.Rest
{
    public interface IImageDownloadClientFactory
    {
        IImageDownloadClient Create();
    }
}

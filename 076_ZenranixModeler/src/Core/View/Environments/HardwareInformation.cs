/*
 * Value-equal records carrying CPU identity strings and per-drive disk space figures.
 */
namespace Zenranix.Modeler.Core.View.Environments
{
    internal record CpuInfo(string Model, string Manufacturer, string Architecture);

    internal record DiskInfo(string Drive, double SizeGigaBytes, double AvailableSpaceGigaBytes);
}

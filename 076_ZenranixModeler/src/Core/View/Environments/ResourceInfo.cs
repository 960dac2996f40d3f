/*
 * Immutable records with value equality that hold graphics card and memory figures, sizes given in
 * gigabytes as doubles.
 */
namespace Zenranix.Modeler.Core.View.Environments;

internal record GraphicsCardInfo(string Manufacturer, string Model, double MemoryGigaBytes, string Processor);

/// <summary>
/// Nothing checks that available amounts stay within their totals.
/// </summary>
internal record MemoryInfo(double PhysicalMemoryGigaBytes, double AvailableMemoryGigaBytes, double VirtualMemoryGigaBytes, double AvailableVirtualMemoryGigaBytes);

/*
 * Two-value choice, Error or Ignore, registered through ModelEnum under ExportMappings for export
 * mapping elements.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration.ExportMappings.MappingElements
{
    [ModelEnum("ExportMappings", "IfObjectNotFound")]
    public enum IfObjectNotFound
    {
        Error,
        [System.ComponentModel.Description("Ignore (only if minimum occurrence is 0)")]
        Ignore
    }
}

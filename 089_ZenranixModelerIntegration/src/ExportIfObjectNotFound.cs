/*
 * Two choices, stored as a model enum, for an export mapping whose object is absent.
 */
using System.ComponentModel;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    [ModelEnum("ExportMappings", "IfObjectNotFound")]
    public enum ExportIfObjectNotFound
    {
        Error,
        [Description("Ignore (only if minimum occurrence is 0)")]
        Ignore
    }
}

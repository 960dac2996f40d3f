/*
 * Export mapping document that may take a parameter or act as a header; CanBeUsedFor checks fit
 * against an operation and header flag, or a single parameter.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Integration
{
    public interface IExportMapping : IMappingDocument
    {
        bool IsHeader { get; set; }
        string ParameterName { get; set; }
        ExportMappingIdentifier Identifier { get; }
        bool HasParameter { get; }
        bool CanBeUsedFor(IOperationInfo operationInfo, bool isHeader);
        bool CanBeUsedFor(IParameterInfo parameterInfo);
        NullValueOption NullValueOption { get; set; }
        bool EnableNullValueOption { get; }
    }
}

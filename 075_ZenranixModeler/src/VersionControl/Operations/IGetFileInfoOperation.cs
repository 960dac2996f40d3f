/*
 * Reads VersionedFileInfo for a single file path, or returns a VersionControlError; it sits
 * outside Core yet still extends IVersionControlOperation.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api.Operations.Results;

namespace Zenranix.Modeler.VersionControl.Operations;

[RegisterAll]
public interface IGetFileInfoOperation : IVersionControlOperation
{
    Result<VersionedFileInfo, VersionControlError> Execute(string filePath);
}

/*
 * Lists the file changes on disk in a project directory as FileChange entries, or returns a
 * VersionControlError.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface IGetChangesOnDiskOperation : IVersionControlOperation
{
    Result<IList<FileChange>, VersionControlError> Execute(string projectDirectory);
}

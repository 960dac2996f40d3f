/*
 * Lists the conflicting files in a repository directory as a read-only list of strings, or returns
 * a VersionControlError.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface IGetConflictingFilesOperation : IVersionControlOperation
{
    Result<IReadOnlyList<string>, VersionControlError> Execute(string repositoryDirectory);
}

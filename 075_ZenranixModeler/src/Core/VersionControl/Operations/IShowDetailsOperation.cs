/*
 * Shows details for one object, named by its SHA, in a project directory, with a remote Uri also
 * supplied.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

public interface IShowDetailsOperation : IVersionControlOperation
{
    Result<Nothing, VersionControlError> Execute(string projectDir, string objectSha, Uri remoteUri);
}

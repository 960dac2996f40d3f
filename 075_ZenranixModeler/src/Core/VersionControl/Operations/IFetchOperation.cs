/*
 * Fetches for a project directory; isAutoFetch defaults to false, so callers that omit it are
 * treated as not automatic.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface IFetchOperation : IVersionControlOperation
{
    Result<Nothing, VersionControlError> Execute(string projectDirectory, bool isAutoFetch = false);
}

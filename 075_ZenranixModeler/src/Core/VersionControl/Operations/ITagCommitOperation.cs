/*
 * Registered operation contract that applies the tag described by a TagCommitRequest. Success
 * carries Nothing, so only the error side holds information.
 */
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations
{
    [RegisterAll]
    public interface ITagCommitOperation : IVersionControlOperation
    {
        Result<Nothing, VersionControlError> Execute(TagCommitRequest request);
    }
}

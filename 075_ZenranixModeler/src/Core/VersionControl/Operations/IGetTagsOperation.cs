/*
 * Gets the tags selected by a GetTagsRequest, returning a collection of RevTag or a
 * VersionControlError on failure.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface IGetTagsOperation : IVersionControlOperation
{
    Result<ICollection<RevTag>, VersionControlError> Execute(GetTagsRequest request);
}

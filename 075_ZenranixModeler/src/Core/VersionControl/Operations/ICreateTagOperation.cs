/*
 * Creates a tag from a CreateTagRequest; success carries Nothing and failure a
 * VersionControlError.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface ICreateTagOperation : IVersionControlOperation
{
    Result<Nothing, VersionControlError> Execute(CreateTagRequest request);
}

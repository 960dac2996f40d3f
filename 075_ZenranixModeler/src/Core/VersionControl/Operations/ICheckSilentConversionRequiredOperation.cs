/*
 * Registered operation contract that decides whether a silent conversion is required, given an
 * optional local checkout of repository and branch, and answers with a plain boolean.
 */
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.VersionControl.Operations
{
    [RegisterAll]
    public interface ICheckSilentConversionRequiredOperation : IVersionControlOperation
    {
        bool Execute(CheckSilentConversionRequest request);
    }
}

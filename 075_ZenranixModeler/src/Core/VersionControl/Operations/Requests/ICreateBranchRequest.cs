/*
 * Minimal request for creating a branch; implementations supply only the new branch name.
 */
namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests;

public interface ICreateBranchRequest
{
    string NewBranchName { get; }
}

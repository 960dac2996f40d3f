/*
 * Three name forms of a branch reference: plain, friendly and canonical.
 */
namespace Zenranix.Modeler.VersionControl.Api.Branches
{
    public interface IBranchRef
    {
        string Name { get; }

        string FriendlyName { get; }

        string CanonicalName { get; }
    }
}

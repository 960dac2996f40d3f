/*
 * Whether local commits are unsupported, optional, the only choice, or unknown.
 */
namespace Zenranix.Modeler.VersionControl.Api
{
    public enum LocalCommitSupport
    {
        Unsupported,
        ChoiceAvailable,
        LocalCommitOnly,
        Unknown,
    }
}

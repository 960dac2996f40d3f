/*
 * Pull strategies: none, merge, rebase or the default pull.
 */
namespace Zenranix.Modeler.VersionControl.Api
{
    public enum PullMode
    {
        None,
        Merge,
        Rebase,
        DefaultPull
    }
}

namespace Zenranix.Modeler.VersionControl.Api.Merge
{
    public enum GitFastForwardStrategy
    {
        Default,

        NoFastForward,

        FastForwardOnly
    }
}

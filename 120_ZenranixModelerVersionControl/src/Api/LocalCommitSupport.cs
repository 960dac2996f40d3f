namespace Zenranix.Modeler.VersionControl.Api
{
    public enum LocalCommitSupport
    {
        Unsupported,
        ChoiceAvailable,
        LocalCommitOnly,
        Unknown,
        Supported = ChoiceAvailable, // the name the Git working-copy check uses
    }
}

namespace Zenranix.Modeler.VersionControl.Api
{
    public enum SignatureMode 
    {
        User,
        Author,
        Committer,
        AuthorAndCommitter
    }
}

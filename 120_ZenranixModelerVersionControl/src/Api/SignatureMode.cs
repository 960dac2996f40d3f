/*
 * Names which signature to use. Default, AuthorOnly and CommitterOnly are aliases of User, Author
 * and Committer, values 0 to 2.
 */
namespace Zenranix.Modeler.VersionControl.Api
{
    public enum SignatureMode 
    {
        User,
        Author,
        Committer,
        AuthorAndCommitter,
        // the names GitCommandLineClient and GitRebaseAction pass
        DoNotMatterSignatureAuthorAndCommitter,
        Default = User,
        AuthorOnly = Author,
        CommitterOnly = Committer
    }
}

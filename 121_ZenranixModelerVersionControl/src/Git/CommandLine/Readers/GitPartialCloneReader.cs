namespace Zenranix.Modeler.VersionControl.Git.CommandLine.Readers
{

    /// <instancedoc>
    /// Based on the following discussion we check whether the git remote server
    /// supports partial clone by looking for the filter capability in the output
    /// of git clone with the --filter option.
    ///
    /// The --filter does not have any client to server capabilities notification mechanism. There is no way for the client
    /// to confirm up front that the server supports the --filter option.The way for the client to discover that the server
    /// does not support the --filter option is to look in the reply to its initial request and see if any extra capabilities
    /// were advertised by the server. The absence of the "filter" capability in the list of extra capabilities
    /// is the client's indication that the server has no support for --filter.
    /// 
    /// http://archive.lwn.net/pub/LWN/Articles/812186/
    /// https://github.com/github/git/commit/4af10b295fc5de7d1b254b89465dd91578d24939#
    /// </instancedoc>
    internal class GitPartialCloneReader : GitResponseReader<bool>
    {
        protected override bool GetResult(int exitCode)
        {
            // The check is case-sensitive and relies on that exact phrase in the verbose clone
            // output. Any other wording reads as no partial-clone support.
            return GetResponse().Contains("Server supports filter");
        }
    }
}

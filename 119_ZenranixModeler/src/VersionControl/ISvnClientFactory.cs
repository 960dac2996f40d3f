using System;

namespace Zenranix.Modeler.VersionControl
{
    public interface ISvnClientFactory
    {
        /// <summary>
        /// The path form starts from a working copy, and the Uri form starts from the repository.
        /// </summary>
        ISvnClient CreateClientFromPath(string workingCopyFilePath);
        ISvnClient CreateClientFromUri(Uri repositoryUri);

        /// <summary>
        /// A client for working-copy calls that need no server.
        /// </summary>
        ISvnClient CreateLocalClient();
    }
}

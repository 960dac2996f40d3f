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
    }
}

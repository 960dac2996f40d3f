using SharpSvn;

namespace Zenranix.Modeler.VersionControl.Svn
{
    /// <summary>
    /// Creates clients that work only with local paths.
    /// </summary>
    public interface ISvnLocalClientFactory
    {
        /// <summary>
        /// Creates SvnClient with ID_LOCAL assigned This means paths and remote directories are local.
        /// </summary>
        ISvnClient CreateLocalClient();
    }
}

using Generic.DI.Attributes;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility {
    /// <summary>
    /// If path is mapped to network drive this class handles path and transforms it into full real path.
    /// NOTE:
    /// This class is marked as RegisterAll so there can be multiple instances for different purposes.
    /// Actual implementation will decide how to use this information, e.g. FileWatcher might want to
    /// use this information to find file in different network directories.
    /// </summary>
    [RegisterAll]
    public interface INetworkPathDriveMappingResolver {

        /// <summary>
        /// States that this class is capable of resolving network paths
        /// </summary>
        bool IsPlatformSupported { get; }

        /// <summary>
        /// Checks if given path is mapped as network drive and resolves real path, e.g.
        /// "C:\Temp\zuhause\test.txt" will be translated to "\\TEMPFILESERVER\Temp\zuhause\test.txt".
        /// NOTE!
        /// Resolver class will store converted paths not to try to resolve each time again.
        /// </summary>
        /// <param name="filePath">Path to be translated</param>
        /// <returns>Resoled path if given path is mapped to network drive, otherwise same path is returned</returns>
        string ResolveRealPath(string filePath);

        /// <summary>
        /// True if given path is mapped to network drive
        /// </summary>
        /// <param name="path">Path to be checked</param>
        bool IsNetworkDrive(string path);
    }
}

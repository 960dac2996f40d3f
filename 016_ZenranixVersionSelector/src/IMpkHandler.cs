/*
 * Contract that takes a package file path and returns an extracted path string.
 */
namespace Zenranix.VersionSelector
{
    internal interface IMpkHandler
    {
        string ExtractMpr(string packageFilePath);
    }
}

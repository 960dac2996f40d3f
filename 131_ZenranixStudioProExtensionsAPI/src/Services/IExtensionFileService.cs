/*
 * Turns path segments, given as a params array, into one path string.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Services;

public interface IExtensionFileService
{
    string ResolvePath(params string[] pathSegments);
}

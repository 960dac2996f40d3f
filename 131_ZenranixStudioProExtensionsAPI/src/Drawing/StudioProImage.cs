using System.Reflection;

namespace Zenranix.StudioPro.ExtensionsAPI.Drawing;

/// <summary>
/// An image the IDE shows for an extension (icons, thumbnails): a file on disk, or a resource
/// embedded in an assembly.
/// </summary>
public sealed class StudioProImage
{
    /// <summary>
    /// An image read from a file.
    /// </summary>
    public StudioProImage(string filePath)
    {
        if (string.IsNullOrEmpty(filePath))
            throw new ArgumentNullException(nameof(filePath));

        FilePath = filePath;
    }

    /// <summary>
    /// An image embedded as a manifest resource in the given assembly.
    /// </summary>
    public StudioProImage(string resourceName, Assembly assembly)
    {
        if (string.IsNullOrEmpty(resourceName))
            throw new ArgumentNullException(nameof(resourceName));

        ResourceName = resourceName;
        Assembly = assembly ?? throw new ArgumentNullException(nameof(assembly));
    }

    public string? FilePath { get; }

    public string? ResourceName { get; }

    public Assembly? Assembly { get; }
}

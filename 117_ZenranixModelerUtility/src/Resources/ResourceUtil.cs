using System;
using System.IO;
using System.Linq;
using Zenranix.Common;

// ReSharper disable once CheckNamespace
namespace Zenranix.Modeler.Utility.Resources;

public static class ResourceUtil
{
    /// <summary>
    ///     Gets a resource stream, which should be disposed of when you are finished with it.
    /// </summary>
    [CanBeNull]
    public static Stream GetResourceStream(this Type type, string resourcePath) => type.Assembly.GetManifestResourceStream(ResolveResource(type, resourcePath));

    /// <summary>
    /// Resolves a relative path against the type's namespace. For namespace A.B, "../c.txt" gives
    /// "A.c.txt".
    /// </summary>
    private static string ResolveResource(this Type type, string resourcePath)
    {
        // A type with no namespace starts from an empty list, so the path resolves from the root.
        var path = type.Namespace?.Split(Type.Delimiter).ToList() ?? [];

        foreach (var s in PathUtil.PlatformIndependentSplit(resourcePath)) {
            if (s == ".") {
                continue;
            }

            if (s == "..") {
                // A ".." above the root is ignored rather than failing.
                if (path.Count > 0) {
                    path.RemoveAt(path.Count - 1);
                }
            }
            else {
                path.Add(s);
            }
        }

        return string.Join(Type.Delimiter.ToString(), path);
    }
}

/*
 * Parses a dotted version string and compares it with the fixed minimum 5.3.0, returning a
 * negative value when older, 0 when equal and positive when newer. Only the first three parts are
 * read and any further parts are ignored.
 */
using System;
using Zenranix.DatabaseConnector.BuildExtension.Properties;

namespace Zenranix.DatabaseConnector.BuildExtension.Utilities;

public static class MxVersion
{
    public static int CheckRuntimeModuleCompatibility(string aVersion)
    {
        Version version = ParseVersion(aVersion);
        Version requiredVersion = ParseVersion("5.3.0");

        // Parts compare as numbers, so "5.10.0" is newer than 5.3.0.
        return version.CompareTo(requiredVersion);
    }
    
    private static Version ParseVersion(string versionString)
    {
        var versionParts = versionString.Split('.');
        if (versionParts.Length >= 3 &&
            int.TryParse(versionParts[0], out int major) &&
            int.TryParse(versionParts[1], out int minor) &&
            int.TryParse(versionParts[2], out int patch))
        {
            return new Version(major, minor, patch);
        }
        
        // Fewer than three parts or a non-numeric part throws.
        throw new ArgumentException(BuildErrorMessages.INVALID_VERSION_FORMAT);
    }
}

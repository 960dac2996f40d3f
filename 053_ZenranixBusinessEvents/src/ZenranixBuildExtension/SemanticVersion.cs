/*
 * Parses a dotted major.minor.patch string into integers and compares versions component by
 * component, most significant first.
 */
using System;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension;

public class SemanticVersion
{
    public SemanticVersion(string versionString)
    {
        // Whitespace is trimmed first; "1.2" fails the count check, and "1.2.3-beta" makes
        // int.Parse throw.
        var numbers = versionString.Trim().Split('.');
        if(numbers.Length != 3)
            throw new Exception("Not a valid semantic version: " + versionString);
        Major = int.Parse(numbers[0]);
        Minor = int.Parse(numbers[1]);
        Patch = int.Parse(numbers[2]);
    }

    public int Major { get; }
    public int Minor { get; }

    public int Patch { get; }

    public bool IsAtLeast(SemanticVersion other)
    {
        if (Major > other.Major)
            return true;
        if (Major < other.Major)
            return false;
        
        if (Minor > other.Minor)
            return true;
        
        // Reached only with equal majors and a minor that is not larger; only equal minors fall
        // through to patch, so 1.2.3 passes against 1.2.3 and 1.1.9 fails against 1.2.0.
        if (Minor == other.Minor && Patch >= other.Patch)
            return true;

        return false;
    }
    
    /// <summary>
    /// Strict counterpart of IsAtLeast, so equal versions give false.
    /// </summary>
    public bool IsSmallerThen(SemanticVersion other)
    {
        if (Major < other.Major)
            return true;
        if (Major > other.Major)
            return false;
        
        if (Minor < other.Minor)
            return true;
        
        if (Minor == other.Minor && Patch < other.Patch)
            return true;

        return false;
    }
}

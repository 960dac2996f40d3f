/*
 * Resolves local references of the form "#/a/b/c" against an object graph, one path segment at a
 * time. Dictionaries are stepped through by exact key, and other objects by a public property
 * found with reflection. A missing step is reported as an InvalidOperationException naming the
 * whole path and the failing segment.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;

/// <summary>
/// Signals a missing path segment internally. Resolve catches it and rethrows it with the full
/// path.
/// </summary>
internal class PathException : Exception {
    public string Part { get; }

    public PathException(string part)
    {
        Part = part;
    }
}

public static class ResolveRef
{
    private static object? ResolvePart(object obj, string part)
    {
        // Looks up a property named by Utils.FirstCharToUpper(part) on the object's runtime type.
        var property = obj.GetType().GetProperty(Utils.FirstCharToUpper(part));
        if (property == null) throw new PathException(part);
        return property.GetValue(obj);
    }
    
    public static object? Resolve(object? entry, string path)
    {
        // A null or empty path yields null rather than an error.
        if (string.IsNullOrEmpty(path)) return null;
        if (!path.StartsWith("#/")) throw new InvalidOperationException("ref should start with #/");
        // "#/components/messages/OrderPlaced" splits into the segments "components", "messages"
        // and "OrderPlaced".
        var parts = path.Substring(2).Split('/');

        try {
            foreach (var part in parts)
            {
                // A null value partway along the path is reported the same way as a missing
                // segment.
                if (entry == null) throw new PathException(part);
                // Dictionaries are checked before reflection, so their keys are matched exactly,
                // with no case change.
                if (entry is IDictionary dictEntry)
                {
                    if (!dictEntry.Contains(part)) throw new PathException(part);
                    entry = dictEntry[part];
                }
                else
                {
                    entry = ResolvePart(entry, part);
                }
            }
        } catch (PathException e) {
            throw new InvalidOperationException($"Path in ref not found [{path}] '{e.Part}' doesn't exist");
        }
        return entry;
    }
}

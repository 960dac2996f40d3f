using System.Collections.Generic;
using CycloneDX.Models;

namespace Zenranix.Governance.CycloneDX;

/// <summary>
/// Builds the components and references the scanners put into a bill of materials.
/// </summary>
public static class SbomUtils
{
    /// <summary>
    /// A fresh reference that no other element of the bill of materials has.
    /// </summary>
    public static string CreateBomRef() => Guid.NewGuid().ToString();

    /// <summary>
    /// A library component; its reference is its package url when it has one.
    /// </summary>
    public static Component CreateComponent(string name, string version, string purlString) =>
        CreateComponent(name, null, null, null, null, version, Component.Classification.Library, null, purlString);

    /// <summary>
    /// Empty texts are left out of the component; its reference is its package url, or a fresh
    /// one when it has none.
    /// </summary>
    public static Component CreateComponent(
        string name,
        string author,
        string publisher,
        string group,
        string description,
        string version,
        Component.Classification type,
        List<Hash> hashes,
        string purlString)
    {
        return new Component
        {
            Type = type,
            BomRef = string.IsNullOrEmpty(purlString) ? CreateBomRef() : purlString,
            Name = name,
            Author = NullIfEmpty(author),
            Publisher = NullIfEmpty(publisher),
            Group = NullIfEmpty(group),
            Description = NullIfEmpty(description),
            Version = NullIfEmpty(version),
            Hashes = hashes ?? new List<Hash>(),
            Purl = NullIfEmpty(purlString),
        };
    }

    private static string NullIfEmpty(string value) => string.IsNullOrEmpty(value) ? null : value;
}

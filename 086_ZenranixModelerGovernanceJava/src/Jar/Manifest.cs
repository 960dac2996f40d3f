/*
 * Holds a manifest's name/value sections and exposes common headers as optional strings. Each
 * header is found by a linear search for the first section whose name matches exactly, case
 * included.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Governance.Java.Jar;

public class Manifest
{
    public Manifest(IEnumerable<ManifestSection> sections)
    {
        // Copies the sections into a list so repeated lookups do not re-enumerate the source
        // sequence.
        Sections = sections.ToList();
    }

    // https://docs.oracle.com/en/java/javase/17/docs/specs/jar/jar.html#jar-manifest

    public IReadOnlyList<ManifestSection> Sections { get; }
    public IEnumerable<string> SectionNames => Sections.Select(s => s.Name);

    /// <summary>
    /// With duplicate headers only the first one wins; a header written as manifest-version in
    /// other case is not found.
    /// </summary>
    public Option<string> ManifestVersion =>
        Sections.FirstOrDefault(s => s.Name == "Manifest-Version")?.Value;

    public Option<string> BundleDescription =>
        Sections.FirstOrDefault(s => s.Name == "Bundle-Description")?.Value;

    public Option<string> BundleLicense =>
        Sections.FirstOrDefault(s => s.Name == "Bundle-License")?.Value;

    public Option<string> BundleName =>
        Sections.FirstOrDefault(s => s.Name == "Bundle-Name")?.Value;

    public Option<string> BundleSymbolicName =>
        Sections.FirstOrDefault(s => s.Name == "Bundle-SymbolicName")?.Value;

    public Option<string> AutomaticModuleName =>
        Sections.FirstOrDefault(s => s.Name == "Automatic-Module-Name")?.Value;

    public Option<string> BundleVendor =>
        Sections.FirstOrDefault(s => s.Name == "Bundle-Vendor")?.Value;

    /// <summary>
    /// JarFile.Version reads this first and uses the file-name version only when it is absent.
    /// </summary>
    public Option<string> BundleVersion =>
        Sections.FirstOrDefault(s => s.Name == "Bundle-Version")?.Value;

    public Option<string> CreatedBy =>
        Sections.FirstOrDefault(s => s.Name == "Created-By")?.Value;

    public Option<string> ImplementationTitle =>
        Sections.FirstOrDefault(s => s.Name == "Implementation-Title")?.Value;

    public Option<string> ImplementationVendor =>
        Sections.FirstOrDefault(s => s.Name == "Implementation-Vendor")?.Value;

    public Option<string> ImplementationVendorId =>
        Sections.FirstOrDefault(s => s.Name == "Implementation-Vendor-Id")?.Value;

    /// <summary>
    /// Keeps only the text before the first semicolon, e.g. com.foo.api;version="1.2" gives
    /// com.foo.api; with several packages the result is everything up to the first semicolon.
    /// </summary>
    public Option<string> ExportPackageName => Sections.FirstOrDefault(s => s.Name == "Export-Package")
        ?.Value.Split(';')
        .FirstOrDefault();
}

/*
 * Wraps a jar on disk and derives its version and package URL, reading the manifest lazily through
 * the injected reader. The version comes from the manifest's Bundle-Version when present.
 * Otherwise it falls back to a version parsed from the file name at construction. The manifest is
 * read at most once, and its result is cached whether it succeeded or failed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Zenranix.Common;
using Zenranix.Governance.Purl;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Governance.Java.Jar;

public partial class JarFile
{
    /// <summary>
    /// Matches a dash, a dotted version whose first digit is not 0, and .jar at the end of the
    /// name, e.g. commons-io-2.11.0.jar gives 2.11.0; foo-1.0-SNAPSHOT.jar and lib-0.9.jar give no
    /// match.
    /// </summary>
    private static readonly Regex fileVersionRegex = new("-([1-9][0-9]*(\\.[0-9]+)*)\\.jar$", RegexOptions.IgnoreCase);
    private readonly IJarManifestFileReader manifestReader;
    private Result<Manifest> manifestResult = default!;
    private bool manifestRead;

    private readonly Option<string> fileVersion;

    public JarFile(IJarManifestFileReader manifestReader, FileInfo fileInfo)
    {
        this.manifestReader = manifestReader;
        this.FileInfo = fileInfo;
        this.fileVersion = TryGetVersionFromFileInfo(fileInfo);
    }

    public FileInfo FileInfo { get; }
    public string FullName => FileInfo.FullName;

    public string Name => FileInfo.Name;

    /// <summary>
    /// Drops the last four characters, e.g. guava.jar becomes guava.
    /// </summary>
    public string NameWithoutExtension => Name[..^4];

    public string Version
    {
        get
        {
            var manifestResult = GetManifest();
            if (manifestResult.Failed || !manifestResult.Value.BundleVersion.HasValue)
            {
                return fileVersion.ValueOrDefault();
            }

            return manifestResult.Value.BundleVersion.Value;
        }
    }

    public PackageUrl PackageUrl
    {
        get
        {
            var qualifiers = new Dictionary<string, string>
            {
                { "type", "jar" }
            };
            return new PackageUrl("java", PackageName, Version, null, qualifiers);
        }
    }

    public Result<Manifest> GetManifest()
    {
        if (manifestRead)
        {
            return manifestResult;
        }

        try
        {
            // Set before the read so that a thrown exception is also cached as a failure and never
            // retried.
            manifestRead = true; // Try only once
            manifestResult = manifestReader.ReadManifest(FileInfo.FullName);
        }
        catch (Exception e)
        {
            manifestResult = Result.Failure<Manifest>(e);
        }

        return manifestResult;
    }

    private static Option<string> TryGetVersionFromFileInfo(FileSystemInfo jarFile)
    {
        var match = fileVersionRegex.Match(jarFile.Name);
        if (!match.Success)
        {
            return Option.None;
        }

        return match.Groups[1].Value;
    }
}

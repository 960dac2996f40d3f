/*
 * Opens a jar as a zip archive and parses its META-INF/MANIFEST.MF entry into a Manifest. A
 * missing file, a missing entry or any thrown exception is turned into a failed Result instead of
 * propagating.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Governance.Java.Jar;

[Service]
internal class JarManifestFileReader : IJarManifestFileReader
{
    private readonly JarManifestParser parser;
    private readonly IFileSystem fileSystem;

    public JarManifestFileReader(IFileSystem fileSystem)
    {
        this.fileSystem = fileSystem;
        this.parser = new JarManifestParser();
    }

    public Result<Manifest> ReadManifest(string jarPath)
    {
        // Relative paths are resolved against the current directory before the existence check.
        var file = new FileInfo(Path.GetFullPath(jarPath));
        if (
            !fileSystem.FileExists(file.FullName)
           )
        {
            return Result.Failure<Manifest>("Path {0}' does not exist or you don't have access.", jarPath);
        }

        try
        {
            return this.ReadManifest(file);
        }
        catch (Exception e)
        {
            return Result.Failure<Manifest>(e);
        }
    }

    private Result<Manifest> ReadManifest(FileSystemInfo jarFile)
    {
        fileSystem.EnsurePathSafety(jarFile.FullName);

        using var archive = ZipFile.OpenRead(jarFile.FullName);
        // The entry name must match exactly, including case and forward slashes.
        var manifestEntry = archive.Entries
            .FirstOrDefault(e => e.FullName == "META-INF/MANIFEST.MF");
        if (manifestEntry == null)
        {
            return Result.Failure<Manifest>("No manifest file found in jar '{0}'", jarFile.FullName);
        }

        // Both using declarations stay open until the method returns, after the parser has
        // consumed the whole text.
        using var reader = new StreamReader(manifestEntry.Open());
        var manifestData = reader.ReadToEnd();
        return this.parser.Parse(manifestData);
    }
}

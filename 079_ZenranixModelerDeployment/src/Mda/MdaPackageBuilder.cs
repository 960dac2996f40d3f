/*
 * Builds a deployment package zip from the project's deployment directory. It gathers entries from
 * every registered package file source and rejects package paths that are claimed with conflicting
 * sources. It then adds each existing directory or file, appends any data snapshot under
 * model/sampledata, and saves the archive to the requested path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ionic.Zip;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.Deployment.Mda;

[Service]
public class MdaPackageBuilder : IMdaPackageBuilder
{
    private IFileSystem fileSystem;
    private IEnumerable<IPackageFileSource> packageFileSources;

    public MdaPackageBuilder(IFileSystem fileSystem, IEnumerable<IPackageFileSource> packageFileSources)
    {
        this.fileSystem = fileSystem;
        this.packageFileSources = packageFileSources;
    }

    public void BuildPackage(IProject project, string mdaFilePath, IProgressInfo info)
    {
        info.ReportMessage((LocalizableString)"Creating deployment package...");
        // The target folder must exist before Save writes the archive there.
        fileSystem.CreateDirectory(Path.GetDirectoryName(mdaFilePath));
        using ZipFile? snapshotFile = TryReadDataSnapshotFile(project);
        using ZipFile mdaFile = ZipUtil.CreateZipFile();
        // Stays open until after Save, because snapshot entries are read lazily while saving; the
        // using disposes it only when the method ends.
        AddFilesFromPackageFileSources(mdaFile, project);
        if (snapshotFile != null)
        {
            AddDataSnapshotContents(mdaFile, snapshotFile);
        }

        // Entry streams are opened here: the open delegates run and each close delegate runs after
        // its entry is written.
        mdaFile.Save(mdaFilePath);
    }

    private void AddFilesFromPackageFileSources(ZipFile mdaFile, IProject project)
    {
        // Materialized so the conflict check and the copy loop work on the same entries.
        List<PackageEntry> entries = packageFileSources.SelectMany(s => s.GetPackageEntries(project)).ToList();
        GuardAgainstMultipleSourcesForPackagePathEntries(entries);
        // Duplicates that survive the guard share one source path, so keeping the first per
        // package path loses nothing.
        foreach (PackageEntry entry in MoreLinq.MoreEnumerable.DistinctBy(entries, e => e.PackagePath))
        {
            string sourcePath = Path.Combine(project.DeploymentDir, entry.RelativeSourcePath);
            if (entry.IsDirectory)
            {
                if (fileSystem.DirectoryExists(sourcePath))
                {
                    mdaFile.AddDirectory(sourcePath, entry.PackagePath);
                }

                // A directory entry whose source is missing is skipped silently, as are missing
                // files below.
                continue;
            }

            if (fileSystem.FileExists(sourcePath))
            {
                // Opened now but handed over to the zip, which closes it through the close
                // delegate once the entry is written.
                Stream inputStream = fileSystem.OpenFileForReading(sourcePath);
                mdaFile.AddEntry(entry.PackagePath, _ => inputStream, (_, stream) =>
                {
                    stream.Close();
                    stream.Dispose();
                });
            }
        }
    }

    private static void GuardAgainstMultipleSourcesForPackagePathEntries(List<PackageEntry> entries)
    {
        // Groups only package paths with two or more distinct source paths. Two sources giving
        // "model" from "model" pass, while "model" from "a" and "b" throws.
        Dictionary<string, List<PackageEntry>> dictionary = entries.GroupBy(e => e.PackagePath)
            .Where(g => g.Select(e => e.RelativeSourcePath).Distinct().Count() > 1)
            .ToDictionary(g => g.Key, g => g.ToList());
        if (!dictionary.Any())
        {
            return;
        }

        var enumerable = from d in dictionary
            select (d.Key, string.Join(", ", d.Value.Select(v => v.RelativeSourcePath)));
        string value = string.Join(", ", enumerable.Select(d => "Package path: '" + d.Key + "' - source paths: '" + d.Item2 + "'"));
        throw new InvalidOperationException("Duplicate entries specified in package file sources with different sources: " + value);
    }

    private static ZipFile? TryReadDataSnapshotFile(IProject project)
    {
        try
        {
            return ZipFile.Read(RevSnapshotter.GetSnapshotFilePath(project));
        }
        catch (FileNotFoundException)
        {
            // A missing snapshot just means the package carries no sample data.
            return null;
        }
    }

    private static void AddDataSnapshotContents(ZipFile mdaFile, ZipFile dataSnapshotFile)
    {
        foreach (ZipEntry entry in dataSnapshotFile.Entries)
        {
            ZipEntry zipEntry = entry;
            // A snapshot entry "x.json" is stored as model/sampledata/x.json. Its reader is opened
            // only when the package is saved.
            mdaFile.AddEntry(Path.Combine("model", "sampledata", zipEntry.FileName), _ => zipEntry.OpenReader(), (_, stream) => stream.Close());
        }
    }
}

/*
 * Copies directory trees, extracts zip archives and gzip-compresses single files on disk. The
 * methods share no state, and each one overwrites destination files that already exist.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Zenranix.Modeler.Utility;
using SharpCompress.Archives;
using SharpCompress.Archives.Zip;
using ZipArchive = SharpCompress.Archives.Zip.ZipArchive;

namespace Zenranix.Modeler.WebUI.Util
{
  internal static class FileUtil
  {
    public static void CopyDirectory(string sourceDir, string destinationDir, string exclude = null)
    {
      // Both roots end in a separator so that replacing the source root inside a file path gives a
      // path under the destination root; for example, src/sub/f.txt becomes dst/sub/f.txt.
      sourceDir = sourceDir.EnsureEndsWith("" + Path.DirectorySeparatorChar);
      destinationDir = destinationDir.EnsureEndsWith("" + Path.DirectorySeparatorChar);

      // The exclude pattern is matched in all subdirectories, and a null pattern excludes nothing.
      var excludedFiles = exclude != null ? Directory.GetFiles(sourceDir, exclude, SearchOption.AllDirectories) : new string[] {};

      // Files are copied in parallel, so the copy order is unspecified and several threads may
      // create the same folder, which CreateDirectory allows.
      Directory.GetFiles(sourceDir, "*", SearchOption.AllDirectories)
        .Except(excludedFiles)
        .AsParallel()
        .ForAll(originalFile =>
        {
          var newFile = originalFile.Replace(sourceDir, destinationDir);
          Directory.CreateDirectory(Path.GetDirectoryName(newFile).ThrowIfNull());
          File.Copy(originalFile, newFile, true);
        }
        );
    }

    public static void Unzip(string sourceFile, string destinationDir, Func<string, string> pathMap = null)
    {
      // Without a map, each entry keeps its archive key, and a map that returns null or empty
      // drops the entry.
      pathMap = pathMap ?? (x => x);
      Directory.CreateDirectory(destinationDir);
      var fullDestinationDir = Path.GetFullPath(destinationDir).EnsureEndsWith("" + Path.DirectorySeparatorChar);

      using (var archive = ZipArchive.Open(sourceFile))
      {
        archive.Entries.Select(entity => new { entity, path = pathMap(entity.Key) })
           .Where(x => !x.entity.IsDirectory && !string.IsNullOrEmpty(x.path))
           .ForEach(x =>
           {
             var newFile = Path.GetFullPath(Path.Combine(destinationDir, x.path));
             // The resolved entry path must lie under the full destination path, compared
             // case-insensitively. A key such as ../x.txt resolves outside it and throws before
             // that entry is written.
             if (!newFile.StartsWith(fullDestinationDir, StringComparison.OrdinalIgnoreCase))
             {
               throw new IOException(string.Format("Archive entry '{0}' lies outside the destination directory.", x.entity.Key));
             }
             Directory.CreateDirectory(Path.GetDirectoryName(newFile).ThrowIfNull());
             using (var fs = File.Open(newFile, FileMode.Create))
             using (var stream = x.entity.OpenEntryStream())
             {
               stream.CopyTo(fs);
             }
           });
      }
    }

    public static void Gzip(string sourceFile, string destinationFile)
    {
      using (var gzip = new GZipStream(File.Open(destinationFile, FileMode.Create), CompressionMode.Compress))
      using (var fs = File.OpenRead(sourceFile))
      {
        fs.CopyTo(gzip);
      }
    }
  }
}

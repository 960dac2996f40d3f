/*
 * Lists every file under a directory and its subdirectories as a path relative to projectDir, with
 * no filtering. A directory that doesn't exist adds nothing, and the list overload appends to the
 * caller's list.
 */
using System.Collections.Generic;
using System.IO;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Dependencies;

[Service]
public class FilesCollector : IFilesCollector
{
    public IEnumerable<string> CollectFiles(string directory, string projectDir)
    {
        var files = new List<string>();
        CollectFiles(directory, files, projectDir);
        return files;
    }

    public void CollectFiles(string directory, List<string> files, string projectDir)
    {
        if (Directory.Exists(directory))
        {
            foreach (var file in Directory.GetFiles(directory, "*", SearchOption.AllDirectories))
            {
                files.Add(file.ToRelativePath(projectDir));
            }
        }
    }
}

/*
 * CollectFiles walks a directory and its subdirectories, keeps each file that passes
 * ShouldInclude, and stores it relative to projectDir; a missing directory gives an empty result.
 * ShouldInclude rejects, in order, entries of an optional ignore set, paths inside .svn or .git
 * folders, files named Thumbs.db, and paths that name a directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Dependencies;

public static class DependencyUtil
{
    public const string THUMBS_DB_FILE_NAME = "Thumbs.db";

    public static IEnumerable<string> CollectFiles(string directory, string projectDir)
    {
        var files = new List<string>();
        CollectFiles(directory, files, projectDir);
        return files;
    }

    public static void CollectFiles(string directory, List<string> files, string projectDir)
    {
        if (Directory.Exists(directory))
        {
            foreach (var file in Directory.GetFiles(directory, "*", SearchOption.AllDirectories))
            {
                // The filter sees the absolute path from Directory.GetFiles; conversion to a
                // relative path happens only after the file passes.
                if (ShouldInclude(file, projectDir))
                {
                    files.Add(file.ToRelativePath(projectDir));
                }
            }
        }
    }

    public static bool ShouldInclude(string file, string projectPath, HashSet<string> ignoreFiles = null)
    {
        // On Windows the backslash separator is itself a regex escape character, so it is doubled
        // to match literally; other separators are used unchanged.
        var separator = Path.DirectorySeparatorChar != '\\'
            ? Path.DirectorySeparatorChar.ToString()
            : '\\' + Path.DirectorySeparatorChar.ToString();
        // Each pattern matches the folder name at the start of a path or between two separators;
        // for example, 'lib/.git/config' matches on a system that uses '/'.
        var svnRegex = $"^.svn{separator}|{separator}.svn{separator}";
        var gitRegex = $"^.git{separator}|{separator}.git{separator}";
        if (ignoreFiles != null && ignoreFiles.Contains(file))
        {
            return false;
        }

        if (Regex.IsMatch(file, svnRegex) || Regex.IsMatch(file, gitRegex))
        {
            return false;
        }

        if (Path.GetFileName(file) == THUMBS_DB_FILE_NAME)
        {
            return false;
        }

        if (Directory.Exists(Path.Combine(projectPath, file)))
        {
            //A folder in a git repository can be seen as a file (links to repository)
            return false;
        }

        return true;
    }
}

/*
 * Turns git's porcelain status output into a list of FileChange records with absolute paths. Each
 * non-empty line is split into a two-character status code and a path, and the code sets the
 * added, deleted or conflicted flags. A rename becomes a deletion of the old path plus an addition
 * of the new one. The changes gather in an instance list, so every run of GetResult adds to the
 * same list.
 */
using Zenranix.Modeler.VersionControl.Api;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Zenranix.Modeler.VersionControl.Git.CommandLine.Readers
{
    internal class ChangesOnDiskReader : GitResponseReader<IList<FileChange>>
    {
        private readonly List<FileChange> changes = new List<FileChange>();

        protected override IList<FileChange> GetResult(int exitCode)
        {
            foreach (string line in GetResponseLines(true))
            {
                // For " M src/a.txt\n" the code is " M" and the path is "src/a.txt"; the path must
                // start with a non-space character, and the final match stops before the newline
                // that GetResponseLines appends.
                var match = Regex.Match(line, "(?<code>..)\\s+(?<filePath>\\S.*)$");
                if (!match.Success)
                {
                    // Any non-empty line that lacks a code and a path stops the whole read, and
                    // Read turns this into an error result.
                    throw new GitReaderException("file change information", line);
                }

                string changeCode = match.Groups["code"].Value;
                string relativeFilePath = match.Groups["filePath"].Value;

                ExtractFileChange(changeCode, relativeFilePath);
            }

            return changes;
        }

        private void ExtractFileChange(string code, string relativePath)
        {
            // A code not listed in this switch produces no entry and is skipped without an error.
            switch (code)
            {
                // Conflict codes that contain a D mark the file as deleted and record which side
                // deleted it.
                case "DD":
                    AddChange(UnquotePath(relativePath), isDeleted: true, isConflicted: true, fileTreeConflict: FileTreeConflictType.BothDeleted);
                    break;
                case "DU":
                    AddChange(UnquotePath(relativePath), isDeleted: true, isConflicted: true, fileTreeConflict: FileTreeConflictType.DeletedByUs);
                    break;
                case "UD":
                    AddChange(UnquotePath(relativePath), isDeleted: true, isConflicted: true, fileTreeConflict: FileTreeConflictType.DeletedByThem);
                    break;
                case "UA":
                case "UU":
                case "AU":
                case "AA":
                    AddChange(UnquotePath(relativePath), isConflicted: true);
                    break;
                case " M": case "MM": case "M ":
                    AddChange(UnquotePath(relativePath));
                    break;
                // Untracked files ("??") count as added, the same as staged additions.
                case "AM": case "A ": case " A": case "??":
                    AddChange(UnquotePath(relativePath), isAdded: true);
                    break;
                case "D ": case "AD": case "MD": case "RD": case " D": case "D":
                    AddChange(UnquotePath(relativePath), isDeleted: true);
                    break;
                case "RM": case "R ": case "MR":
                    // For a rename the path part looks like "old.txt -> new.txt" and is split into
                    // the two paths.
                    var match = Regex.Match(relativePath, "(?<oldPath>.*)\\s+->\\s+(?<newPath>.*)");
                    if (!match.Success)
                    {
                        throw new GitReaderException("file name change", relativePath);
                    }

                    var oldRelativePath = Uri.UnescapeDataString(match.Groups["oldPath"].Value);
                    var newRelativePath = Uri.UnescapeDataString(match.Groups["newPath"].Value);

                    AddChange(UnquotePath(oldRelativePath), isDeleted: true);
                    AddChange(UnquotePath(newRelativePath), isAdded: true);

                    break;
            }
        }

        /// <summary>
        /// Strips the double quotes git puts around some paths, so "\"a b.txt\"" gives "a b.txt",
        /// while an unquoted path comes back unchanged.
        /// </summary>
        private static string UnquotePath(string original)
        {
            var match = Regex.Match(original, "\"?(?<text>[^\"]*)\"?$");
            if (match.Success)
            {
                return match.Groups["text"].Value;
            }

            return original;
        }

        private void AddChange(
            string relativePath,
            bool isAdded = false,
            bool isDeleted = false,
            bool isConflicted = false,
            FileTreeConflictType fileTreeConflict = FileTreeConflictType.None)
        {
            changes.Add(new FileChange(ExtractFullPath(relativePath), isAdded: isAdded, isDeleted: isDeleted, isConflicted: isConflicted, fileTreeConflict: fileTreeConflict));
        }

        public override string GetOutputLayoutExtraArguments()
        {
            return "--porcelain";
        }
        
        /// <summary>
        /// Relative paths are resolved against the working directory that Read sets, so GetResult
        /// depends on Read having run first.
        /// </summary>
        private string ExtractFullPath(string path)
        {
            return System.IO.Path.GetFullPath(System.IO.Path.Combine(WorkingDirectory, path));
        }
    }
}

/*
 * Appends patterns to the project's .gitignore, creating the file if it is absent and skipping
 * patterns it already lists. One open stream is read to its end first and then written from that
 * position.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using JetBrains.Annotations;
using Zenranix.Common;

namespace Zenranix.Modeler.VersionControl.Git
{
    internal class GitIgnoreUtil
    {
        [NotNull]
        private readonly string projectDirectory;

        public GitIgnoreUtil(string projectDirectory)
        {
            this.projectDirectory = projectDirectory;
        }

        public void AddToIgnore(IEnumerable<string> patterns)
        {
            using var ignoreFile = File.Open(Path.Combine(projectDirectory, ".gitignore"), FileMode.OpenOrCreate);
            var currentPatterns = LoadIgnoreFile(ignoreFile);

            // Except also removes duplicates within patterns, because it yields distinct items.
            var patternsToAdd = patterns.Except(currentPatterns)
                                        .ToList();
            if (patternsToAdd.Count == 0)
            {
                return;
            }

            // A non-empty last entry means the file lacks a trailing newline, so a leading empty
            // entry ends that line first. For example, "bin\nobj" plus "out" becomes "bin", "obj",
            // "out" on separate lines. An empty file splits into one empty entry, so nothing is
            // inserted.
            if (currentPatterns.Count != 0 && !string.IsNullOrEmpty(currentPatterns.Last()))
            {
                patternsToAdd.Insert(0, string.Empty);
            }

            AppendIgnoreFile(patternsToAdd, ignoreFile);
        }

        private IList<string> LoadIgnoreFile([NotNull] FileStream ignoreFile)
        {
            // leaveOpen is true so that disposing the reader keeps the stream open for
            // AppendIgnoreFile. ReadToEnd leaves the position at the end, so the writes append.
            using var reader = new StreamReader(ignoreFile, Encoding.UTF8, true, 1024, true);
            // support both linux and windows formatting
            return reader.ReadToEnd()
                         .Split(new[] {'\r', '\n'});
        }

        private void AppendIgnoreFile(IEnumerable<string> entries, [NotNull] FileStream ignoreFile)
        {
            using var writer = new StreamWriter(ignoreFile);
            foreach (var entry in entries)
            {
                writer.WriteLine(entry);
            }
        }
    }
}

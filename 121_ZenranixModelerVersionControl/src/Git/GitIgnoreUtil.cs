/*
 * Appends patterns to the project's .gitignore, creating the file when it is missing and skipping
 * patterns already listed. One FileStream serves both reading and appending, so the read leaves
 * its position at the end and the writes land after the existing content.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Git
{
    class GitIgnoreUtil
    {
        private readonly string projectDirectory;

        public GitIgnoreUtil(string projectDirectory)
        {
            this.projectDirectory = projectDirectory;
        }

        /// <summary>
        /// Except compares exact strings and drops duplicates within the input. For example,
        /// ["bin", "bin", "obj"] against an existing "obj" appends only "bin", while "Bin" or "bin
        /// " would count as new.
        /// </summary>
        public void AddToIgnore(IEnumerable<string> patterns)
        {
            using (FileStream fs = File.Open(Path.Combine(projectDirectory, ".gitignore"), FileMode.OpenOrCreate))
            {
                IList<string> existingLines = LoadIgnoreFile(fs);
                List<string> patternsToAdd = patterns.Except(existingLines).ToList();

                if (patternsToAdd.Count == 0)
                    return;

                // If last existing ignore is not empty, make sure that new patterns start on new line
                if (existingLines.Count != 0 && !string.IsNullOrEmpty(existingLines.Last()))
                    patternsToAdd.Insert(0, string.Empty);
                
                AppendIgnoreFile(patternsToAdd, fs);
            }
        }

        private IList<string> LoadIgnoreFile(FileStream ignoreFile)
        {
            // leaveOpen is true, so disposing the reader keeps the stream usable for the append
            // that follows.
            using (StreamReader streamReader = new StreamReader(ignoreFile, Encoding.UTF8, true, 1024, true))
            {
                return StringUtil.ToLines(streamReader.ReadToEnd(), false);
            }
        }

        private void AppendIgnoreFile(IEnumerable<string> entries, FileStream ignoreFile)
        {
            // This writer is not created with leaveOpen, so disposing it closes the shared stream;
            // it must be the stream's last use.
            using (StreamWriter streamWriter = new StreamWriter(ignoreFile))
            {
                foreach (var entry in entries)
                {
                    streamWriter.WriteLine(entry);
                }
            }
        }
    }
}

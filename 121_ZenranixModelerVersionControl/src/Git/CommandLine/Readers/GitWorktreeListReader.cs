/*
 * Parses the porcelain output of git worktree list into Worktree objects, one for each record
 * separated by blank lines. Each record's lines, still ending in "\n", go to
 * Worktree.FromPorcelainFormat. The file also defines a reader that returns a revision string from
 * rev-parse output.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Zenranix.Modeler.VersionControl.Git.Worktree;

namespace Zenranix.Modeler.VersionControl.Git.CommandLine.Readers
{
    internal class GitWorktreeListReader : GitResponseReader<IList<Worktree.Worktree>>
    {
        private readonly List<Worktree.Worktree> worktrees = new List<Worktree.Worktree>();

        protected override IList<Worktree.Worktree> GetResult(int exitCode)
        {
            var lines = GetResponseLines();
            var worktreeDataLines = new List<string>();

            foreach (var line in lines)
            {
                // A blank line closes the current record, and consecutive blank lines create no
                // empty worktree.
                if (string.IsNullOrWhiteSpace(line))
                {
                    if (worktreeDataLines.Count != 0)
                    {
                        // Worktrees gather in an instance list, so running GetResult again appends
                        // to that list.
                        worktrees.Add(CreateWorktree(worktreeDataLines));    
                        worktreeDataLines.Clear();
                    }
                }
                else
                {
                    worktreeDataLines.Add(line);
                }
            }

            // Output that lacks a trailing blank line still yields its final record.
            if (worktreeDataLines.Count > 0)
            {
                worktrees.Add(CreateWorktree(worktreeDataLines));
            }

            return worktrees;
        }

        private static Worktree.Worktree CreateWorktree(List<string> worktreeRecord)
        {
            return Worktree.Worktree.FromPorcelainFormat(worktreeRecord);
        }

        /// <summary>
        /// <see tref="https://git-scm.com/docs/git-worktree#_options"/>
        /// </summary>
        public override string GetOutputLayoutExtraArguments()
        {
            return "--porcelain";
        }
    }

    /// <summary>
    /// Reader for getting the HasRevision.
    /// Expects a response similar to this: 
    /// BC018DE100CEC1A237E7B9A395F74D83BE38505C
    /// or 
    /// BC018DE100CEC1A237E7B9A395F74D83BE38505C^
    /// </summary>
    internal class RevParseReader : GitResponseReader<string>
    {
        /// <summary>
        /// The pattern matches the text of the last line, so "abc123\n" gives "abc123", and empty
        /// output gives an empty string.
        /// </summary>
        protected override string GetResult(int exitCode)
        {
            var response = GetResponse();
            var match = Regex.Match(response, "(?<hash>.*)$");
            if (!match.Success)
            {
                throw new GitReaderException("revision hash", response);
            }

            return match.Groups["hash"].Value;
        }
    }
}

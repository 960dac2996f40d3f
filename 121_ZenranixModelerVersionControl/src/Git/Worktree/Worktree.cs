/*
 * Parses one record of "git worktree list --porcelain" output, given as its lines, into a Worktree
 * whose properties are only set at construction or by the parser. Each line is read either as a
 * label followed by a value or as a lone label. Known labels fill the path, head and branch or
 * switch on a flag, and unknown labels are ignored. A record that yields no path throws, while the
 * public constructor builds an instance from known values directly.
 */
using System.Text.RegularExpressions;

namespace Zenranix.Modeler.VersionControl.Git.Worktree
{
    public partial class Worktree
    {
        /// <summary>
        /// Labels as they appear at the start of porcelain lines.
        /// </summary>
        const string WORKTREE = "worktree";
        const string BRANCH   = "branch";
        const string HEAD     = "HEAD";
        const string DETACHED = "detached";
        const string LOCKED   = "locked";
        const string BARE     = "bare";
        const string PRUNABLE = "prunable";
        private const string LABEL_GROUP_NAME = "label";
        private const string VALUE_GROUP_NAME = "value";

        public static Worktree FromPorcelainFormat(List<string> worktreeRecord)
        {
            var worktree = new Worktree();

            foreach (var lineOrPair in worktreeRecord)
            {
                var label = lineOrPair;
                var value = String.Empty;
                // The pair form splits at the first whitespace: "branch refs/heads/main" gives
                // label "branch" and value "refs/heads/main", and a value with spaces keeps them.
                var pairMatch = RegexForPair().Match(lineOrPair);
                if (pairMatch.Success)
                {
                    label = pairMatch.Groups[LABEL_GROUP_NAME].Value;
                    value = pairMatch.Groups[VALUE_GROUP_NAME].Value;
                }
                else
                {
                    // A line with no value, such as "detached", is taken whole as the label;
                    // "locked some reason" still matches the pair form with label "locked", so the
                    // flag is set either way.
                    pairMatch = RegexForSingle().Match(lineOrPair);
                    if (pairMatch.Success)
                    {
                        label = pairMatch.Groups[LABEL_GROUP_NAME].Value;
                    }
                }

                // Unrecognised labels fall through unchanged, and a repeated label overwrites the
                // earlier value.
                switch (label)
                {
                    case WORKTREE: worktree.Path     = value; break;
                    case HEAD:     worktree.Head     = value; break;
                    case BRANCH:   worktree.Branch   = value; break;
                    case BARE:     worktree.Bare     = true;  break;
                    case DETACHED: worktree.Detached = true;  break;
                    case LOCKED:   worktree.Locked   = true;  break;
                    case PRUNABLE: worktree.Prunable = true;  break;
                }
            }

            // An empty record or one lacking a non-blank "worktree" line ends here with an
            // exception.
            if (String.IsNullOrWhiteSpace(worktree.Path))
            {
                throw new VersionControlException("Cannot create a worktree without the path to it");
            }

            return worktree;
        }

#pragma warning disable CS8618
        // Hide the default ctor
        // The default ctor is used to help create Worktrees after parsing the porcelain format,
        // but the ctor above along with FromPorcelainFormat() enforce consistency in instances
        private Worktree()
        { }
#pragma warning restore CS8618

        /// <summary>
        /// Sets every property from the arguments as given; unlike FromPorcelainFormat it performs
        /// no path check.
        /// </summary>
        public Worktree(string path, string? head, string? branch,
                        bool detached, bool locked, bool bare, bool prunable)
        {
            Path     = path;
            Head     = head;
            Branch   = branch;
            Detached = detached;
            Locked   = locked;
            Bare     = bare;
            Prunable = prunable;
        }

        /** The absolute path of to where the worktree is located on the fileystem */
        public string  Path     { get; private set; }
        /** The full sha-1 of where the branch is pointing to on checkout */
        public string? Head     { get; private set; }
        /** The full qualified name (e.g. refs/heads/branch) of the currently checked out branch */
        public string? Branch   { get; private set; }
        /// <summary>
        /// The four flags are true only when their label appeared in the parsed record; otherwise
        /// they keep the default false.
        /// </summary>
        public bool    Detached { get; private set; }
        public bool    Locked   { get; private set; }
        public bool    Bare     { get; private set; }
        public bool    Prunable { get; private set; }

        /// <summary>
        /// The label is any run of non-whitespace before the first whitespace, and the value must
        /// begin with a non-whitespace character and runs to the end of the line.
        /// </summary>
        private static readonly Regex RegexForPairInstance = new Regex("(?<label>\\S*)\\s(?<value>\\S.*)$");
        private static Regex RegexForPair() => RegexForPairInstance;
        
        /// <summary>
        /// Captures everything from the first non-whitespace character to the end of the line as
        /// the label.
        /// </summary>
        private static readonly Regex RegexForSingleInstance = new Regex("(?<label>\\S.*)$");
        private static Regex RegexForSingle() => RegexForSingleInstance;
    }
}

/*
 * Reads the output of a git log run with the layout from GetOutputLayoutExtraArguments and turns
 * it into a BranchHistoryResult. Lines are gathered into a batch until a line opens a new commit
 * header, and then that batch is parsed as one commit. One expression reads the header fields and
 * another reads the changed-file lines. Commits that pass the unit filter go through the squasher,
 * and whatever it hands back is added to commits. GetResult parses the final batch and adds what
 * Purge still passes back.
 */
using System.Text;
using System.Text.RegularExpressions;
using Zenranix.Modeler.VersionControl.Api;
using static Zenranix.Modeler.VersionControl.Api.Revision;
using Zenranix.Modeler.VersionControl.Api.Services;
using Zenranix.Modeler.VersionControl.Api.Status;
using static Zenranix.Modeler.VersionControl.RevisionMetadata;

namespace Zenranix.Modeler.VersionControl.Git.CommandLine.Readers;

internal partial class BranchHistoryReader : GitResponseReader<BranchHistoryResult>
{
    private readonly IRevisionMetadataManager revisionMetadataManager;
    private readonly HashSet<Guid>? unitIds;
    private readonly List<ICommitInfo> commits;
    private readonly StringBuilder commitBatchBuilder;
    private readonly CliCommitInfoSquasher commitSquasher;

    /// <summary>
    /// Set before the unit filter runs, so it can name a commit that was left out of the list.
    /// </summary>
    private string lastCommitSha;
    
    private readonly Regex commitExpression;
    private readonly Regex changedFilesExpression;

    public BranchHistoryReader(IRevisionMetadataManager revisionMetadataManager, HashSet<Guid>? unitIds)
    {
        this.revisionMetadataManager = revisionMetadataManager;
        this.unitIds = unitIds;
        commits = new List<ICommitInfo>();
        commitBatchBuilder = new StringBuilder();
        commitSquasher = new CliCommitInfoSquasher();
        commitExpression = CommitRegex();
        changedFilesExpression = ChangedFilesRegex();
    }

    protected override BranchHistoryResult GetResult(int exitCode)
    {
        TryParseCollectedCommitLines();

        commitSquasher.Purge(c => commits.Add(c));
        
        return new BranchHistoryResult(lastCommitSha, commits);
    }

    protected override bool ShouldAppendLine(string? line)
    {
        if (line == null)
        {
            return false;
        }

        // A line opening with the delimiter starts the next commit header, so the lines gathered
        // so far form one whole commit and are parsed before this line joins a fresh batch.
        if (line.StartsWith("{:{{"))
        {
            TryParseCollectedCommitLines();
        }

        commitBatchBuilder.AppendLine(line);
        
        return true;
    }

    private void TryParseCollectedCommitLines()
    {
        // Empty before the first header arrives and when there was no output, in which case
        // GetResult returns an empty list.
        if (commitBatchBuilder.Length == 0)
        {
            return;
        }
        
        var output = commitBatchBuilder.ToString();
        commitBatchBuilder.Clear();

        var commitMatch = commitExpression.Match(output);

        if (commitMatch.Success)
        {
            var hash = commitMatch.Groups["hash"].Value;
            lastCommitSha = hash;
            var message = commitMatch.Groups["message"].Value;
            var author = commitMatch.Groups["author"].Value;
            var dateText = commitMatch.Groups["date"].Value;
            // A date text that DateTime.TryParse rejects stops the whole read with a
            // GitReaderException.
            if (!DateTime.TryParse(dateText, out var date))
            {
                throw new GitReaderException("commit date", dateText);
            }

            var metadataJson = commitMatch.Groups["metadata"].Value;
            var revisionMetadata = revisionMetadataManager.FromJson(metadataJson);

            // %P lists parent hashes separated by spaces, so a merge gives two or more entries and
            // a commit with no parents gives one empty entry.
            var parentHashes = commitMatch.Groups["parents"].Value
                .Split(' ')
                .Select(p => new HashRevision(p));
            
            var includeRevision = true;

            if (unitIds != null)
            {
                // With a filter set, a commit stays only if its message starts with the
                // branch-creation text or its metadata lists a model change for one of the units.
                // An empty set therefore keeps only branch-creation commits.
                includeRevision = message.StartsWith("Created branch line") || revisionMetadata.ModelChanges.Any(c => unitIds.Contains(c.UnitID));
            }

            if (!includeRevision)
            {
                return;
            }

            var filesStatuses = new List<RevFileStatusItem>();

            // Each raw diff line gives one entry. For example, ":100644 100644 abc1234 def5678
            // M\tsrc/a.txt" yields status "M" (Modified) and path "src/a.txt".
            foreach (Match fileMatch in changedFilesExpression.Matches(output))
            {
                var statusShort = fileMatch.Groups["status"].Value.Trim();
                var filePath = fileMatch.Groups["filePath"].Value.Trim();
                var fileStatus = new RevFileStatusItem(GetItemStatus(statusShort), filePath, false);

                filesStatuses.Add(fileStatus);
            }

            commitSquasher.AddCommitInfo(hash, message, author, date, parentHashes, filesStatuses, revisionMetadata, info => commits.Add(info));
            return;
        }

        throw new GitReaderException("commit information", output);
    }

    /// <summary>
    /// Renames carry a similarity score such as "R100", hence the prefix test; unlisted codes map
    /// to ContentsConflicted.
    /// </summary>
    private ProjectStatusKind GetItemStatus(string status) =>
        status.StartsWith("R")
            ? ProjectStatusKind.Moved
            : status switch
            {
                "M" => ProjectStatusKind.Modified,
                "D" => ProjectStatusKind.Deleted,
                "A" => ProjectStatusKind.Added,
                _ => ProjectStatusKind.ContentsConflicted
            };
    
    /// <summary>
    /// Wraps every pretty-format field in {:{{ and }}:} so multi-line messages and notes can be
    /// split reliably. --raw adds the changed-file lines. -m with --diff-merges=separate lists a
    /// merge's changes against each parent. The notes are read from refs/notes/mx_metadata.
    /// </summary>
    public override string GetOutputLayoutExtraArguments() => 
        "--raw -m --diff-merges=separate --show-notes=refs/notes/mx_metadata --pretty=\"{:{{%h}}:} {:{{%B}}:} {:{{%ce}}:} {:{{%cI}}:} {:{{%P}}:} {:{{%N}}:}\"";

    private static readonly Regex CommitRegexInstance = new Regex("{:{{(?<hash>[\\S\\s]+)}}:}\\s*{:{{(?<message>[\\S\\s]*)}}:}\\s*{:{{(?<author>[\\S\\s]*)}}:}\\s*{:{{(?<date>[\\S\\s]*)}}:}\\s*{:{{(?<parents>[\\S\\s]*)}}:}\\s*{:{{(?<metadata>[\\S\\s]*)\\s*}}:}", RegexOptions.Multiline);
    private static Regex CommitRegex() => CommitRegexInstance;

    private static readonly Regex ChangedFilesRegexInstance = new Regex("^:(?<oldMode>\\d{6})\\s+(?<newMode>\\d{6})\\s+(?<oldHash>\\w+)\\s+(?<newHash>\\w+)\\s+(?<status>[MADRCUXT](?:\\d{3})?)\\s+(?<filePath>.+?)(?:\\s+->\\s+(?<newFilePath>.+))?$", RegexOptions.Multiline);
    private static Regex ChangedFilesRegex() => ChangedFilesRegexInstance;
}

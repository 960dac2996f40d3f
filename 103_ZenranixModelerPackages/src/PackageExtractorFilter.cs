/*
 * Filters zip entries before extraction. Each entry whose name matches a fixed pattern is logged
 * as skipped and dropped, and the rest are kept in their original order. If anything was dropped,
 * the user is asked through the dialog service whether to go on; a "no" turns the whole call into
 * a failure.
 */
using Ionic.Zip;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Zenranix.Modeler.Packages
{
    /// <summary>
    /// Extraction filter that would skip entry from being extracted as returns <see cref="false"/>.
    /// </summary>
    [Service]
    public partial class PackageExtractorFilter : IPackageExtractorFilter
    {
        private readonly ILogger logger;
        private readonly IDialogs dialogs;

        public PackageExtractorFilter(IDialogs dialogs, ILogManager logManager)
        {
            this.dialogs = dialogs;
            this.logger = logManager.GetCurrentClassLogger();
        }

        /// <inheritdoc />
        public Result<ICollection<ZipEntry>> Filter(ICollection<ZipEntry> zipEntries)
        {
            var result = new List<ZipEntry>();
            var regex = IllegalEntries();

            var hasIllegalEntries = false;
            foreach (var zipEntry in zipEntries)
            {
                if (regex.IsMatch(zipEntry.FileName))
                {
                    logger.Warn($"Skipping '{zipEntry.FileName}' during extraction.");
                    hasIllegalEntries = true;
                }
                else
                {
                    result.Add(zipEntry);
                }
            }

            // AskQuestion is only evaluated when something was skipped, since && short-circuits,
            // so an empty input yields a success with an empty list.
            if (hasIllegalEntries && !this.dialogs.AskQuestion("Some files provided for this process won't be extracted due to potential security risk. Do you want to continue?"))
            {
                return Result.Failure<ICollection<ZipEntry>>("Extraction was cancelled.");
            }

            return Result.Success<ICollection<ZipEntry>>(result);
        }

        /// <summary>
        /// Regular expression for commands which we skip while extraction.
        /// </summary>
        private static Regex IllegalEntries() => IllegalEntriesRegex;

        /// <summary>
        /// Matches names that start with a dot, or that start with one of the listed folders
        /// followed by a slash. For example ".git/config" and "packages/a.dll" match, but
        /// "src/releases/x" does not, because the pattern is anchored at the start.
        /// </summary>
        private static readonly Regex IllegalEntriesRegex = new Regex(@"^((\.)|((releases|packages|deployment|nativemobile\/builds|vendorlib\/temp)\/))", RegexOptions.Compiled);
    }
}

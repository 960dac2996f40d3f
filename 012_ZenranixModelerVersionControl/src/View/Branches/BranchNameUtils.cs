/*
 * Picks a free default branch name and checks user-typed branch names against the existing branch
 * lines, returning a blocking validation, or null when the name is acceptable. The SVN and Git
 * validators both run the shared empty and duplicate check first, so a name that fails it never
 * reaches the backend-specific rules. The Git rules then run in a fixed order, so the first rule
 * that fails decides which message the user sees.
 */
using LibGit2Sharp;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.VersionControl.View.Properties;
using static Zenranix.Modeler.Utility.Validation;

namespace Zenranix.Modeler.VersionControl.View.Branches
{
    internal static class BranchNameUtils
    {
        /// <summary>
        /// Appends an increasing suffix to the original suggestion until no existing branch has
        /// that exact name. For example, with "feature" and "feature_2" taken, it tries "feature_2"
        /// and returns "feature_3".
        /// </summary>
        public static string GetUniqueBranchName(string suggestedBranchName, List<BranchLineInfo> existingBranches)
        {
            var result = suggestedBranchName;
            // Starts at 2, so the first clash becomes "name_2".
            var postfix = 2;

            while (existingBranches.Exists(b => b.Branch.Name == result))
            {
                result = $"{suggestedBranchName}_{postfix++}";
            }
            return result;
        }

        public static Validation ValidateSvnBranchName(string branchName, List<BranchLineInfo> existingBranches)
        {
            var validation = ValidateBranchName(branchName, existingBranches);
            if (validation != null)
            {
                return validation;
            }

            // Reached only when the shared checks pass; the name must also be usable as a file
            // name.
            if (!FileSystemUtil.IsValidFileName(branchName))
            {
                return BlockingError(Properties.Resources.InvalidCharInBranchNameError);
            }
            return null;
        }

        public static Validation ValidateGitBranchName(string branchName, IReadOnlyList<BranchLineInfo> existingBranches)
        {
            var validation = ValidateBranchName(branchName, existingBranches);
            if (validation != null)
            {
                return validation;
            }

            // This check is case-sensitive, while the "refs" checks below ignore case.
            if (branchName.Equals("HEAD"))
            {
                return BlockingError(string.Format(Properties.Resources.InvalidBranchNameError, branchName));
            }

            if (StringUtil.EqualsIgnoreCase(branchName, "refs"))
            {
                return BlockingError(string.Format(Properties.Resources.InvalidBranchNameError, branchName));
            }

            if (branchName.StartsWith("refs/", StringComparison.CurrentCultureIgnoreCase))
            {
                return BlockingError(string.Format(Properties.Resources.NoRefsBranchNameError, branchName));
            }

            // LibGit2Sharp judges the full reference name that the branch would get.
            if (!Reference.IsValidName("refs/heads/" + branchName))
            {
                return BlockingError(string.Format(Properties.Resources.InvalidBranchNameError, branchName));
            }

            // Git cannot hold a ref that is also a directory of refs. With "feature" existing,
            // "feature/x" is rejected, and with "feature/x" existing, "feature" is rejected.
            if (existingBranches.Any(b => branchName.StartsWith(b.Branch.Name + "/") || b.Branch.Name.StartsWith(branchName + "/")))
            {
                return BlockingError(Properties.Resources.PathNameConflictError);
            }

            return null;
        }

        private static Validation ValidateBranchName(string branchName, IReadOnlyList<BranchLineInfo> existingBranches)
        {
            // Covers null, empty and whitespace-only names.
            if (string.IsNullOrWhiteSpace(branchName))
            {
                return BlockingError(Properties.Resources.NoBranchNameError);
            }

            // Exact, case-sensitive comparison with the existing names.
            var branchNames = existingBranches.Select(b => b.Branch.Name).ToList();
            if (branchNames.Contains(branchName))
            {
                return BlockingError(Properties.Resources.ExistingBranchNameError);
            }

            return null;
        }
    }
}

/*
 * Turns a path relative to the repository into a revision line by splitting it on slashes and
 * dropping empty segments.
 */
using System;
using System.Linq;

namespace Zenranix.Modeler.VersionControl.Branches
{
    class BranchFactory
    {
        public static IRevLine Create(Uri relativeUri)
        {
            IRevLine branchKind;
            var parts = relativeUri.ToString().Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            // Examples: "trunk" or "trunk/" gives the shared TrunkRevLine.Instance; "branches/x"
            // gives a BranchRevLine named x; "mergebranches/x" gives a MergeWorkingCopyRevLine;
            // "tags/x" or "branches/a/b" becomes a CustomRevLine that keeps the raw string. The
            // folder-name comparisons are case-sensitive.
            if (parts.Length == 1 && parts[0] == TrunkRevLine.FOLDER_NAME)
            {
                branchKind = TrunkRevLine.Instance;
            }
            else if (parts.Length == 2 && parts[0] == BranchRevLine.FOLDER_NAME)
            {
                branchKind = new BranchRevLine(Uri.UnescapeDataString(parts.Last()));
            }
            else if (parts.Length == 2 && parts[0] == MergeWorkingCopyRevLine.FOLDER_NAME)
            {
                branchKind = new MergeWorkingCopyRevLine(Uri.UnescapeDataString(parts.Last()));
            }
            else
            {
                branchKind = new CustomRevLine(relativeUri.ToString());
            }

            return branchKind;
        }
    }
}

/*
 * Writes the project's standard ignore rules into its Git ignore file. The rules combine fixed
 * patterns with directory and file names from RevUtil, each anchored at the repository root with a
 * leading slash, and the whole list goes to GitIgnoreUtil in one call.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Service]
    class GitDoFileManagementOperation : IDoFileManagementOperation
    {
        public Modeler.Utility.Result Execute(DoFileManagementRequest request)
        {
            // The entries are built before the ignore utility is created, and the list itself
            // touches no files.
            var ignoredEntries = GenerateIgnoreEntries(request);
            var gitIgnoreUtil = new GitIgnoreUtil(request.ProjectDirectory);

            gitIgnoreUtil.AddToIgnore(ignoredEntries);
            return Modeler.Utility.Result.Success();
        }

        internal List<string> GenerateIgnoreEntries(DoFileManagementRequest request)
        {
            var ignoredEntries = new List<string>()
            {
                "/*.launch"
            };

            // Directories get a trailing slash so the pattern matches only directories; files get
            // only the leading slash, for example "x" becomes "/x".
            ignoredEntries.AddRange(Modeler.VersionControl.RevUtil.GetIgnoredDirectories().Select(dir => "/" + dir + "/"));
            ignoredEntries.AddRange(Modeler.VersionControl.RevUtil.GetIgnoredFiles(request.ProjectName).Select(file => "/" + file));

            ignoredEntries.Add("/javasource/*/proxies/");
            ignoredEntries.Add("/javasource/system/");

            ignoredEntries.Add("/**/node_modules/");
            // Later gitignore patterns override earlier ones, so this negation must follow the
            // broader node_modules rule to re-include the ones under javascriptsource.
            ignoredEntries.Add("!/javascriptsource/**/node_modules/");

            return ignoredEntries;
        }

        public (System.Type signatureType, Modeler.Core.VersionControl.VersionControlSystem vcsType) Signature => (typeof(IDoFileManagementOperation), Modeler.Core.VersionControl.VersionControlSystem.GIT);
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    /// <summary>
    /// Adds the standard ignore entries for generated and downloaded files to the project's Git
    /// ignore file.
    /// </summary>
    [Utility.Service]
    class GitDoFileManagementOperation(IGitVersionControlSystem system) : IDoFileManagementOperation
    {
        public (Type, IVersionControlSystem) Signature { get; } = (typeof(IDoFileManagementOperation), system);

        public Result Execute(DoFileManagementRequest request)
        {
            var ignoreEntries = GenerateIgnoreEntries(request);
            var gitIgnoreUtil = new GitIgnoreUtil(request.ProjectDirectory);
            gitIgnoreUtil.AddToIgnore(ignoreEntries);
            return Result.Success();
        }

        /// <summary>
        /// A leading slash anchors an entry to the project root; entries without it, such as
        /// .DS_Store, match at any depth.
        /// </summary>
        internal List<string> GenerateIgnoreEntries(DoFileManagementRequest request)
        {
            var ignoreEntries = new List<string> { "/*.launch" }; // Eclipse launch files
            // Directories end with a slash, so only directories match them, never files of the
            // same name.
            ignoreEntries.AddRange(RevIgnoreUtil.GetIgnoredDirectories().Select(dir => $"/{dir}/"));
            ignoreEntries.AddRange(RevIgnoreUtil.GetIgnoredFiles(request.ProjectName).Select(file => $"/{file}"));
            ignoreEntries.Add("/javasource/*/proxies/"); // Proxies are generated
            ignoreEntries.Add("/javasource/system/"); // Java system files are generated
            ignoreEntries.Add("/**/node_modules/"); // NodeJS modules are downloaded
            // This negation must come after the node_modules rule, because later entries override
            // earlier ones; it keeps widget modules tracked.
            ignoreEntries.Add("!/javascriptsource/**/node_modules/"); // NodeJS modules within custom widgets should not be ignored
            ignoreEntries.Add("/nativemobile/builds/"); // builds for native mobile
            ignoreEntries.Add("/vendorlib/temp/"); // used to cache custom libraries modules
            ignoreEntries.Add(".DS_Store"); // OSX cache info file
            ignoreEntries.Add("/.svn/"); // Old SVN repository in case of a converted project
            ignoreEntries.Add("/mprcontents/mprjournal*"); // Zenranix journal files
            return ignoreEntries;
        }
    }
}

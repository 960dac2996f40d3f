/*
 * Holds the descriptive state of one app, whether opened from a project file on disk or from an
 * online Sprintr project: its name, location, version-control state and the captions shown for it.
 * Its only behavior is deciding whether the app is linked to a Sprintr project.
 */
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Storage;
using System;

namespace Zenranix.Modeler.Main
{
    public sealed class AppDescription
    {
        public string Name { get; set; }
        public bool IsDiskProject { get; set; }
        public VersionControlSystem VersionControlSystem { get; set; }
        public bool IsVersioned { get; set; }
        public bool NeedsUpgrade { get; set; }
        public string ProjectFilePath { get; set; }
        public string BranchName { get; set; }
        public string SprintrProjectId { get; set; }
        public string LocationName { get; set; }
        public string ShortCaption { get; set; }
        public string Caption { get; set; }

        public bool IsSprintrProject()
        {
            // A null or empty ID both mean the app is not linked to a Sprintr project.
            return !String.IsNullOrEmpty(SprintrProjectId);
        }
    }
}

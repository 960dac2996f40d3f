/*
 * Status row for the project itself after a conversion between versions. It reports a local
 * difference, takes its ID from the project and shows the fixed text "App".
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class ProjectConversionItem : ProjectStatusItem
    {
        private readonly IProject project;
        private readonly string baseVersion;
        private readonly string modelerVersion;

        public ProjectConversionItem(IProject project, string baseVersion, string modelerVersion)
        {
            this.project = project;
            this.baseVersion = baseVersion;
            this.modelerVersion = modelerVersion;
        }

        public override ProjectStatusKind Status => ProjectStatusKind.DifferencesInMine;

        public override Guid UnitID => project.ID;

        public override Type UnitType => typeof(Project);

        /// <summary>
        /// The name and module name are empty because the item stands for the whole project rather
        /// than a unit in a module.
        /// </summary>
        public override string UnitName => "";

        public override string ItemText => "App";

        public override string ModuleName => "";

        /// <summary>
        /// Inserts both version strings as passed to the constructor; a null value formats as empty
        /// text.
        /// </summary>
        public override string Details => $"The app was converted from version {baseVersion} to {modelerVersion}.";
    }
}

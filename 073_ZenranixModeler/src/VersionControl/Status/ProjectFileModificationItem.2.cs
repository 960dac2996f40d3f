/*
 * Reports a modified project file that carries no model changes, as a local difference with fixed
 * texts.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class ProjectFileModificationItem : ProjectStatusItem
    {
        public override ProjectStatusKind Status => ProjectStatusKind.DifferencesInMine;

        /// <summary>
        /// With Guid.Empty as ID and a fixed status, every instance of this item is equal to every
        /// other under ProjectStatusItem equality.
        /// </summary>
        public override Guid UnitID => Guid.Empty;

        public override Type UnitType => typeof(Project);

        public override string UnitName => "";

        public override string ItemText => "Project file";

        public override string ModuleName => "";

        public override string Details => "The project file is modified even though there are no model changes. This can happen because of the file format used for Zenranix Studio Pro projects.";
    }
}

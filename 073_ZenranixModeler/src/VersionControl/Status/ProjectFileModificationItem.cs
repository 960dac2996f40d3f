/*
 * Status row for a project file that changed while no model change exists. It holds no state:
 * status Modified, an empty unit ID, the Project type, and fixed label and detail texts.
 */
using System;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class ProjectFileModificationItem : ProjectStatusItem
    {
        public override ProjectStatusKind Status
        {
            get { return ProjectStatusKind.Modified; }
        }

        public override Guid UnitID
        {
            // With a Guid.Empty ID and a fixed status, every instance equals every other under
            // ProjectStatusItem.Equals.
            get { return Guid.Empty; }
        }

        public override Type UnitType
        {
            get { return typeof (Project); }
        }

        public override string UnitName
        {
            get { return ""; }
        }

        public override LocalizableString ItemText
        {
            get { return (LocalizableString)"Project file"; }
        }

        public override string ModuleName
        {
            get { return ""; }
        }

        public override LocalizableString Details
        {
            get { return (LocalizableString)"The project file is modified even though there are no model changes. This can happen because of the file format used for Zenranix Studio Pro projects."; }
        }
    }
}

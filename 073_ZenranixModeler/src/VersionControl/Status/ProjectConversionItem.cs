/*
 * Status row saying the whole app was converted from one version to another. It is tied to the
 * project by its ID, always counts as Modified, and carries no unit or module name. Its text is
 * the fixed label App, and its details name both versions.
 */
using Eto.Drawing;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.VersionControl.Api.Status;
using System;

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

        public override ProjectStatusKind Status
        {
            get { return ProjectStatusKind.Modified; }
        }

        public override Guid UnitID
        {
            get { return project.ID; }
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
            get { return (LocalizableString)"App"; }
        }

        public override string ModuleName
        {
            get { return ""; }
        }

        public override LocalizableString Details
        {
            // The base version fills {0} and the modeler version fills {1}: with "8.0" and "9.0"
            // it reads "converted from version 8.0 to 9.0".
            get { return Localizations.I18n("The app was converted from version {0} to {1}.", baseVersion, modelerVersion); }
        }
    }
}

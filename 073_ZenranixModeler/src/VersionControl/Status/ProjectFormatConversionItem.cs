/*
 * Status row saying the project's storage format was converted. It keeps the project and the old
 * and new DatabaseFormat values, and always reports Modified under the project's ID. It builds its
 * details text by turning each format into a readable phrase.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class ProjectFormatConversionItem : ProjectStatusItem
    {
        /// <summary>
        /// These fields are assigned only in the constructor.
        /// </summary>
        private IProject project;
        private DatabaseFormat baseDatabaseFormat;
        private DatabaseFormat currentDatabaseFormat;

        public ProjectFormatConversionItem(IProject project, DatabaseFormat baseDatabaseFormat, DatabaseFormat currentDatabaseFormat)
        {
            this.project = project;
            this.baseDatabaseFormat = baseDatabaseFormat;
            this.currentDatabaseFormat = currentDatabaseFormat;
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
            // The base format fills {0} and the current format fills {1}: Version1 and Version2
            // give "converted from version 1 to version 2".
            get { return Localizations.I18n("The app mpr format was converted from {0} to {1}.", GetDatabaseFormatString(baseDatabaseFormat), GetDatabaseFormatString(currentDatabaseFormat)); }
        }

        private static string GetDatabaseFormatString(DatabaseFormat format)
        {
            switch (format)
            {
                case DatabaseFormat.Version1: return "version 1";
                case DatabaseFormat.Version2: return "version 2";
                // Any value other than Version1 and Version2 falls through to this text, so other
                // formats still produce a message.
                default: return "unknown version";
            }
        }
    }
}

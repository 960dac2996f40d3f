/*
 * Builds import project forms on request. The services received once at construction are kept in
 * read-only fields and handed to every form built, together with the per-call name and two flags.
 * Every form therefore shares the same service instances.
 */
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;
using System;
using Zenranix.Common;

namespace Zenranix.Modeler.Main
{
    [Service]
    internal class ImportProjectFormFactory : IImportProjectFormFactory
    {
        private readonly ISignInManager signInManager;
        private readonly IHelpPageOpener helpPageOpener;
        private readonly IProjectDirectoryFormPartFactory projectDirectoryFormPartFactory;
        private readonly ISprintrConnectorUI sprintrConnectorUI;
        private readonly SvnConnectorFactory svnConnectorFactory;

        /// <summary>
        /// All null checks run before any field is assigned, so a failed check leaves no partly
        /// built factory.
        /// </summary>
        public ImportProjectFormFactory(
            [NotNull] ISignInManager signInManager,
            [NotNull] IHelpPageOpener helpPageOpener,
            [NotNull] IFileSystem fileSystem,
            [NotNull] IModelerSettingsManager modelerSettingsManager,
            [NotNull] IProjectDirectoryFormPartFactory projectDirectoryFormPartFactory,
            [NotNull] ISprintrConnectorUI sprintrConnectorUI,
            [NotNull] SvnConnectorFactory svnConnectorFactory)
        {
            // Arguments are checked in parameter order, and the first null one raises
            // ArgumentNullException naming it.
            if (signInManager == null)
            {
                throw new ArgumentNullException("signInManager");
            }
            if (helpPageOpener == null)
            {
                throw new ArgumentNullException("helpPageOpener");
            }
            if (projectDirectoryFormPartFactory == null)
            {
                throw new ArgumentNullException("projectDirectoryFormPartFactory");
            }
            if (sprintrConnectorUI == null)
            {
                throw new ArgumentNullException("sprintrConnectorUI");
            }
            if (svnConnectorFactory == null)
            {
                throw new ArgumentNullException("svnConnectorFactory");
            }

            this.signInManager = signInManager;
            this.helpPageOpener = helpPageOpener;
            this.projectDirectoryFormPartFactory = projectDirectoryFormPartFactory;
            this.sprintrConnectorUI = sprintrConnectorUI;
            this.svnConnectorFactory = svnConnectorFactory;
        }

        #region IImportProjectFormFactory Members

        /// <summary>
        /// Each call returns a new form. The suggested name and both flags pass straight through
        /// unchecked, so a null or empty name reaches the form as it is.
        /// </summary>
        public ImportProjectForm CreateImportProjectForm(string suggestedNewProjectName, bool isAppStoreDownload, bool suggestToUploadToSprintr)
        {
            // Arguments are positional: the five services first, in field order, then the caller's
            // three values as received.
            return new ImportProjectForm(
                signInManager,
                helpPageOpener,
                projectDirectoryFormPartFactory,
                sprintrConnectorUI,
                svnConnectorFactory,
                suggestedNewProjectName,
                isAppStoreDownload,
                suggestToUploadToSprintr);
        }

        #endregion
    }
}

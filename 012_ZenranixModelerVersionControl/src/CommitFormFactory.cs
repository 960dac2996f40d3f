/*
 * Builds commit dialogs as a service. The constructor receives the shared services once. Each
 * Create call passes them to a new CommitForm along with that commit's project, model changes,
 * file changes and suggested message. No form state lives in the factory, so each dialog starts
 * fresh.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Operations;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.VersionControl.Svn;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.UIFramework.Progress;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    internal class CommitFormFactory : ICommitFormFactory
    {
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly ILocalCheckoutFactory localCheckoutFactory;
        private readonly IOnlineServicesManager onlineServicesManager;
        private readonly ISprintrConnector sprintrConnector;
        private readonly ISignInManager signInManager;
        /// <summary>
        /// This is held only to pass on. The form uses it in its constructor to decide whether the
        /// push checkbox is offered.
        /// </summary>
        private readonly IVersionControlManager versionControlManager;
        private readonly IMarketRestrictions marketRestrictions;

        public CommitFormFactory(IModelerSettingsManager modelerSettingsManager, ILocalCheckoutFactory localCheckoutFactory,
            IOnlineServicesManager onlineServicesManager, ISprintrConnector sprintrConnector, ISignInManager signInManager,
            IVersionControlManager versionControlManager, IMarketRestrictions marketRestrictions)
        {
            this.modelerSettingsManager = modelerSettingsManager;
            this.localCheckoutFactory = localCheckoutFactory;
            this.onlineServicesManager = onlineServicesManager;
            this.sprintrConnector = sprintrConnector;
            this.signInManager = signInManager;
            this.versionControlManager = versionControlManager;
            this.marketRestrictions = marketRestrictions;
        }

        /// <summary>
        /// The model changes come from the commit state's metadata and the file changes from the
        /// preparation state. The commit state's Message becomes the suggested text, and a null
        /// message becomes empty inside the form. The form's constructor throws if the project,
        /// model changes or file changes are null.
        /// </summary>
        public ICommitForm Create(IProject project, CommitState commitState, CommitPreparationState preparationState)
        {
            return new CommitForm(modelerSettingsManager, localCheckoutFactory, onlineServicesManager, sprintrConnector, signInManager,
                versionControlManager, marketRestrictions,
                project, commitState.Metadata.ModelChanges, preparationState.FileChanges, commitState.Message);
        }
    }
}

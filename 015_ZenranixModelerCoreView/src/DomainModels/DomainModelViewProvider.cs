/*
 * Supplies editors for domain model documents. The constructor receives the services a
 * DomainModelEditor needs and keeps them in fields, and CreateTabbedEditor hands all of them to a
 * new editor for the document it is given. The provider also reports the icons for domain model
 * documents and that their editor is not modal.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Recommendations;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.Drawing;
using Zenranix.Modeler.Core.View.DomainModels.Entities;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Platform;
using Zenranix.Modeler.Utility.Progress;
using IKeysPressedProvider = Zenranix.Modeler.Utility.IKeysPressedProvider;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    /// <summary>
    /// Marked with the Service attribute. It holds no per-document state: every field is set once
    /// in the constructor, and CreateTabbedEditor builds a fresh editor from those fields, so one
    /// instance can serve any number of domain model documents.
    /// </summary>
    [Service]
    class DomainModelViewProvider : DocumentViewProviderBase<DomainModel>
    {
        private readonly IAssociationRenameManager associationRenameManager;
        private readonly IKeysPressedProvider keysPressedProvider;
        private readonly ITabbedEditorManager tabbedEditorManager;
        private readonly IGraphicsFactory graphicsFactory;
        private readonly IToolWindowManager toolWindowManager;
        private readonly IPlatformProvider platformProvider;
        private readonly ICrossPlatformYesNo crossPlatformYesNo;
        private readonly IProjectManager projectManager;
        private readonly IStorageUI storageUI;
        private readonly IClipboard clipboard;
        private readonly IIconManager iconManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IActiveProblemsManager activeProblemsManager;
        private readonly IModelerVersionProvider modelerVersionProvider;
        private readonly IUpdaterFactory updaterFactory;
        private readonly IRemoteAssociationsCreator remoteAssociationsCreator;
        private readonly IRemoteEntityMenuItemsProvider remoteEntityMenuItemsProvider;
        private readonly IProcessRunnerFactory processRunnerFactory;
        private readonly IPerformanceBotRecommendationsManager recommendationsManager;
        private readonly IDomainModelPaster domainModelPaster;
        private readonly IEntityMover entityMover;
        private readonly IDocumentManager documentManager;
        /// <summary>
        /// Stored as a List rather than the injected IEnumerable so that the sequence is enumerated
        /// only once, in the constructor; every editor then receives this same list instance.
        /// </summary>
        private readonly List<IDomainModelToolBarItemsProvider> toolbarItemProviders;
        private readonly IConflictStatusBarFactory conflictStatusBarFactory;
        /// <summary>
        /// The icon is exposed both as an Eto image and as a nullable System.Drawing image, and
        /// HasModalEditor reports false for domain model documents.
        /// </summary>
        public override Image EtoIcon => EtoIcons.DomainModel;
        public override System.Drawing.Image? Icon => Icons.DomainModel;
        public override bool HasModalEditor => false;

        /// <summary>
        /// Stores each service without null checks. The provider itself uses none of them; all are
        /// only passed on in CreateTabbedEditor.
        /// </summary>
        public DomainModelViewProvider(IAssociationRenameManager associationRenameManager, IKeysPressedProvider keysPressedProvider, ITabbedEditorManager tabbedEditorManager, IGraphicsFactory graphicsFactory,
            IToolWindowManager toolWindowManager, IPlatformProvider platformProvider, ICrossPlatformYesNo crossPlatformYesNo, IProjectManager projectManager, IStorageUI storageUI, IClipboard clipboard, IIconManager iconManager,
            IModelerSettingsManager modelerSettingsManager, IActiveProblemsManager activeProblemsManager, IModelerVersionProvider modelerVersionProvider, IUpdaterFactory updaterFactory,
            IRemoteAssociationsCreator remoteAssociationsCreator, IRemoteEntityMenuItemsProvider remoteEntityMenuItemsProvider, IProcessRunnerFactory processRunnerFactory,
            IPerformanceBotRecommendationsManager recommendationsManager, IDomainModelPaster domainModelPaster, IEntityMover entityMover, IDocumentManager documentManager,
            IConflictStatusBarFactory conflictStatusBarFactory, IEnumerable<IDomainModelToolBarItemsProvider> toolbarItemProviders)
        {
            this.associationRenameManager = associationRenameManager;
            this.keysPressedProvider = keysPressedProvider;
            this.tabbedEditorManager = tabbedEditorManager;
            this.graphicsFactory = graphicsFactory;
            this.toolWindowManager = toolWindowManager;
            this.platformProvider = platformProvider;
            this.crossPlatformYesNo = crossPlatformYesNo;
            this.projectManager = projectManager;
            this.storageUI = storageUI;
            this.clipboard = clipboard;
            this.iconManager = iconManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.activeProblemsManager = activeProblemsManager;
            this.modelerVersionProvider = modelerVersionProvider;
            this.updaterFactory = updaterFactory;
            this.remoteAssociationsCreator = remoteAssociationsCreator;
            this.remoteEntityMenuItemsProvider = remoteEntityMenuItemsProvider;
            this.processRunnerFactory = processRunnerFactory;
            this.recommendationsManager = recommendationsManager;
            this.domainModelPaster = domainModelPaster;
            this.entityMover = entityMover;
            this.documentManager = documentManager;
            this.toolbarItemProviders = toolbarItemProviders.ToList();
            this.conflictStatusBarFactory = conflictStatusBarFactory;
        }

        /// <summary>
        /// Overrides the base hook that creates an editor for a document. Each call builds a new
        /// DomainModelEditor bound to the given document, passes every stored service positionally,
        /// and ends with the conflict status bar factory and the toolbar item providers, so the
        /// argument order must match that constructor's parameter list.
        /// </summary>
        protected override ITabbedEditor CreateTabbedEditor(DomainModel document)
        {
            return new DomainModelEditor(document, associationRenameManager, keysPressedProvider, tabbedEditorManager, graphicsFactory, toolWindowManager, platformProvider, crossPlatformYesNo,
                projectManager, storageUI, clipboard, iconManager, modelerSettingsManager, activeProblemsManager, modelerVersionProvider, updaterFactory, remoteAssociationsCreator, remoteEntityMenuItemsProvider, processRunnerFactory, recommendationsManager, domainModelPaster, entityMover, documentManager, conflictStatusBarFactory, toolbarItemProviders);
        }
    }
}

/*
 * Builds a RevUploader for a given project. The factory is the registered service: it holds the
 * services RevUploader needs, injected once, and passes them to every uploader it creates, so only
 * the project varies from one uploader to the next. Callers ask the factory for an uploader each
 * time they need one for a project, instead of the container supplying RevUploader directly.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.UserManagement;
using Zenranix.Common;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    class RevUploaderFactory : IRevUploaderFactory
    {
        private readonly IProjectFileOpenerFactory projectFileOpenerFactory;
        private readonly ISignInManager signInManager;
        private readonly IProblemsCheckerUI problemsCheckerUI;
        private readonly IRevCommitterFactory revCommitterFactory;
        private readonly IDocumentManager documentManager;
        private readonly ISprintrProjectCreator sprintrProjectCreator;
        private readonly ISvnConnector svnConnector;

        /// <summary>
        /// Every dependency is checked up front, so an uploader is never built with a null service;
        /// a null one throws ArgumentNullException naming that parameter.
        /// </summary>
        public RevUploaderFactory([NotNull] IProjectFileOpenerFactory projectFileOpenerFactory, [NotNull] ISignInManager signInManager,
            [NotNull] IProblemsCheckerUI problemsCheckerUI, [NotNull] IRevCommitterFactory revCommitterFactory, [NotNull] IDocumentManager documentManager,
            [NotNull] ISprintrProjectCreator sprintrProjectCreator, [NotNull] ISvnConnector svnConnector)
        {
            if (projectFileOpenerFactory == null) throw new ArgumentNullException("projectFileOpenerFactory");
            if (signInManager == null) throw new ArgumentNullException("signInManager");
            if (problemsCheckerUI == null) throw new ArgumentNullException("problemsCheckerUI");
            if (revCommitterFactory == null) throw new ArgumentNullException("revCommitterFactory");
            if (documentManager == null) throw new ArgumentNullException("documentManager");
            if (sprintrProjectCreator == null) throw new ArgumentNullException("sprintrProjectCreator");
            if (svnConnector == null) throw new ArgumentNullException("svnConnector");

            this.projectFileOpenerFactory = projectFileOpenerFactory;
            this.signInManager = signInManager;
            this.problemsCheckerUI = problemsCheckerUI;
            this.revCommitterFactory = revCommitterFactory;
            this.documentManager = documentManager;
            this.sprintrProjectCreator = sprintrProjectCreator;
            this.svnConnector = svnConnector;
        }

        /// <summary>
        /// A null project throws here, before RevUploader's constructor checks it again.
        /// </summary>
        public IRevUploader CreateRevUploader([NotNull] IProject project)
        {
            if (project == null) throw new ArgumentNullException("project");

            // The arguments follow RevUploader's parameter order, which puts svnConnector before
            // sprintrProjectCreator, unlike this constructor.
            return new RevUploader(project, projectFileOpenerFactory, signInManager, problemsCheckerUI, revCommitterFactory, documentManager, svnConnector, sprintrProjectCreator);
        }
    }
}

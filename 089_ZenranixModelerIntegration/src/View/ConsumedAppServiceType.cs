/*
 * Defines the "App service" document type, exported through MEF as an IDocumentType, for app
 * services the project consumes. Its editor, its project-explorer node and its creation form all
 * come from ViewFactory, chosen by view type and passed named parameters. Creating a document
 * first shows the form to pick a source and URL. It then hands these, with the folder and
 * suggested name, to ConsumedAppServiceBuilder for import. An empty Option is returned whenever
 * the form or the import yields nothing.
 */
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration.ProjectExplorer;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WindowsShell;

namespace Zenranix.Modeler.Integration.View
{
    [Export(typeof(IDocumentType))]
    public class ConsumedAppServiceType : NamedDocumentType<ConsumedAppService>
    {
        /// <summary>
        /// Set by the constructor, so it holds the most recently constructed instance and stays
        /// null until one is created.
        /// </summary>
        public static ConsumedAppServiceType Instance { get; private set; }

        public ConsumedAppServiceType()
        {
            Instance = this;
        }

        public override string Name
        {
            get { return "App service"; }
        }

        public override Image Icon
        {
            get { return Resources.box_share; }
        }

        public override float Weight
        {
            get { return 4.0f; }
        }

        public override string Category
        {
            get { return "Common"; }
        }

        /// <summary>
        /// The identifier pairs the owning module's identifier with the document name.
        /// </summary>
        public override Identifier CreateIdentifier(IModule module, string name)
        {
            return new ConsumedAppServiceIdentifier(module.Identifier, name);
        }

        public override bool HasModalEditor
        {
            get { return false; }
        }

        protected override Control CreateEditor(ConsumedAppService consumedAppService)
        {
            var viewParameters = new ViewParameters();
            viewParameters.AddParameter("ConsumedAppService", consumedAppService);
            // The cast assumes the view registered for this view type is a WinForms Control.
            return (Control)ViewFactory.CreateView(ViewType.ConsumedAppServiceEditor, viewParameters);
        }

        protected override ProjectExplorerNode CreateDocumentNode(ConsumedAppService consumedAppService, ProjectExplorerTreeInfo info)
        {
            var viewParameters = new ViewParameters();
            viewParameters.AddParameter("ConsumedAppService", consumedAppService);
            viewParameters.AddParameter("ProjectExplorerTreeInfo", info);
            return (ProjectExplorerNode)ViewFactory.CreateView(ViewType.CreateConsumedAppServiceNode, viewParameters);
        }

        protected override bool CheckNewName(IFolder folder, string newName)
        {
            // The base rules run first; only a name they accept goes on to the project-level
            // check.
            if (!base.CheckNewName(folder, newName))
                return false;

            IProject project = folder.GetProject();
            // The project's module names are passed to NameUtil along with the new name.
            return NameUtil.CheckNewName(project, NamedDocument.NameConfig, project.GetModuleNames(), newName, null);
        }

        public override Option<ConsumedAppService> CreateDocument(IFolder folder, string suggestedName)
        {
            var parameters = new ViewParameters();
            
            var result = (Tuple<AppServiceSource, string>)ViewFactory.CreateView(ViewType.CreateConsumedAppServiceForm, parameters);
            // A null result from the form means nothing was chosen, so no document is created.
            if (result == null)
                return default(Option<ConsumedAppService>);

            AppServiceSource source = result.Item1;
            string url = result.Item2;

            var builder = new ConsumedAppServiceBuilder();
            ConsumedAppService consmuedAppService = builder.ImportAppService(folder, suggestedName, source, url);

            // The builder can return null, which also yields an empty Option instead of a
            // document.
            if (consmuedAppService == null)
                return default(Option<ConsumedAppService>);

            return new Option<ConsumedAppService>(consmuedAppService);
        }
    }
}

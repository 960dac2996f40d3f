/*
 * Registers the document type for consumed app services. It supplies the display name, icons,
 * category and identifier creation, builds the editor and project explorer node through
 * ViewFactory, and validates names. Creating a document first runs a form view and then hands its
 * result to the injected builder, which does the import. The explicit interface members let code
 * that holds IConsumedAppServiceType reach the base naming helpers.
 */
using System;
using System.Drawing;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects.ProjectExplorers;

namespace Zenranix.Modeler.Integration
{
	[Service]
	public class ConsumedAppServiceType : NamedDocumentTypeWithView<ConsumedAppService>, IConsumedAppServiceType
	{
		/// <summary>
		/// Injected builder, used only by CreateDocument to import the service chosen in the
		/// creation form.
		/// </summary>
		private readonly IConsumedAppServiceBuilder consumedAppServiceBuilder;

		public ConsumedAppServiceType(IConsumedAppServiceBuilder consumedAppServiceBuilder)
		{
			this.consumedAppServiceBuilder = consumedAppServiceBuilder;
		}

		public override Internationalization.LocalizableString Name => "Consumed app service (deprecated)";

		public override Image Icon => Theming.Icons.ConsumedAppService;

		public override Eto.Drawing.Image EtoIcon => Theming.EtoIcons.ConsumedAppService;

		public override float Weight => 1;
		
		public override INamedDocumentCategory Category => IntegrationPlugin.SERVICES;

		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new ConsumedAppServiceIdentifier(module.Identifier, name);
		}

		public override bool HasModalEditor => false;

		protected override System.Windows.Forms.Control CreateEditor(ConsumedAppService consumedAppService)
		{
			ViewParameters parameters = new ViewParameters();
			parameters.AddParameter("ConsumedAppService", consumedAppService);
			return (System.Windows.Forms.Control)ViewFactory.CreateView(ViewType.ConsumedAppServiceEditor, parameters);
		}

		protected override ProjectExplorerNode CreateDocumentNode(IExplorerOperations explorerOperations, ConsumedAppService consumedAppService, ProjectExplorerTreeInfo info)
		{
			var viewParameters = new ViewParameters();
			viewParameters.AddParameter("ConsumedAppService", consumedAppService);
			viewParameters.AddParameter("ProjectExplorerTreeInfo", info);
			return (ProjectExplorerNode)ViewFactory.CreateView(ViewType.CreateConsumedAppServiceNode, viewParameters);
		}

		public override bool CheckNewName(IFolder folder, string newName)
		{
			// The base check runs first, and only names it accepts are then tested against module
			// names.
			if (!base.CheckNewName(folder, newName))
			{
				return false;
			}
			var project = folder.GetProject();
			// Collects the names of user, app store and system modules in the project and passes
			// them to NameUtil as the clash list for the new name.
			var nameClashes = project.GetModules(ModuleCategory.User | ModuleCategory.AppStore | ModuleCategory.System).Select(m => m.Name);
			return NameUtil.CheckNewName(project, NameConfig, nameClashes, newName);
		}

		protected override Option<ConsumedAppService> CreateDocument(IFolder folder, string suggestedName)
		{
			ViewParameters viewParameters = new ViewParameters();
			// The creation form returns a pair of the chosen source and an error message; a null
			// result means no data came back, so no import is attempted.
			var dataWithErrorMessage = (Tuple<AppServiceSource, string>)ViewFactory.CreateView(ViewType.CreateConsumedAppServiceForm, viewParameters);

			if (dataWithErrorMessage == null)
			{
				return Option.None;
			}
			var appServiceSource = dataWithErrorMessage.Item1;
			var errorMessage = dataWithErrorMessage.Item2;
			// The form's error message is passed to the builder unchanged, and a null return from
			// the import also yields Option.None.
			var createdAppService = consumedAppServiceBuilder.ImportAppService(folder, suggestedName, appServiceSource, errorMessage);
			if (createdAppService == null)
			{
				return Option.None;
			}
			return Option.Some(createdAppService);
		}

		public override IFindDocumentsEntry GetFindDocumentsEntry()
		{
			return new TypedDocumentEntry<ConsumedAppService>("consumed app services (deprecated)", GetFindDocumentColumns());
		}

		#region Interface

		/// <summary>
		/// These explicit implementations forward to the base naming helpers, so callers going
		/// through the interface get the base behavior.
		/// </summary>
		Option<string> IConsumedAppServiceType.AskUserForName(IFolder container, string suggestedName)
		{
			return base.AskUserForName(container, suggestedName);
		}

		string IConsumedAppServiceType.GetUniqueName(IFolder folder, string suggestedName)
		{
			return base.GetUniqueName(folder, suggestedName);
		}

		#endregion
	}
}

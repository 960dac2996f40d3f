using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.ModelSDK.Client;

namespace Zenranix.Modeler.WebUI.Forms.Documents.BuildingBlocks
{
	/// <summary>
	/// Type provider for BuildingBlock documents. The editor is the one of the building block view
	/// provider: the view members hand the document on to it.
	/// </summary>
	[Service]
	public class BuildingBlockDocumentType : NamedDocumentType<BuildingBlock>, IBuildingBlockDocumentType
	{
		/// <inheritdoc />
		public override LocalizableString Name => "Building block";

		public override INamedDocumentCategory Category => DocumentTypeRegistry.PageResourcesCategory;

		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new BuildingBlockIdentifier(module.Identifier, name);
		}

		/// <inheritdoc />
		public override bool AllowUpdatingRunningProject(IProject project, IEnumerable<Guid> changedDocumentsIDs, bool documentsWereDeleted)
		{
			// all documents are allowed
			return true;
		}

		public Eto.Drawing.Image EtoIcon => EtoIcons.BuildingBlock;

		public System.Drawing.Image Icon => Zenranix.Modeler.Theming.Icons.BuildingBlock;

		public bool HasModalEditor => false;

		public void Edit(IDocument document, FocusInfo focusInfo, bool isNew = false)
		{
			FormDocumentTypeView.Edit(Type, document, focusInfo, isNew);
		}

		/// <summary>
		/// Asks for a name in the folder of the widget's document; the building block gets a copy of
		/// the widget, with unique element names, and the platform of that document. Null when the
		/// user cancels.
		/// </summary>
		public BuildingBlock CreateFromWidget(Widget widget)
		{
			var folder = widget.GetFolderBase();
			var name = AskUserForName(folder, widget.Name);
			if (!name.HasValue)
				return null;

			var buildingBlock = new BuildingBlock(folder, name.Value)
			{
				Platform = widget.GetPlatform() == SupportedPlatform.Native ? SnippetType.Native : SnippetType.Web,
			};
			buildingBlock.Widgets.Add(StorageUtil.MakeCopy(widget, buildingBlock, typeof(BuildingBlock)));
			buildingBlock.Fix();
			folder.AddDocument(buildingBlock, save: true);
			return buildingBlock;
		}
	}
}

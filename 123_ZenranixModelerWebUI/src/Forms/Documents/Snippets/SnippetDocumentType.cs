using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.ModelSDK.Client;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Snippets
{
	/// <summary>
	/// Type provider for Snippet documents. The editor is the one of the snippet view provider:
	/// the view members hand the document on to it.
	/// </summary>
	[Service]
	public class SnippetDocumentType : NamedDocumentType<Snippet>, ISnippetDocumentType
	{
		/// <inheritdoc />
		public override LocalizableString Name => "Snippet";

		public override INamedDocumentCategory Category => DocumentTypeRegistry.PageResourcesCategory;

		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new SnippetIdentifier(module.Identifier, name);
		}

		/// <inheritdoc />
		public override bool AllowUpdatingRunningProject(IProject project, IEnumerable<Guid> changedDocumentsIDs, bool documentsWereDeleted)
		{
			// all documents are allowed
			return true;
		}

		public Eto.Drawing.Image EtoIcon => EtoIcons.Snippet;

		public System.Drawing.Image Icon => Zenranix.Modeler.Theming.Icons.Snippet;

		public bool HasModalEditor => false;

		public void Edit(IDocument document, FocusInfo focusInfo, bool isNew = false)
		{
			FormDocumentTypeView.Edit(Type, document, focusInfo, isNew);
		}

		/// <summary>
		/// Asks for a name in the folder of the widget's document; the snippet gets a copy of the
		/// widget and the platform of that document. Null when the user cancels.
		/// </summary>
		public Snippet CreateFromWidget(Widget widget)
		{
			var folder = widget.GetFolderBase();
			var name = AskUserForName(folder, widget.Name);
			if (!name.HasValue)
				return null;

			var snippet = new Snippet(folder, name.Value)
			{
				Type = widget.GetPlatform() == SupportedPlatform.Native ? SnippetType.Native : SnippetType.Web,
			};
			snippet.Widgets.Add(StorageUtil.MakeCopy(widget, snippet, typeof(Snippet)));
			folder.AddDocument(snippet, save: true);
			return snippet;
		}

		public Option<Snippet> CreateDocumentWithPlatform(IFolder container, string suggestedName, SnippetType platform)
		{
			var name = AskUserForName(container, suggestedName);
			if (!name.HasValue)
				return Option.None;

			var snippet = new Snippet(container, name.Value) { Type = platform };
			container.AddDocument(snippet, save: true);
			return snippet;
		}
	}

	/// <summary>
	/// The document type views of the form documents (snippets, building blocks) hand on to the
	/// view provider registered for their document class, so each keeps one view.
	/// </summary>
	internal static class FormDocumentTypeView
	{
		public static void Edit(Type documentClass, IDocument document, FocusInfo focusInfo, bool isNew)
		{
			var provider = ServiceLocator.ResolveAll<IDocumentViewProvider>().First(p => p.DocumentType == documentClass);
			ModelerGui.Instance.TabbedEditDocument(document, () => provider.CreateTabbedEditor(document), focusInfo);
			provider.AfterEditorOpened(document, isNew);
		}
	}
}

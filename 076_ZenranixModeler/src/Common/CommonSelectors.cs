/*
 * Static helpers that open modal selector dialogs for documents, document objects, entities and
 * images, and turn the outcome into a SelectorResult, with a cancel result when the dialog is
 * dismissed. Document selection builds a tree of document nodes and picks an initial selection:
 * the current value, else the context folder. It also lets the dialog create a new document: the
 * chosen path is reduced to its last folder, that folder's module is checked for editability, and
 * the caller's factory creates the document, which may then be opened. Entity selection narrows
 * the nodes by module and predicate before handing off to the generic document-object selector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.View.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Integration.Api.Services;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.GeneralSelector;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Common
{
	public static partial class CommonSelectors
	{
		public static SelectorResult<IMicroflow> ObsoleteSelectMicroflow([NotNull] IDocumentObject context, IMicroflow initialMicroflow, IEnumerable<NameAndType> parameters, DataType returnType)
		{
			return ServiceLocator.ObsoleteResolve<IMicroflowSelectors>().SelectMicroflow(context, initialMicroflow, parameters, returnType);
		}

		/// <summary>
		/// Wraps suggestedName and initDocument into a factory that creates and saves the new
		/// document in whichever folder the user picks; allowNone is passed through unchanged.
		/// </summary>
		public static SelectorResult<TDocument> SelectDocument<TDocument>(IHasContext context, TDocument current, bool allowNone = true, string suggestedName = null, Func<TDocument, bool> initDocument = null) where TDocument : class, INamedDocument
		{
			return SelectDocument(context, current, (FolderBase container) => container.CreateAndSaveDocument(suggestedName, initDocument), allowNone);
		}

		public static SelectorResult<TDocument> SelectDocument<TDocument>(IHasContext context, TDocument currentSelection, [NotNull] Func<FolderBase, Option<TDocument>> createDocument, bool allowNone = true, Func<TDocument, bool> documentFilter = null) where TDocument : class, INamedDocument
		{
			IDocumentViewManager documentViewManager = ServiceLocator.ObsoleteResolve<IDocumentViewManager>();
			// With a documentFilter, the nodes hold only documents that are TDocument and pass the
			// filter; without one, they hold all TDocument nodes. Holder nodes are left out in
			// both cases.
			GeneralSelectorForm<TDocument, object> generalSelectorForm = CreateSelectorForm(
				context,
				currentSelection, 
				documentViewManager,
				createDocument,
				documentFilter != null ? ((Func<IHasContext, IList<Node>>)((IHasContext contextObj) => contextObj.GetDocumentNodes(includeHolders: false, (INamedDocument d) => d is TDocument document && documentFilter(document)))) : ((Func<IHasContext, IList<Node>>)((IHasContext contextObj) => contextObj.GetDocumentNodes<TDocument>(includeHolders: false))), 
				allowNone
			);
			generalSelectorForm.ObsoleteShowEtoDialog();
			// A cancelled dialog gives a cancel result; otherwise the element the form reports as
			// selected is wrapped.
			if (!generalSelectorForm.Canceled)
			{
				return SelectorResult.From(generalSelectorForm.SelectedElement);
			}
			return SelectorResult.Cancel<TDocument>();
		}

		private static GeneralSelectorForm<TDocument, object> CreateSelectorForm<TDocument>(IHasContext context, TDocument currentSelection, IDocumentViewManager documentViewManager, Func<FolderBase, Option<TDocument>> createDocument, Func<IHasContext, IList<Node>> getNodes, bool allowNone) where TDocument : class, INamedDocument
		{
			// Only a document-object context supplies a folder. Any other context leaves
			// contextFolder null, so with no current selection the initial selection is null too.
			IFolder contextFolder = (context as IDocumentObject)?.GetFolderBase();
			object initialSelection = GetInitialSelection(currentSelection, contextFolder);
			INamedDocumentTypeView documentTypeView = documentViewManager.GetView<TDocument>();
			// The title uses the document type's display name in title case, so a view named
			// "page" gives "Select Page".
			LocalizableString title = Localizations.I18n("Select {0}", documentTypeView.Name.TitleCase());
			IList<Node> nodes = getNodes.Invoke(context);
			// The create callback turns the dialog's selected path into a target folder and calls
			// createDocument, opening the result when the type view's EditNewDocument is set. The
			// open action is OpenDocument, and the last filter accepts every node.
			return new GeneralSelectorForm<TDocument, object>(title, nodes, (IReadOnlyList<INode<object>> pathNodes) => CreateDocument(pathNodes, documentTypeView.EditNewDocument, createDocument), allowNone, OpenDocument, (object _) => true, initialSelection);
		}

		private static bool CanOpenDocument(Type _type)
		{
			Type type = _type;
			return type.IsAssignableTo(typeof(IDocument)) || type.IsAssignableTo(typeof(IDocumentObject)) || type.IsAssignableTo(typeof(Node));
		}

		/// <summary>
		/// Opens the editor for a document directly, for a document object through its containing
		/// document, or for a tree node whose object is a document object; anything else is
		/// ignored.
		/// </summary>
		private static void OpenDocument(object obj)
		{
			if (obj is IDocument document)
			{
				ServiceLocator.ObsoleteResolve<IDocumentViewManager>().EditDocument(document);
				return;
			}
			if (!(obj is IDocumentObject documentObject))
			{
				if (obj is Node node && node.Object is IDocumentObject nodeObject)
				{
					ServiceLocator.ObsoleteResolve<IDocumentViewManager>().EditDocument(nodeObject.GetDocument());
				}
			}
			else
			{
				ServiceLocator.ObsoleteResolve<IDocumentViewManager>().EditDocument(documentObject.GetDocument());
			}
		}

		/// <summary>
		/// Prefers the identifiable and falls back to the folder: (entity, folder) returns the
		/// entity, (null, folder) returns the folder, and (null, null) returns null.
		/// </summary>
		public static object GetInitialSelection(IIdentifiable identifiable, IFolder folderBase)
		{
			object obj = null;
			if (identifiable != null)
			{
				obj = identifiable;
			}
			if (obj == null)
			{
				obj = folderBase;
			}
			return obj;
		}

		/// <summary>
		/// The target is the deepest folder on the path, so folders A then B followed by a document
		/// give B. Its module must pass CheckEditable, and a path with no folder fails with a
		/// prompt to pick a location.
		/// </summary>
		public static Result<FolderBase> GetTargetFromNodePath(IEnumerable<INode<object>> selectedPath)
		{
			if (selectedPath.Select((INode<object> node) => node.Object).OfType<FolderBase>().LastOrDefault() is FolderBase folder)
			{
				return folder.GetModule().CheckEditable().Then(() => folder);
			}
			return Result.Failure<FolderBase>("Please select a location for the new document.");
		}

		public static SelectorResult<TObject> SelectDocumentObject<TObject>(string typeName, IReadOnlyList<INode> nodes, TObject identifier, IFolder defaultLocation, bool hasNoneButton = true) where TObject : class, IIdentifiable
		{
			object initialSelection = GetInitialSelection(identifier, defaultLocation);
			return Select<TObject>(Localizations.I18n("Select {0}", typeName.TitleCase()), nodes, initialSelection, hasNoneButton);
		}

		public static SelectorResult<ImageIdentifier> SelectImage(IHasContext context, ImageIdentifier initialSelection)
		{
			// Resolves the identifier to an image for the dialog and maps the chosen image back to
			// its identifier; a null image maps to a null identifier.
			return SelectImage(context, initialSelection.Resolve<MxImage>(context)).Select((MxImage i) => i?.Identifier);
		}

		public static SelectorResult<MxImage> SelectImage(IHasContext context, MxImage initialSelection)
		{
			IMxImageCache mxCache = ServiceLocator.ObsoleteResolve<IMxImageCache>();
			ImageSelectorForm dialog = new ImageSelectorForm(context, initialSelection, mxCache);
			// A false return from the dialog is treated as a cancellation.
			if (!dialog.ObsoleteShowEtoDialog())
			{
				return SelectorResult.Cancel<MxImage>();
			}
			return SelectorResult.New(dialog.SelectedImage);
		}

		public static SelectorResult<IEntity> SelectGeneralization(IModule module, IEntity currentGeneralization)
		{
			// Collects the entities that cannot have a specialization across the modules these
			// filters select, so the generalization picker hides them. The module serves as both
			// the context and the default location, and a None button is offered.
			HashSet<IEntity> forbiddenEntities = (from m in module.GetProject().GetModules(ModuleTypeFilter.App | ModuleTypeFilter.CustomModule | ModuleTypeFilter.SolutionModule, AppStoreModuleFilter.ExcludeThisModule)
				from e in m.DomainModel.Entities
				where !e.Capabilities.CanHaveSpecialization
				select e).ToSet();
			return SelectEntity(module, currentGeneralization, module, true, (IEntity e) => !forbiddenEntities.Contains(e));
		}

		public static SelectorResult<IEntity> SelectEntity(IHasContext context, IEntity currentEntity, bool hasNoneButton = false, Func<IEntity, bool> predicate = null)
		{
			// A folder context is used as it is; otherwise the folder comes from the document
			// object's folder base.
			IFolder folder = (context as IFolder) ?? (context as IDocumentObject).Apply((IDocumentObject o) => o.GetFolderBase());
			return SelectEntity(context, currentEntity, folder, hasNoneButton, predicate);
		}

		private static SelectorResult<IEntity> SelectEntity(IHasContext context, IEntity currentEntity, IFolder folder, bool hasNoneButton, Func<IEntity, bool> predicate)
		{
			// Both flags stay false, so imported entities and entities from other modules are left
			// out of the nodes; a null predicate admits every entity.
			bool includeImportedEntities = false;
			bool includeEntitiesFromOtherModules = false;
			Func<IEntity, bool> entityFilter = predicate ?? ((Func<IEntity, bool>)((IEntity _) => true));
			List<Node> nodes = context.Entities(includeImportedEntities, includeEntitiesFromOtherModules, entityFilter);
			// The default location passed on is the folder's module, not the folder itself.
			return SelectDocumentObject<IEntity>("Entity", nodes, currentEntity, folder.Apply((IFolder f) => f.GetModule()), hasNoneButton);
		}
		
		public static Option<TDocument> CreateDocument<TDocument>(IEnumerable<INode<object>> pathNodes, bool editNewDocument, Func<FolderBase, Option<TDocument>> createDocument) where TDocument : class, INamedDocument
		{
			Result<FolderBase> targetFromNodePath = GetTargetFromNodePath(pathNodes);
			// When no editable target is found, the reason is shown as an info message and no
			// document is created.
			if (targetFromNodePath.Failed)
			{
				DialogsServiceLocator.ObsoleteInstance.Info(targetFromNodePath.ErrorMessage);
				return Option.None;
			}
			Option<TDocument> option = createDocument(targetFromNodePath.Value);
			// Only a document that was actually created is opened, with focus set for a new
			// document.
			if (editNewDocument)
			{
				option.Do(delegate(TDocument doc)
				{
					((IDocument)doc).ObsoleteEdit(FocusInfo.ForNewDocument());
				});
			}
			return option;
		}
	}
}

/*
 * Opens modal selector dialogs for documents, microflows, nanoflows, rules, entities, attributes
 * and images, and reports the outcome as a SelectorResult that tells cancel, none and a chosen
 * value apart. Most entry points build a node tree, choose an initial selection from the current
 * value or a fallback folder, and hand both to Select, which shows a GeneralSelectorForm. When a
 * creation callback is given, the form can create a new element from the selected node path.
 * GetTargetFromNodePath then picks the folder, and CreateDocument or CreateFlow creates, saves and
 * may open the new document. Image selection uses its own editor dialog instead of the general
 * form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.GeneralSelector;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;

namespace Zenranix.Modeler.Common
{
	public static class CommonSelectors
	{
		/// <summary>
		/// Delegates to SelectFlow; a microflow created from the dialog gets the given parameters
		/// and return type before it is saved.
		/// </summary>
		public static SelectorResult<IMicroflow> SelectMicroflow([NotNull] IDocumentObject context, IMicroflow initialMicroflow, IEnumerable<NameAndType> parameters, DataType returnType, ModuleCategory moduleCategory = ModuleCategory.SystemAndAppStoreAndUser)
		{
			return SelectFlow<IMicroflow>(context, initialMicroflow, pathNodes =>
				CreateFlow<Microflow>(pathNodes, parameters, returnType));
		}

		/// <summary>
		/// Same path as the microflow overload, but any new flow created is a Nanoflow.
		/// </summary>
		public static SelectorResult<Nanoflow> SelectNanoflow(IDocumentObject baseDocument, Nanoflow initialNanoflow, IEnumerable<NameAndType> parameters, DataType returnType)
		{
			return SelectFlow(baseDocument, initialNanoflow, pathNodes =>
				CreateFlow<Nanoflow>(pathNodes, parameters, returnType));
		}

		/// <summary>
		/// New microflows are created with FolderUtil using the name prefix and init callback;
		/// ValueOrDefault turns a failed creation into null, which CreateDocument then passes back
		/// as is.
		/// </summary>
		public static SelectorResult<IMicroflow> SelectMicroflow(IHasContext context, IMicroflow current, bool allowNone = true, string namePrefix = null, Func<Microflow, bool> initDocument = null)
		{
			return SelectDocument<IMicroflow>(context, current, container =>
				FolderUtil.CreateAndSaveDocument<Microflow>(container, namePrefix, initDocument).ValueOrDefault(), allowNone);
		}

		public static SelectorResult<TDocument> SelectDocument<TDocument>(IHasContext context, TDocument current, bool allowNone = true, string suggestedName = null,
			Func<TDocument, bool> initDocument = null, ModuleCategory moduleCategory = ModuleCategory.SystemAndAppStoreAndUser)
			where TDocument : class, INamedDocument
		{
			// Wraps the suggested name and init callback into a folder-based factory and forwards
			// to the overload below.
			return SelectDocument(context, current, container => FolderUtil.CreateAndSaveDocument<TDocument>(container, suggestedName, initDocument).ValueOrDefault(), allowNone,
				moduleCategory);
		}

		public static SelectorResult<TDocument> SelectDocument<TDocument>(IHasContext context, TDocument currentSelection,
			[NotNull] Func<FolderBase, TDocument> createDocument, bool allowNone = true, ModuleCategory moduleCategory = ModuleCategory.SystemAndAppStoreAndUser) where TDocument : class, INamedDocument
		{
			// A fallback folder exists only when the context is a document object; for any other
			// context it is null, so with no current selection nothing is preselected.
			IFolder fallbackFolder = (context as IDocumentObject)?.GetFolderBase();
			object initialSelection = GetInitialSelection(currentSelection, fallbackFolder);
			INamedDocumentTypeView documentTypeView = Utility.DIContainer.ServiceLocator.ObsoleteResolve<IDocumentViewManager>().GetView<TDocument>();

			// The dialog title and whether a new document opens in an editor both come from the
			// registered view for TDocument.
			return Select<TDocument>("Select " + documentTypeView.Name.TitleCase(), Trees.GetDocumentNodes<TDocument>(context, false, moduleCategory),
				initialSelection, allowNone, createElement: pathNodes => CreateDocument(pathNodes, documentTypeView.EditNewDocument, createDocument));
		}

		public static SelectorResult<TElement> Select<TElement>(string title, IReadOnlyList<INode> nodes, object initialSelection = null, bool allowNone = true,
			Func<TElement, bool> selectable = null, Func<IReadOnlyList<INode<object>>, TElement> createElement = null) where TElement : class
		{
			// A null createElement is passed on as null; otherwise its result is wrapped in an
			// Option for the form.
			GeneralSelectorForm<TElement, object> explorer =
				new GeneralSelectorForm<TElement, object>(title, nodes,
					createElement == null ? null : pathNodes => Option.From(createElement(pathNodes)), allowNone, null, null, initialSelection, selectable);
			DialogUtils.ShowEtoDialog(explorer);

			// A cancelled dialog gives Cancel; otherwise the selected element, possibly null when
			// None was chosen, is wrapped by SelectorResult.From.
			return explorer.Canceled ? SelectorResult.Cancel<TElement>() : SelectorResult.From(explorer.SelectedElement);
		}

		public static SelectorResult<AttributePath> SelectAttribute(IOldAttributePathContextProvider contextProvider, AttributePath targetPath)
		{
			// When the attribute tree cannot be built, the error is shown and Cancel is returned
			// without opening any dialog.
			var attributeNodeResult = contextProvider.GetAttributePathsNode(targetPath);
			if (!attributeNodeResult.Successful)
			{
				Dialogs.Error(attributeNodeResult.ErrorMessage);
				return SelectorResult.Cancel<AttributePath>();
			}

			return Select<AttributePath>("Select Attribute", ListUtil.New(attributeNodeResult.Value), targetPath);
		}

		public static object GetInitialSelection(IIdentifiable identifiable, IFolder folderBase)
		{
			object initialSelection = null;
			if (identifiable != null)
			{
				initialSelection = identifiable;
			}

			// The current object wins; the folder is used only when it is null, and with both null
			// the result is null.
			initialSelection = initialSelection ?? folderBase;
			return initialSelection;
		}

		public static FolderBase GetTargetFromNodePath(IEnumerable<INode<object>> selectedPath)
		{
			FolderBase newFolder = null;
			// The last folder node on the path wins, e.g. a path through folders A then B yields
			// B.
			foreach (INode<object> selectedNode in selectedPath.Where(node => node.Object is FolderBase))
			{
				newFolder = (FolderBase)selectedNode.Object;
			}

			// With no folder on the path the user is told to pick a location, and null tells
			// callers to create nothing.
			if (newFolder == null)
			{
				Dialogs.Info("Please select a location for the new document.");
			}
			else if (!ModuleUtil.CheckEditable(newFolder.GetModule()).Successful)
			{
				// A folder whose module fails the editability check is dropped, so no document is
				// created there.
				newFolder = null;
			}

			return newFolder;
		}

		public static SelectorResult<Rule> SelectRule(IHasContext context, Rule ruleId, bool applyEntityAccess)
		{
			// A rule created here starts with no parameters, a Boolean return type and the given
			// entity access flag.
			return SelectDocument(context, ruleId, initDocument: rule =>
			{
				rule.InitParametersAndReturnType(new List<NameAndType>(), DataType.Boolean);
				rule.ApplyEntityAccessInternal = applyEntityAccess;

				rule.ForeachObjectDo(null, (IMicroflowObject obj) =>
				{
					if (obj is EndEvent endEvent)
					{
						// Each end event in the new rule is set to return the expression true.
						endEvent.ReturnValue = Microflows.Expressions.MicroflowExpression.FromString("true");
					}
				});
				return true;
			});
		}

		public static SelectorResult<TObject> SelectDocumentObject<TObject>(string typeName, IReadOnlyList<INode> nodes, TObject identifier, IFolder defaultLocation, bool hasNoneButton = true) where TObject : class, IIdentifiable
		{
			// Preselects the given object, or else the default location.
			object defaultSelection = GetInitialSelection(identifier, defaultLocation);

			return Select<TObject>("Select " + typeName.TitleCase(), nodes, defaultSelection, hasNoneButton);
		}

		public static SelectorResult<ImageIdentifier> SelectImage(IHasContext context, ImageIdentifier initialSelection)
		{
			// Resolves the identifier to an image, runs the image overload and maps the result
			// back to its identifier, keeping null for none.
			return SelectImage(context, IdentifierUtil.Resolve<MxImage>(initialSelection, context)).Select(i => i?.Identifier);
		}

		public static SelectorResult<MxImage> SelectImage(IHasContext context, MxImage initialSelection)
		{
			using (ImageSelectorEditor imageSelectorEditor = new ImageSelectorEditor(context, initialSelection))
			{
				// OK gives the editor's selection and Ignore gives None; any other result falls
				// through to Cancel after the editor is disposed.
				DialogResult result = imageSelectorEditor.ShowDialog();

				if (result == DialogResult.OK)
				{
					return SelectorResult.New(imageSelectorEditor.Selection);
				}

				if (result == DialogResult.Ignore)
				{
					return SelectorResult.None<MxImage>();
				}
			}

			return SelectorResult.Cancel<MxImage>();
		}

		public static SelectorResult<IEntity> SelectGeneralization(IModule module, IEntity currentGeneralization)
		{
			// Collects entities from every module in the project whose capabilities forbid
			// specialization, so they cannot be chosen as a generalization.
			HashSet<IEntity> forbiddenEntities = module.GetProject().GetModules().SelectMany(m => m.DomainModel.Entities.Where(e => !e.Capabilities.CanHaveSpecialization)).ToSet();

			// The module serves as both context and default location, and a None button is shown.
			return SelectEntity(module, currentGeneralization, module, true, e => !forbiddenEntities.Contains(e));
		}

		public static SelectorResult<IEntity> SelectEntity(IHasContext context, IEntity currentEntity, bool hasNoneButton = false, Func<IEntity, bool> predicate = null)
		{
			// The default folder is the context itself when it is a folder, otherwise the folder
			// of a document object context.
			IFolder folder = context as IFolder ??
			                 (context as IDocumentObject)?.Apply(o => o.GetFolderBase());

			return SelectEntity(context, currentEntity, folder, hasNoneButton, predicate);
		}

		private static SelectorResult<IEntity> SelectEntity(IHasContext context, IEntity currentEntity, IFolder folder, bool hasNoneButton, Func<IEntity, bool> predicate)
		{
			// Without a predicate every entity is listed.
			var nodes = Trees.Entities(context, false, false, predicate ?? (e => true));

			// The dialog starts at the folder's module rather than the folder itself.
			return SelectDocumentObject("Entity", nodes, currentEntity, folder.Apply(f => f.GetModule()), hasNoneButton);
		}

		private static T CreateFlow<T>(IEnumerable<INode<object>> pathNodes, IEnumerable<NameAndType> parameters, DataType returnType) where T : MicroflowBase
		{
			INamedDocumentTypeView documentType = Utility.DIContainer.ServiceLocator.ObsoleteResolve<IDocumentViewManager>().GetView<T>();

			// Returns default, which is null, when no usable folder is on the selected path.
			FolderBase targetFolder = GetTargetFromNodePath(pathNodes);
			if (targetFolder == null)
			{
				return default;
			}

			// The flow is saved with no suggested name, and its signature is set by the init
			// callback.
			T newDocument = FolderUtil.CreateAndSaveDocument<T>(targetFolder, null, flow =>
			{
				flow.InitParametersAndReturnType(parameters, returnType);

				return true;
			}).ValueOrDefault();
			// Only a successfully created flow is opened, and only if its view asks to edit new
			// documents.
			if (newDocument != null && documentType.EditNewDocument)
			{
				DocumentUtil.Edit(newDocument);
			}

			return newDocument;
		}

		private static SelectorResult<T> SelectFlow<T>(IDocumentObject baseDocument, T initialFlow, Func<IReadOnlyList<INode<object>>, T> createInstance) where T : class, IIdentifiable
		{
			IFolder defaultLocation = baseDocument.GetFolderBase();
			object defaultSelection = GetInitialSelection(initialFlow, defaultLocation);

			// Flow trees always span system, app store and user modules.
			return Select<T>("Select " + Description.Type(typeof(T)),
				Trees.GetDocumentNodes<T>(baseDocument, false, ModuleCategory.SystemAndAppStoreAndUser),
				defaultSelection, createElement: createInstance);
		}

		public static TDocument CreateDocument<TDocument>(IEnumerable<INode<object>> pathNodes, bool editNewDocument, Func<FolderBase, TDocument> createDocument) where TDocument : class, INamedDocument
		{
			// Shares the folder rules of GetTargetFromNodePath; a null folder means nothing is
			// created.
			FolderBase targetFolder = GetTargetFromNodePath(pathNodes);
			if (targetFolder == null)
			{
				return null;
			}

			// The factory may return null; then nothing is opened and null is returned.
			TDocument newDocument = createDocument(targetFolder);
			if (newDocument != null && editNewDocument)
			{
				DocumentUtil.Edit(newDocument);
			}

			return newDocument;
		}
	}
}

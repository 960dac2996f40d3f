using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.GeneralSelector;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Utility.Trees;

namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// The selectors of the older CommonSelectors (src/Common/CommonSelectors.cs, out of the build) that its callers
	/// use and the built partial class (076 src/Common/CommonSelectors.cs) does not hold, on the built helpers.
	/// </summary>
	public static partial class CommonSelectors
	{
		public static SelectorResult<IMicroflow> SelectMicroflow([NotNull] IDocumentObject context, IMicroflow initialMicroflow, IEnumerable<NameAndType> parameters, DataType returnType, ModuleCategory moduleCategory = ModuleCategory.SystemAndAppStoreAndUser)
		{
			return SelectFlow<IMicroflow>(context, initialMicroflow, pathNodes =>
				CreateFlow<Microflow>(pathNodes, parameters, returnType));
		}

		public static SelectorResult<Nanoflow> SelectNanoflow(IDocumentObject baseDocument, Nanoflow initialNanoflow, IEnumerable<NameAndType> parameters, DataType returnType)
		{
			return SelectFlow(baseDocument, initialNanoflow, pathNodes =>
				CreateFlow<Nanoflow>(pathNodes, parameters, returnType));
		}

		public static SelectorResult<IMicroflow> SelectMicroflow(IHasContext context, IMicroflow current, bool allowNone = true, string namePrefix = null, Func<Microflow, bool> initDocument = null)
		{
			return SelectDocument<IMicroflow>(context, current, container =>
				Option.From<IMicroflow>(FolderUtil.CreateAndSaveDocument<Microflow>(container, namePrefix, initDocument).ValueOrDefault()), allowNone);
		}

		public static SelectorResult<TElement> Select<TElement>(string title, IReadOnlyList<INode> nodes, object initialSelection = null, bool allowNone = true,
			Func<TElement, bool> selectable = null, Func<IReadOnlyList<INode<object>>, TElement> createElement = null) where TElement : class
		{
			GeneralSelectorForm<TElement, object> explorer =
				new GeneralSelectorForm<TElement, object>(title, (IEnumerable<INode<object>>)nodes,
					createElement == null ? null : pathNodes => Option.From(createElement(pathNodes)), allowNone, null, null, initialSelection, selectable);
			explorer.ObsoleteShowEtoDialog();

			// Canceled is checked first, so a cancelled dialog and a "None" choice (a null
			// SelectedElement) stay distinguishable.
			return explorer.Canceled ? SelectorResult.Cancel<TElement>() : SelectorResult.From(explorer.SelectedElement);
		}

		public static SelectorResult<AttributePath> SelectAttribute(IOldAttributePathContextProvider contextProvider, AttributePath targetPath)
		{
			var attributeNodeResult = contextProvider.GetAttributePathsNode(targetPath);
			if (!attributeNodeResult.Successful)
			{
				Dialogs.Error(attributeNodeResult.ErrorMessage);
				return SelectorResult.Cancel<AttributePath>();
			}

			return Select<AttributePath>("Select Attribute", ListUtil.New(attributeNodeResult.Value), targetPath);
		}

		/// <summary>
		/// New rules take no parameters and return Boolean. Every end event is set to return true,
		/// so a freshly created rule has a valid return value before the user edits it.
		/// </summary>
		public static SelectorResult<Rule> SelectRule(IHasContext context, Rule ruleId, bool applyEntityAccess)
		{
			return SelectDocument(context, ruleId, initDocument: rule =>
			{
				rule.InitParametersAndReturnType(new List<NameAndType>(), DataType.Boolean);
				rule.ApplyEntityAccessInternal = applyEntityAccess;

				rule.ForeachObjectDo(null, (IMicroflowObject obj) =>
				{
					if (obj is EndEvent endEvent)
					{
						endEvent.ReturnValue = Microflows.Expressions.MicroflowExpression.FromString("true");
					}
				});
				// Returning true accepts the initialised document for creation.
				return true;
			});
		}

		/// <summary>
		/// Returns null when no usable folder was selected. The new flow is created with the given
		/// parameters and return type before it is saved.
		/// </summary>
		private static T CreateFlow<T>(IEnumerable<INode<object>> pathNodes, IEnumerable<NameAndType> parameters, DataType returnType) where T : MicroflowBase
		{
			INamedDocumentTypeView documentType = Utility.DIContainer.ServiceLocator.ObsoleteResolve<IDocumentViewManager>().GetView<T>();

			Result<FolderBase> targetFolder = GetTargetFromNodePath(pathNodes);
			if (targetFolder.Failed)
			{
				DialogsServiceLocator.ObsoleteInstance.Info(targetFolder.ErrorMessage);
				return default;
			}

			T newDocument = FolderUtil.CreateAndSaveDocument<T>(targetFolder.Value, null, flow =>
			{
				flow.InitParametersAndReturnType(parameters, returnType);

				return true;
			}).ValueOrDefault();
			// The null check covers an initialiser or save that yields no document.
			if (newDocument != null && documentType.EditNewDocument)
			{
				((IDocument)newDocument).ObsoleteEdit(FocusInfo.ForNewDocument());
			}

			return newDocument;
		}

		private static SelectorResult<T> SelectFlow<T>(IDocumentObject baseDocument, T initialFlow, Func<IReadOnlyList<INode<object>>, T> createInstance) where T : class, IIdentifiable
		{
			IFolder defaultLocation = baseDocument.GetFolderBase();
			object defaultSelection = GetInitialSelection(initialFlow, defaultLocation);

			// Flow selection always offers system, app-store and user modules.
			return Select<T>("Select " + Description.Type(typeof(T)),
				Trees.GetDocumentNodes<T>(baseDocument, false, ModuleCategory.SystemAndAppStoreAndUser),
				defaultSelection, createElement: createInstance);
		}
	}
}

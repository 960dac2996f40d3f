/*
 * Builds the property controls for a create-object client action: an entity-path selector, the
 * page settings, and, when the caller enables it, a choice of how many pages to close before the
 * new page opens. The close-pages choice is held in an enum field seeded from the action's stored
 * count. Each radio change writes the translated count back to the action. The entity selector
 * combines a tree rooted at the enclosing entity with the list of all entities, and offers only
 * paths that the action's path configuration accepts.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;
using Zenranix.Modeler.WebUI.Util.ClosePage;
using System.Collections.Generic;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
	class CreateObjectClientActionFormPart : ClientActionFormPartBase<CreateObjectClientAction>
	{
		/// <summary>
		/// This is a UI-side choice that must stay in step with NumberOfPagesToClose, and the radio
		/// setter keeps the two in step by updating both together.
		/// </summary>
		private NumberOfPagesToCloseOptions numberOfPagesToCloseOption;

		public CreateObjectClientActionFormPart(CreateObjectClientAction action) : base(action)
		{
			this.numberOfPagesToCloseOption = ClosePageUtil.NumberOfPagesToOption(this.Element.NumberOfPagesToClose);
		}

		/// <summary>
		/// Must be set before CollectControls runs. When it is false, the close-pages controls are
		/// left out entirely.
		/// </summary>
		public bool CanClosePagesBeforeOpening { get; set; }

		public override void CollectControls(IGroup grp)
		{
			grp.AddSelector<EntityPath>("Entity (path)", path => SelectEntityPath(this.Element, path))
				.Get(() => this.Element.EntityRef?.ToPath())
				.Set(v => this.Element.EntityRef = v?.ToRef(null));

			PageSettingsUtil.CollectControls(this.Element.PageSettings, grp);

			if (!this.CanClosePagesBeforeOpening)
			{
				return;
			}

			grp.AddRadioButtonsEnum<NumberOfPagesToCloseOptions>("Close pages")
				.Get(() => this.numberOfPagesToCloseOption)
				.Set(selectedOption => {
					this.numberOfPagesToCloseOption = selectedOption;
					this.Element.NumberOfPagesToClose = selectedOption.OptionToNumberOfPages();
				});

			// The field is read as it stands when the controls are collected. The count box, with
			// its minimum of 2, is added only for the Multiple option.
			if (numberOfPagesToCloseOption != NumberOfPagesToCloseOptions.Multiple)
			{
				return;
			}

			grp.AddNumericUpDown("Number of pages", 2, int.MaxValue)
				.Get(() => this.Element.NumberOfPagesToClose)
				.Set(v => this.Element.NumberOfPagesToClose = v);
		}

		/// <summary>
		/// Runs the selector outside the form's controls. Unless the pick is cancelled, it stores
		/// the chosen path as one undoable step, and a null chosen value clears EntityRef.
		/// </summary>
		internal static SelectorResult<EntityPath> SelectAndSetEntityPath(CreateObjectClientAction action)
		{
			SelectorResult<EntityPath> selectorResult = SelectEntityPath(action, action.EntityRef?.ToPath());
			if (selectorResult.HasValue)
			{
				UndoManager.Do(action, "set entity (path)", () => action.EntityRef = selectorResult.Value?.ToRef(null));
			}
			return selectorResult;
		}

		private static SelectorResult<EntityPath> SelectEntityPath(CreateObjectClientAction action, EntityPath currentValue)
		{
			List<Node> selectorNodes = GetSelectorNodes(action, currentValue);
			// The last argument rejects any path that fails the action's path check relative to
			// the enclosing entity.
			return CommonSelectors.Select("Select Entity", selectorNodes, currentValue, true,
				(EntityPath path) => CreateObjectClientAction.PathConfig.Check(action, action.FindEnclosingEntity(), path).Successful);
		}

		private static List<Node> GetSelectorNodes(CreateObjectClientAction action, EntityPath selectedPath)
		{
			List<Node> result = new List<Node>();

			var contextEntity = action.FindEnclosingEntity();
			if (contextEntity != null)
			{
				// The node that starts selected comes from the given value, or from the stored
				// reference if no value is given.
				result.Add(CreateObjectClientAction.PathConfig.BuildTree(contextEntity, true, selectedPath ?? action.EntityRef?.ToPath()));
			}

			// Entities are listed even without an enclosing entity, in which case the null context
			// is passed to the validity check as is.
			result.AddRange(Trees.Entities(action, true, true, (IEntity entity) => CreateObjectClientAction.PathConfig.IsValidPath(action, contextEntity, new RootEntityPath(entity)).Successful));
			return result;
		}
	}
}

/*
 * Builds the editor form for an action item: a radio-button choice of the three action kinds,
 * followed by the controls of the currently selected action and then the common controls.
 */
using Zenranix.Modeler.WebUI.Forms.Actions;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
	abstract class ActionItemForm<TActionItem, TContainer> : CommonForm<TActionItem>
		where TActionItem : ActionItem<TContainer>
		where TContainer : class, IFormsElementContainer
	{
		private readonly List<ActionBase> actions;

		protected ActionItemForm(TActionItem obj) : base(obj)
		{
			// Each candidate reuses the item's current action when it is already of that type, so
			// choosing it again keeps its settings. The other candidates are fresh, empty
			// instances.
			actions = ListUtil.New<ActionBase>(
				Element.Action as NoAction ?? new NoAction(Element),
				Element.Action as FormAction ?? new FormAction(Element),
				Element.Action as MicroflowAction ?? new MicroflowAction(Element));
		}

		protected override void CollectGeneralControls(IGroup group)
		{
			// The default choice must match DefaultActionType exactly, because GetType is
			// compared. If no candidate matches, the default is null.
			group.AddRadioButtons("Action", actions, b => Description.Type(b))
				.Get(() => Element.Action)
				.Set(v => Element.Action = v)
				.DefaultValue(actions.FirstOrDefault(a => a.GetType() == Element.DefaultActionType));
			Element.Action.CollectControls(group, Element.PageConfig, Element.MicroflowConfig);
			base.CollectGeneralControls(group);
		}
	}
}

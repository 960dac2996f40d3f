/*
 * Lets an action button on the page canvas take connectors and drag-and-drop, and fills in its
 * action's parameters after it is placed. Tasks, connector nodes and drop checks all work on the
 * button's Action, which is read and written through lambdas on Element. A drop replaces the
 * action with one built from the dropped object, inside an undo step labelled with the object's
 * type. Parameterize asks for the entity, page, microflow or nanoflow for known action types. For
 * the last three it then uses the chosen target's de-camel-cased name as the caption. Other action
 * types are handed to a registered toolbar provider.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.NanoflowSettings;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons
{
	public class ActionButtonView : ButtonView<ActionButton>, IConnectorTarget, IDragDropTarget, IParameterizedView
	{
		public ActionButtonView(IFormsContainerView container, ActionButton widget) : base(
			container, widget
		)
		{
		}

		public override void RegisterTasks(TaskRegistry registry, ITabbedEditor tabbedEditor, Point location)
		{
			// The final false argument is passed unchanged to the shared action task registration.
			ClientActionUtil.RegisterTasks(registry, PointerUtil.New<ClientAction>(() => Element.Action, v => Element.Action = v), false);

			base.RegisterTasks(registry, tabbedEditor, location);
		}

		public List<Node> GetConnectorNodes(ref string disableReason)
		{
			return SelectorUtil.GetActionTargetNodes(Element, true);
		}

		public Result Accepts(object obj)
		{
			return SelectorUtil.IsValidActionTarget(Element, obj);
		}

		public void Drop(object obj, Point location)
		{
			UndoManager.Do(
				Element, "drop " + Description.Type(obj, true), delegate
				{
					// The new action is built from the button and the dropped object, then
					// assigned back to Element.Action through the setter lambda.
					ClientActionUtil.CreateActionFrom(Element, obj).Apply(v => Element.Action = v, null);
				}
			);
		}

		bool IParameterizedView.Parameterize()
		{
			// In templates, the parameter dialog is not needed
			if (ElementUtil.GetForm(Element) is TemplateFormBase)
			{
				return true;
			}

			switch (Element.Action)
			{
				case CreateObjectClientAction action:
					// Counts as done only when the helper returns a non-null entity path.
					return ClientActionUtil.SelectAndSetEntityPath(action) != null;
				case OpenPageClientAction openPageAction:
					// Choosing the page and updating the caption run in one JustDo step on the
					// element, and that step's boolean is returned as the result.
					return UndoManager.JustDo(
						Element, () =>
						{
							if (!PageSettingsUtil.SelectAndSetPage(openPageAction.PageSettings))
							{
								return false;
							}

							// The null-conditional chain yields null when no page is set or it has
							// no name, and then the caption is left as it was.
							string name = openPageAction.PageSettings.PageId?.Name?.DeCamelCase();
							if (name != null)
							{
								// The same de-camel-cased name is passed as both text arguments of
								// the new caption template.
								Element.Caption.SetTemplate(new Text(null, name, name));
							}

							return true;
						}
					);
				case CallMicroflowClientAction microflowAction:
					return UndoManager.JustDo(
						Element, () =>
						{
							if (!MicroflowSettingsUtil.SelectAndSetMicroflow(microflowAction.MicroflowSettings))
							{
								return false;
							}

							string name = microflowAction.MicroflowSettings.MicroflowId?.Name?.DeCamelCase();
							if (name != null)
							{
								Element.Caption.SetTemplate(new Text(null, name, name));
							}

							return true;
						}
					);
				case CallNanoflowClientAction nanoflowAction:
					return UndoManager.JustDo(
						Element, () =>
						{
							if (!NanoflowSettingsUtil.SelectAndSetNanoflow(nanoflowAction, null))
							{
								return false;
							}

							string name = nanoflowAction.NanoflowId?.Name?.DeCamelCase();
							if (name != null)
							{
								Element.Caption.SetTemplate(new Text(null, name, name));
							}

							return true;
						}
					);
				default:
					// Takes the first provider whose ActionType equals the action's exact runtime
					// type, so a provider registered for a base type does not match.
					IActionButtonToolbarProvider toolbarProvider = ServiceLocator.ResolveAll<IActionButtonToolbarProvider>()
						.FirstOrDefault(p => p.ActionType == Element.Action.GetType());

					// With no matching provider, the button is treated as already parameterized
					// and the method returns true.
					return toolbarProvider?.Parameterize(Element) ?? true;
			}
		}
	}
}

/*
 * Connects a page-level microflow button to the editor. The view supplies the properties form,
 * registers the on-click tasks, offers microflow nodes for connecting, and takes microflows
 * dropped on it. The form adds the on-click microflow controls after the base event controls. Both
 * the form and the view read the button's OnClickMicroflowSettings together with
 * OnClickMicroflowConfig.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.MicroflowButtons
{
	internal class MicroflowButtonForm : ButtonForm<MicroflowButton>
	{
        public MicroflowButtonForm(MicroflowButtonView view)
            : base(view)
        {
        }

        protected override void CollectEventsControls(Zenranix.Modeler.UIFramework.IGroup grp)
        {
            base.CollectEventsControls(grp);
            // Runs after the base call, so the on-click microflow controls follow the controls the
            // base form adds to the events group.
            Element.OnClickMicroflowSettings.CollectControls(grp, "On click", Element.OnClickMicroflowConfig);
        }
	}

	internal class MicroflowButtonView : ButtonView<MicroflowButton>, IConnectorTarget, IDragDropTarget
	{
		public MicroflowButtonView(IFormsContainerView container, MicroflowButton widget) : base(container, widget)
		{
		}

		public override void RegisterTasks(TaskRegistry registry, TabbedEditorControl tabbedEditor, Point location)
		{
			// The category named by the config's PropertyName is registered before the settings
			// register their tasks, and the base button tasks come last.
			registry.RegisterCategory(Element.OnClickMicroflowConfig.PropertyName, 20);
			Element.OnClickMicroflowSettings.RegisterTasks(registry, Element.OnClickMicroflowConfig);
			base.RegisterTasks(registry, tabbedEditor, location);
		}

        protected override IDocumentObjectForm GetPropertiesFormObject()
        {
            return new MicroflowButtonForm(this);
        }

		public List<Node> GetConnectorNodes(ref string disableReason)
		{
			return Trees.GetDocumentNodes<Microflow>(Element, true);
		}

		public Result Accepts(object obj)
		{
			return Result.Conditional(obj is Microflow, "Microflow button only accepts microflows.");
		}

		public void Drop(object obj, Point location)
		{
			// Relies on Accepts having admitted only Microflow objects; any other object makes the
			// cast throw InvalidCastException.
			Element.OnClickMicroflowSettings.SetMicroflowAndFixParameters(Element.OnClickMicroflowConfig, (Microflow)obj);
		}
	}
}

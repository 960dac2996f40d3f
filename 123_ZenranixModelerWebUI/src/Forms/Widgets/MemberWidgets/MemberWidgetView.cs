/*
 * Shared view base for member widgets in the form editor. It adds a "Go to attribute" task for the
 * widget's attribute path. Connector and drag-and-drop behaviour are left to subclasses through
 * abstract members. The widget is exposed as an attribute path container through an explicit
 * interface member.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Elements;
using WebFormsDocument = Zenranix.Modeler.WebUI.Forms.Documents.Form;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets
{
	public abstract class MemberWidgetView<TWidget> : InputWidgetView<TWidget>, IAttributePathContainerView, IConnectorTarget, IDragDropTarget
		where TWidget : MemberWidget
	{
		#region Tasks

		protected const string ATTRIBUTE_CATEGORY = "attribute widget attribute";
		protected const string CONVERSION_CATEGORY = "widget conversion";

		public override void RegisterTasks(TaskRegistry registry, ITabbedEditor tabbedEditor, Point location)
		{
			// Base tasks are registered first. The attribute category must exist before the menu
			// item filed under it is added.
			base.RegisterTasks(registry, tabbedEditor, location);
			registry.RegisterCategory(MemberWidgetView<TWidget>.ATTRIBUTE_CATEGORY);
			AttributePathUtil.RegisterGotoAttributeMenuItem(Element, "Go to attribute", MemberWidgetView<TWidget>.ATTRIBUTE_CATEGORY, Element.AttributePath, registry);
		}

		#endregion

		#region Constructor

		protected MemberWidgetView(IFormsContainerView container, TWidget widget) : base(container, widget) { }

		#endregion

		#region IAttributePathContainerView implementation

		/// <summary>
		/// Explicit implementation, so the typed Element property stays the public one.
		/// </summary>
		IAttributePathContainer IAttributePathContainerView.Element => Element;

		#endregion

		#region IConnectorTarget implementation

		/// <summary>
		/// disableReason is passed by reference, so an implementation can write a reason back
		/// through it.
		/// </summary>
		public abstract List<Node> GetConnectorNodes(ref string disableReason);

		#endregion

		#region IDragDropTarget implementation

		public abstract Result Accepts(object obj);
		public abstract void Drop(object obj, Point location);

		#endregion
	}
}

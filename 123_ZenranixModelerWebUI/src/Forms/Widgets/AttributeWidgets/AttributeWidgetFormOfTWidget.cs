/*
 * Base properties form for attribute widgets that adds an "Attribute (path)" selector to the
 * data-source controls. The selector reads and writes the widget's AttributePath and passes the
 * stored view to CommonSelectors.SelectAttribute.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using System;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets
{
    public abstract class AttributeWidgetForm<TWidget> : WidgetForm<TWidget> where TWidget : AttributeWidget
    {
        private readonly AttributeWidgetView<TWidget> view;

        /// <summary>
        /// The base form gets the view's element, while the view itself is kept for the attribute
        /// selector.
        /// </summary>
        protected AttributeWidgetForm(AttributeWidgetView<TWidget> obj) : base(obj.Element)
        {
            view = obj;
        }

        protected override void CollectDataSourceControls(IGroup grp)
        {
            grp.AddSelector<AttributePath>("Attribute (path)",
                t => CommonSelectors.SelectAttribute(view, t), null)
                .Get(() => Element.AttributePath)
                .Set(v => Element.AttributePath = v);
        }
    }
}

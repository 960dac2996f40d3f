/*
 * Declares instantiating a page template item into a target page with a target layout; the call
 * returns nothing.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Common.Expressions;
using Zenranix.Modeler.WebUI.Forms.Common.SelectPages;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Variables;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates {
    public interface IPageTemplateInstantiator {
        void InstantiatePageTemplate(PageTemplateItem pageTemplateItem, Layout targetLayout, Page targetPage);
    }
}

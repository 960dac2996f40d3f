using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Locations.Microflows;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Internationalization;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Common.Expressions;
using Zenranix.Modeler.WebUI.Forms.Common.SelectPages;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets.BaseWidgets.Actions;
using Zenranix.Modeler.WebUI.Forms.Widgets.Containers;
using Zenranix.Modeler.WebUI.Forms.Widgets.Controls;
using Zenranix.Modeler.WebUI.Forms.Widgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.DataWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.DataWidgets.Filter;
using Zenranix.Modeler.WebUI.Forms.Widgets.DataWidgets.Form;
using Zenranix.Modeler.WebUI.Forms.Widgets.DataWidgets.ListViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.DataWidgets.ReferenceSet;
using Zenranix.Modeler.WebUI.Forms.Widgets.DataWidgets.Search;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Actions;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Aggregates;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Buttons;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Databindings;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Datasets;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.DynamicText;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Images;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Label;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Placeholders;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Situation;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Slots;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Texts;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Variables;
using Zenranix.Modeler.WebUI.MetaModel;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates {
    public interface IPageTemplateInstantiator {
        /// <summary>
        /// Fills the target page from the template item inside the target layout.
        /// </summary>
        void InstantiatePageTemplate(PageTemplateItem pageTemplateItem, Layout targetLayout, Page targetPage);
    }
}

/*
 * Declares a widget as a named forms element whose container is a widget container, a narrower
 * type than the container of a plain forms element.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Common.Expressions;
using Zenranix.Modeler.WebUI.Forms.Common.SelectPages;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Variables;
using Zenranix.ModelSDK.Client;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets;
using Zenranix.Modeler.WebUI.Pages;

using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;



namespace Zenranix.Modeler.WebUI.Forms.Widgets {
    public interface IWidget : INamedElement {
        /// <summary>
        /// Only a getter, with the narrower IWidgetContainer type. It hides
        /// IFormsElement.Container, which also has a setter, so code holding an IWidget sees this
        /// read-only property unless it goes through the base interface.
        /// </summary>
        IWidgetContainer Container { get; }
    }
}

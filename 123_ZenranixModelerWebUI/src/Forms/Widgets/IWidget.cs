using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Attributes;
using Zenranix.Modeler.ContainedModule;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Embedded;
using Zenranix.Modeler.Locations.Microflows;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Microflows.Expressions.Resolvers;
using Zenranix.Modeler.Microflows.Expressions.Resolvers.Helpers;
using Zenranix.Modeler.ProjectExport;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Common.Expressions;
using Zenranix.Modeler.WebUI.Forms.Common.SelectPages;
using Zenranix.Modeler.WebUI.Forms.Common.Settings;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Actions;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Databindings;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Variables;
using Zenranix.Modeler.WebUI.Forms.WebExporter;
using Zenranix.Modeler.WebUI.MetaModel;
using Zenranix.Modeler.Utility.NameChecker;
using Zenranix.Modeler.WebUI.Forms.Widgets.BaseWidgets.Actions;
using Zenranix.Modeler.DomainModels.Model;
using Zenranix.Modeler.Microflows.Expressions.Internal;
using Zenranix.Modeler.WebUI.Common.Expressions.Validation;
using Zenranix.Modeler.WebUI.Migrations;
using Zenranix.Modeler.Utility.Internationalization;
using Zenranix.ModelSDK.Client;
using Zenranix.Modeler.WebUI.Forms.Widgets.Containers;
using Zenranix.Modeler.WebUI.Forms.Widgets.Controls;
using Zenranix.Modeler.WebUI.Forms.Widgets.DataWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.DataWidgets.Form;
using Zenranix.Modeler.WebUI.Forms.Widgets.GoogleMaps;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Aggregates;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.DynamicText;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Placeholders;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.VersionControl;
using Zenranix.Modeler.WebUI.Forms.Widgets.Navigation;
using Zenranix.Modeler.WebUI.Forms.Widgets.Snippets;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.WebUI.Pages.Selectors;

using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Export.Widgets.Custom;
using Zenranix.Modeler.ModelProcessors;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.WebUI.Common.Export;
using Zenranix.Modeler.WebUI.Forms.Documents.Templates;
using Zenranix.Modeler.WebUI.Forms.ExtensionMethods;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.Templates.Extensions;
using Zenranix.Modeler.WebUI.Forms.Widgets.BaseWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.Menu;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Buttons;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Texts;
using Zenranix.Modeler.WebUI.Forms.Widgets.Menu;


using IAction = Zenranix.Modeler.Microflows.Actions.IAction;
using Validation = Zenranix.Modeler.WebUI.Core.Validation;
using XmlExtensions = Zenranix.Modeler.WebUI.Forms.WebExporter.XmlExtensions;

namespace Zenranix.Modeler.WebUI.Forms.Widgets {
    public interface IWidget : INamedElement {
        /// <summary>
        /// Widgets sit in widget containers, not just element containers.
        /// </summary>
        IWidgetContainer Container { get; }
    }
}

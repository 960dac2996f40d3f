/*
 * Declares the contracts for exporting forms to web and native clients. An export context knows
 * the form being exported, the platform and the language, follows snippet calls as a stack through
 * PushCall and PopCall, finds containing elements, builds export IDs and ID call chains, and
 * writes translatable texts; the web variant adds XML output and Selenium class names. IFormWriter
 * writes widgets as XML elements with separate start and end calls, and IWriteWidget and
 * IWriteTemplates let widgets and templates write themselves through it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Newtonsoft.Json;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.ModelSDK.Client;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Variables;

namespace Zenranix.Modeler.WebUI.Forms.Exporter {
    public enum ExportPlatform {
        Web,
        Native
    }

    public interface IExportContext : INanoflowExportContext {
        IFormBase ExportingForm { get; }
        ExportPlatform Platform { get; }

        /// <summary>
        /// The language whose texts a single-language writer puts out (as FormWriter.LanguageCode).
        /// </summary>
        string LanguageCode { get; }

        /// <summary>
        /// PushCall takes a snippet call as the new stack frame; both methods return a context.
        /// </summary>
        IExportContext PushCall(SnippetCall stackFrame);
        IExportContext PopCall();

        TElement FindContaining<TElement>(IDocumentObject element) where TElement : IDocumentObject;

        IEnumerable<TElement> FindAllContaining<TElement>(IDocumentObject element) where TElement : IDocumentObject;

        /// <summary>
        /// The subcomponent name defaults to null, so an ID can be asked for the object itself or
        /// for a named subcomponent of it.
        /// </summary>
        string GetExportID(IDocumentObject documentObject, string subcomponentName = null);
        string GetIDCallChain(IDocumentObject documentObject, string subcomponentName = null);

        /// <summary>
        /// The callback receives a writer and a language string, so one callback can write the text
        /// for any language it is handed.
        /// </summary>
        void WriteTranslatable(IJsWriter writer, Action<IJsWriter, string> writeForLanguage);
        Widget Resolve(LocalIdentifier<Widget> widgetId);
    }

    public interface IExportImage : IStorageObject {
        ImageIdentifier GetImageIdForExport();
    }

    public interface INanoflowExportContext {
        /// <summary>
        /// InstantHandle marks the callback as run during this call, not kept for later.
        /// </summary>
        void WriteTranslatable(JsonWriter writer, [InstantHandle] Action<string> writeForLanguage);
        bool TranslationIsEmpty(Text text);
        string GetRawReference(IIdentifiable obj, IDocumentObject caller);
    }
}

namespace Zenranix.Modeler.WebUI.Forms.Exporter {
    public interface IFormExporter {
        /// <summary>
        /// Exports the forms of the project; updateRunningProject also updates a running app. The result is the
        /// form export's count of layouts, pages and nanoflows (ModernFormExportResult, the one result type of it).
        /// </summary>
        Zenranix.Modeler.WebUI.Export.Web.ModernFormExportResult ExportForms(IProject project, IProgressInfo info, bool updateRunningProject);
    }

    public interface IFormWriter {
        XmlTextWriter Writer { get; }
        void WriteWidget(IWriteWidget widget, IWebExportContext context);
        /// <summary>
        /// The defaults are an empty config, class and style, tab index -100, no roles, no named
        /// user, a div tag and no subcomponent name.
        /// </summary>
        void WriteWidgetStartElement(IExportContext context, IDocumentObject documentObject, string widgetType, string widgetConfig = "", string clazz = "", string style = "",
            int tabIndex = -100, IEnumerable<UserRoleIdentifier> roles = null, bool needsNamedUser = false, string tag = "div", string subcomponentName = null);
        void WriteWidgetEndElement();
    }

    public interface IWebExportContext : IExportContext {
        void WriteTranslatable(XmlWriter writer, Action<string> writeForLanguage);

        string GetSeleniumClass(string widgetName);
        /// <summary>
        /// Same signature as the base PushCall, which it hides, so a caller holding a web context
        /// gets a web context back.
        /// </summary>
        IWebExportContext PushCall(SnippetCall snippetCall);
    }

    public interface IWriteWidget {
        void WriteWidget(IFormWriter formWriter, IWebExportContext context);
    }

    public interface IWriteTemplates {
        /// <summary>
        /// Takes the concrete FormWriter class, where IWriteWidget takes the interface.
        /// </summary>
        void WriteTemplates(FormWriter formWriter, IWebExportContext context);
    }

    public interface IXmlWriterFactory {
        XmlTextWriter Create(string filename);
    }
}

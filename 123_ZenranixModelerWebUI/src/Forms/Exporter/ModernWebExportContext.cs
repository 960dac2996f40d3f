/*
 * Builds the export context for the modern web client, extending the JavaScript context with
 * Selenium class names and nanoflow references. Calls that enter a snippet give a copy of the
 * context through CloneWith, which keeps the form, scope, short ids, widgets, language codes and
 * the scoped-class flag. SeleniumUtil builds the CSS class name for a widget from that call chain
 * when scoped classes are enabled.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Newtonsoft.Json;


namespace Zenranix.Modeler.WebUI.Forms.Exporter
{
    // used for generating modern web nanoflows
    public class ModernWebExportContext : JsExportContext, IWebExportContext, INanoflowExportContext
    {
        private readonly bool enableScopedSeleniumClasses;

        /// <summary>
        /// Only CloneWith uses this constructor, to carry the existing maps and flag into a context
        /// with a new snippet call list.
        /// </summary>
        private ModernWebExportContext(
            IFormBase form,
            string scopeId,
            IEnumerable<SnippetCall> snippetCalls,
            IDictionary<string, string> shortIds,
            IDictionary<LocalIdentifier<Widget>, Widget> widgets,
            IEnumerable<string> languageCodes,
            bool enableScopedSeleniumClasses
        ) : base(form, scopeId, snippetCalls, shortIds, widgets, languageCodes)
        {
            this.enableScopedSeleniumClasses = enableScopedSeleniumClasses;
        }

        public ModernWebExportContext(
            IFormBase form,
            string scopeId,
            IEnumerable<string> languageCodes,
            bool enableScopedSeleniumClasses
        ) : base(form, scopeId, languageCodes)
        {
            this.enableScopedSeleniumClasses = enableScopedSeleniumClasses;
        }

        /// <summary>
        /// Builds a context with no form, using "root" as the scope id.
        /// </summary>
        public ModernWebExportContext(
            IEnumerable<string> languageCodes,
            bool enableScopedSeleniumClasses
        ) : this(null!, "root", languageCodes, enableScopedSeleniumClasses)
        {
        }

        /// <summary>
        /// The cast works only if base.PushCall returns an IWebExportContext, for example the
        /// instance that CloneWith builds.
        /// </summary>
        public new IWebExportContext PushCall(SnippetCall snippetCall)
            => (IWebExportContext)base.PushCall(snippetCall);

        protected override IExportContext CloneWith(IEnumerable<SnippetCall> snippetCalls)
        {
            return new ModernWebExportContext(ExportingForm, scopeId, snippetCalls, shortIds,
                widgets, LanguageCodes, enableScopedSeleniumClasses);
        }

        public string GetSeleniumClass(string widgetName)
            => SeleniumUtil.GetSeleniumClass(enableScopedSeleniumClasses, widgetName, snippetCalls,
                ExportingForm is Layout);

        public override ExportPlatform Platform { get; } = ExportPlatform.Web;

        /// <summary>
        /// The modern client is exported as JavaScript; no page XML is written in this context.
        /// </summary>
        public void WriteTranslatable(System.Xml.XmlWriter writer, Action<string> writeForLanguage)
        {
            throw new NotSupportedException();
        }


        public override string GetRawReference(IIdentifiable obj, IDocumentObject caller)
        {
            switch (obj)
            {
                case Nanoflow nanoflow:
                    // A nanoflow is referenced by its bare name inside a function, so Flow1
                    // becomes () => Flow1. Every other type goes to the base rules.
                    return $"() => {nanoflow.Name}";
                default:
                    return base.GetRawReference(obj, caller);
            }
        }
    }

    internal static class SeleniumUtil
    {
        public static string GetSeleniumClass(bool enableScopedSeleniumClasses, string widgetName,
            IEnumerable<SnippetCall> snippetCalls, bool exportingFormIsLayout)
        {
            // Without scoping, the class depends only on the widget name, and an empty name gives
            // an empty class.
            if (!enableScopedSeleniumClasses)
            {
                if (!widgetName.Equals(string.Empty))
                {
                    return "mx-name-" + widgetName;
                }

                return "";
            }

            // Each snippet call adds a dash and its container's name. A container that is not a
            // Widget still adds a lone dash.
            var snippets = string.Join("", snippetCalls.Select(call => $"-{(call.Container as Widget)?.Name}"));
            var keyword = exportingFormIsLayout ? "-layout" : "";
            // Widget btn inside snippet calls whose containers are s1 and s2, exported from a
            // layout, gives mx-name-layout-s1-s2-btn. An empty widget name still leaves a trailing
            // dash.
            return $"mx-name{keyword}{snippets}-{widgetName}";
        }
    }
}

using System.IO;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.WebUI.Deployment.Native;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI
{
    /// <summary>
    /// Export state for the native client: the pages, layouts and nanoflows written as JavaScript
    /// modules, and the index page. Texts are written as t([...]) calls, as in the modern web
    /// client.
    /// </summary>
    public class NativeExportContext : JsExportContext, INanoflowExportContext
    {
        private NativeExportContext(
            IFormBase form,
            string scopeId,
            IEnumerable<SnippetCall> snippetCalls,
            IDictionary<string, string> shortIds,
            IDictionary<LocalIdentifier<Widget>, Widget> widgets,
            IEnumerable<string> languageCodes
        ) : base(form, scopeId, snippetCalls, shortIds, widgets, languageCodes)
        {
        }

        /// <summary>
        /// Context for one page, layout or snippet, scoped by its short id.
        /// </summary>
        public NativeExportContext(IFormBase form, string scopeId, IEnumerable<string> languageCodes)
            : base(form, scopeId, languageCodes)
        {
        }

        /// <summary>
        /// Context with no exporting form and the scope id "root" (nanoflows, the index page).
        /// </summary>
        public NativeExportContext(IEnumerable<string> languageCodes)
            : this(null!, "root", languageCodes)
        {
        }

        public override ExportPlatform Platform { get; } = ExportPlatform.Native;

        protected override IExportContext CloneWith(IEnumerable<SnippetCall> snippetCalls)
        {
            return new NativeExportContext(ExportingForm, scopeId, snippetCalls, shortIds, widgets, LanguageCodes);
        }

        /// <summary>
        /// A nanoflow is a module of its own in the nanoflows directory, named after its qualified
        /// name and exporting a constant named after the nanoflow, so it is referenced as a
        /// function that requires that module.
        /// </summary>
        public override string GetRawReference(IIdentifiable obj, IDocumentObject caller)
        {
            switch (obj)
            {
                case Nanoflow nanoflow:
                    var filePath = Path.Combine(NativeUILocations.GetNanoflowsDirectory(nanoflow.GetProject()), nanoflow.Identifier.FullName);
                    return CreateRequire(filePath, nanoflow);
                default:
                    return base.GetRawReference(obj, caller);
            }
        }
    }
}

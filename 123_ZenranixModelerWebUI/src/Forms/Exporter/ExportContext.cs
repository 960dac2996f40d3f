using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Forms.Exporter
{
    /// <summary>
    /// Export state for one form: the snippet calls entered so far (innermost last), the short ids
    /// handed out and the widgets resolved. A context pushed for a snippet call shares the ids and
    /// widgets of its parent, so an id stays the same wherever it is asked for.
    /// </summary>
    public abstract class ExportContext : IExportContext
    {
        protected readonly string scopeId;
        protected readonly IList<SnippetCall> snippetCalls;
        protected readonly IDictionary<string, string> shortIds;
        protected readonly IDictionary<LocalIdentifier<Widget>, Widget> widgets;

        protected ExportContext(
            IFormBase form, string scopeId, IEnumerable<SnippetCall> snippetCalls,
            IDictionary<string, string> shortIds,
            IDictionary<LocalIdentifier<Widget>, Widget> widgets)
        {
            ExportingForm = form;
            this.scopeId = scopeId;
            this.snippetCalls = snippetCalls.ToList();
            this.shortIds = shortIds;
            this.widgets = widgets;
        }

        public IFormBase ExportingForm { get; }

        public abstract ExportPlatform Platform { get; }

        /// <summary>
        /// The language of the exporting form's project texts; null when nothing is exported for a
        /// form (a nanoflow context).
        /// </summary>
        public virtual string LanguageCode => ExportingForm?.GetProject()?.Settings.LanguageSettings.DefaultLanguageCode;

        /// <summary>
        /// A copy of this context with the given snippet calls, sharing the ids and widgets.
        /// </summary>
        protected abstract IExportContext CloneWith(IEnumerable<SnippetCall> snippetCalls);

        public IExportContext PushCall(SnippetCall snippetCall)
        {
            return CloneWith(snippetCalls.Concat(new[] { snippetCall }));
        }

        public IExportContext PopCall()
        {
            return CloneWith(snippetCalls.Take(snippetCalls.Count - 1));
        }

        public TElement FindContaining<TElement>(IDocumentObject element) where TElement : IDocumentObject
        {
            return FindAllContaining<TElement>(element).FirstOrDefault();
        }

        /// <summary>
        /// The elements of the given type around the element, nearest first: inside its own
        /// document, then around each snippet call it was reached through, innermost call first.
        /// </summary>
        public IEnumerable<TElement> FindAllContaining<TElement>(IDocumentObject element) where TElement : IDocumentObject
        {
            var starts = new[] { element }.Concat(snippetCalls.Reverse().Cast<IDocumentObject>());
            foreach (var start in starts)
            {
                for (var current = start?.GetUntypedContainer(); current != null; current = current.GetUntypedContainer())
                {
                    if (current is TElement found)
                        yield return found;
                }
            }
        }

        public string GetExportID(IDocumentObject documentObject, string subcomponentName = null)
        {
            var idCallChain = GetIDCallChain(documentObject, subcomponentName);
            return scopeId + "." + shortIds.GetOrCreate(idCallChain, () => shortIds.Count.ToString());
        }

        public string GetIDCallChain(IDocumentObject documentObject, string subcomponentName = null)
        {
            var ids = snippetCalls.Select(call => call.ID).Concat(new[] { documentObject.ID });
            var chain = string.Join("/", ids);
            return subcomponentName == null ? chain : chain + "#" + subcomponentName;
        }

        public Widget Resolve(LocalIdentifier<Widget> widgetId)
        {
            return widgets.GetOrCreate(widgetId, () => widgetId.ResolveUncached());
        }

        public abstract void WriteTranslatable(JsonWriter writer, Action<string> writeForLanguage);

        public abstract void WriteTranslatable(IJsWriter writer, Action<IJsWriter, string> writeForLanguage);

        public abstract bool TranslationIsEmpty(Text text);

        public abstract string GetRawReference(IIdentifiable obj, IDocumentObject caller);
    }
}

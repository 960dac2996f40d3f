/*
 * Shares the JavaScript-specific export behaviour for the modern client across subclasses.
 * Translatable texts are written as a call to t with one array element per language code.
 * References to JavaScript actions become lazy require calls, and references to images become
 * mangled file names. A static constructor uses reflection to get a Newtonsoft.Json internal
 * method, so a raw JavaScript prefix can sit in front of an array that the JsonWriter still tracks
 * and closes.
 */
using System.Reflection;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.JavaScriptActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Newtonsoft.Json;


namespace Zenranix.Modeler.WebUI.Forms.Exporter
{
    public abstract class JsExportContext : ExportContext
    {
        /// <summary>
        /// Puts the writer into the state of an open array without writing the bracket, because the
        /// bracket is written by hand as raw text.
        /// </summary>
        private static readonly Action<JsonWriter> startWritingArray;

        protected JsExportContext(
            IFormBase form, string scopeId, IEnumerable<SnippetCall> snippetCalls,
            IDictionary<string, string> shortIds,
            IDictionary<LocalIdentifier<Widget>, Widget> widgets,
            IEnumerable<string> languageCodes
        ) : base(form, scopeId, snippetCalls, shortIds, widgets)
        {
            LanguageCodes = languageCodes;
        }

        public IEnumerable<string> LanguageCodes { get; }

        static JsExportContext()
        {
            var internalWriteStartMethod = typeof(JsonWriter).GetMethod("InternalWriteStart",
                BindingFlags.Instance | BindingFlags.NonPublic);
            var jsonContainerTypeField = typeof(JsonWriter).Assembly.GetType("Newtonsoft.Json.JsonContainerType");
            var containerTypeArray = jsonContainerTypeField.GetField("Array").GetValue(null);

            startWritingArray = writer =>
            {
                internalWriteStartMethod.Invoke(writer,
                    new object[] { JsonToken.StartArray, containerTypeArray });
            };
        }

        /// <summary>
        /// Used when no snippet calls exist yet: it starts with an empty call list and empty
        /// short-id and widget maps.
        /// </summary>
        protected JsExportContext(
            IFormBase form,
            string scopeId,
            IEnumerable<string> languageCodes
        ) : this(
            form, scopeId, Array.Empty<SnippetCall>(),
            new Dictionary<string, string>(),
            new Dictionary<LocalIdentifier<Widget>, Widget>(),
            languageCodes
        )
        {
        }

        public override void WriteTranslatable(JsonWriter writer, Action<string> writeForLanguage)
        {
            // The writer's state must be set to an open array before the raw "t([" is written, so
            // that WriteEndArray closes it with "]". For codes en and nl the output is t([x,y]),
            // where x and y are whatever writeForLanguage writes for each code.
            startWritingArray(writer);
            writer.WriteRaw("t([");
            LanguageCodes.ForEach(writeForLanguage);
            writer.WriteEndArray();
            writer.WriteRaw(")");
        }

        public override string GetRawReference(IIdentifiable obj, IDocumentObject caller)
        {
            switch (obj)
            {
                // For a Windows path a\b\Act.js the separators become a/b/Act.js, then the suffix
                // is dropped, giving a/b/Act.
                case JavaScriptAction jsa:
                    // directory separator -> forward slash, js extension -> remove
                    var filePath = StringUtil.RemoveSuffix(
                        jsa.GetAbsoluteFilePath(null, null).Replace(
                            Path.DirectorySeparatorChar,
                            '/'
                        ), ".js"
                    );
                    return CreateRequire(filePath, obj);

                case MxImage mxImage:
                    // Dots are replaced, so logo.png becomes logo$png.
                    return mxImage.FileName.Replace('.', '$');

                default:
                    // Any object other than a JavaScript action or an image is rejected.
                    throw new NotSupportedException();
            }
        }

        public override void WriteTranslatable(IJsWriter writer, Action<IJsWriter, string> writeForLanguage)
        {
            writer.WriteRawJs("t(");
            // Each language code gets its own array element, in the order LanguageCodes gives
            // them.
            writer.WriteArray(arrayWriter => LanguageCodes.ForEach(lang => writeForLanguage(arrayWriter.Element(), lang)));
            writer.WriteRawJs(")");
        }

        public override bool TranslationIsEmpty(Text text)
        {
            // Also true when LanguageCodes is empty, because All over no items is true.
            return LanguageCodes.All(languageCode => string.IsNullOrEmpty(text.Get(languageCode)));
        }

        protected string CreateRequire(string filePath, IIdentifiable obj)
        {
            // Backslashes are replaced again here because callers may pass a path that still holds
            // them.
            return $"() => require(\"{filePath.Replace('\\', '/')}\").{obj.Name}";
        }
    }
}

/*
 * Holds the label settings of a plugin widget: a caption text, a width and a wrapper-node flag,
 * each stored in an undo-aware field. The settings are written in two JSON forms. WriteWidgetJson
 * wraps another widget's JSON in a FormGroup that carries the label settings. WriteSdkProperties
 * writes the SDK representation, and CollectTexts reports the caption so it can be gathered with
 * other texts.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.PluginWidgets
{
    [ModelClass("PluginWidgets", "LabelConfig")]
    public sealed class LabelConfig : DocumentObject<PluginWidget>, IHasTexts
    {
        public const int DEFAULT_WIDTH = 0;
        public const bool DEFAULT_HAS_WRAPPER_NODE = false;

        private readonly UndoAware<Text> _captionText;
        private readonly UndoAware<int> _width;
        private readonly UndoAware<bool> _hasWrapperNode;

        /// <summary>
        /// Writes properties into an object the caller has already opened. The wrapped widget ends
        /// up as the only element of the FormGroup's children array.
        /// </summary>
        public void WriteWidgetJson(JsonWriter writer, IExportContext context, Action<JsonWriter, IExportContext> writeWidget)
        {
            writer.WriteProperty("widget", "com.zenranix.widget.core.FormGroup");
            writer.WriteStartObjectProperty("props");
            // The caption is resolved for the export language; an unset caption is written as
            // null.
            writer.WriteProperty("caption", CaptionText?.Get(context.LanguageCode));
            writer.WriteProperty("width", Width);
            writer.WriteProperty("hasWrapperNode", HasWrapperNode);
            writer.WriteEndObject();
            writer.WriteStartArrayProperty("children");
            writer.WriteStartObject();
            // The callback writes into an object already opened here. It should add properties
            // only and leave closing the object to this method.
            writeWidget(writer, context);
            writer.WriteEndObject();
            writer.WriteEndArray();
        }

        public LabelConfig(PluginWidget container) : base(container)
        {
            // New configs start with no caption, width 0 and no wrapper node. The undo-aware
            // fields record later changes against this config.
            _captionText = new UndoAware<Text>(this, null);
            _width = new UndoAware<int>(this, DEFAULT_WIDTH);
            _hasWrapperNode = new UndoAware<bool>(this, DEFAULT_HAS_WRAPPER_NODE);
        }

        [ModelProperty("Caption", RetentionType.Exportable)]
        public Text CaptionText
        {
            get { return _captionText.Value; }
            set
            {
                _captionText.Value = value;
                // A new caption is attached to this config as its container. Assigning null clears
                // the caption without touching the previously assigned text.
                if (value != null)
                {
                    value.Container = this;
                }
            }
        }

        [ModelProperty("Width", RetentionType.Exportable)]
        public int Width
        {
            get { return _width.Value; }
            set { _width.Value = value; }
        }

        [ModelProperty("HasWrapperNode", RetentionType.Exportable)]
        public bool HasWrapperNode
        {
            get { return _hasWrapperNode.Value; }
            set { _hasWrapperNode.Value = value; }
        }

        public void CollectTexts(TextOccurrences occurrences)
        {
            // Without a caption, no text occurrence is added.
            if (CaptionText != null)
            {
                occurrences.AddOccurrence(this, CaptionText);
            }
        }

        protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer)
        {
            // The base properties come first. A missing caption is written as an explicit JSON
            // null rather than being left out.
            base.WriteSdkProperties(typeCache, writer);
            writer.WritePropertyName("caption");
            if (CaptionText == null)
            {
                writer.WriteNull();
            }
            else
            {
                CaptionText.WriteSdkObject(typeCache, writer);
            }
            writer.WritePropertyName("width");
            writer.WriteValue(Width);
            writer.WritePropertyName("hasWrapperNode");
            writer.WriteValue(HasWrapperNode);
        }

        protected override string GetSdkTypeName()
        {
            // Joins the module and class names from the ModelClass attribute with "$".
            return "PluginWidgets$LabelConfig";
        }
    }
}

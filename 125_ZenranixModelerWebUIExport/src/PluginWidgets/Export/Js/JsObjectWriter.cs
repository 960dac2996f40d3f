/*
 * Writes a JavaScript object literal with unquoted property names. The constructor writes "{",
 * each property call writes the name and hands out a writer for its value, and Dispose writes "
 * }". Two properties give "{ a: 1, b: 2 }"; none gives "{ }".
 */
using System;
using System.IO;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Export.PluginWidgets.Export.Js
{
    internal class JsObjectWriter : IJsObjectWriter, IDisposable
    {
        private readonly TextWriter writer;
        private readonly JsDependencyTracker dependencyTracker;
        private bool hasProperties;

        public JsObjectWriter(TextWriter writer, JsDependencyTracker dependencyTracker)
        {
            this.writer = writer;
            this.dependencyTracker = dependencyTracker;
            this.writer.Write("{");
        }

        public IJsWriter Property(string name)
        {
            WriterPropertyName(name);
            return new JsWriter(this.writer, this.dependencyTracker);
        }

        /// <summary>
        /// The value goes through a fresh JsonTextWriter over the same TextWriter, so the JSON
        /// lands right after the name.
        /// </summary>
        public JsonWriter JsonProperty(string name)
        {
            WriterPropertyName(name);
            return new SeparatedJsonTextWriter(this.writer);
        }

        public void Dispose()
        {
            this.writer.Write(" }");
        }

        private void WriterPropertyName(string name)
        {
            this.writer.Write((hasProperties ? ", " : " ") + name + ": ");
            hasProperties = true;
        }

        private class SeparatedJsonTextWriter : JsonTextWriter
        {
          public SeparatedJsonTextWriter(TextWriter textWriter) : base(textWriter)
          {
            this.Formatting = Formatting.Indented;
          }

          /// <summary>
          /// With indented formatting, this override puts the single space from WriteIndentSpace
          /// where a new indented line would start, so nested JSON stays on one line.
          /// </summary>
          protected override void WriteIndent()
          {
            this.WriteIndentSpace();
          }
        }
    }
}

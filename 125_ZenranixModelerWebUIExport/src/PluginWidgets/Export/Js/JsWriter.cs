/*
 * Writes single JavaScript values to a TextWriter. It opens nested objects and arrays with
 * JsObjectWriter and JsArrayWriter in using blocks, so their closing bracket is written even if
 * the callback throws. The dependency tracker is passed down to every nested writer.
 */
using System;
using System.IO;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Export.PluginWidgets.Export.Js
{
    internal class JsWriter : IJsWriter
    {
        private readonly JsDependencyTracker dependencyTracker;
        private readonly TextWriter writer;

        public JsWriter(TextWriter writer, JsDependencyTracker dependencyTracker)
        {
          this.dependencyTracker = dependencyTracker;
          this.writer = writer;
        }

        public void WriteNull()
        {
            this.writer.Write("null");
        }

        public void WriteValue(string value)
        {
            if (value != null)
            {
                // JsonConvert.ToString escapes the text and wraps it in double quotes, so quotes
                // or newlines still form a valid literal. A null value becomes null.
                this.writer.Write(JsonConvert.ToString(value, '"'));
            }
            else
            {
                WriteNull();
            }
        }

        public void WriteValue(int value)
        {
            this.writer.Write(value.ToString());
        }

        public void WriteValue(bool value)
        {
            this.writer.Write(value ? "true" : "false");
        }

        public void WriteJson(Action<IJsObjectWriter> contentWriter)
        {
            using (var objectWriter = new JsObjectWriter(this.writer, dependencyTracker))
            {
                contentWriter(objectWriter);
            }
        }

        public void WriteArray(Action<IJsArrayWriter> contentWriter)
        {
            using (var arrayWriter = new JsArrayWriter(this.writer, dependencyTracker))
            {
                contentWriter(arrayWriter);
            }
        }

        public void WriteNew(string type, Action<IJsObjectWriter> paramsWriter)
        {
            // The tracker may be null; otherwise the constructed type is recorded as a property
            // dependency. For type "Foo" with one parameter x, the output is "new Foo({ x: 1 })".
            this.dependencyTracker?.AddPropertyDependency(type);
            this.writer.Write($"new {type}(");
            using (var paramsObjectWriter = new JsObjectWriter(this.writer, dependencyTracker))
            {
                paramsWriter(paramsObjectWriter);
            }
            this.writer.Write(")");
        }
    }
}

/*
 * Writes a JavaScript array literal. The constructor opens it with "[", each Element call hands
 * out a JsWriter for the next value, and Dispose writes "]". It must be disposed after the last
 * element.
 */
using System;
using System.IO;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;

namespace Zenranix.Modeler.WebUI.Export.PluginWidgets.Export.Js
{
    internal class JsArrayWriter : IJsArrayWriter, IDisposable
    {
        private readonly TextWriter writer;
        private readonly JsDependencyTracker dependencyTracker;
        private bool hasElements;

        public JsArrayWriter(TextWriter writer, JsDependencyTracker dependencyTracker)
        {
            this.writer = writer;
            this.dependencyTracker = dependencyTracker;
            this.writer.Write("[");
        }

        public IJsWriter Element()
        {
            // The separator goes before every element except the first, giving "[a, b]".
            if (hasElements)
            {
                this.writer.Write(", ");
            }
            hasElements = true;
            return new JsWriter(this.writer, this.dependencyTracker);
        }

        public void Dispose()
        {
            this.writer.Write("]");
        }
    }
}

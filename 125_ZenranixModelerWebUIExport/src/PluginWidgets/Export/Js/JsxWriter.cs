/*
 * Writes a comma-separated sequence of self-closing JSX elements, each on its own line at the
 * indent. The callback writes the attributes through a JsxElementWriter before " />" closes the
 * element.
 */
using System;
using System.IO;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.Export.PluginWidgets.Export.Js
{
    internal class JsxWriter
    {
        private const int OPENING_TAG_CHARS = 2;

        private readonly JsDependencyTracker dependencyTracker;
        private readonly TextWriter writer;
        private readonly int indent;

        private bool empty = true;

        public JsxWriter(JsDependencyTracker dependencyTracker, TextWriter writer, int indent = 0)
        {
            this.dependencyTracker = dependencyTracker;
            this.writer = writer;
            this.indent = indent;
        }

        public void WriteElement(string name, Action<JsxElementWriter> elementWriter)
        {
            if (!empty)
            {
                this.writer.Write(",");
            }
            empty = false;
            this.writer.Write($"\n{indent.Spaces()}<{name}");
            // The added 2 covers "<" and the space before the first attribute, so later attributes
            // line up with the first one.
            elementWriter(new JsxElementWriter(this.dependencyTracker, this.writer, this.indent + name.Length + OPENING_TAG_CHARS));
            this.writer.Write(" />");
        }
    }
}

/*
 * Writes the attributes of one self-closing JSX element after JsxWriter has written "<name". The
 * first attribute follows the tag name on the same line, and each later one starts a new line at
 * the indent, so attributes line up. Values can be strings, image requires, JavaScript expressions
 * or nested element lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.Export.PluginWidgets.Export.Js
{
    internal class JsxElementWriter
    {
        private const int TAB_LENGTH = 4;

        private readonly JsDependencyTracker dependencyTracker;
        private readonly TextWriter writer;
        /// <summary>
        /// JsxWriter passes its indent plus the tag length plus 2. For indent 0 and "View" that is
        /// 6, the width of "&lt;View ", so later attributes sit under the first.
        /// </summary>
        private readonly int indent;

        private bool empty = true;

        public JsxElementWriter(JsDependencyTracker dependencyTracker, TextWriter writer, int indent)
        {
            this.dependencyTracker = dependencyTracker;
            this.writer = writer;
            this.indent = indent;
        }

        public void WriteAttribute(string name, string value)
        {
            WriteAttributeName(name);
            this.writer.Write($"\"{value}\"");
        }

        public void WriteImageAttribute(string name, string fileName)
        {
            WriteAttributeName(name);
            // For fileName "logo.png" this gives {require("../web/img/logo.png")}.
            this.writer.Write($"{{require(\"../{"web"}/{"img"}/{fileName}\")}}");
        }

        public void WriteJsAttribute(string name, Action<IJsWriter> valueWriter)
        {
            WriteAttributeName(name);
            this.writer.Write("{");
            valueWriter(new JsWriter(this.writer, this.dependencyTracker));
            this.writer.Write("}");
        }

        /// <summary>
        /// Produces name={() =&gt; [ ... ]}. The children are written 4 spaces deeper, and the
        /// closing "]}" goes on its own line at this element's indent.
        /// </summary>
        public void WriteTemplateFunctionAttribute(string name, Action<JsxWriter> bodyWriter)
        {
            WriteAttributeName(name);
            this.writer.Write("{() => [");
            bodyWriter(new JsxWriter(this.dependencyTracker, this.writer, this.indent + JsxElementWriter.TAB_LENGTH));
            this.writer.Write($"\n{this.indent.Spaces()}]}}");
        }

        /// <summary>
        /// Same layout as the function form, but as a plain array: name={[ ... ]}.
        /// </summary>
        public void WriteTemplateArrayAttribute(string name, Action<JsxWriter> bodyWriter)
        {
            WriteAttributeName(name);
            this.writer.Write("{[");
            bodyWriter(new JsxWriter(this.dependencyTracker, this.writer, this.indent + JsxElementWriter.TAB_LENGTH));
            this.writer.Write($"\n{this.indent.Spaces()}]}}");
        }

        private void WriteAttributeName(string name)
        {
            if (this.empty)
            {
                this.writer.Write($" {name}=");
                this.empty = false;
            }
            else
            {
                this.writer.Write($"\n{this.indent.Spaces()}{name}=");
            }
        }

        public void WriteStyleArray(string name, IEnumerable<string> classes)
        {
        // An empty class list writes no attribute. Otherwise the classes are joined unquoted, as
        // in {[ a, b ]}, and each one is recorded as a style class dependency.
        if (!classes.Any())
        {
          return;
        }
            WriteAttributeName(name);
            this.writer.Write("{[ ");
            this.writer.Write(string.Join(", ", classes.ToArray()));
            classes.ToList().ForEach(x => { this.dependencyTracker.AddStyleClassDependency(x); });
            this.writer.Write(" ]}");
        }
    }
}

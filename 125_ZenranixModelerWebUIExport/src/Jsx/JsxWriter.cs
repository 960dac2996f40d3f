/*
 * Emits JavaScript and JSX source text straight into a shared TextWriter, with the indentation
 * held by each writer instance. JsxWriter writes scalar values and opens JsObjectWriter,
 * JsArrayWriter and JsxElementWriter scopes; each scope prints its opening bracket when
 * constructed and its closing bracket on Dispose, so scopes must be disposed in nesting order.
 * Nested content is written through Indented copies that share the text writer, the dependency
 * tracker and the widget callback. JsDependencyTracker records the widget and property types met
 * while writing, gives each widget a unique alias, and later yields the list of modules to import.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.PluginWidgets;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;

namespace Zenranix.Modeler.WebUI.Export.Jsx
{
    /// <summary>
    /// Scope for one array literal; the "[" is written by the constructor and the "]" by Dispose,
    /// so it is meant to be used in a using block.
    /// </summary>
    internal class JsArrayWriter : IJsArrayWriter, IDisposable
    {
        private readonly TextWriter writer;
        private readonly int indent;
        private readonly JsxWriter parent;

        /// <summary>
        /// Decides whether a comma is needed before the next element and whether the closing
        /// bracket goes on its own line.
        /// </summary>
        private bool hasElements = false;

        public JsArrayWriter(TextWriter writer, int indent, JsxWriter parent)
        {
            this.writer = writer;
            this.indent = indent;
            this.parent = parent;

            writer.Write("[");
        }

        /// <summary>
        /// Each element starts on a new line one tab deeper than the bracket; the returned writer
        /// carries that deeper indent so nested objects line up beneath it.
        /// </summary>
        public IJsWriter Element()
        {
            if (hasElements) writer.Write(",");
            hasElements = true;

            writer.Write("\n" + StringUtil.Spaces(indent + JsxWriter.TAB_SIZE));

            return parent.Indented(JsxWriter.TAB_SIZE);
        }

        public void Dispose()
        {
            // An empty array stays compact as "[]"; otherwise the "]" is put on its own line at
            // the array's own indent.
            if (hasElements) writer.Write("\n" + StringUtil.Spaces(indent));

            writer.Write("]");
        }
    }

    internal class JsDependencyTracker
    {
        /// <summary>
        /// Maps each full plugin widget name to the alias used in the generated code.
        /// </summary>
        private readonly IDictionary<string, string> pluginWidgetNameToAlias = new Dictionary<string, string>();
        /// <summary>
        /// Maps a short widget name to every alias issued for it; the set size gives the next
        /// suffix number.
        /// </summary>
        private readonly IDictionary<string, ISet<string>> widgetNameAliases = new Dictionary<string, ISet<string>>();
        private readonly ISet<string> propertyTypes = new HashSet<string>();

        /// <summary>
        /// Full names are deduplicated and short names collide only when they share the last dot
        /// segment. Example: "a.Button" gets "Button", then "b.Button" gets "Button$1" because the
        /// set holds one alias, then "c.Button" gets "Button$2".
        /// </summary>
        public void AddWidgetDependency(string pluginWidgetName)
        {
            if (pluginWidgetNameToAlias.ContainsKey(pluginWidgetName)) return;

            var widgetName = pluginWidgetName.Split('.').Last();

            var alias = widgetName;
            if (widgetNameAliases.ContainsKey(widgetName)) alias = widgetName + "$" + widgetNameAliases[widgetName].Count();
            else widgetNameAliases.Add(alias, new HashSet<string>());

            pluginWidgetNameToAlias[pluginWidgetName] = alias;
            widgetNameAliases[widgetName].Add(alias);
        }

        public void AddPropertyDependency(string name)
        {
            propertyTypes.Add(name);
        }

        /// <summary>
        /// Requires an earlier AddWidgetDependency for the same name, or the dictionary lookup
        /// throws; "a.Button" from the example above yields "$Button".
        /// </summary>
        public string GetInstantiatedWidgetName(string pluginWidgetName)
        {
            return "$" + pluginWidgetNameToAlias[pluginWidgetName];
        }

        /// <summary>
        /// The projection is lazy, so it reflects every widget added up to the moment the result is
        /// enumerated.
        /// </summary>
        public IEnumerable<(string name, string identifier, string moduleName)> GetWidgetDependencies(string rootPackageName, IExportContext exportContext)
        {
            return pluginWidgetNameToAlias.Select(kv =>
            {
                var lowerPlatform = exportContext.Platform.ToLowerString();

                var intentNameParts = kv.Key.Split('.');
                var widgetName = intentNameParts.Last();

                // A name with no dot is a built-in widget, found under the root package for the
                // current platform; otherwise every segment but the last forms the package name.
                var packageName = intentNameParts.Length == 1 ? $"{rootPackageName}/widgets/{lowerPlatform}/{widgetName}" : intentNameParts.SkipLast().Separated("-");

                var aliasedWidgetName = kv.Value;

                // Example: "externalWidgets.foo_Bar" becomes package "../widgets/foo/Bar" with
                // imported name "Bar", while the alias stays as tracked.
                if (packageName == "externalWidgets")
                {
                    packageName = "../widgets/" + intentNameParts.Last().Replace("_", "/");
                    widgetName = widgetName.Split('_').Last();
                }

                return (widgetName, aliasedWidgetName, packageName);
            });
        }

        public IEnumerable<string> GetPropertyDependencies()
        {
            return propertyTypes;
        }
    }

    /// <summary>
    /// Scope for one object literal; "{" is written when constructed and the closing brace on
    /// Dispose.
    /// </summary>
    internal class JsObjectWriter : IJsObjectWriter, IDisposable
    {
        private readonly TextWriter writer;
        private readonly int indent;
        private readonly JsxWriter parent;

        private bool hasProperties = false;

        public JsObjectWriter(TextWriter writer, int indent, JsxWriter parent)
        {
            this.writer = writer;
            this.indent = indent;
            this.parent = parent;

            writer.Write("{");
        }

        public IJsWriter Property(string name)
        {
            WriterPropertyName(name);

            return parent.Indented(JsxWriter.TAB_SIZE);
        }

        /// <summary>
        /// The returned JSON writer writes into the same TextWriter, so its value must be completed
        /// before the next property is started.
        /// </summary>
        public JsonWriter JsonProperty(string name)
        {
            WriterPropertyName(name);

            return new JsxWriter.SeparatedJsonTextWriter(writer);
        }

        public void Dispose()
        {
            // An object without properties closes as "{ }"; otherwise the brace goes on its own
            // line at the object's indent.
            writer.Write(hasProperties ? "\n" + StringUtil.Spaces(indent) + "}" : " }");
        }

        private void WriterPropertyName(string name)
        {
            if (hasProperties) writer.Write(",");
            hasProperties = true;

            // The name is written between plain double quotes followed by ": ", and the value is
            // left to whatever writer the caller uses next.
            writer.Write($"\n{StringUtil.Spaces(indent + JsxWriter.TAB_SIZE)}\"{name}\": ");
        }
    }

    /// <summary>
    /// Writes one self-closing JSX element: the tag opens in the constructor, attributes follow,
    /// and Dispose writes " /&gt;", so no child content can be written.
    /// </summary>
    internal class JsxElementWriter : IDisposable
    {
        private readonly TextWriter writer;
        private readonly int indent;
        private readonly JsxWriter parent;

        private bool hasAttributes = false;

        public JsxElementWriter(TextWriter writer, int indent, JsxWriter parent, string typeName)
        {
            this.writer = writer;
            this.indent = indent;
            this.parent = parent;

            writer.Write("<" + typeName);
        }

        public void WriteAttribute(string name, string content)
        {
            WriteAttribute(name);
            // The content is written between double quotes exactly as given.
            writer.Write("\"" + content + "\"");
        }

        /// <summary>
        /// The attribute value is a JavaScript expression in braces, written through a writer one
        /// tab deeper.
        /// </summary>
        public void WriteAttribute(string name, Action<JsxWriter> contentWriter)
        {
            WriteAttribute(name);
            writer.Write("{");
            contentWriter(parent.Indented(JsxWriter.TAB_SIZE));
            writer.Write("}");
        }

        public void Dispose()
        {
            writer.Write(" />");
        }

        private void WriteAttribute(string name)
        {
            // The first attribute stays on the tag's line after a space; each later one starts on
            // a new line one tab deeper than the element.
            writer.Write(hasAttributes ? "\n" + StringUtil.Spaces(indent + JsxWriter.TAB_SIZE) + name + "=" : " " + name + "=");
            hasAttributes = true;
        }
    }

    internal class JsxWriter : IJsWriter
    {
        /// <summary>
        /// Json.NET writer whose output stays on one line: with Indented formatting, every place
        /// that would get a newline and indentation gets a single space instead.
        /// </summary>
        public class SeparatedJsonTextWriter : JsonTextWriter
        {
            public SeparatedJsonTextWriter(TextWriter textWriter) : base(textWriter)
            {
                Formatting = Formatting.Indented;
            }

            protected override void WriteIndent()
            {
                this.WriteIndentSpace();
            }
        }

        public const int TAB_SIZE = 4;

        private readonly int indent;
        private readonly TextWriter writer;
        private readonly JsDependencyTracker dependencyTracker;
        private readonly Action<PluginWidget, IExportContext, JsxElementWriter> writeWidget;

        public JsxWriter(TextWriter writer, JsDependencyTracker dependencyTracker, Action<PluginWidget, IExportContext, JsxElementWriter> writeWidget, int indent = 0)
        {
            this.dependencyTracker = dependencyTracker;
            this.writeWidget = writeWidget;
            this.indent = indent;
            this.writer = writer;
        }

        public void WriteRawJs(string rawJs)
        {
            writer.Write(rawJs);
        }

        /// <summary>
        /// Writers are never re-indented in place; every nesting level gets a new instance with the
        /// larger indent.
        /// </summary>
        public JsxWriter Indented(int extraIndent)
        {
            return new JsxWriter(writer, dependencyTracker, writeWidget, indent + extraIndent);
        }

        public void WriteNull()
        {
            // A missing value is written as the JavaScript "undefined" rather than null.
            writer.Write("undefined");
        }

        public void WriteValue(string value)
        {
            // JsonConvert.ToString gives a quoted, escaped string literal that is also valid
            // JavaScript.
            if (value != null) writer.Write((JsonConvert.ToString(value)));
            else WriteNull();
        }

        public void WriteValue(long value)
        {
            writer.Write(value.ToString());
        }

        public void WriteValue(bool value)
        {
            writer.Write((value ? "true" : "false"));
        }

        public void WriteObject(Action<IJsObjectWriter> contentWriter)
        {
            using (var objWriter = new JsObjectWriter(writer, indent, this))
            {
                contentWriter(objWriter);
            }
        }

        public void WriteArray(Action<IJsArrayWriter> contentWriter)
        {
            using (var objWriter = new JsArrayWriter(writer, indent, this))
            {
                contentWriter(objWriter);
            }
        }

        /// <summary>
        /// Writes a call expression such as type({ ... }) and records the type so it can be
        /// imported; without a tracker the call is still written but not recorded.
        /// </summary>
        public void WriteProperty(string type, Action<IJsObjectWriter> paramsWriter)
        {
            dependencyTracker?.AddPropertyDependency(type);

            writer.Write(type + "(");
            WriteObject(paramsWriter);
            writer.Write(")");
        }

        /// <summary>
        /// Writes the widgets as an array of JSX elements, each using the widget's alias as its tag
        /// name.
        /// </summary>
        public void WriteWidgets(IEnumerable<PluginWidget> widgets, IExportContext context)
        {
            WriteArray(arrWriter =>
            {
                widgets.ForEach(w =>
                {
                    // Element returns the result of Indented, which is a JsxWriter, so this cast
                    // holds for arrays opened by this class.
                    var jsxWriter = (JsxWriter)arrWriter.Element();

                    // Registration must come before the alias lookup on the next line, which
                    // throws for unregistered names; unlike WriteProperty this needs a non-null
                    // tracker.
                    dependencyTracker.AddWidgetDependency(w.PluginWidgetName);
                    var instantiatedWidgetName = dependencyTracker.GetInstantiatedWidgetName(w.PluginWidgetName);

                    // The element is written at the array element's indent; the callback adds the
                    // attributes, and disposing the element writes " />".
                    using (var elemWriter = new JsxElementWriter(jsxWriter.writer, jsxWriter.indent, jsxWriter, instantiatedWidgetName))
                        writeWidget(w, context, elemWriter);
                });
            });
        }
    }
}

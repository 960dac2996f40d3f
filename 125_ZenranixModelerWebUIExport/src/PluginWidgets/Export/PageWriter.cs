/*
 * Turns a plugin widget tree into a JavaScript module that exports a render function. Write first
 * renders the body into a buffer, and while doing so WriteWidgetJsx records each widget and native
 * property method it meets in a JsDependencyTracker. Only then are the preamble, imports and
 * widget instantiations written, because they are built from what the tracker collected. The
 * buffered body is appended last.
 */
using System.IO;
using Zenranix.Modeler.WebUI.Export.PluginWidgets.Export.Js;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.PluginWidgets;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues.Native;

namespace Zenranix.Modeler.WebUI.Export.PluginWidgets.Export
{
    internal class PageWriter
    {
        /// <summary>
        /// Shared by all helpers during one Write call and replaced at its start, so dependencies
        /// from an earlier page never carry into the next.
        /// </summary>
        private JsDependencyTracker dependencies;

        public void Write(PluginWidget widget, IExportContext context, TextWriter writer)
        {
            dependencies = new JsDependencyTracker();

            string body;
            // The body must be rendered before anything else because rendering is what fills the
            // tracker that the import writers below read.
            using (var bodyWriter = new StringWriter())
            {
                WriteBody(widget, context, bodyWriter);
                body = bodyWriter.ToString();
            }

            WritePreamble(writer);
            WriteDynamicPropertyImports(writer);
            WriteWidgetImports(writer);
            WriteInstantiations(writer);

            writer.Write(body);
        }

        private void WriteBody(PluginWidget widget, IExportContext context, TextWriter bodyWriter)
        {
            // Indent handed to JsxWriter for the elements nested inside the wrapper, whose return
            // line sits four spaces in.
            const int numberOfWidgetIndents = 8;

            bodyWriter.Write("export function render() {\n    return page([");

            var jsxWriter = new JsxWriter(dependencies, bodyWriter, numberOfWidgetIndents);
            WriteWidgetJsx(widget, jsxWriter, context);

            bodyWriter.Write("\n    ]);\n}");
        }

        private void WriteWidgetImports(TextWriter writer)
        {
            foreach (var dependency in dependencies.GetWidgetDependencies())
            {
                var (widgetName, instance, location) = dependency;
                // An import is aliased only when the instance name differs from the exported
                // widget name. For example, (Button, Button2, loc) gives import { Button as
                // Button2 } from "loc".
                writer.Write(
                    widgetName == instance
                        ? $"import {{ {widgetName} }} from \"{location}\";\n"
                        : $"import {{ {widgetName} as {instance} }} from \"{location}\";\n");
            }

            writer.Write("\n");
        }

        private void WriteDynamicPropertyImports(TextWriter writer)
        {
            foreach (var method in dependencies.GetPropertyDependencies())
            {
                writer.Write($"import {{ {method} }} from \"zenranix/native\";\n");
            }

            writer.Write("\n");
        }

        private void WriteInstantiations(TextWriter writer)
        {
            // JSX compiled to React.createElement needs a React binding in scope, and this object
            // supplies one from the imported createElement.
            writer.Write("const React = { createElement };\n");
        
            foreach (var widget in dependencies.GetWidgetDependencies())
            {
                // Each imported widget instance is wrapped, so the instance name Button2 produces
                // const $Button2 = asPluginWidget(Button2).
                writer.Write($"const ${widget.Item2} = asPluginWidget({widget.Item2});\n");
            }

            writer.Write("\n");
        }

        private void WritePreamble(TextWriter writer)
        {
            writer.Write("import { asPluginWidget, page } from \"zenranix/native\";\n");
            writer.Write("import { createElement } from \"react\";\n");
            writer.Write("\n");
        }

        private void WriteWidgetJsx(PluginWidget widget, JsxWriter writer, IExportContext context)
        {
            // The widget is registered before the name lookup on the next line, so the tracker
            // already knows it when asked for its instance name.
            dependencies.AddWidgetDependency(widget.PluginWidgetName);

            writer.WriteElement(dependencies.GetInstantiatedWidgetName(widget.PluginWidgetName), attrWriter =>
            {
                // The same export ID serves as both the React key and the widget id.
                var id = context.GetExportID(widget.ID);
                attrWriter.WriteAttribute("key", id);
                attrWriter.WriteAttribute("$widgetId", id);
                foreach (var property in widget.Properties)
                {
                    if (property.Value is TemplatedWidgetValue templatedWidgetValue)
                    {
                        // Templated values become a function attribute whose body writes each
                        // child widget by recursing into this method, so nested widgets register
                        // their dependencies too.
                        attrWriter.WriteFunctionAttribute(property.Key, w =>
                        {
                            foreach (var child in templatedWidgetValue.Widgets)
                            {
                                WriteWidgetJsx(child, w, context);
                            }
                        });
                    }
                    else
                    {
                        attrWriter.WriteJsAttribute(property.Key, w =>
                        {
                            // A missing value is written as an explicit null rather than being
                            // left out.
                            if (property.Value == null)
                            {
                                w.WriteNull();
                            }
                            else
                            {
                                (property.Value).Write(w, context);
                            }
                        });
                    }
                }
            });
        }
    }
}

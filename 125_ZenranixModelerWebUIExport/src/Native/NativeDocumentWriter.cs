/*
 * Writes a form document out as a JavaScript module that builds its widgets with React
 * createElement calls. A subclass implements Write and calls the protected helpers in order.
 * WriteWidgetsToString has to run first, because it fills the shared dependency tracker and the
 * set of resolved model objects as a side effect. The import, image, instantiation and enumeration
 * writers only read that state, so if they run earlier they write nothing. The rendered strings
 * are then written out as exported functions through WriteRegion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Deployment.Native;
using Zenranix.Modeler.WebUI.Export.Jsx;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.WebUI.PluginWidgets;
using Zenranix.Modeler.WebUI.PluginWidgets.Builder;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;
using Newtonsoft.Json;
using Formatting = Newtonsoft.Json.Formatting;

namespace Zenranix.Modeler.WebUI.Export.Native {
    /// <summary>
    /// The generic parameter ties each subclass to one kind of form document, which is held for the
    /// whole export.
    /// </summary>
    public abstract class NativeDocumentWriter<T> where T : FormBase {
        protected readonly T document;
        protected readonly TextWriter writer;
        protected readonly IExportContext topLevelContext;
        /// <summary>
        /// WriteRegion compares region bodies to this exact text and writes "null;\n" in its place.
        /// </summary>
        private const string EMPTY_FUNCTION_BODY = "[];\n";

        /// <summary>
        /// Records the property helpers and plugin widget modules that rendered JSX refers to,
        /// which later become import lines.
        /// </summary>
        private readonly JsDependencyTracker dependencyTracker = new JsDependencyTracker();
        /// <summary>
        /// Model objects resolved while rendering; images and enumerations are later picked out of
        /// this set by type.
        /// </summary>
        private readonly ISet<IIdentifiable> dependencies = new HashSet<IIdentifiable>();

        protected NativeDocumentWriter(T document, string shortId, TextWriter writer) {
            this.document = document;
            // One context, carrying the project's language codes, is shared by every render and
            // import call so export IDs stay consistent.
            this.topLevelContext = new NativeExportContext(document, shortId, document.GetProject().Settings.LanguageSettings.GetLanguageCodes());
            this.writer = writer;
        }

        /// <summary>
        /// Renders into a private buffer, so nothing reaches the main writer yet. Every model
        /// object resolved during the render is merged into the dependency set.
        /// </summary>
        protected string WriteWidgetsToString(IEnumerable<PluginWidget> widgets) {
            using var innerWriter = new StringWriter();
            // The lambda only reorders arguments so JsxWriter can call WriteWidgetJsx for each
            // widget; indent 0 starts the output at the left margin.
            var jsxWriter = new JsxWriter(innerWriter, dependencyTracker, (widget, context, _writer) => WriteWidgetJsx(widget, _writer, context), indent: 0);

            var resolved = ResolveCache.Instance.TrackResolves(() => jsxWriter.WriteWidgets(widgets, topLevelContext));
            // Closes the expression so the result can follow "=> " directly as a complete
            // statement.
            innerWriter.Write(";\n");
            dependencies.UnionWith(resolved);
            return innerWriter.ToString();
        }

        protected void WritePreamble() {
            writer.Write("import { createElement } from \"react\";\n");
            writer.Write("const React = { createElement };\n");
            writer.Write("\n");
        }

        protected void WriteDynamicPropertyImports() {
            // Sorted so the output is stable; a dependency "Foo" gives: import { Foo } from
            // "zenranix/Foo";
            foreach (var dependency in dependencyTracker.GetPropertyDependencies().OrderBy(p => p)) {
                writer.Write($"import {{ {dependency} }} from \"zenranix/{dependency}\";\n");
            }

            writer.Write("\n");
        }

        protected void WriteWidgetImports() {
            var dependencies = dependencyTracker.GetWidgetDependencies("zenranix", topLevelContext);
            foreach (var (name, identifier, moduleName) in dependencies.OrderBy(d => d.identifier)) {
                // An alias is used only when the local identifier differs from the exported name,
                // e.g. name Button with identifier Button2 gives: import { Button as Button2 }
                // from "...".
                if (name == identifier) {
                    writer.Write($"import {{ {name} }} from \"{moduleName}\";\n");
                } else {
                    writer.Write($"import {{ {name} as {identifier} }} from \"{moduleName}\";\n");
                }
            }

            // These three helpers are imported every time, even when instantiations or
            // enumerations write nothing.
            writer.Write("import { addEnumerations, asPluginWidgets, t } from \"zenranix/native\";\n");
            writer.Write("\n");
        }

        protected void WriteStyleImports() {
            writer.Write("import * as styles from \"../styles.js\";\n\n");
        }

        protected void WriteImages() {
            // Backslashes become forward slashes because JavaScript import paths need them.
            var imagesDirectory = NativeUILocations.GetImagesDirectory(document.GetProject()).Replace(@"\", "/");
            var images = dependencies.OfType<MxImage>().Select(i => i.FileName).ToArray();
            // Dots become $ to form a valid identifier, e.g. "logo.png" is imported as logo$png.
            images.ForEach(image => writer.Write($"import {image.Replace('.', '$')} from \"{imagesDirectory}/{image}\";\n"));
            if (images.Any()) {
                writer.Write("\n");
            }
        }

        protected void WriteInstantiations() {
            var names = dependencyTracker.GetWidgetDependencies("zenranix", topLevelContext)
                                         .Select(dependency => dependency.identifier)
                                         .ToArray();
            if (!names.Any()) {
                return;
            }

            // For names A and B this writes: const { $A, $B } = asPluginWidgets({ A, B }); the
            // $-prefixed names are the wrapped widgets.
            writer.Write($"const {{ {names.Select(dependency => "$" + dependency).CommaSeparated()} }} = asPluginWidgets({{ {names.CommaSeparated()} }});\n");
            writer.Write("\n");
        }

        protected void WriteRegion(string name, IEnumerable<Widget> bodyWidgets, string bodyString, bool exportRegion = true) {
            // Takes each body widget itself if it is a Placeholder, otherwise its nested
            // Placeholders. The names are ordered with SortRegions and turned into parameter names
            // by ExportName.
            var placeholderNames = SortRegions(bodyWidgets.SelectMany(w => w is Placeholder ? new[] { (Placeholder)w } : w.GetAllStorageObjects<Placeholder>()).Select(p => p.Name)).Select(PlaceholderValue.ExportName);

            if (exportRegion) {
                writer.Write("export ");
            }

            // The region becomes an arrow function with one parameter per placeholder.
            writer.Write($"const {name.CamelCase(true)} = ({placeholderNames.CommaSeparated()}) => ");
            writer.Write(bodyString != EMPTY_FUNCTION_BODY ? bodyString : "null;\n");
            writer.Write("\n");
        }

        protected IEnumerable<PluginWidget> ToPluginWidgets(IEnumerable<Widget> widgets) {
            // A registration widget is put first only for documents with IHasLocalVariables that
            // have at least one variable. A null or empty variable collection prepends nothing.
            var writingContext = document as IHasLocalVariables;
            var localVariableValues = writingContext?.Variables;
            var useLocalVariables = localVariableValues?.Count > 0;

            var convertedWidgets =widgets
                                   .SelectMany(widget => ((IExportAsNativeWidget)widget).CreateNativeWidget(topLevelContext, document));
            return convertedWidgets.PrependIf(
                useLocalVariables,
                () => PluginWidgetBuilder.WithRegisterLocalVariables(document, localVariableValues!, false, topLevelContext));
        }

        protected static IEnumerable<string> SortRegions(IEnumerable<string> regions) {
            var all = new List<string>(regions);
            var result = new List<string>();

            // Sorting the other names: ["Footer", "Main", "Header"] gives ["Main", "Footer",
            // "Header"].
            if (all.ContainsIgnoreCase("Main")) {
                // As the first region in structure mode, Main should always be exported first.
                result.Add("Main");
                all.Remove("Main");
            }

            result.AddRange(all.OrderBy(region => region));
            return result;
        }

        protected void WriteEnumerationsRegistration() {
            // Enumerations used only by local variables also need to be registered, so they are
            // added here and not only during widget rendering.
            dependencies.UnionWith(document.GetLocalVariableDependencies());
            var enumerations = dependencies.OfType<Enumeration>().ToArray();
            if (!enumerations.Any()) {
                return;
            }

            writer.Write("addEnumerations(");
            // CloseOutput is false so disposing the JSON writer leaves the shared writer open for
            // the closing ");".
            using (var jsonTextWriter = new JsonTextWriter(writer) {
                CloseOutput = false,
                Indentation = 4,
                Formatting = Formatting.Indented
            }) {
                EnumerationWriter.WriteEnumerations(enumerations, topLevelContext, jsonTextWriter);
            }
            writer.Write(");\n\n");
        }

        private static void WriteWidgetJsx(PluginWidget widget, JsxElementWriter writer, IExportContext context) {
            // A type and key must be unique in Web. In native, a type can be repeated for grid column toggling to work such as with the native datagrid.
            // Per type EventMap are identified by type name which makes the map work across the different columns.
            // Generating key based off type + id instead of just key as many other properties use the type (e.g. visibility).
            // Although we don't support visibility and toggling at the bottom bar level yet, we might in the future.
            var key = context.GetExportID(widget);
            writer.WriteAttribute("key", key);

            // Required for native buildingblocks.
            writer.WriteAttribute("$widgetId", key);
            // Each property becomes a JSX attribute named by its key, and the value is written
            // through WritePropertyValue.
            widget.Properties.ForEach(property => writer.WriteAttribute(property.Key, propWriter => WritePropertyValue(property.Value, propWriter, context)));
        }

        private static void WritePropertyValue(PropertyValue propertyValue, IJsWriter propWriter, IExportContext context) {
            // A missing property value is written as JavaScript null rather than being dropped, so
            // the attribute is still there.
            if (propertyValue != null) {
                propertyValue.Write(propWriter, context);
            } else {
                propWriter.WriteNull();
            }
        }

        /// <summary>
        /// Subclasses compose the helpers here; the order of calls decides whether the imports see
        /// the tracked dependencies.
        /// </summary>
        public abstract void Write();
    }
}

/*
 * Base for writers that turn a form into a JavaScript module. A subclass's Write first renders
 * widgets to JSX strings through WriteWidgetsToString, which fills the dependency tracker and the
 * set of resolved dependencies. The import, instantiation, nanoflow and enumeration writers read
 * that state, so they must run after every widget has been rendered. Each Write* helper appends
 * straight to the shared writer, so the order of calls sets the order of statements in the module.
 * Widget modules whose .mjs file is missing get no import and are recorded in
 * LegacyPluggableWidgets instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.WebUI.Deployment;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Export.Jsx;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.PluginWidgets;
using Zenranix.Modeler.WebUI.PluginWidgets.Builder;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;
using Zenranix.Modeler.WebUI.Pages;
using JetBrains.Annotations;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Export.Web;

[PublicAPI]
public abstract class ModernFormWriter<T> where T : FormBase
{
    protected readonly T form;
    protected readonly IExportContext topLevelContext;
    protected readonly TextWriter writer;
    /// <summary>
    /// Filled while JSX is written. WriteDynamicPropertyImports, WriteWidgetImports and
    /// WriteInstantiations read it afterwards.
    /// </summary>
    private readonly JsDependencyTracker dependencyTracker;
    /// <summary>
    /// Objects resolved while widgets were written, plus the local variable dependencies that
    /// WriteEnumerationsRegistration adds. Being a set, an object resolved several times appears
    /// once. Nanoflows and enumerations are filtered out of it later.
    /// </summary>
    private readonly ISet<IIdentifiable> dependencies;
    private string formPath;
    private IFileSystem fileSystem;

    public abstract void Write();

    protected ModernFormWriter(T form, string formPath, string scopeId, TextWriter writer,
        bool enableScopedSeleniumClasses, IFileSystem fileSystem)
    {
        this.formPath = formPath;
        this.fileSystem = fileSystem;
        this.form = form;
        // The context carries the scope id and the project's language codes. Every widget,
        // property and enumeration written by this instance uses it.
        topLevelContext = new ModernWebExportContext(form, scopeId, form.GetProject().Settings.LanguageSettings.GetLanguageCodes(), enableScopedSeleniumClasses);
        this.writer = writer;
        dependencyTracker = new JsDependencyTracker();
        dependencies = new HashSet<IIdentifiable>();

        LegacyPluggableWidgets = new List<string>();
    }

    /// <summary>
    /// Holds "TypeName (from)" for each non-zenranix widget whose .mjs module was not found by
    /// WriteWidgetImports.
    /// </summary>
    public IList<string> LegacyPluggableWidgets { get; }

    protected string WriteWidgetsToString(IEnumerable<PluginWidget> widgets)
    {
        using var stringWriter = new StringWriter();
        // The callback writes each widget element's key, $widgetId and property attributes.
        var jsxWriter = new JsxWriter(stringWriter, dependencyTracker, (widget, context, writer) => WriteWidgetJsx(widget, writer, context));
        // TrackResolves returns what was resolved during the write. Merging it into dependencies
        // lets the later nanoflow imports and enumeration registration see it. Repeated calls
        // accumulate.
        var tracked = ResolveCache.Instance.TrackResolves(() => jsxWriter.WriteWidgets(widgets, topLevelContext));
        dependencies.UnionWith(tracked);
        return stringWriter.ToString();
    }

    protected void WritePreamble()
    {
        writer.Write("import { createElement } from \"react\";\n");
        writer.Write("const React = { createElement };\n");
        writer.Write("\n");
    }

    protected void WriteDynamicPropertyImports()
    {
        // Names are sorted so the output is stable. A dependency X becomes import { X } from
        // "zenranix/X".
        var imports = dependencyTracker.GetPropertyDependencies()
            .OrderBy(p => p)
            .Select(dependency => $"import {{ {dependency} }} from \"zenranix/{dependency}\";\n");
        foreach (var import in imports)
            writer.Write(import);
        writer.Write("\n");
    }

    protected void WriteWidgetImports()
    {
        var dependencies = dependencyTracker.GetWidgetDependencies("zenranix", topLevelContext);
        foreach (var (typeName, alias, from) in dependencies.OrderBy(d => d.Item2))
        {
            // Modules from the zenranix package are imported by name, with "as alias" only when
            // the alias differs from the type name.
            if (from == "zenranix" || from.StartsWith("zenranix/"))
            {
                var importStatement = typeName == alias
                    ? $"import {{ {typeName} }} from \"{from}\";\n"
                    : $"import {{ {typeName} as {alias} }} from \"{from}\";\n";
                writer.Write(importStatement);
            }
            else
            {
                // For other sources, the from value is split on '-' and rejoined with '/' under
                // the widgets deployment directory, then the type name is appended. For example,
                // from "a-b" and type W give <widgetsDir>/a/b/W. Backslashes become '/' so the
                // path works as a JS import.
                var relativePathNoExtension = Path.Combine(WebUILocations.GetWidgetsDeploymentDirectory(form.GetProject()),
                    from.Split('-').Separated("/"), typeName).Replace("\\", "/");
                if (!fileSystem.FileExists($"{relativePathNoExtension}.mjs"))
                {
                    LegacyPluggableWidgets.Add(typeName + " (" + from + ")");
                    continue;
                }
                // The stylesheet is imported only when a .css file sits next to the module.
                var cssImportIfExists = fileSystem.FileExists($"{relativePathNoExtension}.css") ? $"import \"{relativePathNoExtension}.css\";\n" : "";
                var widgetModuleAlias = $"{alias}WidgetModule";
                var widgetImportStatement = $"import * as {widgetModuleAlias} from \"{relativePathNoExtension}.mjs\";\n";
                // Uses the module's export named after the type, falling back to its default
                // export.
                var widgettRetrieveStatement = $"const {alias} = Object.getOwnPropertyDescriptor({widgetModuleAlias}, \"{typeName}\")?.value || Object.getOwnPropertyDescriptor({widgetModuleAlias}, \"default\")?.value;   \n";
                writer.Write(widgetImportStatement);
                writer.Write(widgettRetrieveStatement);
                writer.Write(cssImportIfExists);
            }
        }

        writer.Write("import { addEnumerations, asPluginWidgets, t } from \"zenranix\";\n");
        writer.Write("\n");
    }

    protected void WriteInstantiations()
    {
        // Item2 of each dependency is the alias used in the imports.
        var dependencies = dependencyTracker.GetWidgetDependencies("zenranix", topLevelContext).Select(dependency => dependency.Item2)
            .ToArray();
        if (!dependencies.Any()) return;
        // For example, aliases A and B give const { $A, $B } = asPluginWidgets({ A, B });.
        writer.Write($"const {{ {dependencies.Select(dependency => "$" + dependency).CommaSeparated()} }} = asPluginWidgets({{ {dependencies.CommaSeparated()} }});\n");
        writer.Write("\n");
    }

    protected void WriteContentImport(string parentLayoutName)
    {
        var layoutsDirectory =
            WebUILocations.GetLayoutsDeploymentDirectory(form.GetProject()).Replace("\\", "/");
        // The import path is relative from the form's own directory to the layouts directory.
        // GetDirectoryName returns null for a root path.
        var relative = PathUtil.GetRelativePath(Path.GetDirectoryName(formPath).ThrowIfNull(), layoutsDirectory).Replace("\\", "/");
        writer.WriteLine($"import {{ content as parentContent }} from \"{relative}/{parentLayoutName}.js\";");
    }

    protected void WriteNanoflowImports()
    {
        var nanoflowDir = WebUILocations.GetNanoflowsDirectory(form.GetProject());
        var exportDir = Path.GetDirectoryName(formPath).ThrowIfNull();
        var relativeImport =
            PathUtil.GetRelativePath(exportDir, nanoflowDir).Replace("\\", "/");

        // One import per nanoflow among the dependencies, from a file named by its full
        // identifier.
        dependencies.OfType<Nanoflow>().ForEach(nf =>
            writer.WriteLine($"import {{ {nf.Name} }} from \"{relativeImport}/{nf.Identifier.FullName}.js\";"));
    }

    protected void WriteContentExport(IEnumerable<(string variable, string name, string widgets)> regions, bool hasParentLayout)
    {
        // With a parent layout, the parent's entries are spread first, so this layout's regions
        // override keys that share a name.
        writer.WriteLine("export const content = {" + (hasParentLayout ? " ...parentContent," : ""));
        foreach (var region in regions)
            writer.WriteLine($"    \"{region.name}\": region${region.variable},");
        writer.WriteLine("};");
    }

    protected IEnumerable<PluginWidget> ToPluginWidgets(IEnumerable<Widget> widgets)
    {
        // Only forms that implement IHasLocalVariables contribute variables. For other forms this
        // is null and no registration widget is added.
        var variables = (form as IHasLocalVariables)?.Variables;
        // Widgets that map to null are dropped.
        var widgetsJsx = widgets.SelectNotNull(ToPluginWidget);
        if (variables is {Count: > 0})
        {
            var localVariables = PluginWidgetBuilder.WithRegisterLocalVariables(form, variables, false, topLevelContext);
            // The local-variable registration widget is placed before the form's own widgets.
            return widgetsJsx.Prepend(localVariables);
        }

        return widgetsJsx;

        PluginWidget ToPluginWidget(Widget widget)
        {
            return PluginWidgetUtil.ToPluginWidget(topLevelContext, form, widget);
        }
    }

    protected void WriteEnumerationsRegistration()
    {
        // Local variable dependencies are added here, so their enumerations are registered too.
        // Calling this after all widget writing captures everything.
        dependencies.UnionWith(form.GetLocalVariableDependencies());
        var enumerations = dependencies.OfType<Zenranix.Modeler.Enumerations.Enumeration>().ToArray();

        if (enumerations.Length == 0) return;

        writer.Write("addEnumerations(");
        using (var jsonWriter = new JsonTextWriter(writer))
        {
            // Keeps the shared writer open when the using block disposes the JSON writer.
            jsonWriter.CloseOutput = false;
            jsonWriter.Indentation = 4;
            jsonWriter.Formatting = Formatting.Indented;
            EnumerationWriter.WriteEnumerations(enumerations, topLevelContext, jsonWriter);
        }

        writer.Write(");\n\n");
    }
    
    private static void WriteWidgetJsx(PluginWidget widget, JsxElementWriter writer, IExportContext context)
    {
        // The same export id serves as the React key and as the widget id.
        var exportId = context.GetExportID(widget);
        writer.WriteAttribute("key", exportId);
        writer.WriteAttribute("$widgetId", exportId);
        widget.Properties.ForEach(property =>
            writer.WriteAttribute(property.Key, propWriter => WritePropertyValue(property.Value, propWriter, context)));
    }

    private static void WritePropertyValue(PropertyValue propertyValue, IJsWriter propWriter, IExportContext context)
    {
        // A missing property value is written as JS null.
        if (propertyValue is null)
            propWriter.WriteNull();
        else
            propertyValue.Write(propWriter, context);
    }
}

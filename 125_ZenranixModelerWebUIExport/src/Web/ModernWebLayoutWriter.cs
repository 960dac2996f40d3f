/*
 * Writes a layout as a JavaScript module that exports its regions as content. With a parent
 * layout, each placeholder of the parent that has a matching argument becomes a region named after
 * the parent layout and parameter. Without a parent, the layout's top-level widgets form one
 * "Main" region. Regions are rendered to strings before anything else, because rendering records
 * the imports and enumerations needed. The base class helpers then assemble imports,
 * instantiations, enumerations, the region constants and the content export.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.WebUI.Deployment;
using Zenranix.Modeler.WebUI.Export.Jsx;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;
using Zenranix.Modeler.WebUI.PluginWidgets;
using Zenranix.Modeler.WebUI.PluginWidgets.Builder;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Export.Web;

[PublicAPI]
public class ModernWebLayoutWriter : ModernFormWriter<Zenranix.Modeler.WebUI.Forms.Documents.Layouts.Layout>
{
    private readonly IProject project;

    public ModernWebLayoutWriter(Layout layout, string layoutPath, string scopeId, TextWriter writer,
        bool enableScopedSeleniumClasses, IFileSystem fileSystem)
        : base(layout, layoutPath, scopeId, writer, enableScopedSeleniumClasses, fileSystem)
    {
        // The project is taken from the context's exporting form, which is this layout.
        project = topLevelContext.ExportingForm.GetProject();
    }

    public override void Write()
    {
        var content = form;
        var regions = new List<(string variable, string name, string widgets)>();
        var hasParentLayout = content.LayoutCall != null;
        if (hasParentLayout)
        {
            var parentLayout = content.LayoutCall!.LayoutId;
            // Maps every placeholder of the parent layout, by name, to the call argument with that
            // parameter name, or to null. SingleOrDefault throws if two arguments share a name,
            // and ToDictionary throws on duplicate placeholder names.
            var layoutPlaceHolders = project.Resolve(parentLayout)
                .GetAllStorageObjects<Placeholder>().ToDictionary(placeHolder => placeHolder.Name, placeHolder => content.LayoutCall.Arguments.SingleOrDefault(lc => lc.ParameterName == placeHolder.Name));
            // Placeholders without an argument get no region, so the parent's content for them
            // comes through the spread in the export.
            layoutPlaceHolders.Where(argument => argument.Value != null)
                .ForEach(argument =>
                {
                    // An argument without a widget becomes an empty region.
                    var widgets = argument.Value!.Widget == null ? Array.Empty<Widget>() : new[] { argument.Value.Widget };
                    // The variable is the placeholder name. The key combines names, so parent M.P
                    // with parameter Main gives "M.P.Main".
                    regions.Add((argument.Key, parentLayout.FullName + "." + argument.Value.ParameterName, WriteWidgetsToString(ToPluginWidgets(widgets))));
                });
        }
        else
        {
            regions.Add(("Main", "Main", WriteWidgetsToString(ToPluginWidgets(content.GetTopLevelWidgets()))));
        }

        WritePreamble();
        WriteDynamicPropertyImports();
        WriteWidgetImports();
        // Only layouts with a parent import parentContent, which the content export spreads.
        if (hasParentLayout) WriteContentImport(content.LayoutCall!.LayoutId.FullName);
        WriteNanoflowImports();
        writer.WriteLine();
        WriteInstantiations();
        WriteEnumerationsRegistration();
        // Region constants must precede the export that refers to them.
        WriteRegions((regions));

        WriteContentExport(regions, hasParentLayout);
    }

    private void WriteRegions(IEnumerable<(string variable, string name, string widgets)> regions)
    {
        foreach (var (variable, _, widgets) in regions)
        {
            writer.Write("const region$" + variable + " = ");
            writer.Write(widgets);
            writer.Write(";\n\n");
        }
    }
}

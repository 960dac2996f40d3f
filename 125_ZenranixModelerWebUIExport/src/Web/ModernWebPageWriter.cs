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
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Export.Web;

/// <summary>
/// Writes a page as a module of the modern web client: the page fills the placeholders of the
/// layout it calls, as a layout with a parent layout does (see <see cref="ModernWebLayoutWriter"/>).
/// </summary>
[PublicAPI]
public class ModernWebPageWriter : ModernFormWriter<Page>
{
    private readonly IProject project;

    public ModernWebPageWriter(Page page, string pagePath, string scopeId, TextWriter writer,
        bool enableScopedSeleniumClasses, IFileSystem fileSystem)
        : base(page, pagePath, scopeId, writer, enableScopedSeleniumClasses, fileSystem)
    {
        project = topLevelContext.ExportingForm.GetProject();
    }

    public override void Write()
    {
        var layoutCall = form.LayoutCall;
        var layoutId = layoutCall.LayoutId;
        // Keyed by each placeholder name of the layout; placeholders the page gives no argument
        // for keep the layout's own content through the spread in the content export.
        var regions = project.Resolve(layoutId)
            .GetAllStorageObjects<Placeholder>()
            .Select(placeholder => layoutCall.Arguments.SingleOrDefault(argument => argument.ParameterName == placeholder.Name))
            .Where(argument => argument != null)
            .Select(argument => (variable: argument.ParameterName, name: layoutId.FullName + "." + argument.ParameterName,
                widgets: WriteWidgetsToString(ToPluginWidgets(argument.Widget == null ? Array.Empty<Widget>() : new[] { argument.Widget }))))
            .ToList();

        // Imports are written only after every region is built, because building the regions is
        // what fills the dependency tracker.
        WritePreamble();
        WriteDynamicPropertyImports();
        WriteWidgetImports();
        WriteContentImport(layoutId.FullName);
        WriteNanoflowImports();
        writer.WriteLine();
        WriteInstantiations();
        WriteEnumerationsRegistration();
        foreach (var (variable, _, widgets) in regions)
        {
            writer.Write("const region$" + variable + " = ");
            writer.Write(widgets);
            writer.Write(";\n\n");
        }

        WriteContentExport(regions, true);
    }
}

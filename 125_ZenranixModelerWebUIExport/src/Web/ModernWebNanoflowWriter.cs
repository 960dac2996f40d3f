/*
 * Writes a nanoflow as a JavaScript module that exports a constant named after it. The nanoflow's
 * JSON is first rendered into a separate string while resolves are tracked. Those dependencies
 * decide which enumerations are registered and which other nanoflows are imported, so the
 * rendering must come first. Output order: the zenranix import, an optional addEnumerations call,
 * the nanoflow imports, then the export.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using Zenranix.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.NanoflowSettings;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WebUI.Export.Web;

[PublicAPI]
[Service]
public class ModernWebNanoflowWriter : IModernWebNanoflowWriter
{
    public void Write(Nanoflow nanoflow, TextWriter writer, bool enableScopedSeleniumClasses)
    {
        // Built without a form, from the project's language codes and the selenium flag only.
        var context = new ModernWebExportContext(nanoflow.GetProject().Settings.LanguageSettings.GetLanguageCodes(),
            enableScopedSeleniumClasses);
        writer.WriteLine("import { addEnumerations, t } from \"zenranix\";");

        System.IO.StringWriter stringWriter = new StringWriter();
        JsonTextWriter jsonWriter = new JsonTextWriter(stringWriter);

        jsonWriter.CloseOutput = false;
        jsonWriter.Formatting = Formatting.Indented;
        // Rendering into the string writer lets the JSON be placed after the imports, which depend
        // on what it resolved.
        var dependencies = ResolveCache.Instance.TrackResolves(() =>
        {
            NanoflowSettingsUtil.WriteNanoflow(nanoflow, jsonWriter, context);
        });
        var enumerations = dependencies.OfType<Zenranix.Modeler.Enumerations.Enumeration>().ToArray();
        
        if (enumerations.Length != 0)
        {
            writer.Write("\naddEnumerations(");
            // CloseOutput false keeps the caller's writer open when this JSON writer is disposed.
            using (var enumJsonWriter = new JsonTextWriter(writer)
            {
                CloseOutput = false
            })
            {
                EnumerationWriter.WriteEnumerations(enumerations, context, enumJsonWriter);
            }

            writer.Write(");\n");
        }
        
        WriteNanoflowImports(dependencies, writer, nanoflow);

        writer.Write("\n");
        writer.Write("export const " + nanoflow.Name + " = ");
        writer.Write(stringWriter.ToString());
        writer.WriteLine(";");
    }
    
    private static void WriteNanoflowImports(IEnumerable<IIdentifiable> dependencies, TextWriter writer, Nanoflow sourceNanoflow)
    {
        var nanoflows = dependencies.OfType<Nanoflow>().ToArray();

        if (nanoflows.Length == 0) return;

        foreach (var nf in nanoflows)
        {
            // The nanoflow itself is skipped, since this module defines that name.
            if (nf == sourceNanoflow)
                continue;
            // Imports use "./", so nanoflow modules are addressed as siblings in one directory,
            // each named by its full identifier.
            writer.WriteLine($"import {{ {nf.Name} }} from \"./{nf.Identifier.FullName}.js\";");
        }
    }
}

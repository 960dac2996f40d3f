/*
 * Writes a nanoflow as a JavaScript module: an import line, then an exported constant named after
 * the nanoflow and holding its indented JSON settings. When the JSON refers to enumerations, an
 * addEnumerations call follows to register them. Both JSON writers share one export context built
 * from the project's language codes.
 */
namespace Zenranix.Modeler.WebUI.Deployment.Native;

using System.IO;
using System.Linq;
using Forms.Exporter;
using Forms.NanoflowSettings;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using MxEnumeration = Zenranix.Modeler.Enumerations.Enumeration;

[Service]
public class NativeNanoflowWriter : INativeNanoflowWriter
{

    public void Write(Nanoflow nanoflow, TextWriter writer)
    {

        var context = new NativeExportContext(nanoflow.GetProject().Settings.LanguageSettings.GetLanguageCodes());

        writer.Write("import { addEnumerations, t } from \"zenranix/native\";\n\n");
        writer.Write($"export const {nanoflow.Name} = ");

        // Use a custom resolve cache that remembers the resolved objects
        var identifiables = ResolveCache.Instance.TrackResolves(() =>
        {
            // CloseOutput false leaves the caller's writer open after the JSON writer is disposed,
            // so the trailing text can still be written.
            using var jsonWriter = new JsonTextWriter(writer)
            {
                CloseOutput = false,
                Formatting = Formatting.Indented
            };
            NanoflowSettingsUtil.WriteNanoflow(nanoflow, jsonWriter, context);
        });

        const string lineEnd = ";\n";
        writer.Write(lineEnd);

        // Write the enumerations if any are used in this nanoflow.
        var enumerations = identifiables.OfType<MxEnumeration>().ToArray();
        if (enumerations.Any())
        {
            writer.Write($"\naddEnumerations(");
            using (var jsonWriter = new JsonTextWriter(writer) { CloseOutput = false })
            {
                EnumerationWriter.WriteEnumerations(enumerations, context, jsonWriter);
            }
            writer.Write(");\n");
        }
    }
}

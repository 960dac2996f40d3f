/*
 * Writes the app's entry module: an import of startApp, then a single startApp({...}) call. Its
 * argument object holds the language codes, the system texts, the constants and a flag for service
 * worker registration. Raw text and JSON are written through the same TextWriter. The JSON writer
 * wraps that writer, so the raw "startApp(" and ");" must surround exactly one complete JSON
 * object.
 */
using System.Collections.Generic;
using System.IO;
using JetBrains.Annotations;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Deployment;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Export.Web;

[PublicAPI]
public partial class ModernWebIndexWriter
{
    private readonly ModernWebExportContext context;
    private readonly TextWriter writer;
    private readonly JsonTextWriter jsonWriter;
    private readonly IEnumerable<SystemText> systemTexts;
    private readonly IServiceWorkerGenerator serviceWorkerGenerator;

    public ModernWebIndexWriter(ModernWebExportContext context, TextWriter writer,
        IEnumerable<SystemText> systemTexts, IServiceWorkerGenerator serviceWorkerGenerator)
    {
        this.context = context;
        this.writer = writer;
        // Shares the underlying writer, so its output interleaves with the raw writes in
        // WriteInitialization.
        jsonWriter = new JsonTextWriter(writer)
        {
            Indentation = 4,
            Formatting = Formatting.Indented
        };
        this.systemTexts = systemTexts;
        this.serviceWorkerGenerator = serviceWorkerGenerator;
    }

    /// <summary>
    /// The preamble, a blank line and the call are written in that order to one writer.
    /// </summary>
    public void Write(IProject project, DeploymentSettings settings)
    {
        WritePreamble();
        writer.WriteLine();
        WriteInitialization(project, settings);
    }

    private void WritePreamble()
    {
        writer.WriteLine("import { startApp } from \"zenranix\";");
    }

    private void WriteInitialization(IProject project, DeploymentSettings settings)
    {
        writer.Write("startApp(");
        jsonWriter.WriteStartObject();

        jsonWriter.WritePropertyName("languages");
        WriteLanguages();

        jsonWriter.WritePropertyName("systemTexts");
        WriteSystemTexts();

        jsonWriter.WritePropertyName("constants");
        WriteConstants();

        // The generator decides from the project and settings whether the client registers a
        // service worker.
        jsonWriter.WriteProperty("registerServiceWorker", serviceWorkerGenerator.ShouldBeGenerated(project, settings));
        
        jsonWriter.WriteEndObject();
        writer.Write(");");
    }

    /// <summary>
    /// The export's language codes, in the order of the t([...]) arrays that hold the translations.
    /// </summary>
    private void WriteLanguages()
    {
        jsonWriter.WriteStartArray();
        // The position of each code here sets the index of its translation in every t([...])
        // array.
        context.LanguageCodes.ForEach(code => jsonWriter.WriteValue(code));
        jsonWriter.WriteEndArray();
    }

    private void WriteSystemTexts()
    {
        jsonWriter.WriteStartObject();
        // Each system text becomes a key (its internal key) whose value holds the text for each
        // language code, as a t([...]) call in the order of the languages written above.
        systemTexts.ForEach(systemText =>
        {
            // The key is the system text's internal key.
            jsonWriter.WritePropertyName(systemText.InternalKey);
            // Writes one value per language code, looking up the text for that code.
            context.WriteTranslatable(jsonWriter, code => jsonWriter.WriteValue(systemText.TextText.Get(code)));
        });
        jsonWriter.WriteEndObject();
    }
    
    private void WriteConstants()
    {
        jsonWriter.WriteStartObject();
        // The client receives this as constants.LAYOUT_SCOPE_ID_PREFIX.
        jsonWriter.WriteProperty("LAYOUT_SCOPE_ID_PREFIX", "l");
        jsonWriter.WriteEndObject();
    }
}

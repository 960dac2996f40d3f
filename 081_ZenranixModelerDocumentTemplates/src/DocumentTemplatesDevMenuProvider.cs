/*
 * Adds a "Document Exporter" entry to the developer menu whose one sub-item regenerates the
 * runtime model classes from the assembly that holds DocumentTemplate. CreateItems builds the
 * submenu eagerly with ToArray, and the click handler picks an output path from the assembly's
 * location, then runs ModelGenerator.Generate under a progress display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DocumentTemplates.Documents;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Runtime.ModelGeneration;
using Zenranix.Modeler.UIFramework.Progress;

namespace Zenranix.Modeler.DocumentTemplates
{
  [Service]
  internal class DocumentTemplatesDevMenuProvider : IDevMenuProvider
  {
    public IEnumerable<ToolStripItem> CreateItems()
    {
      yield return new ToolStripMenuItem("Document Exporter",
        null, CreateSubItems().ToArray());
    }

    private IEnumerable<ToolStripItem> CreateSubItems()
    {
      yield return DevMenuPlugin.CreateItem(
        "Generate Document Exporter Runtime model classes", Keys.None,
        GenerateDocumentExporterModelClasses);
    }

    private static void GenerateDocumentExporterModelClasses()
    {
      GenerateJavaModelClasses(typeof(DocumentTemplate).Assembly);
    }

    private static void GenerateJavaModelClasses(Assembly assembly)
    {
      // Any location containing "install" goes two levels up to runtime; every other location goes
      // five levels up into webui\runtime.
      string runtimePath = assembly.Location.Contains("install") ? @"..\..\runtime" : @"..\..\..\..\..\webui\runtime";

      // The generator reports its progress (it cannot be cancelled) and reads the database type
      // cache.
      ProgressUtil.Do(true, false, info =>
        ModelGenerator.Generate(Database.TypeCache, runtimePath, assembly, info));
    }
  }
}

/*
 * Adds a "DataStorage" submenu to the developer menu. Its one item runs the model generator over
 * this assembly under a progress display.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Runtime.ModelGeneration;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI
{
	/// <summary>
	/// Exported through MEF as an IDevMenuProvider, so it is discovered by export rather than by
	/// direct construction.
	/// </summary>
	[Export(typeof (IDevMenuProvider))]
	class DataStorageDevMenuProvider : IDevMenuProvider
	{
		public IEnumerable<ToolStripItem> CreateItems()
		{
			// The submenu's items are built eagerly into an array when this item is yielded.
			yield return new ToolStripMenuItem("DataStorage", null, CreateSubItems().ToArray());
		}

		private static IEnumerable<ToolStripItem> CreateSubItems()
		{
			yield return DevMenuPlugin.CreateItem("Generate DataStorage Runtime model classes", Keys.None, GenerateDataStorageModelClasses);
		}

		private static void GenerateDataStorageModelClasses()
		{
			GenerateJavaModelClasses(Assembly.GetExecutingAssembly());
		}

		private static void GenerateJavaModelClasses(Assembly assembly)
		{
            // The output path is relative, so where it lands depends on the current working
            // directory.
            UIFramework.Progress.ProgressUtil.Do(true, false, info => ModelGenerator.Generate(Database.TypeCache, "..\\..\\..\\..\\runtime", assembly, info));
		}
	}
}

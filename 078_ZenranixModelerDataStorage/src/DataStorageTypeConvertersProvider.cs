/*
 * Registers data storage types for storage conversion and adds a developer menu entry. The
 * converters provider yields the base converters first, then one for OQL queries. It also lets
 * data set identifiers be converted from strings after the base setup has run. The developer menu
 * offers a single item, which runs model class generation for this assembly under a progress
 * helper.
 */
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.Oql;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Runtime.ModelGeneration;
using Zenranix.Modeler.Utility.Progress;
using System.Reflection;

namespace Zenranix.Modeler.DataStorage
{
	[Export(typeof(IStorageTypeConvertersProvider))]
	[Service]
	public class DataStorageTypeConvertersProvider : StorageTypeConvertersProvider
	{
		public override IEnumerable<StorageTypeConverter> AnyConverters
		{
			get
			{
				foreach (var baseResult in base.AnyConverters)
				{
					yield return baseResult;
				}

				// Appended after all base converters, so the base ones keep their order.
				yield return StorageTypeConverter.Create<OqlQuery>();
			}
		}

		public override void Init()
		{
			base.Init();
			// Base initialisation runs first, and then the data set identifier string registration
			// is added.
			this.RegisterFromString<DataSetIdentifier>();
		}
	}

	[ServiceAttribute]
	class DataStorageDevMenuProvider : IDevMenuProvider
	{
		public IEnumerable<ToolStripItem> CreateItems()
		{
			// Puts every sub-item under one top-level "DataStorage" menu entry.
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
			UIFramework.Progress.ProgressUtil.Do(true, false, info =>
			{
				// The output path is relative, so it is resolved from the process's current
				// directory, four levels up, into "runtime".
				ModelGenerator.Generate(Database.TypeCache, "..\\..\\..\\..\\runtime", assembly, info);
			});
		}
	}
}

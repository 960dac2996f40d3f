/*
 * Sets up the web UI plugin at startup by registering a project-wide global variable and then
 * marking widget list properties as mergeable ordered lists.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Storage;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.WebUI
{
	[Service]
	public class WebUIPlugin : PluginBase<WebUIPlugin>
	{
		public override void Init()
		{
			// Adds a factory that gives each project a variable named currentDeviceType, typed by
			// the system module's device type enumeration.
			var registry = DIContainer.ServiceLocator.ObsoleteResolve<GlobalVariableRegistry>();
			registry.Add((IProject project) =>
			{
				return new Variable("currentDeviceType", DataType.FromEnumerationId(SystemModule.DeviceTypeId), false, null);
			});

			RegisterMergeableOrderedLists();
		}

		/// <summary>
		/// Registers every widget list property of all known types as a mergeable ordered list.
		/// </summary>
		private static void RegisterMergeableOrderedLists()
		{
			// Walks every type the storage type cache knows, reading its properties stored as
			// objects at save time.
			foreach (var type in Database.TypeCache.GetAllTypes())
			{
				foreach (var prop in type.GetProperties(StoragePropertyType.Objects, StorageMoment.Save, true))
				{
					// The element type must be exactly Widget, so a list typed with a subclass
					// fails this equality test.
					if (prop.IsList && prop.ElementType == typeof(Widget))
					{
						// Each entry is keyed by the owning type's qualified name plus the
						// property name.
						MergeableOrderedListsRegistry.Register(type.Attribute.QualifiedName, prop.Attribute.Name);
					}
				}
			}
		}
	}
}

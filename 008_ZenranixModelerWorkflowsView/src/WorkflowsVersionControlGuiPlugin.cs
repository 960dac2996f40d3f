/*
 * On initialization, registers the Activities list of Flow as a mergeable ordered list, using the
 * names that storage uses for the type and the property.
 */
using System.Linq;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View
{
    [Service]
    public class WorkflowsVersionControlGuiPlugin : GuiPluginBase
    {
        public override void Init()
        {
            RegisterMergeableOrderedLists();
        }

        private static void RegisterMergeableOrderedLists()
        {
            ICachedType cachedType = Storage.Database.TypeCache.GetCachedType(typeof(Flow));
            // First throws if no loaded objects property named Activities exists, so renaming that
            // property makes Init fail.
            ICachedProperty cachedProperty = cachedType.GetProperties(StoragePropertyType.Objects, StorageMoment.Load, true).First(p => p.Property.Name == "Activities");
            // Registration uses the storage attribute names, not the C# type and property names.
            MergeableOrderedListsRegistry.Register(cachedType.Attribute.QualifiedName, cachedProperty.Attribute.Name);
        }
    }
}

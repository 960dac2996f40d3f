using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Json;
using Newtonsoft.Json;

// In the root namespace: the callers (web page editors) name no Json namespace.
namespace Zenranix.Modeler
{
    /// <summary>
    /// Writes a storage object (a unit or any other model object) for the SDK through the
    /// <see cref="SdkWriter"/>; document objects write themselves with their own WriteSdkObject.
    /// </summary>
    public static class SdkWriterExtensions
    {
        public static void WriteSdkObject(this IStorageObject obj, ITypeCache typeCache, JsonTextWriter writer, bool onlyPublic = false)
        {
            new SdkWriter(typeCache).WriteObject(obj, onlyPublic, writer);
        }
    }
}

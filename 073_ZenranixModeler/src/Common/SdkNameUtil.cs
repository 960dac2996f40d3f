/*
 * Reads the SDK name stored on a type's cached attribute, starting from a cached type, from a
 * System.Type resolved through an ITypeCache, or from a storage object's runtime type; each path
 * returns null when the object, the cache entry or the attribute is missing.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;

namespace Zenranix.Modeler.Common
{
    public static class SdkNameUtil
    {
        public static string? GetSdkName(this ICachedType type)
        {
            if (type == null)
            {
                return null;
            }
            return type.Attribute?.SdkName;
        }

        public static string? GetSdkName(this System.Type type, ITypeCache typeCache)
        {
            ICachedType? cachedType = typeCache.FindCachedType(type);
            if (cachedType == null)
            {
                return null;
            }
            return cachedType.GetSdkName();
        }

        public static string? GetSdkName(this IStorageObject obj, ITypeCache typeCache)
        {
            if (obj == null)
            {
                return null;
            }
            return obj.GetType().GetSdkName(typeCache);
        }
    }
}

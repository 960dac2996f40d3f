/*
 * Resolves, through reflection, the generic wrapper types that emitted model code uses for
 * undo-aware values and lists and for proxy lists, along with their constructors and accessor
 * methods, by closing each open generic over a property's type. Results for the same input type
 * are kept in static dictionaries through GetOrCreate, one dictionary per kind of lookup, so
 * repeated generation reuses them. The TypeBuilder variants are not cached. When the type argument
 * is a TypeBuilder still under construction, ordinary reflection on the closed type cannot be
 * used, so TypeBuilder.GetConstructor and TypeBuilder.GetMethod map members of the open generic
 * onto the closed type instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ExtensionLoader.ModelProxies;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.Model;

namespace Zenranix.Modeler.ExtensionLoader
{
    public static class ClassMetadataHelper
    {
        private static readonly Dictionary<Type, Type> genericUndoAwareTypeCache 
            = new Dictionary<Type, Type>();
        private static readonly Dictionary<Type, ConstructorInfo> undoAwareConstructorCache 
            = new Dictionary<Type, ConstructorInfo>();
        private static readonly Dictionary<Type, MethodInfo> undoAwareGetValueMethodCache 
            = new Dictionary<Type, MethodInfo>();
        private static readonly Dictionary<Type, MethodInfo> undoAwareSetValueMethodCache 
            = new Dictionary<Type, MethodInfo>();
        
        private static readonly Dictionary<Type, Type> genericUndoAwareListTypeCache
            = new Dictionary<Type, Type>();
        private static readonly Dictionary<Type, ConstructorInfo> undoAwareListConstructorCache
            = new Dictionary<Type, ConstructorInfo>();

        private static readonly Dictionary<Type, Type> genericProxyPrimitiveListTypeCache
            = new Dictionary<Type, Type>();
        private static readonly Dictionary<Type, ConstructorInfo> proxyPrimitiveListConstructorCache
            = new Dictionary<Type, ConstructorInfo>();
        private static readonly Dictionary<Type, Type> genericProxyElementListTypeCache
            = new Dictionary<Type, Type>();
        private static readonly Dictionary<Type, ConstructorInfo> proxyElementListConstructorCache
            = new Dictionary<Type, ConstructorInfo>();


        /// <summary>
        /// Closes UndoAware over the property type, so a string property gives
        /// UndoAware&lt;string&gt;.
        /// </summary>
        public static Type GetGenericUndoAwareType(Type propertyType)
        {
            return genericUndoAwareTypeCache.GetOrCreate(propertyType,
                () => typeof(UndoAware<>).MakeGenericType(propertyType));
        }
        
        /// <summary>
        /// Looks for the exact (IUndoManagerProvider, T, bool) signature on the closed type, where
        /// T is the property type; GetConstructor yields null if no constructor has that signature.
        /// </summary>
        public static ConstructorInfo GetGenericUndoAwareConstructor(Type propertyType)
        {
            return undoAwareConstructorCache.GetOrCreate(propertyType,
                () => GetGenericUndoAwareType(propertyType).GetConstructor(new[] { typeof(IUndoManagerProvider), propertyType, typeof(bool) }));
        }

        /// <summary>
        /// Not cached. Single requires the open UndoAware&lt;&gt; to have exactly one public
        /// constructor and throws otherwise; that constructor is mapped onto the type closed over
        /// the argument, because calling GetConstructor directly on a generic closed over a
        /// TypeBuilder is not supported.
        /// </summary>
        public static ConstructorInfo GetGenericUndoAwareConstructorTypeBuilder(Type propertyType)
        {
            return TypeBuilder.GetConstructor(typeof(UndoAware<>).MakeGenericType(propertyType), typeof(UndoAware<>).GetConstructors().Single());
        }

        /// <summary>
        /// The branch is chosen before the cache lookup. For a TypeBuilder argument, the open
        /// get_Value is mapped onto the closed type; otherwise the public parameterless instance
        /// getter is looked up. The cast gives the conditional expression a common delegate type.
        /// </summary>
        public static MethodInfo GetUndoAwareGetValueMethod(Type propertyType)
        {
            return undoAwareGetValueMethodCache.GetOrCreate(propertyType,
                propertyType is TypeBuilder
                    ? () => TypeBuilder.GetMethod(GetGenericUndoAwareType(propertyType), typeof(UndoAware<>).GetMethod("get_Value"))
                    : (Func<MethodInfo>)(() => GetGenericUndoAwareType(propertyType).GetMethod("get_Value", BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null)));
        }

        /// <summary>
        /// Same split as the getter; on the non-TypeBuilder path the setter must take exactly the
        /// property type as its one parameter.
        /// </summary>
        public static MethodInfo GetUndoAwareSetValueMethod(Type propertyType)
        {
            return undoAwareSetValueMethodCache.GetOrCreate(propertyType,
                propertyType is TypeBuilder
                    ? () => TypeBuilder.GetMethod(GetGenericUndoAwareType(propertyType), typeof(UndoAware<>).GetMethod("set_Value"))
                    : (Func<MethodInfo>)(() => GetGenericUndoAwareType(propertyType).GetMethod("set_Value", BindingFlags.Instance | BindingFlags.Public, null,
                        new[] { propertyType }, null)));
        }

        /// <summary>
        /// propertyType must be a constructed generic such as IList&lt;string&gt;; its first type
        /// argument closes the list, giving UndoAwareList&lt;string&gt;.
        /// </summary>
        public static Type GetGenericUndoAwareListType(Type propertyType)
        {
            return genericUndoAwareListTypeCache.GetOrCreate(propertyType,
                () => typeof(UndoAwareList<>).MakeGenericType(propertyType.GetGenericArguments()[0]));
        }

        public static ConstructorInfo GetGenericUndoAwareListConstructor(Type propertyType)
        {
            return undoAwareListConstructorCache.GetOrCreate(propertyType,
                () => GetGenericUndoAwareListType(propertyType).GetConstructor(new[] { typeof(IUndoManagerProvider) }));
        }

        /// <summary>
        /// Uncached counterpart for element types that are TypeBuilders; the open constructor
        /// taking an IUndoManagerProvider is mapped onto the closed list type.
        /// </summary>
        public static ConstructorInfo GetGenericUndoAwareListConstructorTypeBuilder(Type propertyType)
        {
            return TypeBuilder.GetConstructor(typeof(UndoAwareList<>).MakeGenericType(propertyType.GetGenericArguments().First()), typeof(UndoAwareList<>).GetConstructor(new[] { typeof(IUndoManagerProvider) }));
        }

        private static Type GetGenericProxyPrimitiveListType(Type propertyType)
        {
            return genericProxyPrimitiveListTypeCache.GetOrCreate(propertyType,
                () => typeof(ProxyPrimitiveList<>).MakeGenericType(propertyType.GetGenericArguments()[0]));
        }

        /// <summary>
        /// Matches a constructor taking (IDocumentObject, IStructure, the property type itself,
        /// ProxyCache), so for IList&lt;int&gt; the third parameter is IList&lt;int&gt; while the
        /// list is closed over int.
        /// </summary>
        public static ConstructorInfo GetGenericProxyPrimitiveListConstructor(Type propertyType)
        {
            return proxyPrimitiveListConstructorCache.GetOrCreate(propertyType,
                () => GetGenericProxyPrimitiveListType(propertyType)
                    .GetConstructor(new[] { typeof(IDocumentObject), typeof(IStructure), propertyType, typeof(ProxyCache) }));
        }

        private static Type GetGenericProxyElementListType(Type propertyType, Type modelType)
        {
            return genericProxyElementListTypeCache.GetOrCreate(propertyType,
                () => typeof(ProxyElementList<,>).MakeGenericType(propertyType.GetGenericArguments()[0], modelType));
        }

        /// <summary>
        /// modelType must be generic; its first type argument is the model element type used to
        /// close the list and the IList parameter.
        /// </summary>
        public static ConstructorInfo GetGenericProxyElementListConstructor(Type propertyType, Type modelType)
        {
            var actualModelType = modelType.GetGenericArguments()[0];

            // An unfinished TypeBuilder is completed with CreateTypeInfo, so that the closed
            // ProxyElementList and IList types built from it can be searched with ordinary
            // reflection.
            actualModelType = actualModelType is TypeBuilder ? ((TypeBuilder)modelType.GetGenericArguments()[0]).CreateTypeInfo() : actualModelType;

            return proxyElementListConstructorCache.GetOrCreate(propertyType,
                () => GetGenericProxyElementListType(propertyType, actualModelType)
                    .GetConstructor(new[] { typeof(IDocumentObject), typeof(IStructure), typeof(IList<>).MakeGenericType(actualModelType), typeof(ProxyCache) }));
        }
    }
}

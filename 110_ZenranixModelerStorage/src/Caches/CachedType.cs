using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Storage.Caches
{
    /// <summary>
    /// Represents a <see cref="ModelClassAttribute"/> or a <see cref="ModelInterfaceAttribute"/>, which are grouped, for functional convenience, as <see cref="ICachedType"/>.
    /// </summary>

    [DebuggerDisplay("CachedType {Type.Name} ({Type.Namespace})")]
    public class CachedType : ICachedType
    {
        private readonly ITypeCache typeCache;
        private readonly IList<CachedProperty> properties;
        private readonly ConcurrentDictionary<Type, ConstructorInfo> constructors;

        /// <summary>
        /// Generic types are rejected first because model attributes identify one concrete storage
        /// type.
        /// </summary>
        internal CachedType(ITypeCache typeCache, Type type)
        {
            if (type.IsGenericType)
            {
                throw new InvalidOperationException("Type '" + type.FullName + "' is a generic type and cannot have a ModelClassAttribute or ModelInterfaceAttribute.");
            }
            this.typeCache = typeCache;
            this.Type = type;
            this.Attribute = GetEntityAttribute(type);
            this.IsUnit = typeof(IStorageUnit).IsAssignableFrom(type);
            // Properties must be collected before anything that looks them up by name or kind.
            this.properties = CollectProperties(type);
            // Constructors are looked up lazily per container type and cached; the concurrent
            // dictionary allows lookups from several threads.
            this.constructors = new ConcurrentDictionary<Type, ConstructorInfo>();
            this.ConstructMethod = FindConstructMethod(type);
            this.CustomAttributes = type.GetCustomAttributes(true).OfType<Attribute>().ToList();
        }

        /// <summary>
        /// The type of the object this item refers to.
        /// </summary>
        public Type Type { get; }

        /// <summary>
        /// The [ModelClass] custom attribute on this type.
        /// </summary>
        public ModelEntityAttribute Attribute { get; }

        /// <summary>
        /// Whether the type is an item (direct child of storage).
        /// </summary>
        public bool IsUnit { get; }

        /// <summary>
        /// Static constructor method, if any.
        /// </summary>
        public MethodInfo ConstructMethod { get; }

        /// <summary>
        /// All custom attributes on the type including inherited attributes and type, excluding attributes of member functions
        /// </summary>
        public IEnumerable<Attribute> CustomAttributes { get; }

        /// <summary>
        /// The property with the given storage name, or null if there is none.
        /// </summary>
        public CachedProperty this[string name] =>
            properties.FirstOrDefault(p => p.Attribute.Name == name);

        /// <summary>
        /// Returns the properties on a given type.
        /// </summary>
        /// <param name="propertyType">Determines what type of property should be returned (primitives, pointers, contents or all).</param>
        /// <param name="moment">Return properties from design time and/or runtime. Use <see cref="StorageMoment.All"/> to include both.</param>
        /// <param name="includeInherited">If the base types of <see cref="Type"/> should also be included. This parameter is intended for internal use only.</param>
        public IEnumerable<ICachedProperty> GetProperties(StoragePropertyType propertyType, StorageMoment moment, bool includeInherited = true)
        {
            // Filtering is deferred, so each enumeration re-runs these checks on the cached
            // property list.
            return properties.Where(p =>
            {
                // Unit containment means a non-pointer property whose element type is a storage
                // unit; Contents and Units select on this.
                var isUnitContainment = !p.IsPrimitive && typeof(IStorageUnit).IsAssignableFrom(p.ElementType);
                switch (propertyType)
                {
                    case StoragePropertyType.Objects:
                        if (!p.IsPrimitive) break;
                        return false;
                    case StoragePropertyType.Contents:
                        if (!isUnitContainment) break;
                        return false;
                    case StoragePropertyType.Primitives:
                        if (p.IsPrimitive && !isUnitContainment) break;
                        return false;
                    case StoragePropertyType.Units:
                        if (isUnitContainment) break;
                        return false;
                }

                // Retention rules: Load skips Runtime; Save skips Runtime and Conversion; Deploy
                // skips Conversion and DesignTime. Any other moment, such as All, keeps every
                // retention.
                switch (moment)
                {
                    case StorageMoment.Load when p.Attribute.Retention == RetentionType.Runtime:
                    case StorageMoment.Save when p.Attribute.Retention == RetentionType.Runtime || p.Attribute.Retention == RetentionType.Conversion:
                    case StorageMoment.Deploy when p.Attribute.Retention == RetentionType.Conversion || p.Attribute.Retention == RetentionType.DesignTime:
                        return false;
                }

                // When inherited properties are excluded, a property must be declared on this
                // exact type and carry its own attribute.
                if (!includeInherited)
                {
                    // exclude properties from base types...
                    if (!(p.Property.DeclaringType == this.Type && System.Attribute.GetCustomAttribute(p.Property, typeof(ModelPropertyAttribute), false) != null))
                    {
                        return false;
                    }
                }

                return true;
            });
        }

        /// <summary>
        /// Creates a new instance of this type, using the correct constructor or static method.
        /// Throws if no valid constructor can be found.
        /// </summary>
        /// <param name="container">The parent container within which the new instance will be placed.</param>
        /// <param name="containerType">If this type doesn't use a static constructor, then this is used to look up a suitable constructor. If null, it defaults to looking up a default constructor.</param>
        public IStorageObject CreateInstance(IStorageObject container, Type containerType)
        {
            // A [StorageConstructor] method takes precedence over any instance constructor.
            if (this.ConstructMethod != null)
            {
                return (IStorageObject)ConstructMethod.Invoke(null, new object[] { container });
            }
            else
            {
                var constructor = GetConstructor(containerType);
                if (constructor == null)
                {
                    throw new InvalidOperationException(
                        $"Type {Type.FullName} does not contain a constructor with {(containerType == null ? "no parameters" : $"a parameter of type {containerType}")}.");
                }
                // With no container type the parameterless constructor is called, so the container
                // argument is dropped.
                return (IStorageObject)constructor.Invoke(containerType == null ? Array.Empty<object>() : new object[] { container });
            }
        }

        /// <summary>
        /// Gets the appropriate constructor for this type.
        /// </summary>
        /// <param name="containerType">The type of the container to use for the construction. Null means no container is expected.</param>
        public ConstructorInfo GetConstructor(Type containerType)
        {
            // The parameterless constructor is not cached; it is looked up again on each call.
            if (containerType == null)
            {
                return Type.GetConstructor(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance,
                    null, Type.EmptyTypes, null);
            }
            return constructors.GetOrAdd(containerType, _containerType =>
            {
                // For the general IStorageObject container, any one-parameter constructor taking a
                // storage object is chosen; First throws if there is none, instead of returning
                // null.
                if (_containerType == typeof(IStorageObject))
                {
                    return Type.GetConstructors(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                        .First(x => x.GetParameters().Length == 1 &&
                                    typeof(IStorageObject).IsAssignableFrom(x.GetParameters()[0].ParameterType));
                }

                // Otherwise the parameter type must match exactly; null is cached when there is no
                // such constructor.
                return Type.GetConstructor(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance,
                    null, new Type[] { _containerType }, null);
            });
        }

        /// <summary>
        /// Checks the consistency of this type. Any problem will throw an exception.
        /// </summary>
        public void Check()
        {
            if (!typeof(IStorageObject).IsAssignableFrom(Type))
            {
                throw new InvalidOperationException($"Type '{Type.FullName}' must implement {typeof(IStorageObject).FullName}.");
            }

            // Check for duplicates
            foreach (string duplicate in properties.Where(p => p.Attribute.Retention != RetentionType.Runtime).Duplicates(p => p.Attribute.Name))
            {
                throw new InvalidOperationException($"Duplicate storage property name {duplicate} in type '{Type.FullName}'.");
            }
            // DesignTime and Deploy names are checked again as a narrower set of this rule.
            foreach (string duplicate in properties.Where(p => p.Attribute.Retention == RetentionType.DesignTime || p.Attribute.Retention == RetentionType.Deploy).Duplicates(p => p.Attribute.Name))
            {
                throw new InvalidOperationException($"Duplicate storage property name {duplicate} in type '{Type.FullName}'.");
            }

            // Check for invalid property composites (IStorageUnits aren't allowed inside IStorageObjects)
            foreach (var property in GetProperties(StoragePropertyType.Objects, StorageMoment.All))
            {
                // Only storage units may own other units; plain storage objects may not.
                if (!IsUnit && typeof(IStorageUnit).IsAssignableFrom(property.ElementType))
                {
                    throw new InvalidOperationException($"Type '{Type.Name}', which is a storage object, cannot contain property '{property.Property.Name}', which is a storage unit.");
                }
            }

            // Ensure there are constructors
            foreach (var property in GetProperties(StoragePropertyType.Objects, StorageMoment.Load))
            {
                CheckConstructor(property.ElementType);
            }

            // Check for valid types
            foreach (var property in this.properties)
            {
                property.Check(this.typeCache);
            }
        }

        /// <summary>
        /// Checks whether the type has a suitable constructor, if not, throws an exception.
        /// </summary>
        private void CheckConstructor(Type elementType)
        {
            // Abstract types cannot be created, but their concrete subtypes in the cache still get
            // checked below.
            if (!elementType.IsAbstract)
            {
                var itemType = typeCache.GetCachedType(elementType);
                if (itemType.ConstructMethod == null)
                {
                    if (itemType.GetConstructor(Type) == null)
                    {
                        throw new InvalidOperationException($"Type {elementType} should have a constructor with one parameter of type {Type} or a static method with the StorageConstructor attribute.");
                    }
                }
            }

            // Every known type that can be assigned to the element type must also be constructible
            // with this type as the container.
            foreach (var variant in typeCache.Types)
            {
                if (elementType != variant && elementType.IsAssignableFrom(variant))
                {
                    CheckConstructor(variant);
                }
            }
        }

        private static ModelEntityAttribute GetEntityAttribute(Type type)
        {
            ModelEntityAttribute entityAttribute = FindEntityAttribute(type);

            // All types must have exactly one entity attribute
            if (type.IsClass)
            {
                if (!(entityAttribute is ModelClassAttribute))
                {
                    throw new InvalidOperationException("Type '" + type.FullName + "' has no ModelClass attribute.");
                }
            }
            else if (type.IsInterface)
            {
                if (!(entityAttribute is ModelInterfaceAttribute))
                {
                    throw new InvalidOperationException("Type '" + type.FullName + "' has no ModelInterface attribute.");
                }
            }

            // The attribute is assumed non-null here; for types that are neither class nor
            // interface, a missing attribute is not caught above.
            if (!TypeCache.IsValidName(entityAttribute.Namespace))
            {
                throw new InvalidOperationException($"'{entityAttribute.Namespace}' is not a valid model namespace name (type '{type.FullName}').");
            }
            if (!TypeCache.IsValidName(entityAttribute.Name))
            {
                throw new InvalidOperationException($"'{entityAttribute.Name}' is not a valid model class or interface name (type '{type.FullName}').");
            }

            return entityAttribute;
        }

        public static ModelEntityAttribute FindEntityAttribute(Type type)
        {
            var attrs = (ModelEntityAttribute[])type.GetCustomAttributes(typeof(ModelEntityAttribute), false);
            // Inherited attributes are ignored; only the first declared one is used.
            return attrs.Length == 0 ? null : attrs[0];
        }

        private static MethodInfo FindConstructMethod(Type type)
        {
            // DeclaredOnly means a construct method on a base type is not used for derived types.
            var privatesAndPublicMethods = type
                .GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
            var methods = privatesAndPublicMethods
                .Where(m => m.GetCustomAttributes(typeof(StorageConstructorAttribute), false).Any())
                .ToArray();
            if (methods.Length == 0)
            {
                return null;
            }
            else if (methods.Length > 1)
            {
                throw new InvalidOperationException($"Type {type.FullName} has more than one method with a {nameof(StorageConstructorAttribute)} attribute.");
            }
            var method = methods.Single();
            var parameters = method.GetParameters();
            // Required signature is static IStorageObject M(IStorageObject) with no generic
            // parameters. Exact types are required, so narrower parameter or return types are
            // rejected.
            if (!method.IsStatic || method.ContainsGenericParameters || parameters.Length != 1 ||
                parameters[0].ParameterType != typeof(IStorageObject) ||
                method.ReturnType != typeof(IStorageObject))
            {
                throw new InvalidOperationException(
                    $"Constructor method {method.Name} of type {type.FullName} must have the signature: static IStorageObject Construct(IStorageObject container)");
            }
            return method;
        }

        private static IList<CachedProperty> CollectProperties(Type type)
        {
            // Get the properties from all base types.
            // Put the object properties first.
            // Start looking at base types first so they are first in the list.
            return Enumerable.Repeat(type, 1).Concat(TypeCache.GetAllBaseTypes(type))
                .Reverse()
                .SelectMany(t => GetDeclaredProperties(t, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .OrderBy(p => p.IsPrimitive) // object properties first (.net guarantees order-by to be stable)
                .ToList();
        }

        private static IEnumerable<CachedProperty> GetDeclaredProperties(Type declaringType, BindingFlags bindingFlags)
        {
            foreach (var propertyInfo in declaringType.GetProperties(bindingFlags))
            {
                var property = CachedProperty.FromPropertyInfo(propertyInfo);
                if (property != null)
                {
                    yield return property;
                }
            }
        }
    }
}

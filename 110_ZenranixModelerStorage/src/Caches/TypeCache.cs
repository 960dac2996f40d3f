/*
 * Builds a registry of storage types by walking breadth-first from one start type, then answers
 * lookups by CLR type, qualified name or SDK name. From each visited type the walk reaches its
 * attributed base types and interfaces, every type in the given assemblies assignable to it, and
 * the element types of its object properties. Value conversion goes through a per-type converter
 * dictionary that is seeded with byte[] and Guid, the supplied converters, and entries created on
 * demand by CanConvertType. Type walks are memoized per type, so each is built once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Zenranix.Common.Util;
using Zenranix.Modeler.Storage.TypeWalks;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Guard;

namespace Zenranix.Modeler.Storage.Caches
{
	public class TypeCache : ITypeCache
	{
		//creates mapping from storage name => class type
		private readonly Dictionary<string, Type> qualifiedNameToType;
		/// <summary>
		/// Filled only for concrete walked types and extension types whose SdkName is non-null; a
		/// later type with the same SDK name replaces the earlier one.
		/// </summary>
		private readonly Dictionary<string, Type> sdkNameToType;
		/// <summary>
		/// Holds every visited type, abstract classes and interfaces included, so FindCachedType
		/// finds types that the name lookups cannot.
		/// </summary>
		private readonly Dictionary<Type, CachedType> types;
		/// <summary>
		/// The conversion methods index this dictionary directly, so a type must already have an
		/// entry, either registered in Init or added through CanConvertType.
		/// </summary>
		private readonly Dictionary<Type, StorageTypeConverter> typeConverterRegistry;

		/// <summary>
		/// Memoized, so repeated calls for the same property type return the walk built the first
		/// time.
		/// </summary>
		private readonly Func<Type, TypeWalk> propertyTypeWalks = FuncUtil.Memoize<Type, TypeWalk>(EvaluatePropertyTypeWalk);
		private readonly Func<Type, TypeWalk> typeEqualsTypeWalks = FuncUtil.Memoize<Type, TypeWalk>(EvaluateTypeEqualsTypeWalk);

		public TypeCache(IEnumerable<Assembly> assemblies, Type startType, IEnumerable<StorageTypeConverter> typeConverterList = null, bool checkConsistency = true)
		{
			// Materialized because the sequence is enumerated twice: once for the Contains check
			// and again in Init.
			assemblies = assemblies.ToArray();
			// The check runs before any dictionary exists, so a failed construction leaves nothing
			// half-filled.
			if (!assemblies.Contains(startType.Assembly))
				throw new InvalidOperationException("The start type must be in one of the specified assemblies.");
			//creates mapping from storage name => class type
			qualifiedNameToType = new Dictionary<string, Type>();
			sdkNameToType = new Dictionary<string, Type>();
			types = new Dictionary<Type, CachedType>();
			typeConverterRegistry = new Dictionary<Type, StorageTypeConverter>();
			// Init needs the dictionaries above, so it has to run after they are created.
			Init(assemblies, startType, typeConverterList, checkConsistency);
		}

		private void Init(IEnumerable<Assembly> assemblies, Type startType, IEnumerable<StorageTypeConverter> typeConverters, bool checkConsistency)
		{
			// Every type in the given assemblies that this runtime can load is scanned (a runtime
			// without WPF loads the assembly's other types).
			var allTypes = assemblies.SelectMany(GetLoadableTypes).ToList();
			// The built-in converters go in first, and the supplied ones are added after them
			// under each converter's own Type.
			typeConverterRegistry.Add(typeof(byte[]), StorageTypeConverter.CreateBinary<byte[]>(bytes => bytes, bytes => bytes));
			typeConverterRegistry.Add(typeof(Guid), StorageTypeConverter.CreateBinary<Guid>(bytes => new Guid(bytes), guid => guid.ToByteArray()));

			if (typeConverters != null)
				foreach (var c in typeConverters)
					typeConverterRegistry.AddOrFailWithMessage(c.Type, c, "type converter", t => t.FullName);

			// The walk starts from the start type alone, with an empty visited set.
			Queue<Type> queue = new Queue<Type>();
			EnqueueType(queue, startType);
			ProcessQueue(allTypes, new HashSet<Type>(), queue);

			if (checkConsistency)
			{
				// Runs only after the whole walk, so duplicate names are checked across every type
				// that was reached.
				Check();
			}
		}

		private static IEnumerable<Type> GetLoadableTypes(Assembly assembly)
		{
			try
			{
				return assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				// Types that failed to load appear as null entries in the exception's array; they
				// are dropped and the rest are still scanned.
				return e.Types.Where(t => t != null);
			}
		}

		public IEnumerable<Type> Types
		{
			get
			{
				// Includes abstract and interface types, not only those reachable by name.
				return types.Keys;
			}
		}

		public TypeWalk GetPropertyTypeWalk(Type propertyType)
		{
			return propertyTypeWalks.Invoke(propertyType);
		}

		public TypeWalk GetTypeEqualsTypeWalk(Type type)
		{
			return typeEqualsTypeWalks.Invoke(type);
		}

		/// <summary>
		/// Registers each given type directly, without walking its bases, subtypes or properties.
		/// Existing entries are overwritten, old names are not mapped and no duplicate check runs.
		/// </summary>
		public void AddMetamodelExtensionTypes(IEnumerable<Type> metamodelExtensionTypes)
		{
			foreach (var newType in metamodelExtensionTypes)
			{
				var cachedType = new CachedType(this, newType);
				types[newType] = cachedType;
				qualifiedNameToType[cachedType.Attribute.QualifiedName] = newType;
				if (cachedType.Attribute.SdkName != null)
					sdkNameToType[cachedType.Attribute.SdkName] = newType;
			}
		}

		private void Check()
		{
			// Classes and interfaces are checked separately, so a class and an interface may share
			// a qualified name.
			CheckDuplicateNames(c => c.Type.IsClass, "class");
			CheckDuplicateNames(c => c.Type.IsInterface, "interface");

			foreach (var c in GetAllTypes())
				c.Check();
		}

		private void CheckDuplicateNames(Func<ICachedType, bool> predicate, string what)
		{
			// Throws on the first duplicate qualified name found.
			foreach (var dup in GetAllTypes().Where(predicate).Duplicates(c => c.Attribute.QualifiedName))
				throw new InvalidOperationException($"Duplicate storage {what} name '{dup}'.");
		}

		// breadth-first search
		private void ProcessQueue(IList<Type> allTypes, ISet<Type> beenThere, Queue<Type> queue)
		{
			// A type can be enqueued many times; ProcessType skips repeats through the visited
			// set.
			while (queue.Any())
				ProcessType(allTypes, queue.Dequeue(), beenThere, queue);
		}

		private static void EnqueueType(Queue<Type> queue, Type type)
		{
			queue.Enqueue(type);
		}

		/// <summary> extracts all info per type
		/// <param name = "type"> type of stored object </param>
		/// <param name = "beenThere"> set of types we've already processed - knowledge base </param>
		/// <param name = "queue"> types that we'll need to process next  </param>
		/// </summary>
		private void ProcessType(IEnumerable<Type> allTypes, Type type, ISet<Type> beenThere, Queue<Type> queue)
		{
			// Each type is processed once, which also stops cycles between property types.
			if (beenThere.Contains(type))
				return;

			beenThere.Add(type);

			var cachedType = new CachedType(this, type);
			// Every visited type is cached, but only concrete ones get name mappings below.
			types[type] = cachedType;

			// Interfaces count as abstract in reflection, so neither they nor abstract classes can
			// be found by name.
			if (type.IsAbstract == false)
			{
				// An obsolete class kept for conversion doesn't take the name of the current class
				// that shares it, whichever of the two is walked first.
				if (!type.IsObsolete() || !qualifiedNameToType.ContainsKey(cachedType.Attribute.QualifiedName))
					qualifiedNameToType[cachedType.Attribute.QualifiedName] = type;

				if (cachedType.Attribute.SdkName != null)
					sdkNameToType[cachedType.Attribute.SdkName] = type;

				// Old names are assigned without a check, so they replace whatever any earlier
				// type registered under the same string.
				foreach (var oldName in cachedType.Attribute.OldQualifiedNames)
					qualifiedNameToType[oldName] = type;
			}

			// Only base classes and interfaces that carry an entity attribute are followed.
			foreach (var t in GetAllBaseTypes(type).Where(IsStorageType))
				EnqueueType(queue, t);
			// Adds subclasses and implementers from the scanned assemblies; the type itself also
			// matches and is skipped as already seen. Interfaces need an entity attribute here,
			// but classes do not.
			foreach (var t in allTypes.Where(type.IsAssignableFrom).Where(t => t.IsInterface == false || IsStorageType(t)))
				EnqueueType(queue, t);
			// Object properties at every moment pull in their element types, so referenced types
			// get cached too.
			foreach (var prop in cachedType.GetProperties(StoragePropertyType.Objects, StorageMoment.All))
				EnqueueType(queue, prop.ElementType);
		}

		internal static IEnumerable<Type> GetAllBaseTypes(Type type)
		{
            // The base-class chain comes first, followed by the interfaces sorted by full name,
            // which keeps the order in which they are enqueued stable.
            return type.BaseType.Repeat(t => t.BaseType).Concat(type.GetInterfaces().OrderBy(t => t.FullName));
        }

		internal static bool IsStorageType(Type type)
		{
			return CachedType.FindEntityAttribute(type) != null;
		}

		/// <summary> returns the cached type, or throws if the type is not in the cache </summary>
		public ICachedType GetCachedType(Type type)
		{
			// Throws InvalidOperationException, while the name-based lookups throw
			// TypeCacheUnknownTypeException.
			var it = FindCachedType(type);

			if (it == null)
				throw new InvalidOperationException("The type cache does not contain type " + type.Name + ".");

			return it;
		}

		public ICachedType GetCachedType(string qualifiedName)
		{
			// The name may be a current qualified name or an old one mapped during the walk.
			if (qualifiedNameToType.TryGetValue(qualifiedName, out var currentType))
			{
				return GetCachedType(currentType);
			}
			else
			{
				throw new TypeCacheUnknownTypeException(qualifiedName); 
			}
		}

		public ICachedType GetCachedTypeFromSdkName(string sdkName)
		{
			if (sdkNameToType.TryGetValue(sdkName, out var type))
				return GetCachedType(type);

			throw new TypeCacheUnknownTypeException(sdkName);
		}

		/// <summary>
		/// returns the cached type, or null if the type is not in the cache
		/// </summary>
		public ICachedType FindCachedType(Type type)
		{
			// On a miss TryGetValue leaves null, which is then returned.
			types.TryGetValue(type, out var cachedType);
			return cachedType;
		}

		public IEnumerable<ICachedType> GetAllTypes()
		{
			// Lazy enumeration: changing the dictionary through AddMetamodelExtensionTypes while a
			// caller is still iterating makes the iteration throw.
			foreach (var cachedType in types.Values)
			{
				yield return cachedType;
			}
		}

		public bool HasType(Type type)
		{
			return types.ContainsKey(type);
		}

		public bool HasType(string qualifiedName)
		{
			return qualifiedNameToType.ContainsKey(qualifiedName);
		}

		public bool HasTypeForSdkName(string sdkName)
		{
			return sdkNameToType.ContainsKey(sdkName);
		}

		internal static bool IsValidName(string name)
		{
			// A name must start with a letter or underscore and continue with letters, digits or
			// underscores: "_Unit2" passes, while "2Unit" and "" fail.
			return System.Text.RegularExpressions.Regex.IsMatch(name, "^[a-zA-Z_][a-zA-Z0-9_]*$");
		}

		public bool CanConvertType(Type type)
		{
			// Returns true when a converter was already registered or StorageTypeConverter.Create
			// yields a non-null one for the type.
			return typeConverterRegistry.GetOrCreate(type, () => StorageTypeConverter.Create(type)) != null;
		}

		public ConversionType GetConversionType(Type type)
		{
			return typeConverterRegistry[type].ConversionType;
		}

		public object ConvertToStorage(Type type, object obj)
		{
			return typeConverterRegistry[type].ConvertToStorage.Invoke(obj);
		}

		public object ConvertFromStorage(IStorageObject obj, Type type, object storage)
		{
			// The converter receives the stored value first and the owning object second.
			return typeConverterRegistry[type].ConvertFromStorage.Invoke(storage, obj);
		}

		/// <summary>
		/// The walk accepts a type whose Load-moment properties include one with an element type
		/// exactly equal to propertyType; it looks types up through Database.TypeCache rather than
		/// this instance.
		/// </summary>
		private static TypeWalk EvaluatePropertyTypeWalk(Type propertyType)
			=> new TypeWalk(type => Database.TypeCache.FindCachedType(type).GetProperties(StoragePropertyType.All, StorageMoment.Load).Any(p => p.ElementType == propertyType));

		/// <summary>
		/// The walk accepts any type assignable to the given one.
		/// </summary>
		private static TypeWalk EvaluateTypeEqualsTypeWalk(Type type)
			=> new TypeWalk(type.IsAssignableFrom);

		/// <summary>
		/// Gets the containment property of a containee within a container.
		/// </summary>
		/// <param name="container">The container.</param>
		/// <param name="containee">The containee.</param>
		/// <returns>The cached property that defines the containment.</returns>
		public ICachedProperty GetContainmentProperty(IStorageObject container, IStorageObject containee)
		{
			// A missing container or a self-containment gives null instead of an exception.
			if (container == null || container == containee)
				return null;

			// Only Save-moment object properties of the container's type are searched, in the
			// order GetProperties returns them.
			foreach (var cachedProperty in FindCachedType(container.GetType()).GetProperties(StoragePropertyType.Objects, StorageMoment.Save))
			{
				// Skips properties whose element type cannot hold the containee.
				if (!cachedProperty.ElementType.IsInstanceOfType(containee))
					continue;

				var objContent = cachedProperty.Property.GetValue(container, null);
				if (cachedProperty.IsList)
				{
					// List entries are matched by ID, not by reference; the first matching
					// property wins.
					if (((System.Collections.IList)objContent).Cast<IStorageObject>().Any(obj => obj.ID == containee.ID))
						return cachedProperty;
				}
				else
				{
					// A null single value has a null ID and so never matches.
					if (((IStorageObject)objContent)?.ID == containee.ID)
						return cachedProperty;
				}
			}

			// Reached only when no property holds the containee.
			throw new InvalidOperationException(Description.TypeAndName(containee) + " cannot be found in its container, " + Description.TypeAndName(container, true));
		}
	}
}

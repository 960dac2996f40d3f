using System;
using System.Collections.Generic;
using System.Reflection;
using Zenranix.Common;
using Zenranix.Modeler.Storage.TypeWalks;

namespace Zenranix.Modeler.Storage.Caches
{
	/// <summary>
	/// Cached reflection data for one stored property, including its element type for list
	/// properties.
	/// </summary>
	public interface ICachedProperty
	{
		PropertyInfo Property { get; }
		ModelPropertyAttribute Attribute { get; }
		bool IsList { get; }
		Type ElementType { get; }
		bool IsPrimitive { get; }
		IEnumerable<IStorageObject> GetChildren(IStorageObject obj);
	}

	/// <summary>
	/// Cached reflection data for one storable type.
	/// </summary>
	public interface ICachedType
	{
		Type Type { get; }
		ModelEntityAttribute Attribute { get; }
		IEnumerable<Attribute> CustomAttributes { get; }
		bool IsUnit { get; }
		MethodInfo ConstructMethod { get; }
		ConstructorInfo GetConstructor(Type containerType);
		IStorageObject CreateInstance(IStorageObject container, Type containerType);

		/// <summary>
		/// Null when the type has no property with that name.
		/// </summary>
		[CanBeNull]
		CachedProperty this[string name] { get; }

		/// <summary>
		/// With includeInherited set to false, properties declared on base types are left out.
		/// </summary>
		IEnumerable<ICachedProperty> GetProperties(StoragePropertyType propertyType, StorageMoment moment, bool includeInherited = true);
		void Check();
	}

	/// <summary>
	/// Shared lookup and conversion contract for the storable types of a model.
	/// </summary>
	public interface ITypeCache
	{
		IEnumerable<Type> Types { get; }
		IEnumerable<ICachedType> GetAllTypes();

		bool HasType(Type type);
		bool HasType(String qualifiedName);
		bool HasTypeForSdkName(String sdkName);
		ICachedType GetCachedType(Type type);
		ICachedType GetCachedType(String qualifiedName);

		ICachedType GetCachedTypeFromSdkName(String sdkName);
		ICachedType FindCachedType(Type type);
		TypeWalk GetPropertyTypeWalk(Type propertyType);
		TypeWalk GetTypeEqualsTypeWalk(Type type);

		bool CanConvertType(Type type);
		ConversionType GetConversionType(Type type);
		object ConvertFromStorage(IStorageObject obj, Type type, object storage);
		object ConvertToStorage(Type type, object obj);

		ICachedProperty GetContainmentProperty(IStorageObject container, IStorageObject containee);

		void AddMetamodelExtensionTypes(IEnumerable<Type> types);
	}

	/// <summary>
	/// All matches properties stored at any moment.
	/// </summary>
	public enum StorageMoment
	{
		Load,
		Save,
		Deploy,
		All,

		// the name another caller gives: the values as they are now
		Current = All,
		// the name the integration summaries give: every moment
		Always = All
	}

	/// <summary>
	/// All matches every property kind.
	/// </summary>
	public enum StoragePropertyType
	{
		Units,
		Objects,
		Contents,
		Primitives,
		All,

		// Other names callers give: the properties kept in the unit's own record, or all of them
		DatabaseAttribute = Contents,
		ContentsAndContainedUnits = All,
		BuiltIn = All,
		// the name the integration summaries give, looking up a mapping element's model property by name
		ModelProperty = All
	}
}

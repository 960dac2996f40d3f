/*
 * Describes how values of one type are stored, as one function to storage and one back from
 * storage that also receives the container. Create(Type) builds a string converter from the
 * methods marked ToStorage and FromStorage, found on the type or on a base type. Create<T> with
 * delegates and CreateBinary wrap the given functions for string or byte-array storage.
 */
using System;
using System.Linq;
using System.Reflection;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Storage;

#nullable enable

public class StorageTypeConverter
{
	private StorageTypeConverter(Type type, ConversionType conversionType, Func<object?, object?> convertToStorage, Func<object?, object, object?> convertFromStorage)
	{
		Type = type;
		ConversionType = conversionType;
		ConvertToStorage = convertToStorage;
		ConvertFromStorage = convertFromStorage;
	}

	public Type Type { get; }

	public ConversionType ConversionType { get; }

	public Func<object?, object?> ConvertToStorage { get; }

	public Func<object?, object, object?> ConvertFromStorage { get; }

	/// <summary>
	/// Searches the type's public methods first, then walks up the base types, stopping at object;
	/// the first method carrying the attribute wins.
	/// </summary>
	private static MethodInfo? GetMethodInfo(Type classType, Type attributeType)
	{
		var attributeMethod = classType.GetMethods()
			.FirstOrDefault(m => m.GetCustomAttributes(attributeType, true).Any());

		if (attributeMethod != null)
		{
			return attributeMethod;
		}

		if (classType != typeof(object) && classType.BaseType != null)
		{
			return GetMethodInfo(classType.BaseType, attributeType);
		}

		return null;
	}

	internal static StorageTypeConverter Create(Type type)
	{
		// An empty stored string reads back as this value: zero-initialized for value types and
		// null otherwise.
		var defaultValue = type.IsValueType ? Activator.CreateInstance(type) : null;

		var toStorageMethod = GetMethodInfo(type, typeof(ToStorageAttribute));

		// Without a ToStorage method the value's ToString result is stored; null becomes "" in
		// both cases.
		Func<object?, string?> convertToStorage = toStorageMethod == null
			? o => o?.ToString() ?? ""
			: o => o == null ? "" : (string?)toStorageMethod.Invoke(o, null);

		var fromStorageMethod = GetMethodInfo(type, typeof(FromStorageAttribute));

		// Without a FromStorage method there is no converter, and null is returned even when
		// ToStorage exists.
		if (fromStorageMethod == null)
		{
			return null;
		}

		Func<object?, object, object?> convertFromStorage;
		// A two-parameter FromStorage method also receives the container; either form is invoked
		// as a static method.
		if (fromStorageMethod.GetParameters().Length == 2)
		{
			// A stored "" or a value that is not a string yields defaultValue without calling the
			// method.
			convertFromStorage = (o, container) => string.IsNullOrEmpty(o as string) ? defaultValue : fromStorageMethod.Invoke(null, [o, container]);
		}
		else
		{
			convertFromStorage = (o, _) => string.IsNullOrEmpty(o as string) ? defaultValue : fromStorageMethod.Invoke(null, [o]);
		}

		return new StorageTypeConverter(type, ConversionType.String, convertToStorage, convertFromStorage);
	}

	/// <summary>
	/// The converter of T through its ToStorage and FromStorage methods, as Create(Type) makes it.
	/// </summary>
	public static StorageTypeConverter Create<T>() => Create(typeof(T));

	public static StorageTypeConverter Create<T>(Func<string, T> fromString, Func<T, string>? toString = null)
	{
		Validate.ArgumentNotNull(fromString, nameof(fromString));
		toString ??= o => o.ToString();

		var convertedType = typeof(T);
		// Null is stored as "", and "" or a stored value that is not a string reads back as
		// default(T).
		return new StorageTypeConverter(convertedType, ConversionType.String, o => o == null ? "" : toString((T)o), (o, _) => string.IsNullOrEmpty(o as string) ? default(T) : fromString((string)o));
	}

	public static StorageTypeConverter CreateBinary<T>(Func<byte[], T> fromByteArray, Func<T, byte[]> toByteArray)
	{
		Validate.ArgumentNotNull(fromByteArray, nameof(fromByteArray));
		Validate.ArgumentNotNull(toByteArray, nameof(toByteArray));

		var convertedType = typeof(T);
		// Unlike the string forms, no null or empty case is handled here; every value goes to the
		// given functions, and the container is ignored.
		return new StorageTypeConverter(convertedType, ConversionType.Binary, o => toByteArray((T)o), (a, container) => fromByteArray((byte[])a));
	}
}

/*
 * Wraps one reflected property that carries a ModelPropertyAttribute and works out, once at
 * construction, whether it holds a list, what its element type is and whether it counts as
 * primitive data. FromPropertyInfo is the entry point: it returns null for properties without the
 * attribute, so callers can use it as a filter. Check then tests the attribute against naming,
 * retention, accessor, element type and mergeability rules, throwing InvalidOperationException at
 * the first violation; it needs an ITypeCache to accept custom convertible types. GetChildren
 * reads the property from an instance and returns its value as a sequence of storage objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Storage.Caches
{
    /// <summary>
    /// Represents a <see cref="ModelPropertyAttribute"/> on a class or interface.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("CachedProperty {Property.Name} of type {DebugType}")]
    public class CachedProperty : ICachedProperty
    {
        /// <summary>
        /// Construct from a Method
        /// </summary>
        private CachedProperty(PropertyInfo property, ModelPropertyAttribute propertyAttribute)
        {
            Property = property;
            Attribute = propertyAttribute;
            // Lists are recognised only through IList<T>: for List<string> or string[] the result
            // is IList<string> and ElementType becomes string; for int the result is null and
            // ElementType stays int.
            var listType = GetListType(property.PropertyType);
            IsList = listType != null;
            ElementType = listType != null ? listType.GetGenericArguments()[0] : property.PropertyType;

            // A pointer is primitive whatever it points to; otherwise only element types that are
            // not storage objects are primitive, so a list of a storage object type is not
            // primitive while a list of strings is.
            IsPrimitive = propertyAttribute.StorageType == StorageType.Pointer || !typeof(IStorageObject).IsAssignableFrom(ElementType);

            // A value without a setter is derived from stored ones, whatever name the model class gives
            // its retention: as Check requires, it is kept like Runtime (never loaded or saved).
            if (!IsList && !property.CanWrite)
                propertyAttribute.Retention = RetentionType.Runtime;
        }

        internal static CachedProperty FromPropertyInfo(PropertyInfo propertyInfo)
        {
            // With inherit set to false, only an attribute placed on this exact property
            // declaration counts.
            ModelPropertyAttribute propertyAttribute = (ModelPropertyAttribute)System.Attribute.GetCustomAttribute(propertyInfo, typeof(ModelPropertyAttribute), false);
            if (propertyAttribute != null)
            {
                return new CachedProperty(propertyInfo, propertyAttribute);
            }
            else
            {
                // Null tells the caller that the property is not part of the model and should be
                // skipped.
                return null;
            }
        }

        /// <summary>
        /// The property.
        /// </summary>
        public PropertyInfo Property { get; }

        /// <summary>
        /// The [ModelProperty] custom attribute on this property.
        /// </summary>
        public ModelPropertyAttribute Attribute { get; }

        /// <summary>
        /// Whether the property is a single value or a list (ICollection or IEnumerable).
        /// </summary>
        public bool IsList { get; }

        /// <summary>
        /// The type of the object(s) contained in this property.
        /// This is the type ignoring IList (if applicable).
        /// </summary>
        public Type ElementType { get; }

        /// <summary>
        /// Whether this property represents primitive data (a primitive type, a pointer, or a list of these).
        /// </summary>
        public bool IsPrimitive { get; }

        /// <summary>
        /// Description of the type for debugging only
        /// </summary>
        [UsedImplicitly]
        string DebugType => (IsList ? "List of " : "") + ElementType?.ToString();

        /// <summary>
        /// Element types accepted as primitive values without a converter; enums and storage
        /// objects are allowed separately in CheckElementType.
        /// </summary>
        private static readonly Type[] SUPPORTED_PRIMITIVE_TYPES =
        {
            typeof(bool), typeof(int), typeof(double), typeof(DateTime), typeof(string)
        };

        private static Type GetListType(Type propertyType)
        {
            // byte[] implements IList<byte> but is kept as a single value.
            if (propertyType == typeof(byte[]))
            {
                return null;
            }
            else if (propertyType.IsGenericType && propertyType.GetGenericTypeDefinition() == typeof(IList<>))
            {
                // GetInterface does not return the interface type itself, so a property declared
                // as IList<T> has to be matched here.
                return propertyType;
            }
            else
            {
                return propertyType.GetInterface(typeof(IList<>).FullName);
            }
        }

        internal void Check(ITypeCache typeCache)
        {
            var type = Property.DeclaringType == null ? "[Unknown]" : Property.DeclaringType.FullName; // also prevents null reference warning
            if (!TypeCache.IsValidName(Attribute.Name))
            {
                throw new InvalidOperationException($"'{Attribute.Name}' is not a valid model property name (property '{type}.{Property.Name}').");
            }

            if (Attribute.StorageType == StorageType.Pointer && IsList)
            {
                throw new InvalidOperationException("Lists of pointers are not supported (for now)");
            }

            // Pointer storage and the Pointer/Pointers name suffix must go together in both
            // directions: a name such as 'OwnerPointer' is required for a pointer and forbidden
            // for anything else.
            if (Attribute.StorageType == StorageType.Pointer && !(Attribute.Name.EndsWith("Pointer") || Attribute.Name.EndsWith("Pointers")))
            {
                throw new InvalidOperationException($"The name of property '{Property.Name}' (in type '{type}'), which is a (list of) pointer(s), must end with 'Pointer' or 'Pointers'.");
            }
            else if (Attribute.StorageType != StorageType.Pointer)
            {
                if (Attribute.Name.EndsWith("Pointer") || Attribute.Name.EndsWith("Pointers"))
                {
                    throw new InvalidOperationException($"The name of property '{Property.Name}' (in type '{type}'), which is not a (list of) pointer(s), may not end with 'Pointer' or 'Pointers'.");
                }
            }

            // Conversion retention and an 'Old' prefix on the property name must also match in
            // both directions, and only properties that are not Conversion must be readable.
            if (Attribute.Retention == RetentionType.Conversion)
            {
                if (!Property.Name.StartsWith("Old"))
                {
                    throw new InvalidOperationException($"The name of property '{Property.Name}' (in type '{type}') should start with 'Old' because its retention type is 'Conversion'.");
                }
            }
            else
            {
                if (Property.Name.StartsWith("Old"))
                {
                    throw new InvalidOperationException($"Property '{Property.Name}' (in type '{type}') should have retention type 'Conversion' because its name starts with 'Old'.");
                }
                if (!Property.CanRead)
                {
                    throw new InvalidOperationException($"Property '{Property.Name}' (in type '{type}') should have a getter.");
                }
            }

            CheckElementType(typeCache);

            if (!IsList && Attribute.Retention != RetentionType.Runtime && !Property.CanWrite)
            {
                throw new InvalidOperationException($"Property '{Property.Name}' (in type '{type}') should have a setter.");
            }

            if (Attribute.Mergeable)
            {
                // Mergeable is allowed for exactly two shapes: a list of storage objects, or a
                // single primitive value or pointer; a list of strings or a single child object,
                // for example, is rejected.
                var mergeableList = !IsPrimitive && IsList; // list of objects
                var mergeableValue = IsPrimitive && !IsList; // single primitive value / pointer
                if (!mergeableList && !mergeableValue)
                {
                    throw new InvalidOperationException($"Property '{Property.Name}' (in type '{type}'), which is not a list of objects or a single primitive value, cannot be mergeable.");
                }
            }
        }

        /// <summary>
        /// Accepts, in this order, storage objects, the listed primitive types, enums and types the
        /// type cache can convert; anything else throws.
        /// </summary>
        private void CheckElementType(ITypeCache typeCache)
        {
            if (typeof(IStorageObject).IsAssignableFrom(ElementType))
            {
                return;
            }
            if (SUPPORTED_PRIMITIVE_TYPES.Contains(ElementType))
            {
                return;
            }
            if (ElementType.IsEnum)
            {
                return;
            }
            if (typeCache.CanConvertType(ElementType))
            {
                return;
            }
            var extra = "";
            // The hint about IStorageObject and [FromStorage] is added only when the element type
            // is a class or an interface.
            if (ElementType.IsClass || ElementType.IsInterface)
            {
                extra = $" You can implement the {nameof(IStorageObject)} interface to make a class or interface storable. Or you can add a [FromStorage] attribute to a static factory method to implement conversion to/from String.";
            }
            throw new InvalidOperationException($"Property '{Property.Name}' (in type '{Property.DeclaringType.Apply((t) => t.FullName, "(Unknown type)")}') is of type '{ElementType.FullName}', which is not supported.{extra}");
        }

        /// <summary>
        /// Returns all children of a given object for the property.
        /// </summary>
        public IEnumerable<IStorageObject> GetChildren(IStorageObject obj)
        {
            if (!IsList)
            {
                // A single value is read with the getter and wrapped as a sequence by
                // ObjectUtil.ApplySingleton.
                return ObjectUtil.ApplySingleton((IStorageObject)this.Property.GetValue(obj, null));
            }
            else
            {
                // The list is read through the non-generic IList and each element is cast to
                // IStorageObject; Cast throws InvalidCastException on an element that is not one,
                // so this fits non-primitive properties.
                return ((IList)this.Property.GetValue(obj, null)).Cast<IStorageObject>();
            }
        }
    }
}

/*
 * Rebuilds storage objects from parsed documents made by the unit writers: it reads each object's
 * $Type and $ID, creates an instance through the type cache and fills its properties, recursing
 * into nested objects. References to other objects are resolved through an ID map that fills as
 * non-unit objects are built, so a reference must point to an object constructed earlier by the
 * same loader. Each object built is queued, and once the outer call finishes the queue runs
 * through ConvertAfterLoad. Bad values are collected in ValueErrors, while missing or extra
 * properties go to the database log.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage.Caches;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Storage.Operations
{
    public class UnitContentsLoader
    {
        private readonly IDatabaseLog databaseLog;
        private readonly ITypeCache typeCache;
        /// <summary>
        /// When set, all storage properties are read, contained units included; otherwise only
        /// database attributes are read.
        /// </summary>
        private readonly bool loadContainedUnits;
        /// <summary>
        /// Maps IDs to objects so references can be resolved; it persists across calls on the same
        /// loader and holds only non-unit objects.
        /// </summary>
        private readonly Dictionary<Guid, IStorageObject> idToObject = new Dictionary<Guid, IStorageObject>();
        private readonly IList<StorageValueError> valueErrors = new List<StorageValueError>();
        private readonly List<IStorageObject> constructedObjects = new List<IStorageObject>();

        public UnitContentsLoader(IDatabaseLog databaseLog, ITypeCache typeCache, bool loadContainedUnits = false)
        {
            this.databaseLog = databaseLog;
            this.typeCache = typeCache;
            this.loadContainedUnits = loadContainedUnits;
            // Seeding Guid.Empty with null makes a reference written for a null object resolve to
            // null.
            idToObject.Add(Guid.Empty, null);
        }

        /// <summary>
        /// Errors accumulate over the loader's lifetime and are not cleared by any method here.
        /// </summary>
        public IList<StorageValueError> ValueErrors => valueErrors;

        public IStorageUnit ConstructUnitFromContents(IStorageUnit container, byte[] contents)
        {
            var jsonObject = ContentsUtil.ParseBson(contents);
            var unit = (IStorageUnit) ConstructObjectInternal(null, container, jsonObject);
            ConvertConstructedObjects();
            return unit;
        }

        public IStorageObject ConstructObject(IStorageObject container, JObject jObject)
        {
            var obj = ConstructObjectInternal(null, container, jObject);
            ConvertConstructedObjects();
            return obj;
        }

        /// <summary>
        /// Runs each built object's conversion once everything of this load is filled in, so a
        /// conversion may read its container and children.
        /// </summary>
        private void ConvertConstructedObjects()
        {
            foreach (var obj in constructedObjects)
            {
                (obj as StorageObject)?.ConvertAfterLoad();
            }
            constructedObjects.Clear();
        }

        private IStorageObject ConstructObjectInternal(IStorageUnit containingUnit, IStorageObject container, JObject jObject)
        {
            if (jObject == null)
                return null;

            // $Type is required, and without it this line throws.
            var typeName = (string) ((JValue) jObject["$Type"]).Value;
            var cachedType = typeCache.GetCachedType(typeName);
            var obj = cachedType.CreateInstance(container, container?.GetType());
            obj.ID = ContentsUtil.GetGuidFromBson(jObject["$ID"]);
            constructedObjects.Add(obj);

            // Units are kept out of the ID map, so reference properties can resolve only to
            // non-unit objects.
            if (!(obj is IStorageUnit))
                idToObject[obj.ID] = obj;
            // The nearest enclosing unit is passed down, so errors in nested objects name the unit
            // that holds them.
            containingUnit = obj as IStorageUnit ?? containingUnit;

            FillProperties(containingUnit, obj, jObject, cachedType);

            return obj;
        }

        private void FillProperties(IStorageUnit containingUnit, IStorageObject obj, JObject jObject, ICachedType cachedType)
        {
            // $ID and $Type are seeded as seen so they are not reported as superfluous.
            var seenPropertyNames = new List<string>{ "$ID", "$Type" };
            var propertyType = StoragePropertyType.DatabaseAttribute;
            if (loadContainedUnits)
            {
                propertyType = StoragePropertyType.All;
            }

            foreach (var prop in cachedType.GetProperties(propertyType, StorageMoment.Load))
            {
                seenPropertyNames.Add(prop.Attribute.Name);
                var property = jObject.Property(prop.Attribute.Name);

                if (property == null)
                {
                    // A missing transient property is ignored without logging; any other is
                    // logged, and the object keeps the value it was created with.
                    if (prop.Attribute.Retention != RetentionType.Transient)
                        this.databaseLog.Add($"Missing value for '{prop.Attribute.Name}' in '{cachedType.Type.FullName}'.");
                }
                else
                {
                    var value = property.Value;
                    if (prop.IsList)
                    {
                        // The property's list is wrapped so it can be cleared and filled through
                        // the non-generic IList.
                        var list = WrapList(prop, prop.Property.GetValue(obj, null));
                        list.Clear();
                        var jValues = (JArray)value;
                        // Index 0 is the list-type marker that JsonUnitWriter writes in save mode,
                        // so values start at 1; [marker, a, b] yields a list holding a and b.
                        for (var i = 1; i < jValues.Count; i++)
                        {
                            list.Add(this.ConvertFromStorage(containingUnit, obj, prop, jValues[i]));
                        }
                    }
                    else
                    {
                        var valueToAssign = this.ConvertFromStorage(containingUnit, obj, prop, value);

                        try
                        {
                            // A failing setter is rethrown with the property name and, when it is
                            // known, the containing unit's type and ID.
                            prop.Property.SetValue(obj, valueToAssign, null);
                        }
                        catch (Exception exception)
                        {
                            var containingUnitDescription = containingUnit != null ? $" in a {Description.Type(containingUnit)} with ID {containingUnit.ID}." : ".";
                            throw new InvalidOperationException($"An error occurred when trying to set the '{prop.Attribute.Name}' property of a {Description.Type(obj)}{containingUnitDescription}", exception);
                        }
                    }
                }
            }

            // Names not matched by a loaded property are logged as superfluous and otherwise
            // ignored.
            var extraProperties = jObject.Properties().Where(p => !seenPropertyNames.Contains(p.Name));
            foreach (var jProperty in extraProperties)
            {
                this.databaseLog.Add($"Superfluous value for '{jProperty.Name}' in '{cachedType.Type.FullName}'.");
            }
        }

        private static IList WrapList(ICachedProperty prop, object unwrappedList)
        {
            // For element type string this builds ListWrapper<string> through its constructor that
            // takes IList<string>, then passes the property's list to it.
            var interfaceType = typeof(IList<>).MakeGenericType(prop.ElementType);
            var wrapperType = typeof(ListWrapper<>).MakeGenericType(prop.ElementType);
            var constructor = wrapperType.GetConstructor(new Type[]{interfaceType});
            if (constructor == null)
                throw new InvalidOperationException("ListWrapper's constructor is borked!");
            return (IList) constructor.Invoke(new[]{unwrappedList});
        }

        private object ConvertFromStorage(IStorageUnit containingUnit, IStorageObject obj, ICachedProperty prop, JToken token)
        {
            if (typeCache.HasType(prop.ElementType))
            {
                // token is a reference to another object
                if (token.Type == JTokenType.Null)
                {
                    return null;
                }
                if (prop.IsPrimitive)
                {
                    // An ID missing from the map throws KeyNotFoundException, since this lookup
                    // sits outside the try below.
                    return this.idToObject[ContentsUtil.GetGuidFromBson(token)];
                }
                // A nested object gets the current object as its container.
                return this.ConstructObjectInternal(containingUnit, obj, (JObject)token);
            }

            try
            {
                if (typeCache.CanConvertType(prop.ElementType))
                {
                    // token is a value which has a converter in the model
                    return typeCache.ConvertFromStorage(obj, prop.ElementType, ((JValue) token).Value);
                }
                if (prop.ElementType.IsEnum)
                {
                    var enumValue = (string) ((JValue) token).Value;
                    try
                    {
                        return Enum.Parse(prop.ElementType, enumValue);
                    }
                    catch (ArgumentException)
                    {
                        databaseLog.Add($"Unknown enumeration value '{enumValue}' found for property '{prop.Attribute.Name}' of type '{prop.ElementType.FullName}'.");
                        // An unknown name is logged and replaced by the enum's default, the value
                        // 0, so the load does not fail.
                        return Activator.CreateInstance(prop.ElementType);
                    }
                }
                if (prop.ElementType == typeof(int))
                {
                    // The writer stores ints as 64-bit numbers, so they are narrowed back here; a
                    // value outside the Int32 range throws and is recorded below.
                    return Convert.ToInt32(((JValue) token).Value);
                }
                return ((JValue) token).Value;
            }
            catch (Exception exception)
            {
                // Any conversion failure is recorded with the raw token and null is returned, so
                // loading moves on to the next value.
                valueErrors.Add(new StorageValueError(containingUnit, obj, prop.Attribute.Name, token, exception));
                return null;
            }
        }
    }
}

/*
 * Applies a batch of edit deltas, sent as JSON by the web page editor, to one document of the open
 * project and reports the outcome as JSON. Process validates the batch and serializes the
 * BatchResult. ProcessDeltas runs every delta inside one undo transaction and dispatches on
 * deltaType to create, delete, detach, attach or update elements. Elements and properties are
 * matched by ID and by the SdkName of their model attributes through the type cache, and values
 * are written by reflection. A static lock lets only one batch run at a time across all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Newtonsoft.Json.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Gui.WebPageEditors
{
    public class DeltaProcessor
    {
        /// <summary>
        /// Static, so batches from every DeltaProcessor instance run one after another, not just
        /// those of a single instance.
        /// </summary>
        private static readonly object deltaLock = new object();

        /// <summary>
        /// Set to the target document only while Process holds the lock and null otherwise;
        /// volatile so that IsProcessing on another thread sees the current value.
        /// </summary>
        [CanBeNull]
        private static volatile IDocument currentDocument;

        private readonly ITypeCache typeCache;
        private readonly IProjectManager projectManager;

        public static bool IsProcessing(IDocument document) => currentDocument == document;

        public DeltaProcessor(ITypeCache typeCache, IProjectManager projectManager)
        {
            this.typeCache = typeCache;
            this.projectManager = projectManager;
        }

        /// <summary>
        /// Returns Failure only for a malformed batch. A delta that throws still yields Success,
        /// with JSON carrying the error, for example firstError set to "Unsupported deltaType X".
        /// </summary>
        public Result<string> Process(JObject data)
        {
            lock (deltaLock)
            {
                if (data["deltas"]?.Type != JTokenType.Array)
                    return Result.Failure<string>("Data did not include an array 'deltas'");

                var deltas = (JArray)data["deltas"];

                // Every delta must carry the same unitId. An empty deltas array gives zero IDs and
                // fails here, as do two different IDs.
                var unitIds = deltas.Select(token => (Guid)token["unitId"]).Distinct().ToArray();
                if (unitIds.Length != 1)
                    return Result.Failure<string>("Only deltas for a single unit are supported currently");

                // Single throws when no document has the ID, or more than one does, and that
                // exception leaves Process uncaught. The null check below is therefore reached
                // only when no project is loaded.
                var unit = this.projectManager.Project?.GetAllStorageObjects<IDocument>().Single(u => u.ID == unitIds[0]);
                if (unit == null)
                    return Result.Failure<string>("Could not find requested unit");

                try
                {
                    // The finally block resets this even when a delta lookup or the serialization
                    // throws, so IsProcessing does not keep reporting this document afterwards.
                    currentDocument = unit;
                    return Result.Success(ApiUtil.SerializeObject(this.ProcessDeltas(unit, deltas)));
                }
                finally
                {
                    currentDocument = null;
                }
            }
        }

        /// <summary>
        /// Stops at the first delta that throws; later deltas are not applied, and the lambda hands
        /// false to the transaction instead of true.
        /// </summary>
        internal BatchResult ProcessDeltas(IDocument unit, JArray deltas)
        {
            var result = new BatchResult();

            UndoManager.TransactionDo(unit, "canvas modifications", () =>
            {
                try
                {
                    // Shared by all deltas of this batch: DETACH_ELEMENT adds to it and
                    // ATTACH_ELEMENT takes from it. An attach must therefore follow its detach in
                    // the same batch, and anything left here at the end stays out of the tree.
                    var detachedElements = new List<IStorageObject>();

                    foreach (var delta in deltas)
                        this.ProcessDelta(unit, delta, detachedElements);

                    return true;
                }
                catch (Exception e)
                {
                    // Property setters invoked through reflection wrap their errors, so the
                    // innermost exception supplies the message the page sees.
                    if (e is TargetInvocationException te)
                        e = te.GetBaseException();

                    result.FirstError = e.Message;
                    return false;
                }
            });

            return result;
        }

        /// <summary>
        /// An unknown deltaType throws, and ProcessDeltas turns that into FirstError.
        /// </summary>
        private void ProcessDelta(IStorageObject unit, JToken delta, ICollection<IStorageObject> detachedElements)
        {
            var deltaType = (string)delta["deltaType"];

            switch (deltaType)
            {
                case "CREATE_ELEMENT_TREE":
                    this.ProcessCreateElementTree(unit, delta);
                    break;

                case "DELETE_ELEMENT":
                    this.ProcessDeleteElement(unit, delta);
                    break;

                case "ATTACH_ELEMENT":
                    this.ProcessAttachElement(unit, delta, detachedElements);
                    break;

                case "DETACH_ELEMENT":
                    this.ProcessDetachElement(unit, delta, detachedElements);
                    break;

                case "UPDATE_PROPERTY_VALUE":
                    this.ProcessUpdatePropertyValue(unit, delta); break;

                default:
                    throw new InvalidOperationException("Unsupported deltaType " + deltaType);
            }
        }

        private void ProcessCreateElementTree(IStorageObject unit, JToken delta)
        {
            var elementTree = (JObject)delta["elementTree"];

            var parent = this.GetElement(unit, (Guid)delta["parentId"]);
            var parentPropertyName = (string)delta["parentPropertyName"];
            // additionIndex is optional; null appends to a list property.
            var insertIndex = (int?)delta["additionIndex"];

            this.CreateElement(unit, elementTree, parent, parentPropertyName, insertIndex);
        }

        private void ProcessAttachElement(IStorageObject unit, JToken delta, ICollection<IStorageObject> detachedElements)
        {
            // Single requires the element to have been detached earlier in this batch. Removing it
            // from the list makes a second attach of the same ID fail.
            var element = detachedElements.Single(e => e.ID == (Guid)delta["elementId"]);
            detachedElements.Remove(element);

            var parent = this.GetElement(unit, (Guid)delta["newParentId"]);
            var parentPropertyName = (string)delta["newParentPropertyName"];
            var insertIndex = (int?)delta["newIndex"];

            this.InsertElement(element, parent, parentPropertyName, insertIndex);
        }

        private void ProcessDeleteElement(IStorageObject unit, JToken delta)
        {
            var element = this.GetElement(unit, (Guid)delta["elementId"]);

            this.RemoveElement(element);
        }

        private void ProcessDetachElement(IStorageObject unit, JToken delta, ICollection<IStorageObject> detachedElements)
        {
            // The object is kept in detachedElements before removal, so it can be reattached with
            // its ID and contents. DELETE_ELEMENT removes an element the same way but keeps
            // nothing.
            var element = this.GetElement(unit, (Guid)delta["elementId"]);

            detachedElements.Add(element);
            this.RemoveElement(element);
        }

        /// <summary>
        /// Finds which property of the container holds the element. A list loses just that item,
        /// while a single-valued property is set to null.
        /// </summary>
        private void RemoveElement(IDocumentObject element)
        {
            var container = element.GetUntypedContainer();

            var prop = this.typeCache.GetContainmentProperty(container, element);
            if (prop.IsList)
            {
                ((System.Collections.IList)prop.Property.GetValue(container)).Remove(element);
            }
            else
            {
                prop.Property.SetValue(container, null);
            }
        }

        private void CreateElement(IStorageObject unit, JObject elementTree, IStorageObject parent, string parentPropertyName, int? insertIndex)
        {
            // IDs must be new within the unit; a duplicate throws before anything is created.
            var elementID = (Guid)elementTree["$ID"];
            
            if (this.HasElement(unit, elementID))
                throw new InvalidOperationException($"Element with ID '{elementID}' already exists in unit '{unit.ID}'");

            var elementType = (string)elementTree["$Type"];
            // The $Type string must match the SdkName of exactly one model class, or Single
            // throws.
            var cachedType = this.typeCache
                .GetAllTypes()
                .Single(t => (t.Attribute as ModelClassAttribute)?.SdkName == elementType);

            var element = cachedType.CreateInstance(parent, parent.GetType());
            element.ID = elementID;
            // The element is inserted into the parent before its properties are filled. Nested
            // elements built by ProcessElementTree are thus created under an instance that is
            // already in place.
            this.InsertElement(element, parent, parentPropertyName, insertIndex);

            this.ProcessElementTree(unit, elementTree, element, cachedType);
        }

        /// <summary>
        /// Keys are applied in JSON order. Every key other than $ID and $Type must name exactly one
        /// property by SdkName, or Single throws.
        /// </summary>
        private void ProcessElementTree(IStorageObject unit, JObject elementTree, IStorageObject instance, ICachedType cachedType)
        {
            foreach (var pair in elementTree)
            {
                switch (pair.Key)
                {
                    case "$ID":
                    case "$Type":
                        continue;
                }

                var prop = cachedType.GetProperties(StoragePropertyType.All, StorageMoment.All, includeInherited: true)
                    .Single(p => p.Attribute.SdkName == pair.Key);

                if (prop.IsList)
                {
                    var children = (JArray)pair.Value;
                    var list = ((System.Collections.IList)prop.Property.GetValue(instance));
                    // The list is cleared first, so the JSON array replaces whatever the new
                    // instance started with.
                    list.Clear();

                    foreach (var child in children)
                    {
                        // Model-typed items become child elements, which CreateElement appends
                        // through InsertElement; other items are converted to plain values.
                        if (this.typeCache.HasType(prop.ElementType))
                            this.CreateElement(unit, (JObject)child, instance, prop.Attribute.SdkName, null);
                        else
                            list.Add(this.CreatePropertyValue(instance, prop, child));
                    }
                }
                else
                {
                    // checkRequired is false here, so a null for a required reference is skipped
                    // and the property keeps its initial value.
                    this.SetPropertyValue(unit, instance, prop, pair.Value, false);
                }
            }
        }

        /// <summary>
        /// For a model-typed property, a primitive one holds a reference given as the target's
        /// Guid, and a non-primitive one owns a child built from a JSON object. A null on a
        /// required reference, byte array or identifier throws when checkRequired is set and is
        /// ignored otherwise. For example, CHANGE with value null on a required reference throws
        /// "Cannot unset required property".
        /// </summary>
        private void SetPropertyValue(IStorageObject unit, IStorageObject instance, ICachedProperty prop, JToken token, bool checkRequired)
        {
            if (this.typeCache.HasType(prop.ElementType))
            {
                var isPrimitive = prop.IsPrimitive;

                if (isPrimitive && !prop.Attribute.Optional && token.Type == JTokenType.Null)
                {
                    if (checkRequired)
                        throw new ArgumentException("Cannot unset required property");

                    return;
                }

                if (token.Type == JTokenType.Null)
                {
                    prop.Property.SetValue(instance, null);
                }
                else if (isPrimitive)
                {
                    // The referenced element must already exist in the unit.
                    prop.Property.SetValue(instance, this.GetElement(unit, (Guid)token));
                }
                else
                {
                    this.CreateElement(unit, (JObject)token, instance, prop.Attribute.SdkName, null);
                }
            }
            else
            {
                var isByteArray = prop.ElementType == typeof(byte[]);
                var isIdentifier = typeof(IIdentifier).IsAssignableFrom(prop.ElementType);

                if (!prop.Attribute.Optional && token.Type == JTokenType.Null && (isByteArray || isIdentifier))
                {
                    if (checkRequired)
                        throw new ArgumentException("Cannot unset required property");

                    return;
                }
                prop.Property.SetValue(instance, this.CreatePropertyValue(instance, prop, token));
            }
        }

        /// <summary>
        /// The token must be a JValue; an object or array fails the cast. Conversion is tried in
        /// this order: string-converted types through the type cache, then enums parsed by name,
        /// then int, and otherwise the raw value.
        /// </summary>
        private object CreatePropertyValue(IStorageObject obj, ICachedProperty prop, JToken token)
        {
            if (this.typeCache.CanConvertType(prop.ElementType) && this.typeCache.GetConversionType(prop.ElementType) == ConversionType.String)
            {
                return this.typeCache.ConvertFromStorage(obj, prop.ElementType, ((JValue)token).Value);
            }

            if (prop.ElementType.IsEnum)
                return Enum.Parse(prop.ElementType, (string)((JValue)token).Value);
            
            // Json.NET keeps integer tokens as long, so 5 arrives as 5L and is narrowed here;
            // Convert.ToInt32 throws if the value exceeds the int range.
            if (prop.ElementType == typeof(int))
                return Convert.ToInt32(((JValue)token).Value);

            return ((JValue)token).Value;
        }

        /// <summary>
        /// A null index appends; a non-null index must lie in 0..Count or IList.Insert throws. A
        /// single-valued property is simply overwritten.
        /// </summary>
        private void InsertElement(IStorageObject element, IStorageObject parent, string propertyName, int? insertIndex)
        {
            var parentType = parent.GetType();
            var prop = this.typeCache.GetCachedType(parentType).GetProperties(StoragePropertyType.All, StorageMoment.All, includeInherited: true)
                .Single(p => p.Attribute.SdkName == propertyName);

            if (prop.IsList)
            {
                var list = ((System.Collections.IList)prop.Property.GetValue(parent));

                if (insertIndex != null)
                    list.Insert(insertIndex.Value, element);
                else
                    list.Add(element);

                // For list items, the element's Container property is also set to the first public
                // property of that name whose type accepts the parent. Single-valued properties
                // skip this step.
                var ownerProp = element.GetType().GetProperties().FirstOrDefault(m => m.Name == "Container" && m.PropertyType.IsInstanceOfType(parent));
                if (ownerProp != null)
                {
                    ownerProp.SetValue(element, parent);
                }
            }
            else
            {
                prop.Property.SetValue(parent, element);
            }
        }

        private void ProcessUpdatePropertyValue(IStorageObject unit, JToken delta)
        {
            var element = this.GetElement(unit, (Guid)delta["elementId"]);
            var propertyName = (string)delta["propertyName"];
            var mutator = delta["mutator"];
            var mutatorType = (string)mutator["mutatorType"];

            // Looked up on the element's runtime type, including inherited properties; the name
            // must match exactly one SdkName.
            var prop = this.typeCache.GetCachedType(element.GetType()).GetProperties(StoragePropertyType.All, StorageMoment.All, includeInherited: true)
                .Single(p => p.Attribute.SdkName == propertyName);

            switch (mutatorType)
            {
                case "CHANGE":
                    this.ProcessChangePropertyValue(unit, element, prop, mutator);
                    break;

                case "ADD":
                    this.ProcessAddPropertyValue(element, prop, mutator);
                    break;

                case "REMOVE":
                    ProcessRemovePropertyValue(element, prop, mutator);
                    break;

                default:
                    throw new ArgumentException("Invalid mutatorType " + mutatorType);
            }
        }

        private void ProcessChangePropertyValue(IStorageObject unit, IStorageObject element, ICachedProperty prop, JToken mutator)
        {
            var value = mutator["value"];
            var updateIndex = (int?)mutator["updateIndex"];

            if (prop.IsList)
            {
                // The list item at updateIndex is replaced in place; the value goes through
                // CreatePropertyValue, not SetPropertyValue.
                if (updateIndex == null)
                    throw new ArgumentException("updateIndex is required for list properties");

                ((System.Collections.IList)prop.Property.GetValue(element))[updateIndex.Value] = this.CreatePropertyValue(element, prop, value);
            }
            else
            {
                // The name property is changed through Rename instead of a direct set, and a false
                // result becomes an exception.
                if (prop.Attribute.SdkName == "name")
                {
                    if (!Rename(element, (string)value))
                        throw new ArgumentException("Could not rename element");
                }
                else
                {
                    // With checkRequired true, an attempt to clear a required reference is
                    // rejected here.
                    this.SetPropertyValue(unit, element, prop, value, true);
                }
            }
        }

        private void ProcessAddPropertyValue(IStorageObject element, ICachedProperty prop, JToken mutator)
        {
            if (!prop.IsList)
                throw new ArgumentException("Cannot add elements to non-list properties");

            var value = this.CreatePropertyValue(element, prop, mutator["value"]);
            // insertionIndex is optional; without it the value is appended.
            var insertionIndex = (int?)mutator["insertionIndex"];

            var list = ((System.Collections.IList)prop.Property.GetValue(element));
            if (insertionIndex != null)
                list.Insert(insertionIndex.Value, value);
            else
                list.Add(value);
        }


        private static void ProcessRemovePropertyValue(IStorageObject element, ICachedProperty prop, JToken mutator)
        {
            if (!prop.IsList)
                throw new ArgumentException("Cannot add elements to non-list properties");

            // removalIndex is required; a missing token fails the int cast.
            var index = (int)mutator["removalIndex"];

            var list = ((System.Collections.IList)prop.Property.GetValue(element));
            list.RemoveAt(index);
        }

        /// <summary>
        /// The first matching case wins, so a NamedDocument uses its own Rename before the
        /// INamedElement route is tried. Any other element type throws.
        /// </summary>
        private static bool Rename(IStorageObject element, string newName)
        {
            switch (element)
            {
                case NamedDocument namedElement:
                    return namedElement.Rename(ActionMode.CheckAndDo, newName);

                case INamedElement namedStorageObject:
                    return NamedElementUtil.RefactorRename(namedStorageObject, ActionMode.CheckAndDo, newName);

                default:
                    throw new ArgumentException("Renaming of " + Description.Type(element) + " is not yet supported");
            }
        }

        /// <summary>
        /// Throws when the ID is absent or appears more than once in the unit.
        /// </summary>
        private IDocumentObject GetElement(IStorageObject unit, Guid elementID)
        {
            return unit.GetAllStorageObjects<IDocumentObject>().Single(o => o.ID == elementID);
        }

        /// <summary>
        /// Unlike GetElement, this only tests presence and does not throw when the ID is absent.
        /// </summary>
        private bool HasElement(IStorageObject unit, Guid elementID)
        {
            return unit.GetAllStorageObjects<IDocumentObject>().Any(o => o.ID == elementID);
        }
    }
}

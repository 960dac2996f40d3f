/*
 * Builds the list of document status rows shown to the user by comparing a base and a new version
 * of one storage unit's object tree. Run diffs the two trees, groups the diff items by object ID,
 * then walks the new tree to report additions, moves and property changes, and finally walks the
 * base tree to report deletions. Changes below a document-level element are collected as
 * ObjectStatusItem rows under a single Modified item for the nearest selectable ancestor, labelled
 * with a readable path. The ordering of the two walks matters, because deletions can fill in rows
 * that additions already created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Forms;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.MergeLib;
using Zenranix.Modeler.MergeLib.ContentsAlgorithm.Diff;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Database;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json.Linq;
using Wintellect.PowerCollections;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class StatusDiffer
    {
        /// <summary>
        /// Object type name of a default action activity color setting; objects of this type are
        /// reported as a special "Activity default colors" row instead of a generic property path.
        /// </summary>
        private const string ACTION_ACTIVITY_DEFAULT_COLOR_TYPE = "Settings$ActionActivityDefaultColor";

        private readonly MprUnit baseUnit;
        /// <summary>
        /// Base objects keyed by ID; HandleObjectInNew uses it to find the base counterpart of each
        /// object that was not newly created.
        /// </summary>
        private readonly Dictionary<Guid, MprObject> baseDict;
        private readonly IReadOnlyDictionary<Guid, IDocumentObject> baseTypedDict;
        /// <summary>
        /// Maps each base object ID to the ID of its containing object; the root maps to its own
        /// ID, so the root is never reported as moved when its ID is unchanged.
        /// </summary>
        private readonly Dictionary<Guid, Guid> baseContainment;

        private readonly MprUnit newUnit;
        private readonly IStorageUnit container;
        /// <summary>
        /// Typed view of the new unit, built in Run and returned with the items so callers can
        /// resolve IDs without converting again.
        /// </summary>
        private IReadOnlyDictionary<Guid, IDocumentObject> newTypedDict;

        /// <summary>
        /// Result rows, recreated on every Run; FindOrCreateModifiedItem searches this list so that
        /// each focus object gets at most one Modified row.
        /// </summary>
        private List<LegacyDocumentStatusItem> items;

        /// <summary>
        /// Diff items grouped by object ID; an object whose only entry is a CreateItem or a
        /// DeleteItem counts as added or deleted, and anything else counts as present in both
        /// versions.
        /// </summary>
        private MultiDictionary<Guid, DiffItem> diffDict;

        public StatusDiffer(MprUnit baseUnit, IReadOnlyDictionary<Guid, IDocumentObject> baseTypedDict, MprUnit newUnit, IStorageUnit container)
        {
            this.baseUnit = baseUnit;
            this.baseTypedDict = baseTypedDict;
            this.newUnit = newUnit;
            this.container = container;
            // The base lookups are built once here, while the typed dictionary for the new unit is
            // only built in Run.
            this.baseDict = baseUnit.Contents.CreateDictionary();
            this.baseContainment = CreateContainmentDictionary(baseUnit.Contents);
        }

        public ValueTuple<List<LegacyDocumentStatusItem>, IReadOnlyDictionary<Guid, IDocumentObject>> Run()
        {
            items = new List<LegacyDocumentStatusItem>();
            var diffs = new Differ(this.baseUnit.Contents, this.newUnit.Contents).Diff();
            // This must exist before either walk starts, because HandleAdd, HandleChange and the
            // move checks all resolve objects through it.
            this.newTypedDict = newUnit.ToTypedDict(container);
            diffDict = diffs.ToMultiDictionary(d => d.ID);

            // The new tree is walked first so that HandleDelete can find rows that HandleAdd
            // already created under the same property path and fill in their base value.
            HandleObjectInNew(newUnit.Contents, newUnit.Contents.ID, new List<MprObject>(), false);
            HandleObjectInBase(baseUnit.Contents, new List<MprObject>());

            return ValueTuple.Create(items, this.newTypedDict);
        }

        /// <summary>
        /// Recursive pre-order walk of the new tree. containers holds the ancestors with the
        /// innermost one first, and adding is true inside a subtree whose root was already reported
        /// as added, so that its descendants are not reported again.
        /// </summary>
        private void HandleObjectInNew(MprObject newObj, Guid newContainerID, List<MprObject> containers,
                                       bool adding)
        {
            var id = newObj.ID;
            var diffItemsByID = diffDict[id];
            // Exactly one CreateItem means the object has no base counterpart; any other
            // combination means it exists in both versions and may have moved or changed.
            if (diffItemsByID.Count == 1 && diffItemsByID.First() is CreateItem)
            {
                if (!adding)
                {
                    HandleAdd(newObj, containers);
                    adding = true;
                }
            }
            else
            {
                // The object is reported as moved when its parent ID differs from the one recorded
                // in the base containment map.
                if (baseContainment[id] != newContainerID)
                {
                    items.Add(new LegacyDocumentStatusItem(newTypedDict[newObj.ID], DocumentStatusKind.Moved));
                }
                var baseObj = baseDict[id];
                // HandleChange runs only when a primitive value or a primitive list changed, so an
                // object with nothing but structural diffs produces no property rows.
                if (diffItemsByID.Any(d => d is ChangePrimitiveValueItem || d is ChangePrimitiveListItem))
                {
                    HandleChange(baseObj, newObj, containers);
                }
                AddMovesForObjectListReordering(baseObj, newObj);
            }
            // The current object is pushed as the innermost container while its children are
            // visited and popped afterwards, so containers[0] is always the direct parent.
            containers.Insert(0, newObj);
            foreach (var ch in newObj.GetContainedObjects())
            {
                HandleObjectInNew(ch, id, containers, adding);
            }
            containers.RemoveAt(0);
        }

        /// <summary>
        /// Walks the base tree to find deleted objects. A deleted object's subtree is not descended
        /// into, so only the top deleted object is reported.
        /// </summary>
        private void HandleObjectInBase(MprObject baseObj, List<MprObject> containers)
        {
            var diffItemsByID = diffDict[baseObj.ID];
            if (diffItemsByID.Count == 1 && diffItemsByID.First() is DeleteItem)
            {
                HandleDelete(baseObj, containers);
            }
            else
            {
                containers.Insert(0, baseObj);
                foreach (var ch in baseObj.GetContainedObjects())
                {
                    HandleObjectInBase(ch, containers);
                }
                containers.RemoveAt(0);
            }
        }

        /// <summary>
        /// Reports a new object. If the object is itself selectable it becomes an Added row;
        /// otherwise it becomes a row under the Modified item of its selectable ancestor, with
        /// "&lt;not present&gt;" as the old value. Added WidgetProperty objects are skipped.
        /// </summary>
        private void HandleAdd(MprObject newObj, List<MprObject> containers)
        {
            var focusObj = newTypedDict[newObj.ID];
            var item = GetSelectableElement(newObj, containers, newTypedDict, out var path);
            if (newObj == item)
            {
                items.Add(new LegacyDocumentStatusItem(focusObj, DocumentStatusKind.Added));
            }
            else if (newObj.Type != "CustomWidgets$WidgetProperty")
            {
                var modifiedItem = FindOrCreateModifiedItem(newTypedDict[item.ID]);
                if (newObj.Type == "Forms$DesignPropertyValue")
                {
                    modifiedItem.ObjectStatusItems.Add(CreateDesignPropertyObjectStatusItem(null, newObj, path));
                }
                else if (newObj.Type == "CustomWidgets$CustomWidgetType")
                {
                    AddCustomWidgetTypeObjectStatusItem(modifiedItem);
                }
                else if (newObj.Type == ACTION_ACTIVITY_DEFAULT_COLOR_TYPE)
                {
                    // An added default color has no stored base object, so LightBlue's caption is
                    // shown as the previous value.
                    var baseValue = EnumUtil.GetCaption(ActionActivityColor.LightBlue);
                    CreateDefaultActionActivityColorStatusItem(newObj, baseValue, focusObj.GetDescription(Utility.DescriptionType.Full), path, modifiedItem);
                }
                else
                {
                    var rightDesc = focusObj.GetDescription(Utility.DescriptionType.Full);
                    if (newObj.Type == "Texts$Translation")
                        rightDesc = (string) newObj.GetValue(nameof(Texts.Translation.Text));
                    modifiedItem.ObjectStatusItems.Add(new ObjectStatusItem
                    {
                        BaseValue = "<not present>",
                        NewValue = rightDesc,
                        PropertyName = RenderPath(path)
                    });
                }
            }
        }

        /// <summary>
        /// Renders a design property value for display. A null object gives "&lt;not set&gt;",
        /// DropDown gives its string value and Toggle gives "Yes" or "No"; any other type throws.
        /// With includeType, a true toggle renders as "Yes (Toggle)".
        /// </summary>
        internal static string GetDesignPropertyValue(MprObject obj, bool includeType = false)
        {
            if (obj == null)
            {
                return "<not set>";
            }

            var propertyType = (string)obj.GetValue(nameof(CustomWidgets.CustomWidgetPropertyValue.Type));
            string result;
            switch (propertyType)
            {
                case "DropDown":
                    result = (string)obj.GetValue(nameof(CustomWidgets.CustomWidgetPropertyValue.StringValue));
                    break;
                case "Toggle":
                    result = (bool)obj.GetValue(nameof(CustomWidgets.CustomWidgetPropertyValue.BooleanValue)) ? "Yes" : "No";
                    break;
                default:
                    throw new InvalidOperationException("Unknown design property type " + propertyType);
            }
            if (includeType)
            {
                result += $@" ({propertyType})";
            }
            return result;
        }

        /// <summary>
        /// Marks a custom widget type change as a version update. No concrete version values are
        /// shown.
        /// </summary>
        private static void AddCustomWidgetTypeObjectStatusItem(LegacyDocumentStatusItem item)
        {
            item.ObjectStatusItems.Add(new ObjectStatusItem
            {
                PropertyName = "Version",
                BaseValue = "Previous",
                NewValue = "Updated"
            });
        }

        /// <summary>
        /// Reports property changes of an object that exists in both versions, adding the rows to
        /// the Modified item of its selectable ancestor in the new tree.
        /// </summary>
        private void HandleChange(MprObject baseObj, MprObject newObj, List<MprObject> containers)
        {
            var item = GetSelectableElement(newObj, containers, newTypedDict, out var path);
            var modifiedItem = FindOrCreateModifiedItem(newTypedDict[item.ID]);
            if (newObj.Type == ACTION_ACTIVITY_DEFAULT_COLOR_TYPE)
            {
                // Both sides are shown through their typed descriptions, so the row compares
                // readable color names.
                var baseValue = baseTypedDict[baseObj.ID].GetDescription(Utility.DescriptionType.Full);
                IDocumentObject newValueObj = newTypedDict[newObj.ID];
                CreateDefaultActionActivityColorStatusItem(newObj, baseValue, newValueObj.GetDescription(Utility.DescriptionType.Full), path, modifiedItem);
            }
            else
            {
                // default diff
                modifiedItem.ObjectStatusItems.AddRange(CreateObjectStatusItems(baseObj, newObj, path));
            }
        }

        /// <summary>
        /// Mirror of HandleAdd for the base tree. Deleted WidgetProperty and CustomWidgetType
        /// objects are skipped; a CustomWidgetType addition is already shown as a version update.
        /// </summary>
        private void HandleDelete(MprObject baseObj, List<MprObject> containers)
        {
            var focusObj = baseTypedDict[baseObj.ID];
            var item = GetSelectableElement(baseObj, containers, baseTypedDict, out var path);
            if (baseObj == item)
            {
                items.Add(new LegacyDocumentStatusItem(focusObj, DocumentStatusKind.Deleted));
            }
            else if (baseObj.Type != "CustomWidgets$WidgetProperty" && baseObj.Type != "CustomWidgets$CustomWidgetType")
            {
                var modifiedItem = FindOrCreateModifiedItem(baseTypedDict[item.ID]);
                if (baseObj.Type == "Forms$DesignPropertyValue")
                {
                    modifiedItem.ObjectStatusItems.Add(CreateDesignPropertyObjectStatusItem(baseObj, null, path));
                }
                else if (baseObj.Type == ACTION_ACTIVITY_DEFAULT_COLOR_TYPE)
                {
                    CreateDefaultActionActivityColorStatusItem(baseObj, focusObj.GetDescription(Utility.DescriptionType.Full), "<not present>", path, modifiedItem);
                }
                else
                {
                    var baseDesc = focusObj.GetDescription(Utility.DescriptionType.Full);
                    if (baseObj.Type == "Texts$Translation")
                        baseDesc = (string)baseObj.GetValue(nameof(Texts.Translation.Text));
                    var propertyName = RenderPath(path);
                    // If an added object produced a row with the same rendered path, that row is
                    // reused by setting its base value. This way a replacement shows up as one
                    // old-to-new row instead of two.
                    var existingItem = modifiedItem.ObjectStatusItems.Find(i => i.PropertyName == propertyName);
                    if (existingItem == null)
                        modifiedItem.ObjectStatusItems.Add(new ObjectStatusItem
                        {
                            BaseValue = baseDesc,
                            NewValue = "<not present>",
                            PropertyName = propertyName
                        });
                    else
                        existingItem.BaseValue = baseDesc;
                }
            }
        }

        /// <summary>
        /// Returns the single Modified row for a focus object, creating it and appending it to
        /// items on first use. Added, Deleted and Moved rows for the same object are kept as
        /// separate entries.
        /// </summary>
        private LegacyDocumentStatusItem FindOrCreateModifiedItem(IDocumentObject focusObj)
        {
            var modifiedItem = items.Find(i => i.Object.ID == focusObj.ID && i.NewStatus == DocumentStatusKind.Modified);
            if (modifiedItem == null)
            {
                modifiedItem = new LegacyDocumentStatusItem(focusObj, DocumentStatusKind.Modified);
                items.Add(modifiedItem);
            }
            return modifiedItem;
        }

        /// <summary>
        /// Finds the element a change is reported against and the path from it down to obj. An
        /// object that is itself selectable returns itself with an empty path. Otherwise the first
        /// registered plugin that accepts obj decides. Failing that, the code climbs containers
        /// from the innermost outward and adds one segment per level, innermost first. If no
        /// selectable ancestor exists, obj is returned with an empty path, which HandleAdd and
        /// HandleDelete then treat as a top-level Added or Deleted row.
        /// </summary>
        public static MprObject GetSelectableElement(MprObject obj, List<MprObject> containers,
                                                     IReadOnlyDictionary<Guid, IDocumentObject> typedDict,
                                                     out List<string> path)
        {
            path = new List<string>();
            if (IsSelectableElement(obj))
            {
                return obj;
            }

            foreach (var plugin in DIContainer.ServiceLocator.ResolveAll<IStatusDifferPlugin>())
            {
                if (plugin.CanGetSelectableElement(obj))
                {
                    return plugin.GetSelectableElement(obj, containers, path);
                }
            }

            var curr = obj;
            var j = 0;

            var propCaption = "";
            // For translations, design property values and default colors, containers[0] is the
            // list holder. Naming starts from it and skips a level, and the caption is attached to
            // that first segment, for example "Caption (English)".
            if (obj.Type == "Texts$Translation")
            {
                var languageCode = (string)obj.GetProperty(nameof(Texts.Translation.LanguageCode)).Value;
                propCaption = " (" + Language.FromCode(languageCode).Description + ")";
                curr = containers[0];//curr = Language list
                j = 1;
            }
            if (obj.Type == "Forms$DesignPropertyValue")
            {
                var designPropKey = (string)obj.GetProperty(nameof(DesignPropertyValue.Key)).Value;
                propCaption = " (" + designPropKey + ")";
                curr = containers[0]; // containers[0] = DesignPropertyValues list
                j = 1;
            }
            if (obj.Type == ACTION_ACTIVITY_DEFAULT_COLOR_TYPE)
            {
                curr = containers[0];
                j = 1;
            }

            for (; j < containers.Count; j++)
            {
                var container = containers[j];
                var containment = GetContainmentName(container, curr, typedDict);
                if (containment != null)
                {
                    path.Add(containment + propCaption);
                }
                propCaption = "";
                if (IsSelectableElement(container))
                {
                    return container;
                }
                curr = container;
            }
            // The partial path is discarded when the climb reaches the top without finding a
            // selectable container.
            path = new List<string>();
            return obj;
        }

        /// <summary>
        /// Segments are stored innermost first, so they are reversed here: ["Caption", "Button"]
        /// renders as "Button &gt; Caption".
        /// </summary>
        public static string RenderPath(IEnumerable<string> path)
        {
            return path.Reverse().Separated(" > ");
        }

        /// <summary>
        /// Names the containee as seen from its container. A member of an object list is named by
        /// its description, or as "Name #n" with n counted from 1 for widget objects. A single
        /// object property gives its de-camel-cased name, or the raw name for widget objects. null
        /// means the containee was not found in any object property, and then that level adds no
        /// path segment.
        /// </summary>
        private static string GetContainmentName(MprObject container, MprObject containee, IReadOnlyDictionary<Guid, IDocumentObject> typedDict)
        {
            foreach (var mprProperty in container.Properties)
            {
                if (mprProperty.IsList)
                {
                    if (mprProperty.IsPrimitive) continue;
                    var list = (IList<MprObject>) mprProperty.Value;
                    var i = list.IndexOf(containee);
                    if (i >= 0)
                    {
                        string result = containee.Type == "CustomWidgets$WidgetObject"
                        ? $@"{mprProperty.Name} #{(i + 1)}"
                        : typedDict[containee.ID].GetDescription(Utility.DescriptionType.Full);
                        return result;
                    }
                }
                else
                {
                    if (mprProperty.Value == containee)
                    {
                        return containee.Type == "CustomWidgets$WidgetObject"
                        ? $@"{mprProperty.Name}"
                        : mprProperty.Name.DeCamelCase();
                    }
                }
            }
            return null;
        }

        private static bool IsSelectableElement(MprObject obj)
        {
            // Whether an object is selectable is decided by its type's metadata carrying
            // SelectableElementAttribute, not by anything stored on the object.
            return TypeCache.GetCachedType(obj.Type).CustomAttributes.Any(a => a is SelectableElementAttribute);
        }

        /// <summary>
        /// List items may have the same identity, but different indexes.
        /// This method detects that list items were moved and adds Moved status item
        /// </summary>
        /// <param name="baseObj"></param>
        /// <param name="newObj"></param>
        private void AddMovesForObjectListReordering(MprObject baseObj, MprObject newObj)
        {
            // Appearance objects are excluded from reorder detection.
            if (newObj.Type == "Forms$Appearance") return;
            var mergeableListProperties = newObj.Properties.Where(p => p.IsList && !p.IsPrimitive);
            foreach (var mergeableListProp in mergeableListProperties)
            {
                var newList = (List<MprObject>)mergeableListProp.Value;
                var newIDs = newList.ConvertAll(o => o.ID);
                var baseIDs = baseObj.GetObjects(mergeableListProp.Name).ConvertAll(o => o.ID);
                // Both ID lists are cut down to the IDs present in each, keeping their order, so
                // only relative order is compared. For base [A,B,C] and new [B,A,D] this gives
                // [B,A] against [A,B], and both A and B are reported as moved.
                newIDs.RemoveAll(mi => !baseIDs.Exists(bi => bi == mi));
                baseIDs.RemoveAll(bi => !newIDs.Exists(mi => mi == bi));
                for (var i = 0; i < newIDs.Count; i++)
                {
                    if (newIDs[i] == baseIDs[i]) continue;
                    var objectToMove = newList.Find(o => o.ID == newIDs[i]);
                    items.Add(new LegacyDocumentStatusItem(newTypedDict[objectToMove.ID], DocumentStatusKind.Moved));
                }
            }
        }

        /// <summary>
        /// Adds the default color row labelled "Activity default colors &gt; &lt;activity
        /// type&gt;"; the type comes from the object's ActionActivityType string, resolved through
        /// TypeCache and title-cased.
        /// </summary>
        private static void CreateDefaultActionActivityColorStatusItem(MprObject newOrBaseObj, string baseValue, string newValue, List<string> path, LegacyDocumentStatusItem item)
        {
            var actionActivityType = (string)newOrBaseObj.GetProperty("ActionActivityType").Value;
            var activityType = TypeCache.GetCachedType(actionActivityType).Type;
            item.ObjectStatusItems.Add(new ObjectStatusItem
            {
                BaseValue = baseValue,
                NewValue = newValue,
                PropertyName = "Activity default colors" + " > " + StringUtil.TitleCase(Description.Type(activityType))
            });
        }

        /// <summary>
        /// Produces the rows for one changed object: one row for a design property value, otherwise
        /// one row per included primitive property whose rendered base and new strings differ. The
        /// sequence is lazy and is evaluated when the caller adds it to a list.
        /// </summary>
        private static IEnumerable<ObjectStatusItem> CreateObjectStatusItems(MprObject baseObj, MprObject newObj,
                                                                             IEnumerable<string> path)
        {
            var propObj = baseObj ?? newObj; // Both should have same type
            if (propObj.Type == "Forms$DesignPropertyValue")
            {
                return new[] { CreateDesignPropertyObjectStatusItem(baseObj, newObj, path) };
            }
            else
            {
                return propObj.Properties
                    .Where(p => p.IsPrimitive)
                    .Where(p => IncludeProperty(propObj, p))
                    .Select(p => CreateObjectStatusItem(p, baseObj, newObj, path))
                    .Where(r => r.BaseValue != r.NewValue);
            }
        }

        private static ObjectStatusItem CreateDesignPropertyObjectStatusItem(MprObject baseObj, MprObject newObj,
                                                                             IEnumerable<string> path)
        {
            // The type suffix is added to both values only when both exist and their Type differs,
            // for example "Large (DropDown)" becoming "Yes (Toggle)".
            var typeChanged = baseObj != null && newObj != null &&
                              (string)baseObj.GetValue("Type") != (string)newObj.GetValue("Type");
            return new ObjectStatusItem
            {
                PropertyName = RenderPath(path.ToList()),
                BaseValue = GetDesignPropertyValue(baseObj, typeChanged),
                NewValue = GetDesignPropertyValue(newObj, typeChanged),
            };
        }

        /// <summary>
        /// The TypePointer property is excluded for widget objects, properties and values; every
        /// other property is included.
        /// </summary>
        public static bool IncludeProperty(MprObject obj, MprProperty property)
        {
            if (obj.Type == "CustomWidgets$WidgetObject"
                || obj.Type == "CustomWidgets$WidgetProperty"
                || obj.Type == "CustomWidgets$WidgetValue")
            {
                if (property.Name == nameof(CustomWidgets.WidgetObject.TypePointer))
                {
                    return false;
                }
            }
            return true;
        }

        private static ObjectStatusItem CreateObjectStatusItem(MprProperty property, MprObject baseObj,
                                                               MprObject newObj, IEnumerable<string> path)
        {
            var propName = property.Name;
            var localPath = GetLocalPath(path, baseObj, propName);
            var result = new ObjectStatusItem
            {
                PropertyName = RenderPath(localPath),
                BaseValue = ShowPropertyValue(baseObj, propName),
                NewValue = ShowPropertyValue(newObj, propName),
                IsPurelyVisual = property.IsMergeable && property.IsPrimitive && !property.IsList,
            };
            return result;
        }

        /// <summary>
        ///     This method customizes the path (for different objects) for showing in the
        ///     document status window.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="obj">
        ///     Used to determine type of the object that contains the property
        /// </param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public static IEnumerable<string> GetLocalPath(IEnumerable<string> path, MprObject obj, string propertyName)
        {
            // skip property for widgets and translation items
            var result = path.ToList();
            // && binds tighter than ||, so WidgetValue skips the property segment for every
            // property, while Translation skips it only for Text.
            if (obj.Type == "CustomWidgets$WidgetValue" || obj.Type == "Texts$Translation" && propertyName == nameof(Translation.Text))
            {
                return result;
            }
            // Inserting at index 0 puts the property name in the innermost position, so it renders
            // as the last segment after RenderPath reverses the list.
            result.Insert(0, StringUtil.DeCamelCase(propertyName));
            return result;
        }

        /// <summary>
        /// Renders a property as text: a scalar through ToString, and a list as its elements'
        /// strings joined with commas.
        /// </summary>
        private static string ShowPropertyValue(MprObject obj, string propertyName)
        {
            var property = obj.GetProperty(propertyName);
            var val = property.Value;
            if (!property.IsList)
            {
                return val.ToString();
            }
            return Utility.EnumerableUtil.CommaSeparated(((List<object>)val).Select(v => v.ToString()));
        }

        /// <summary>
        /// Maps every object ID in the tree to its parent's ID, with the root mapping to itself.
        /// Dictionary.Add throws if an ID occurs twice in the tree.
        /// </summary>
        private static Dictionary<Guid, Guid> CreateContainmentDictionary(MprObject obj)
        {
            var result = new Dictionary<Guid, Guid>();
            DoCreateContainmentDictionary(obj, obj.ID, result);
            return result;
        }

        private static void DoCreateContainmentDictionary(MprObject obj, Guid containerID, Dictionary<Guid, Guid> dictionary)
        {
            dictionary.Add(obj.ID, containerID);
            foreach (var child in obj.GetContainedObjects())
            {
                DoCreateContainmentDictionary(child, obj.ID, dictionary);
            }
        }
    }
}

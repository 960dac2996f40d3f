/*
 * Turns the contents conflicts recorded on the mine unit into status items for a three-way view of
 * base, head and mine versions. The constructor indexes each unit's contents by ID. Run then walks
 * the base tree depth first, and after that the head tree for objects that are present in head and
 * mine but absent from base. For each object with conflicts, the nearest selectable element found
 * by StatusDiffer decides whether the conflict becomes its own item or is grouped under an item
 * for that element. Each item carries per-property rows built from the versions that overrode the
 * object, rendered as display strings.
 */
namespace Zenranix.Modeler.VersionControl.Status
{
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Storage.Mpr;
    using Zenranix.Modeler.Utility;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class StatusConflicter
    {
        private readonly MprUnit baseUnit;
        /// <summary>
        /// ID lookups over the whole base contents, used to find the object sharing an ID in each
        /// version; headDict and mineDict serve the same role for their units.
        /// </summary>
        private readonly Dictionary<Guid, MprObject> baseDict;
        private readonly IReadOnlyDictionary<Guid, IDocumentObject> baseTypedDict;

        private readonly MprUnit headUnit;
        private readonly Dictionary<Guid, MprObject> headDict;
        private readonly IReadOnlyDictionary<Guid, IDocumentObject> headTypedDict;

        private readonly Dictionary<Guid, MprObject> mineDict;
        private readonly IReadOnlyDictionary<Guid, IDocumentObject> mineTypedDict;

        /// <summary>
        /// Conflicts are read only from the mine unit, and each one is matched to an object by its
        /// ID.
        /// </summary>
        private readonly List<ContentsConflictItem> allConflicts;

        /// <summary>
        /// Replaced on every Run call, so items from an earlier run are not carried over.
        /// </summary>
        private List<LegacyDocumentStatusItem> items;

        public StatusConflicter(MprUnit baseUnit, IReadOnlyDictionary<Guid, IDocumentObject> baseTypedDict, MprUnit headUnit, IReadOnlyDictionary<Guid, IDocumentObject> headTypedDict, MprUnit mineUnit, IReadOnlyDictionary<Guid, IDocumentObject> mineTypedDict)
        {
            this.baseUnit = baseUnit;
            this.baseTypedDict = baseTypedDict;
            this.baseDict = baseUnit.Contents.CreateDictionary();
            this.headUnit = headUnit;
            this.headTypedDict = headTypedDict;
            this.headDict = headUnit.Contents.CreateDictionary();
            this.mineTypedDict = mineTypedDict;
            this.mineDict = mineUnit.Contents.CreateDictionary();
            this.allConflicts = mineUnit.ContentsConflicts;
        }

        public List<LegacyDocumentStatusItem> Run()
        {
            this.items = new List<LegacyDocumentStatusItem>();

            // The base walk goes first and handles every conflict on an object that exists in
            // base. The head walk then adds only objects created on both sides.
            HandleObjectInBase(this.baseUnit.Contents, new List<MprObject>());
            HandleCommonCreates(this.headUnit.Contents, new List<MprObject>());

            return this.items;
        }

        private void HandleObjectInBase(MprObject baseObj, List<MprObject> containers)
        {
            HandleBaseConflicts(baseObj, containers);

            // The current object is put at the front so containers lists the nearest container
            // first. It is removed after its children so that siblings see the same list.
            containers.Insert(0, baseObj);
            foreach (var contained in baseObj.GetContainedObjects())
            {
                HandleObjectInBase(contained, containers);
            }
            containers.RemoveAt(0);
        }

        private void HandleBaseConflicts(MprObject baseObj, List<MprObject> containers)
        {
            var objectId = baseObj.ID;

            // Linear scan over all conflicts. An object can have several conflicts, and each one
            // produces its own rows.
            var conflicts = this.allConflicts.FindAll(c => c.ID == objectId);
            if (conflicts.Count == 0)
                return;

            List<string> path;
            var focusObj = StatusDiffer.GetSelectableElement(baseObj, containers, this.baseTypedDict, out path);

            var headObj = DictionaryUtil.GetOrDefault(this.headDict, objectId);
            var mineObj = DictionaryUtil.GetOrDefault(this.mineDict, objectId);

            foreach (var conflict in conflicts)
            {
                // When the object is itself selectable, each conflict gets a new item whose
                // statuses come from its modification kinds. Otherwise the rows are merged into a
                // shared item for the selectable ancestor.
                if (baseObj == focusObj)
                {
                    this.items.Add(new LegacyDocumentStatusItem(this.baseTypedDict[baseObj.ID], GetStatus(conflict.HeadModification), GetStatus(conflict.MineModification), CreateObjectStatusItems(conflict, baseObj, headObj, mineObj, path)));
                }
                else
                {
                    var focusHeadObj = DictionaryUtil.GetOrDefault(this.headDict, focusObj.ID);
                    var focusMineObj = DictionaryUtil.GetOrDefault(this.mineDict, focusObj.ID);

                    // The ancestor is marked Deleted on a side where its ID is missing, and
                    // Modified otherwise.
                    var item = FindOrCreateItem(this.baseTypedDict[focusObj.ID], focusHeadObj == null, focusMineObj == null);

                    item.ObjectStatusItems.AddRange(CreateObjectStatusItems(conflict, baseObj, headObj, mineObj, path));
                }
            }
        }

        private void HandleCommonCreates(MprObject headObj, List<MprObject> containers)
        {
            HandleCommonCreateConflicts(headObj, containers);

            containers.Insert(0, headObj);
            foreach (var contained in headObj.GetContainedObjects())
            {
                HandleCommonCreates(contained, containers);
            }
            containers.RemoveAt(0);
        }

        private void HandleCommonCreateConflicts(MprObject headObj, List<MprObject> containers)
        {
            // is common removed; Base DOM will be handled in Base Objects

            // is common create
            if (this.baseDict.ContainsKey(headObj.ID) || !this.mineDict.ContainsKey(headObj.ID))
                return;

            var headObjID = headObj.ID;

            var conflicts = this.allConflicts.FindAll(c => c.ID == headObjID);
            if (conflicts.Count == 0)
                return;

            List<string> path;
            var focusObj = StatusDiffer.GetSelectableElement(headObj, containers, this.headTypedDict, out path);

            var mineObj = DictionaryUtil.GetOrDefault(this.mineDict, headObj.ID);

            foreach (var conflict in conflicts)
            {
                if (headObj == focusObj)
                {
                    // Base is passed as null, so the base column of every row shows "<not
                    // present>".
                    this.items.Add(new LegacyDocumentStatusItem(this.headTypedDict[headObj.ID], GetStatus(conflict.HeadModification), GetStatus(conflict.MineModification), CreateObjectStatusItems(conflict, null, headObj, mineObj, path)));
                }
                else
                {
                    var focusHeadObj = DictionaryUtil.GetOrDefault(this.headDict, focusObj.ID);
                    var focusMineObj = DictionaryUtil.GetOrDefault(this.mineDict, focusObj.ID);

                    var item = FindOrCreateItem(this.headTypedDict[focusObj.ID], focusHeadObj == null, focusMineObj == null);

                    item.ObjectStatusItems.AddRange(CreateObjectStatusItems(conflict, null, headObj, mineObj, path));
                }
            }
        }

        private LegacyDocumentStatusItem FindOrCreateItem(IDocumentObject focusObj, bool headObjDeleted, bool mineObjDeleted)
        {
            var headStatus = headObjDeleted ? DocumentStatusKind.Deleted : DocumentStatusKind.Modified;
            var mineStatus = mineObjDeleted ? DocumentStatusKind.Deleted : DocumentStatusKind.Modified;

            // An item is reused only when the ID and both statuses match. The same ancestor can
            // therefore appear twice, for example once as Modified/Modified and once as
            // Modified/Deleted.
            var item = this.items.Find(i => i.Object.ID == focusObj.ID && i.HeadStatus == headStatus && i.MineStatus == mineStatus);

            if (item == null)
            {
                item = new LegacyDocumentStatusItem(focusObj, headStatus, mineStatus);
                this.items.Add(item);
            }

            return item;
        }

        private static DocumentStatusKind GetStatus(ModificationType modificationType)
        {
            // Overridden maps to Modified. Any kind not listed here maps to None.
            switch (modificationType)
            {
                case ModificationType.Overridden:
                    return DocumentStatusKind.Modified;
                case ModificationType.Moved:
                    return DocumentStatusKind.Moved;
                case ModificationType.Deleted:
                    return DocumentStatusKind.Deleted;
                case ModificationType.Used:
                    return DocumentStatusKind.Used;
                default:
                    return DocumentStatusKind.None;
            }
        }

        private IEnumerable<ObjectStatusItem> CreateObjectStatusItems(ContentsConflictItem item, MprObject baseObj, MprObject headObj, MprObject mineObj, IEnumerable<string> path)
        {
            // Only a side that overrode the object contributes values. A moved, deleted or used
            // side is treated as absent and shows "<not present>".
            if (item.HeadModification != ModificationType.Overridden)
            {
                headObj = null;
            }
            if (item.MineModification != ModificationType.Overridden)
            {
                mineObj = null;
            }

            // Example: head Moved and mine Deleted leaves both sides null, so no rows are
            // produced.
            if (headObj == null && mineObj == null)
                return Enumerable.Empty<ObjectStatusItem>();

            // this is a pretty hacky solution, but it ensures that storybook previews work with conflicts
            // normally, design properties are primitive and don't reach this code
            // but with story book previews, design properties are custom widget objects
            var exampleObj = baseObj ?? headObj ?? mineObj;
            if (exampleObj.Type == "Forms$DesignPropertyValue")
            {
                var statusItem = CreateDesignPropertyObjectStatusItem(baseObj, headObj, mineObj, path);
                return new[] { statusItem };
            }

            // Rows are kept only where an overriding side differs from base. For example, base
            // "A", head "B" and mine not overriding keeps the row on head's change alone. The
            // query is lazy and reads headObj and mineObj as nulled above.
            return exampleObj.Properties
                .Where(p => exampleObj.Type != "Texts$Translation" || p.Name != "LanguageCode")
                .Where(p => IncludeProperty(exampleObj, p))
                .Select(p => CreateObjectStatusItem(p, baseObj, headObj, mineObj, path))
                .Where(r => (headObj != null && r.BaseValue != r.HeadValue) ||
                            (mineObj != null && r.BaseValue != r.MineValue));
        }

        private static ObjectStatusItem CreateDesignPropertyObjectStatusItem(MprObject baseObj, MprObject headObj, MprObject mineObj, IEnumerable<string> path)
        {
            // addKind is true when the non-null versions hold more than one distinct "Type" value,
            // for example when base and head agree but mine differs.
            var addKind = EnumerableUtil.ToSet(new[] { baseObj, headObj, mineObj }.Where(o => o != null).Select(o => (string)o.GetValue("Type"))).Count > 1;
            var statusItem = new ObjectStatusItem
            {
                PropertyName = StatusDiffer.RenderPath(path),
                BaseValue = StatusDiffer.GetDesignPropertyValue(baseObj, addKind),
                HeadValue = StatusDiffer.GetDesignPropertyValue(headObj, addKind),
                MineValue = StatusDiffer.GetDesignPropertyValue(mineObj, addKind)
            };
            return statusItem;
        }

        private static bool IncludeProperty(MprObject mprObject, MprProperty mprProperty)
        {
            // this is an extra check over and above the actual status
            // which preserves UI behavior during merge, where we don't want to include the Properties property of widgets
            // by design, these always mismatch during build, but we don't need/want them in the merge UI
            // they should be hidden from merging anyway.
            if (!StatusDiffer.IncludeProperty(mprObject, mprProperty))
                return false;
            if (mprObject.Type == "CustomWidgets$WidgetObject" && mprProperty.Name == "Properties")
                return false;
            return true;
        }

        private ObjectStatusItem CreateObjectStatusItem(MprProperty property, MprObject baseObj, MprObject headObj, MprObject mineObj, IEnumerable<string> path)
        {
            // A fresh numbering per property, shared by the base, head and mine columns so that
            // the same list element carries the same number in each.
            var objectNrs = new Dictionary<Guid, int>();
            // The type reference of a custom widget is shown as a version flag instead of being
            // described.
            if ((baseObj ?? headObj ?? mineObj).Type == "CustomWidgets$CustomWidget" && property.Name == "Type")
            {
                return CreateCustomWidgetTypeObjectStatusItem(baseObj, headObj, mineObj);
            }

            return new ObjectStatusItem
            {
                PropertyName = StatusDiffer.RenderPath(StatusDiffer.GetLocalPath(path, baseObj ?? headObj ?? mineObj, property.Name)),
                BaseValue = ShowPropertyValue(baseObj, property.Name, objectNrs, this.baseTypedDict),
                HeadValue = ShowPropertyValue(headObj, property.Name, objectNrs, this.headTypedDict),
                MineValue = ShowPropertyValue(mineObj, property.Name, objectNrs, this.mineTypedDict),
                IsPurelyVisual = property.IsMergeable && property.IsPrimitive && !property.IsList
            };
        }

        private static ObjectStatusItem CreateCustomWidgetTypeObjectStatusItem(MprObject baseObj, MprObject headObj, MprObject mineObj)
        {
            var widgetTypeBase = (MprObject)baseObj?.GetProperty("Type").Value;
            var widgetTypeHead = (MprObject)headObj?.GetProperty("Type").Value;
            var widgetTypeMine = (MprObject)mineObj?.GetProperty("Type").Value;
            // True when head has a widget type whose ID differs from base's, or when base has
            // none; the row then reads "Updated". The base column is always "Previous".
            var isSameHead = widgetTypeHead != null && widgetTypeBase?.ID != widgetTypeHead.ID;
            var isSameMine = widgetTypeMine != null && widgetTypeBase?.ID != widgetTypeMine.ID;
            return new ObjectStatusItem
            {
                PropertyName = "Version",
                BaseValue = "Previous",
                HeadValue = isSameHead ? "Updated" : "Previous",
                MineValue = isSameMine ? "Updated" : "Previous"
            };
        }

        private static string ShowPropertyValue(MprObject obj, string propertyName, Dictionary<Guid, int> objectNrs, IReadOnlyDictionary<Guid, IDocumentObject> typedDict)
        {
            // Absent versions, including those nulled for not overriding, print as "<not
            // present>".
            if (obj == null)
            {
                return "<not present>";
            }

            // order important
            var prop = obj.GetProperty(propertyName);
            var value = prop.Value;
            if (prop.IsPrimitive)
            {
                if (!prop.IsList)
                {
                    return value.ToString();
                }

                return EnumerableUtil.CommaSeparated(((List<object>)value).Select(v => v.ToString()));
            }

            if (!prop.IsList)
            {
                // A referenced object is described through the typed dictionary of the same
                // version, which must hold its ID or the indexer throws.
                var valueObject = value == null ? null : typedDict[((MprObject)value).ID];
                return ShowObjectValue(valueObject);
            }

            // not performing aggregation for now
            return ShowObjectListValue((List<MprObject>)value, objectNrs, typedDict);
        }

        private static string ShowObjectListValue(IEnumerable<MprObject> objects, Dictionary<Guid, int> objectNrs, IReadOnlyDictionary<Guid, IDocumentObject> typedDict)
        {
            var sl = new List<string>();
            // Numbering continues after the highest number already given. Example: base list [A,
            // B] gives A=1 and B=2; head list [B, C] then keeps B=2 and gives C=3, printing "2. …"
            // and "3. …" on separate lines.
            var nextNr = objectNrs.Count == 0 ? 1 : objectNrs.Values.Max() + 1;
            foreach (var e in objects)
            {
                var nr = DictionaryUtil.GetOrCreate(objectNrs, e.ID, () => nextNr++);
                var value = nr + ". " + ShowObjectValue(typedDict[e.ID]);

                sl.Add(value);
            }

            return EnumerableUtil.NewlineSeparated(sl);
        }

        private static string ShowObjectValue(IDocumentObject obj)
        {
            // A null object, such as an empty reference, prints as "<not present>".
            return obj?.GetDescription(DescriptionType.Detailed) ?? "<not present>";
        }
    }
}

/*
 * Compares a base and a new revision of one MPR unit and turns the differences into document
 * status items that a reader can follow. Run diffs the two object trees with Differ and indexes
 * the diff items by object ID. It walks the new tree top-down to report additions, moves, property
 * changes and list reorderings, then walks the base tree to report deletions. Each change is
 * attached to the nearest containing selectable element, with a path of containment names down to
 * the changed object. All findings go into one shared items list, so both walks add to the same
 * Modified entry of an element.
 */
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.MergeLib.ContentsAlgorithm.Diff;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using System;
using System.Collections.Generic;
using System.Linq;
using Wintellect.PowerCollections;
using Resources = Zenranix.Modeler.VersionControl.Api.Properties.Resources;

namespace Zenranix.Modeler.VersionControl.Status
{
	/// <summary>
	/// Describes the differences between two MPR unit revisions in terms of readable <see cref="LegacyDocumentStatusItem"/>'s.
	/// </summary>
	public class StatusDiffer
	{
		private readonly MprUnit baseUnit;
		/// <summary>
		/// Base objects by ID, used to look up the base counterpart of any object in the new tree
		/// that is not newly created.
		/// </summary>
		private readonly Dictionary<Guid, MprObject> baseDict;
		private readonly IReadOnlyDictionary<Guid, IDocumentObject> baseTypedDict;
		/// <summary>
		/// Maps each base object ID to the ID of its direct container; the root maps to its own ID.
		/// </summary>
		private readonly Dictionary<Guid, Guid> baseContainment;
		private readonly MprUnit newUnit;
		private readonly IStorageUnit container;
		/// <summary>
		/// Set by Run before either walk starts, because the Handle methods read it.
		/// </summary>
		private IReadOnlyDictionary<Guid, IDocumentObject> newTypedDict;
		private List<LegacyDocumentStatusItem> items;
		/// <summary>
		/// Diff items grouped by object ID; exactly one CreateItem marks a new object and exactly
		/// one DeleteItem marks a removed one.
		/// </summary>
		private MultiDictionary<Guid, DiffItem> diffDict;

		private const string ACTION_ACTIVITY_DEFAULT_COLOR_TYPE = "Settings$ActionActivityDefaultColor";

		public StatusDiffer(MprUnit baseUnit, IReadOnlyDictionary<Guid, IDocumentObject> baseTypedDict, MprUnit newUnit, IStorageUnit container)
		{
			this.baseUnit = baseUnit;
			this.baseTypedDict = baseTypedDict;
			this.newUnit = newUnit;
			this.container = container;

			// Built once per instance, so every call to Run compares against the same base
			// indexes.
			baseDict = baseUnit.Contents.CreateDictionary();
			baseContainment = CreateContainmentDictionary(baseUnit.Contents);
		}

		public (List<LegacyDocumentStatusItem>, IReadOnlyDictionary<Guid, IDocumentObject>) Run()
		{
			// Reset on each Run, so results from an earlier call are not carried over.
			items = new List<LegacyDocumentStatusItem>();

			List<DiffItem> diffs = new Differ(baseUnit.Contents, newUnit.Contents).Diff();
			newTypedDict = newUnit.ToTypedDict(container);
			diffDict = diffs.ToMultiDictionary(d => d.ID);

			// The root is passed with its own ID as container, matching how the base root maps to
			// itself, so an unchanged root is not reported as moved.
			HandleObjectInNew(newUnit.Contents, newUnit.Contents.ID, new List<MprObject>(), false);
			// The new tree must be walked first: HandleDelete fills in the base value of a row
			// that HandleAdd already created for the same path.
			HandleObjectInBase(baseUnit.Contents, new List<MprObject>());

			return (items, newTypedDict);
		}

		/// <summary>
		/// Once an object is reported as created, adding stays true for its subtree, so created
		/// descendants are not reported one by one.
		/// </summary>
		private void HandleObjectInNew(MprObject newObj, Guid newContainerID, List<MprObject> containers, bool adding)
		{
			Guid id = newObj.ID;
			ICollection<DiffItem> node = diffDict[id];
			if (node.Count == 1 && node.First() is CreateItem)
			{
				if (!adding)
				{
					HandleAdd(newObj, containers);
					adding = true;
				}
			}
			else
			{
				// A different container ID means the object was moved, for example from container
				// A in the base to container B in the new revision.
				if (baseContainment[id] != newContainerID)
				{
					items.Add(new LegacyDocumentStatusItem(newTypedDict[newObj.ID], DocumentStatusKind.Moved));
				}

				MprObject baseObj = baseDict[id];
				// Only changes to primitive values produce property rows; changes to contained
				// objects are reached by the recursion below.
				if (node.Any(d => d is ChangePrimitiveValueItem || d is ChangePrimitiveListItem))
				{
					HandleChange(baseObj, newObj, containers);
				}
				AddMovesForObjectListReordering(baseObj, newObj);
			}

			// containers works as a stack with the nearest container at index 0; it is pushed
			// before recursing and popped after, so siblings see the same chain.
			containers.Insert(0, newObj);
			foreach (var containee in newObj.GetContainedObjects())
			{
				HandleObjectInNew(containee, id, containers, adding);
			}
			containers.RemoveAt(0);
		}

		private void HandleObjectInBase(MprObject baseObj, List<MprObject> containers)
		{
			ICollection<DiffItem> node = diffDict[baseObj.ID];
			// A deleted object is reported once and its subtree is not walked, so deleted
			// descendants do not get rows of their own.
			if (node.Count == 1 && node.First() is DeleteItem)
			{
				HandleDelete(baseObj, containers);
			}
			else
			{
				containers.Insert(0, baseObj);
				foreach (var containee in baseObj.GetContainedObjects())
				{
					HandleObjectInBase(containee, containers);
				}
				containers.RemoveAt(0);
			}
		}

		/// <summary>
		/// A selectable object that was added becomes an Added item; anything else becomes a row on
		/// the Modified item of its enclosing selectable element.
		/// </summary>
		private void HandleAdd(MprObject newObj, List<MprObject> containers)
		{
			List<string> path;
			IStorageObject stObj = newTypedDict[newObj.ID];
			MprObject selectableEl = GetSelectableElement(newObj, containers, newTypedDict, out path);

			if (newObj == selectableEl)
			{
				items.Add(new LegacyDocumentStatusItem(stObj, DocumentStatusKind.Added));
			}
			else
			{
				if (newObj.Type == "CustomWidgets$WidgetProperty")
				{
					// Do not show individual properties when mx build generated them for the first time
					return;
				}

				LegacyDocumentStatusItem item = FindOrCreateModifiedItem(newTypedDict[selectableEl.ID]);
				if (newObj.Type == "Forms$DesignPropertyValue")
				{
					// New Design Property
					item.ObjectStatusItems.Add(CreateDesignPropertyObjectStatusItem(null, newObj, path));
				}
				else if (newObj.Type == "CustomWidgets$CustomWidgetType")
				{
					AddCustomWidgetTypeObjectStatusItem(item);
				}
				else if (newObj.Type == ACTION_ACTIVITY_DEFAULT_COLOR_TYPE)
				{
					// A new default color setting is reported as a change from the LightBlue
					// caption to the new value.
					string baseValue = EnumUtil.GetCaption(ActionActivityColor.LightBlue);
					CreateDefaultActionActivityColorStatusItem(newObj, baseValue, stObj.TypeAndName(false, true), item);
				}
				else
				{
					string value = stObj.TypeAndName(false, true);
					if (newObj.Type == "Texts$Translation")
					{
						// For a translation the row shows the translated text instead of its type
						// and name.
						value = newObj.GetValue<string>("Text");
					}
					item.ObjectStatusItems.Add(new ObjectStatusItem
					{
						BaseValue = Resources.PropertyValueNotPresent,
						NewValue = value,
						PropertyName = RenderPath(path),
					});
				}
			}
		}

		/// <summary>
		/// Returns "&lt;not set&gt;" for null, the string value for DropDown, and a localized yes
		/// or no for Toggle; any other type throws InvalidOperationException. With includeType set,
		/// the type is appended, e.g. "Large (DropDown)".
		/// </summary>
		internal static string GetDesignPropertyValue(MprObject obj, bool includeType = false)
		{
			if (obj == null)
			{
				return "<not set>";
			}

			string type = obj.GetValue<string>("Type");
			string value;
			switch (type)
			{
				case "DropDown":
					value = obj.GetValue<string>("StringValue");
					break;
				case "Toggle":
					value = (string)obj.GetValue<bool>("BooleanValue").ToYesNoLocalizableString();
					break;
				default:
					throw new InvalidOperationException("Unknown design property type " + type);
			}

			if (includeType)
			{
				value += " (" + type + ")";
			}
			return value;
		}

		/// <summary>
		/// Only fixed placeholder texts are shown; no actual version values are read.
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

		private void HandleChange(MprObject baseObj, MprObject newObj, List<MprObject> containers)
		{
			List<string> path;
			MprObject selectableEl = GetSelectableElement(newObj, containers, newTypedDict, out path);
			LegacyDocumentStatusItem item = FindOrCreateModifiedItem(newTypedDict[selectableEl.ID]);

			// Default color settings are shown as the type and name of the whole setting in each
			// revision, not as separate property rows.
			if (newObj.Type == ACTION_ACTIVITY_DEFAULT_COLOR_TYPE)
			{
				IStorageObject baseStObj = baseTypedDict[baseObj.ID];
				IStorageObject newStObj = newTypedDict[newObj.ID];
				CreateDefaultActionActivityColorStatusItem(newObj, baseStObj.TypeAndName(false, true), newStObj.TypeAndName(false, true), item);
			}
			else
			{
				item.ObjectStatusItems.AddRange(CreateObjectStatusItems(baseObj, newObj, path));
			}
		}

		/// <summary>
		/// Works like HandleAdd, but against the base dictionary. Removing a widget type or a
		/// widget property adds nothing.
		/// </summary>
		private void HandleDelete(MprObject baseObj, List<MprObject> containers)
		{
			List<string> path;
			IStorageObject stObj = baseTypedDict[baseObj.ID];
			MprObject selectableEl = GetSelectableElement(baseObj, containers, baseTypedDict, out path);

			if (baseObj == selectableEl)
			{
				items.Add(new LegacyDocumentStatusItem(stObj, DocumentStatusKind.Deleted));
			}
			else
			{
				if (baseObj.Type == "CustomWidgets$WidgetProperty")
				{
					// Do not show individual properties when mx build removed them
					return;
				}
				else if (baseObj.Type == "CustomWidgets$CustomWidgetType")
				{
					// Do not show anything upon removal because ctw document was removed
					return;
				}

				LegacyDocumentStatusItem item = FindOrCreateModifiedItem(baseTypedDict[selectableEl.ID]);
				if (baseObj.Type == "Forms$DesignPropertyValue")
				{
					// Removed Design Property
					item.ObjectStatusItems.Add(CreateDesignPropertyObjectStatusItem(baseObj, null, path));
				}
				else if (baseObj.Type == ACTION_ACTIVITY_DEFAULT_COLOR_TYPE)
				{
					CreateDefaultActionActivityColorStatusItem(baseObj, stObj.TypeAndName(false, true), Resources.PropertyValueNotPresent, item);
				}
				else
				{
					var baseValue = stObj.TypeAndName(false, true);
					if (baseObj.Type == "Texts$Translation")
					{
						baseValue = baseObj.GetValue<string>("Text");
					}

					string propertyName = RenderPath(path);
					// If the new walk already produced a row with this path, for example when an
					// object was replaced in the same spot, only its base value is filled in.
					ObjectStatusItem existingItem = item.ObjectStatusItems.Find(i => i.PropertyName == propertyName);
					if (existingItem == null)
					{
						item.ObjectStatusItems.Add(new ObjectStatusItem
						{
							BaseValue = baseValue,
							NewValue = Resources.PropertyValueNotPresent,
							PropertyName = propertyName
						});
					}
					else
					{
						existingItem.BaseValue = baseValue;
					}
				}
			}
		}

		/// <summary>
		/// Keeps at most one Modified item per storage object ID. Added, Deleted and Moved items
		/// for the same ID are kept apart.
		/// </summary>
		private LegacyDocumentStatusItem FindOrCreateModifiedItem(IStorageObject focusObj)
		{
			LegacyDocumentStatusItem item = items.Find(i => i.Object.ID == focusObj.ID && i.NewStatus == DocumentStatusKind.Modified);
			if (item == null)
			{
				item = new LegacyDocumentStatusItem(focusObj, DocumentStatusKind.Modified);
				items.Add(item);
			}

			return item;
		}

		/// <summary>
		/// Returns the object itself if it is selectable, otherwise asks the first plugin that
		/// accepts it, otherwise walks up the containers. path collects containment names
		/// innermost-first. If no selectable container is found, the object itself is returned with
		/// an empty path.
		/// </summary>
		public static MprObject GetSelectableElement(MprObject obj, List<MprObject> containers, IReadOnlyDictionary<Guid, IDocumentObject> typedDict, out List<string> path)
		{
			path = new List<string>();
			if (IsSelectableElement(obj))
			{
				return obj;
			}

			IStatusDifferPlugin plugin = ServiceLocator.ObsoleteResolveAll<IStatusDifferPlugin>().FirstOrDefault(p => p.CanGetSelectableElement(obj));
			if (plugin != null)
			{
				return plugin.GetSelectableElement(obj, containers, path);
			}

			MprObject focusObj = obj;
			int containerIndex = 0;
			string pathSuffix = "";

			// Translations, design property values and default color settings skip their own slot
			// and start at the direct container. The first two also tag the first path segment
			// with the language description or the property key.
			if (obj.Type == "Texts$Translation")
			{
				String languageCode = (String) obj.GetProperty("LanguageCode").Value;
				pathSuffix = " (" + Language.FromCode(languageCode).Description + ")";

				focusObj = containers[0];
				containerIndex = 1;
			}

			if (obj.Type == "Forms$DesignPropertyValue")
			{
				string key = (String)obj.GetProperty("Key").Value;
				pathSuffix = " (" + key + ")";
				focusObj = containers[0];
				containerIndex = 1;
			}

			if (obj.Type == ACTION_ACTIVITY_DEFAULT_COLOR_TYPE)
			{
				focusObj = containers[0];
				containerIndex = 1;
			}

			while (containerIndex < containers.Count)
			{
				MprObject container = containers[containerIndex];

				string containmentName = GetContainmentName(container, focusObj, typedDict);
				if (containmentName != null)
				{
					path.Add(containmentName + pathSuffix);
				}
				// The suffix is cleared after the first step, so only the innermost segment
				// carries it.
				pathSuffix = "";

				if (IsSelectableElement(container))
				{
					return container;
				}

				focusObj = container;
				containerIndex++;
			}

			path = new List<string>();
			return obj;
		}

		/// <summary>
		/// Paths are stored innermost-first, so ["B", "A"] renders as "A &gt; B".
		/// </summary>
		public static string RenderPath(IEnumerable<string> path)
		{
			return path.Reverse().Separated(" > ");
		}

		/// <summary>
		/// Searches the container's properties for the one that holds the containee. In a list,
		/// widget objects get a 1-based position (index 2 gives "Items #3") and others their type
		/// and name. For a single reference the property name is used, de-camel-cased except for
		/// widget objects. Returns null if nothing matches, and then no segment is added.
		/// </summary>
		private static string GetContainmentName(MprObject container, MprObject containee, IReadOnlyDictionary<Guid, IDocumentObject> typedDict)
		{
			foreach (MprProperty property in container.Properties)
			{
				if (property.IsList && !property.IsPrimitive)
				{
					var list = (IList<MprObject>) property.Value;
					int index = list.IndexOf(containee);
					if (index >= 0)
					{
						string itemDescription = containee.Type == "CustomWidgets$WidgetObject" ? $"{property.Name} #{index + 1}" : typedDict[containee.ID].TypeAndName(false, true);
						return itemDescription;
					}
				} 
				else if (property.Value == containee)
				{
					return (containee.Type == "CustomWidgets$WidgetObject") ? property.Name : property.Name.DeCamelCase(false);
				}
			}

			return null;
		}

		private static bool IsSelectableElement(MprObject obj)
		{
			// An object is selectable when the type cached for its MPR type carries
			// SelectableElementAttribute.
			return Database.TypeCache.GetCachedType(obj.Type).CustomAttributes.Any(a => a is SelectableElementAttribute);
		}

		/// <summary>
		/// Only IDs present in both revisions are compared position by position. For base [A,B,C]
		/// and new [B,A,D], the common lists are [B,A] and [A,B]; both positions differ, so B and A
		/// are each reported as Moved.
		/// </summary>
		private void AddMovesForObjectListReordering(MprObject baseObj, MprObject newObj)
		{
			if (newObj.Type == "Forms$Appearance")
			{
				// Ignore list reordering in appearance objects, as they are a map (not a list).
				return;
			}

			// Get all object lists within the object
			foreach (MprProperty property in newObj.Properties.Where(p => p.IsList && !p.IsPrimitive))
			{
				// Fill an ID list for the new and the base version of the object list, keeping only the IDs present in both.
				List<MprObject> newList = (List<MprObject>) property.Value;
				List<Guid> newIDs = newList.ConvertAll(o => o.ID);
				List<Guid> baseIDs = baseObj.GetObjects(property.Name).ConvertAll(o => o.ID);
				newIDs.RemoveAll(mi => !baseIDs.Exists(bi => bi == mi));
				baseIDs.RemoveAll(bi => !newIDs.Exists(mi => mi == bi));

				// For every position where the common IDs are in a different order, add a move item.
				for (int i = 0; i < newIDs.Count; i++)
				{
					if (newIDs[i] != baseIDs[i])
					{
						MprObject newObj2 = newList.Find(o => o.ID == newIDs[i]);
						items.Add(new LegacyDocumentStatusItem(newTypedDict[newObj2.ID], DocumentStatusKind.Moved));
					}
				}
			}
		}

		private static void CreateDefaultActionActivityColorStatusItem(MprObject newOrBaseObj, string baseValue, string newValue, LegacyDocumentStatusItem item)
		{
			// The row label is built from the activity type named in ActionActivityType,
			// title-cased under "Activity default colors > ".
			var type = (string)newOrBaseObj.GetProperty("ActionActivityType").Value;
			var cachedType = Database.TypeCache.GetCachedType(type);
			Type legacyType = cachedType.Type;

			item.ObjectStatusItems.Add(new ObjectStatusItem()
			{
				BaseValue = baseValue,
				NewValue = newValue,
				PropertyName = (string)Localizations.I18n("Activity default colors > {0}", legacyType.Type().TitleCase()),

			});
		}

		/// <summary>
		/// A design property value gives exactly one row. Otherwise each included primitive
		/// property gives a row, kept only if its rendered base and new texts differ.
		/// </summary>
		private static IEnumerable<ObjectStatusItem> CreateObjectStatusItems(MprObject baseObj, MprObject newObj, IEnumerable<string> path)
		{
			MprObject propObj = baseObj ?? newObj;
			if (propObj.Type == "Forms$DesignPropertyValue")
			{
				return new[] { CreateDesignPropertyObjectStatusItem(baseObj, newObj, path) };
			}

			return
				from p in propObj.Properties
				where p.IsPrimitive
				where IncludeProperty(propObj, p)
				select CreateObjectStatusItem(p, baseObj, newObj, path) into r
				where r.BaseValue != r.NewValue
				select r;
		}

		private static ObjectStatusItem CreateDesignPropertyObjectStatusItem(MprObject baseObj, MprObject newObj, IEnumerable<string> path)
		{
			// When the design property type changed, both values show their type so that the
			// change can be seen.
			var designPropertyTypeChanged = baseObj != null && newObj != null &&
				baseObj.GetValue<string>("Type") != newObj.GetValue<string>("Type");
			
			return new ObjectStatusItem
			{
				PropertyName = RenderPath(path.ToList()),
				BaseValue = GetDesignPropertyValue(baseObj, designPropertyTypeChanged),
				NewValue = GetDesignPropertyValue(newObj, designPropertyTypeChanged)
			};
		}

		public static bool IncludeProperty(MprObject obj, MprProperty property)
		{
			// TypePointer is hidden for widget objects, properties and values; every other
			// property is shown.
			if (obj.Type == "CustomWidgets$WidgetObject" || obj.Type == "CustomWidgets$WidgetProperty" || obj.Type == "CustomWidgets$WidgetValue")
			{
				if (property.Name == "TypePointer")
				{
					return false;
				}
			}

			return true;
		}

		private static ObjectStatusItem CreateObjectStatusItem(MprProperty property, MprObject baseObj, MprObject newObj, IEnumerable<string> path)
		{
			string propertyName = property.Name;
			IEnumerable<string> localPath = GetLocalPath(path, baseObj, propertyName);
			return new ObjectStatusItem
			{
				PropertyName = RenderPath(localPath),
				BaseValue = ShowPropertyValue(baseObj, propertyName),
				NewValue = ShowPropertyValue(newObj, propertyName),
				IsPurelyVisual = (property.IsMergeable && property.IsPrimitive && !property.IsList)
			};
		}

		/// <summary>
		/// Adds the de-camel-cased property name as the innermost segment. Widget values and a
		/// translation's Text are skipped, because the path already names them.
		/// </summary>
		public static IEnumerable<string> GetLocalPath(IEnumerable<string> path, MprObject obj, string propertyName)
		{

			List<string> list = path.ToList();
			if (obj.Type == "CustomWidgets$WidgetValue")
			{
				return list;
			}

			if (obj.Type == "Texts$Translation" && propertyName == "Text") {
				return list;
			}

			list.Insert(0, propertyName.DeCamelCase(false));
			return list;
		}

		private static string ShowPropertyValue(MprObject obj, string propertyName)
		{
			MprProperty p = obj.GetProperty(propertyName);
			Object value = p.Value;
			if (p.IsList)
			{
				List<Object> list = (List<Object>) value;
				// List values are shown as one comma-separated string.
				return list.Select(v => v.ToString()).CommaSeparated();
			}
			return value.ToString();
		}

		private static Dictionary<Guid, Guid> CreateContainmentDictionary(MprObject obj)
		{
			Dictionary<Guid, Guid> dictionary = new Dictionary<Guid, Guid>();
			DoCreateContainmentDictionary(obj, obj.ID, dictionary);
			return dictionary;
		}

		private static void DoCreateContainmentDictionary(MprObject obj, Guid containerID, Dictionary<Guid, Guid> dictionary)
		{
			// Dictionary.Add throws on a duplicate key, so every object ID may occur only once in
			// the tree.
			dictionary.Add(obj.ID, containerID);
			IList<MprObject> containees = obj.GetContainedObjects().ToList();
			foreach (MprObject containee in containees)
			{
				DoCreateContainmentDictionary(containee, obj.ID, dictionary);
			}
		}
	}
}

/*
 * Applies a batch of JSON edit deltas to one document unit of the open project. Process validates
 * the request, then ProcessDeltas runs every delta inside one undo transaction and dispatches each
 * on its deltaType to create, delete, detach, attach or update elements. Elements and properties
 * are found through the type cache by their SdkName, and values are converted from JSON by
 * CreatePropertyValue. Detached elements and deferred checks are shared across all deltas in a
 * batch and checked only after the last delta. A static lock lets one batch run at a time, and
 * IsProcessing reports which document it is changing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebEditors.Common;
using Newtonsoft.Json.Linq;
using Zenranix.Modeler.Undo;
using ApiUtil = Zenranix.Modeler.WebUI.Gui.WebPageEditors.ApiUtil;

namespace Zenranix.Modeler.WebEditors.ModelServer
{
	public class DeltaProcessor
	{
		public DeltaProcessor(ITypeCache typeCache, IProjectManager projectManager, IEnumerable<ISdkRenameHandler> renameHandlers)
		{
			this.typeCache = typeCache;
			this.projectManager = projectManager;
			this.renameHandlers = renameHandlers;
		}

		/// <summary>
		/// Reads the volatile field without taking the lock, so other code can ask whether a change
		/// to this document comes from a running batch.
		/// </summary>
		public static bool IsProcessing(IDocument document)
		{
			return DeltaProcessor.currentDocument == document;
		}

		public Result<string> Process(JObject data)
		{
			object obj = DeltaProcessor.deltaLock;
			Result<string> result;
			lock (obj)
			{
				// Rejects a missing or non-array "deltas" before anything is locked into the
				// current document.
				if (data["deltas"]?.Type != JTokenType.Array)
				{
					result = Result.Failure<string>("Data did not include an array 'deltas'", new object[0]);
				}
				else
				{
					JArray deltas = (JArray)data["deltas"];
					Guid[] unitIds = (from token in deltas
									  select (Guid)token["unitId"]).Distinct<Guid>().ToArray<Guid>();
					// An empty deltas array gives zero distinct ids and fails here too, as do
					// deltas that name two or more units.
					if (unitIds.Length != 1)
					{
						result = Result.Failure<string>("Only deltas for a single unit are supported currently", new object[0]);
					}
					else
					{
						IProject project = this.projectManager.Project;
						// With no open project the unit is null and the request fails below;
						// SingleOrDefault throws if two documents share the id.
						IDocument unit = (project == null) ? null : (from u in project.GetAllStorageObjects<IDocument>()
										  where u.ID == unitIds[0]
										  select u).SingleOrDefault<IDocument>();
						if (unit == null)
						{
							result = Result.Failure<string>("Could not find requested unit", new object[0]);
						}
						else
						{
							// currentDocument is reset in finally so IsProcessing turns false
							// again even when processing or serialization throws.
							try
							{
								DeltaProcessor.currentDocument = unit;
								result = Result.Success<string>(ApiUtil.SerializeObject(this.ProcessDeltas(unit, deltas)));
							}
							finally
							{
								DeltaProcessor.currentDocument = null;
							}
						}
					}
				}
			}
			return result;
		}

		internal BatchResult ProcessDeltas(IDocument unit, JArray deltas)
		{
			BatchResult result = new BatchResult();
			// The delegate returns false when any delta or final check throws, which tells
			// TransactionDo the batch did not succeed; the error text reaches the caller only
			// through FirstError.
			UndoManager.TransactionDo(unit, "canvas modifications", delegate
			{
				bool result2;
				try
				{
					List<IStorageObject> detachedElements = new List<IStorageObject>();
					// Runs only after all deltas, so a DETACH_ELEMENT followed later by an
					// ATTACH_ELEMENT of the same element in the same batch is allowed; an element
					// left detached fails the batch.
					List<Action> postDeltaChecks = new List<Action>
				{
					delegate()
					{
						if (detachedElements.Any<IStorageObject>())
						{
							throw new ArgumentException("Not all detached elements have been re-attached");
						}
					}
				};
					foreach (JToken delta in deltas)
					{
						this.ProcessDelta(unit, delta, detachedElements, postDeltaChecks);
					}
					foreach (Action check in postDeltaChecks)
					{
						check();
					}
					result2 = true;
				}
				catch (Exception ex)
				{
					// Values set through reflection wrap the setter's exception, so the innermost
					// exception is used to give a readable message.
					TargetInvocationException ex2 = ex as TargetInvocationException;
					if (ex2 != null)
					{
						ex = ex2.GetBaseException();
					}
					result.FirstError = ex.Message;
					result2 = false;
				}
				return result2;
			});
			return result;
		}

		private void ProcessDelta(IStorageObject unit, JToken delta, ICollection<IStorageObject> detachedElements, ICollection<Action> postDeltaChecks)
		{
			string text = (string)delta["deltaType"];
			switch (text)
			{
				case "CREATE_ELEMENT_TREE":
					this.ProcessCreateElementTree(unit, delta);
					return;
				case "DELETE_ELEMENT":
					this.ProcessDeleteElement(unit, delta, postDeltaChecks);
					return;
				case "ATTACH_ELEMENT":
					this.ProcessAttachElement(unit, delta, detachedElements);
					return;
				case "DETACH_ELEMENT":
					this.ProcessDetachElement(unit, delta, detachedElements, postDeltaChecks);
					return;
				case "UPDATE_PROPERTY_VALUE":
					this.ProcessUpdatePropertyValue(unit, delta);
					return;
				default:
					throw new InvalidOperationException("Unsupported deltaType " + text);
			}
		}

		private void ProcessCreateElementTree(IStorageObject unit, JToken delta)
		{
			JObject elementTree = (JObject)delta["elementTree"];
			IDocumentObject parent = DeltaProcessor.GetElement(unit, (Guid)delta["parentId"]);
			string parentPropertyName = (string)delta["parentPropertyName"];
			int? insertIndex = (int?)delta["additionIndex"];
			this.CreateElement(unit, elementTree, parent, parentPropertyName, insertIndex);
		}

		private void ProcessAttachElement(IStorageObject unit, JToken delta, ICollection<IStorageObject> detachedElements)
		{
			// Single throws unless the element was detached earlier in this same batch, so a
			// DETACH_ELEMENT must come before its ATTACH_ELEMENT.
			IStorageObject element = detachedElements.Single(e => e.ID == (Guid)delta["elementId"]);
			detachedElements.Remove(element);
			IDocumentObject parent = DeltaProcessor.GetElement(unit, (Guid)delta["newParentId"]);
			string newParentPropertyName = (string)delta["newParentPropertyName"];
			int? newIndex = (int?)delta["newIndex"];
			this.InsertElement(element, parent, newParentPropertyName, newIndex);
		}

		private void ProcessDeleteElement(IStorageObject unit, JToken delta, ICollection<Action> postDeltaChecks)
		{
			IDocumentObject element = DeltaProcessor.GetElement(unit, (Guid)delta["elementId"]);
			this.RemoveElement(element, postDeltaChecks);
		}

		private void ProcessDetachElement(IStorageObject unit, JToken delta, ICollection<IStorageObject> detachedElements, ICollection<Action> postDeltaChecks)
		{
			IDocumentObject element = DeltaProcessor.GetElement(unit, (Guid)delta["elementId"]);
			detachedElements.Add(element);
			this.RemoveElement(element, postDeltaChecks);
		}

		/// <summary>
		/// Detaches the element from its container in one of three ways: removed from a list
		/// property, set to null in an optional single property, or left in place for a required
		/// single property. In that last case a deferred check fails the batch unless a later delta
		/// replaced the value, e.g. deleting a required child and then creating a new one in the
		/// same property passes.
		/// </summary>
		private void RemoveElement(IDocumentObject element, ICollection<Action> postDeltaChecks)
		{
			IDocumentObject container = element.GetUntypedContainer();
			ICachedProperty containmentProperty = this.typeCache.GetContainmentProperty(container, element);
			if (containmentProperty.IsList)
			{
				((IList)containmentProperty.Property.GetValue(container)).Remove(element);
				return;
			}
			if (containmentProperty.Attribute.Optional)
			{
				containmentProperty.Property.SetValue(container, null);
				return;
			}
			postDeltaChecks.Add(delegate
			{
				if (containmentProperty.Property.GetValue(container) == element)
				{
					throw new ArgumentException("Cannot unset required property '" + containmentProperty.Attribute.SdkName + "'");
				}
			});
		}

		private void CreateElement(IStorageObject unit, JObject elementTree, IStorageObject parent, string parentPropertyName, int? insertIndex)
		{
			Guid elementId = (Guid)elementTree["$ID"];
			// Checked against the whole unit, which already holds the elements inserted earlier in
			// this tree, so duplicate ids inside one tree are caught as well.
			if (DeltaProcessor.HasElement(unit, elementId))
			{
				throw new InvalidOperationException(string.Format("Element with ID '{0}' already exists in unit '{1}'", elementId, unit.ID));
			}
			string elementType = (string)elementTree["$Type"];
			// Single throws when no model class, or more than one, has this SdkName.
			ICachedType cachedType = this.typeCache.GetAllTypes().Single(t => (t.Attribute as ModelClassAttribute)?.SdkName == elementType);
			IStorageObject storageObject = cachedType.CreateInstance(parent, parent.GetType());
			storageObject.ID = elementId;
			// Inserted before its properties are filled, so references in the rest of the tree can
			// resolve this element by id through GetElement.
			this.InsertElement(storageObject, parent, parentPropertyName, insertIndex);
			this.ProcessElementTree(unit, elementTree, storageObject, cachedType);
		}

		/// <summary>
		/// Fills each property named in the JSON object except the "$ID" and "$Type" keys; an
		/// unknown key makes Single throw. List values replace the whole list: plain values are
		/// converted, while model-typed items become child elements appended to the list. Single
		/// values go through SetPropertyValue without the required check, so null on a required
		/// property is skipped.
		/// </summary>
		private void ProcessElementTree(IStorageObject unit, JObject elementTree, IStorageObject instance, ICachedType cachedType)
		{
			foreach (KeyValuePair<string, JToken> keyValuePair in elementTree)
			{
				string key = keyValuePair.Key;
				if (!(key == "$ID") && !(key == "$Type"))
				{
					ICachedProperty prop = cachedType.GetProperties(StoragePropertyType.All, StorageMoment.All, true).Single((ICachedProperty p) => p.Attribute.SdkName == key);
					if (prop.IsList)
					{
						JArray jarray = (JArray)keyValuePair.Value;
						IList list = (IList)prop.Property.GetValue(instance);
						list.Clear();
						using (IEnumerator<JToken> enumerator2 = jarray.GetEnumerator())
						{
							while (enumerator2.MoveNext())
							{
								JToken token = enumerator2.Current;
								if (!this.typeCache.HasType(prop.ElementType))
								{
									list.Add(this.CreatePropertyValue(instance, prop, token));
								}
								else
								{
									this.CreateElement(unit, (JObject)token, instance, prop.Attribute.SdkName, null);
								}
							}
							continue;
						}
					}
					this.SetPropertyValue(unit, instance, prop, keyValuePair.Value, false);
				}
			}
		}

		/// <summary>
		/// Null on a required property throws when checkRequired is set and is ignored otherwise.
		/// For model types, null clears the value, a primitive property holds a reference resolved
		/// by id within the unit, and any other value is a contained element created from the
		/// token. Values of other types are converted by CreatePropertyValue.
		/// </summary>
		private void SetPropertyValue(IStorageObject unit, IStorageObject instance, ICachedProperty prop, JToken token, bool checkRequired)
		{
			if (this.IsRequiredProperty(prop) && token.Type == JTokenType.Null)
			{
				if (checkRequired)
				{
					throw new ArgumentException("Cannot unset required property");
				}
				return;
			}
			else if (this.typeCache.HasType(prop.ElementType))
			{
				if (token.Type == JTokenType.Null)
				{
					prop.Property.SetValue(instance, null);
					return;
				}
				if (prop.IsPrimitive)
				{
					prop.Property.SetValue(instance, DeltaProcessor.GetElement(unit, (Guid)token));
					return;
				}
				this.CreateElement(unit, (JObject)token, instance, prop.Attribute.SdkName, null);
				return;
			}
			else
			{
				prop.Property.SetValue(instance, this.CreatePropertyValue(instance, prop, token));
				return;
			}
		}

		/// <summary>
		/// Model-typed properties count as required only when they are non-optional references;
		/// contained elements never do. Other properties are required only when non-optional and
		/// either byte[] or an IIdentifier type.
		/// </summary>
		private bool IsRequiredProperty(ICachedProperty prop)
		{
			if (this.typeCache.HasType(prop.ElementType))
			{
				return prop.IsPrimitive && !prop.Attribute.Optional;
			}
			bool isBinary = prop.ElementType == typeof(byte[]);
			bool flag = typeof(IIdentifier).IsAssignableFrom(prop.ElementType);
			return !prop.Attribute.Optional && (isBinary || flag);
		}

		/// <summary>
		/// Location and Dimensions come from JSON objects, e.g. {"x":10,"y":20} gives Location(10,
		/// 20). Types the type cache converts from strings go through ConvertFromStorage, enums are
		/// parsed by member name, and int goes through Convert.ToInt32 because Json.NET keeps JSON
		/// integers as long. Anything else is the raw JValue value.
		/// </summary>
		private object CreatePropertyValue(IStorageObject obj, ICachedProperty prop, JToken token)
		{
			if (prop.ElementType == typeof(Location))
			{
				return new Location(Convert.ToInt32(token["x"]), Convert.ToInt32(token["y"]));
			}
			if (prop.ElementType == typeof(Dimensions))
			{
				return new Dimensions(Convert.ToInt32(token["width"]), Convert.ToInt32(token["height"]));
			}
			if (this.typeCache.CanConvertType(prop.ElementType) && this.typeCache.GetConversionType(prop.ElementType) == ConversionType.String)
			{
				return this.typeCache.ConvertFromStorage(obj, prop.ElementType, ((JValue)token).Value);
			}
			if (prop.ElementType.IsEnum)
			{
				return Enum.Parse(prop.ElementType, (string)((JValue)token).Value);
			}
			if (prop.ElementType == typeof(int))
			{
				return Convert.ToInt32(((JValue)token).Value);
			}
			return ((JValue)token).Value;
		}

		private void InsertElement(IStorageObject element, IStorageObject parent, string propertyName, int? insertIndex)
		{
			// Single throws if the parent type has no property with this SdkName.
			ICachedProperty prop = (from p in this.typeCache.GetCachedType(parent.GetType()).GetProperties(StoragePropertyType.All, StorageMoment.All, true)
									where p.Attribute.SdkName == propertyName
									select p).Single<ICachedProperty>();
			if (prop.IsList)
			{
				IList list = (IList)prop.Property.GetValue(parent);
				// A null index appends the element; an index beyond the list's count throws from
				// Insert.
				if (insertIndex != null)
				{
					list.Insert(insertIndex.Value, element);
				}
				else
				{
					list.Add(element);
				}
				// Looks up a public property named "Container" whose type accepts the parent and
				// points it back at the parent.
				PropertyInfo propertyInfo = element.GetType().GetProperties().FirstOrDefault((PropertyInfo m) => m.Name == "Container" && m.PropertyType.IsInstanceOfType(parent));
				if (propertyInfo != null)
				{
					propertyInfo.SetValue(element, parent);
					return;
				}
			}
			else
			{
				// A single-valued property is replaced outright, which can satisfy a deferred
				// required-property check from an earlier removal.
				prop.Property.SetValue(parent, element);
			}
		}

		private void ProcessUpdatePropertyValue(IStorageObject unit, JToken delta)
		{
			IDocumentObject element = DeltaProcessor.GetElement(unit, (Guid)delta["elementId"]);
			string propertyName = (string)delta["propertyName"];
			JToken mutator = delta["mutator"];
			string text = (string)mutator["mutatorType"];
			ICachedProperty prop = (from p in this.typeCache.GetCachedType(element.GetType()).GetProperties(StoragePropertyType.All, StorageMoment.All, true)
									where p.Attribute.SdkName == propertyName
									select p).Single<ICachedProperty>();
			switch (text)
			{
				case "CHANGE":
					this.ProcessChangePropertyValue(unit, element, prop, mutator);
					return;
				case "ADD":
					this.ProcessAddPropertyValue(element, prop, mutator);
					return;
				case "REMOVE":
					DeltaProcessor.ProcessRemovePropertyValue(element, prop, mutator);
					return;
				default:
					throw new ArgumentException("Invalid mutatorType " + text);
			}
		}

		private void ProcessChangePropertyValue(IStorageObject unit, IStorageObject element, ICachedProperty prop, JToken mutator)
		{
			JToken value = mutator["value"];
			int? updateIndex = (int?)mutator["updateIndex"];
			if (!prop.IsList)
			{
				// The "name" property goes through a rename handler instead of a plain set, and a
				// handler returning false fails the batch.
				if (prop.Attribute.SdkName == "name")
				{
					if (!this.Rename(element, (string)value))
					{
						throw new ArgumentException("Could not rename element");
					}
				}
				else
				{
					// Unlike element-tree creation, checkRequired is true here, so setting a
					// required property to null fails the batch.
					this.SetPropertyValue(unit, element, prop, value, true);
				}
				return;
			}
			// List items are replaced by index and converted with CreatePropertyValue, so this
			// path handles value lists, not lists of contained elements.
			if (updateIndex == null)
			{
				throw new ArgumentException("updateIndex is required for list properties");
			}
			((IList)prop.Property.GetValue(element))[updateIndex.Value] = this.CreatePropertyValue(element, prop, value);
		}

		private void ProcessAddPropertyValue(IStorageObject element, ICachedProperty prop, JToken mutator)
		{
			if (!prop.IsList)
			{
				throw new ArgumentException("Cannot add elements to non-list properties");
			}
			// The value is converted before the list is touched, so a conversion error leaves the
			// list unchanged.
			object newElement = this.CreatePropertyValue(element, prop, mutator["value"]);
			int? insertionIndex = (int?)mutator["insertionIndex"];
			IList list = (IList)prop.Property.GetValue(element);
			if (insertionIndex != null)
			{
				list.Insert(insertionIndex.Value, newElement);
				return;
			}
			list.Add(newElement);
		}

		private static void ProcessRemovePropertyValue(IStorageObject element, ICachedProperty prop, JToken mutator)
		{
			if (!prop.IsList)
			{
				throw new ArgumentException("Cannot add elements to non-list properties");
			}
			// removalIndex must be present and inside the list; RemoveAt throws for an index
			// outside it.
			int removalIndex = (int)mutator["removalIndex"];
			((IList)prop.Property.GetValue(element)).RemoveAt(removalIndex);
		}

		private bool Rename(IStorageObject element, string newName)
		{
			// Uses the first handler whose Type matches the element, so the order of
			// renameHandlers decides between overlapping handlers.
			ISdkRenameHandler sdkRenameHandler = (from h in this.renameHandlers
												  where h.Type.IsInstanceOfType(element)
												  select h).FirstOrDefault<ISdkRenameHandler>();
			if (sdkRenameHandler != null)
			{
				return sdkRenameHandler.Rename(element, newName);
			}
			throw new ArgumentException("Renaming of " + Description.Type(element, false) + " is not yet supported");
		}

		/// <summary>
		/// Walks every object in the unit on each call; Single throws when the id is missing or
		/// appears more than once.
		/// </summary>
		private static IDocumentObject GetElement(IStorageObject unit, Guid elementID)
		{
			return (from o in unit.GetAllStorageObjects<IDocumentObject>()
					where o.ID == elementID
					select o).Single<IDocumentObject>();
		}

		private static bool HasElement(IStorageObject unit, Guid elementID)
		{
			return (from o in unit.GetAllStorageObjects<IDocumentObject>()
					where o.ID == elementID
					select o).Any<IDocumentObject>();
		}

		/// <summary>
		/// Written only while deltaLock is held; volatile so IsProcessing on other threads sees the
		/// latest value.
		/// </summary>
		private static volatile IDocument currentDocument;

		private readonly ITypeCache typeCache;

		private readonly IProjectManager projectManager;

		private readonly IEnumerable<ISdkRenameHandler> renameHandlers;

		/// <summary>
		/// Static, so batches are serialized across all DeltaProcessor instances, not just within
		/// one.
		/// </summary>
		private static readonly object deltaLock = new object();
	}
}

/*
 * Immutable records that describe single changes for the merge library. They cover property value
 * changes, adds and removes in unordered lists, and a whole ordered-list change that carries the
 * final list along with positioned additions and removals. They also cover object create, delete,
 * move and use events. Each implements IDifference, and all fields are readonly and set only in
 * the constructors. Only the property and ordered-list differences define an IsEqual comparison.
 */
using System;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
	/// <summary>
	/// ID is the key a difference is filed under, and what it names depends on the class: the
	/// changed or created object, the list's container, the moved object, or a use destination.
	/// </summary>
	public interface IDifference {
		Guid ID { get; }
	}

	public enum PropertyKind {
		Dependent,
		Independent,
		MergeablePrimitive
	}

	public sealed class PropertyChangeDifference : IDifference
	{
		private readonly Guid id;
		private readonly string propertyName;
		private readonly IPropertyValue newValue;
		private readonly PropertyKind propertyKind;

		public PropertyChangeDifference(Guid id, string propertyName, IPropertyValue newValue, PropertyKind propertyKind)
		{
			this.id = id;
			this.propertyName = propertyName;
			this.newValue = newValue;
			this.propertyKind = propertyKind;
		}

		public Guid ID { get { return id; } }
		public string PropertyName { get { return propertyName; } }
		public IPropertyValue NewValue { get { return newValue; } }
		public PropertyKind PropertyKind { get { return propertyKind; } }

		/// <summary>
		/// Equal only when all four fields match. The value comparison is delegated to
		/// IPropertyValue.IsEqual, and string.Equals on the names treats two null names as equal.
		/// </summary>
		public bool IsEqual(PropertyChangeDifference other)
		{
			return id == other.id
				&& string.Equals(propertyName, other.propertyName)
				&& newValue.IsEqual(other.newValue)
				&& propertyKind == other.propertyKind;
		}
	}

	public class MergeableListAddDifference : IDifference
	{
		private readonly Guid containerID;
		private readonly string propertyName;
		private readonly Guid addedID;

		public MergeableListAddDifference(Guid containerID, string propertyName, Guid addedID)
		{
			this.containerID = containerID;
			this.propertyName = propertyName;
			this.addedID = addedID;
		}

		/// <summary>
		/// ID returns the container rather than the added element, so several adds into one
		/// container share an ID; the element itself is AddedID.
		/// </summary>
		public Guid ID { get { return containerID; } }
		public string PropertyName { get { return propertyName; } }
		public Guid AddedID { get { return addedID; } }
	}

	public class MergeableListRemoveDifference : IDifference
	{
		private readonly Guid containerID;
		private readonly string propertyName;
		private readonly Guid removedID;

		public MergeableListRemoveDifference(Guid containerID, string propertyName, Guid removedID)
		{
			this.containerID = containerID;
			this.propertyName = propertyName;
			this.removedID = removedID;
		}

		/// <summary>
		/// As with additions, ID is the container; the removed element is in RemovedID.
		/// </summary>
		public Guid ID { get { return containerID; } }
		public string PropertyName { get { return propertyName; } }
		public Guid RemovedID { get { return removedID; } }
	}

	/// <summary>
	/// Locates an added element in an ordered list by the IDs of the elements before and after it.
	/// </summary>
	public struct MergeableOrderedListAddition
	{
		public Guid AddedID;

		public Guid PreviousElementID;

		public Guid NextElementID;
	}

	public class MergeableOrderedListDifference : IDifference
	{
		private readonly Guid containerID;
		private readonly string propertyName;
		private readonly ObjectList finalList;
		private readonly System.Collections.Generic.IReadOnlyList<MergeableOrderedListAddition> adds;
		private readonly System.Collections.Generic.IReadOnlyList<Guid> removes;

		public MergeableOrderedListDifference(Guid containerID, string propertyName, ObjectList finalList, System.Collections.Generic.IReadOnlyList<MergeableOrderedListAddition> adds, System.Collections.Generic.IReadOnlyList<Guid> removes)
		{
			this.containerID = containerID;
			this.propertyName = propertyName;
			this.finalList = finalList;
			this.adds = adds;
			this.removes = removes;
		}

		public Guid ID { get { return containerID; } }
		public string PropertyName { get { return propertyName; } }
		public ObjectList FinalList { get { return finalList; } }
		public System.Collections.Generic.IReadOnlyList<MergeableOrderedListAddition> Adds { get { return adds; } }
		public System.Collections.Generic.IReadOnlyList<Guid> Removes { get { return removes; } }

		/// <summary>
		/// Compares only the container, property name and final list; Adds and Removes are ignored,
		/// so two differences reaching the same final list through different edits count as equal.
		/// </summary>
		public bool IsEqual(MergeableOrderedListDifference other)
		{
			return containerID == other.containerID && string.Equals(propertyName, other.propertyName) && finalList.IsEqual(other.finalList);
		}
	}

	public class ObjectCreateDifference : IDifference
	{
		private readonly Guid id;
		private readonly string type;

		public ObjectCreateDifference(Guid id, string type)
		{
			this.id = id;
			this.type = type;
		}

		public Guid ID { get { return id; } }
		public string Type { get { return type; } }
	}

	public class ObjectDeleteDifference : IDifference
	{
		private readonly Guid id;

		public ObjectDeleteDifference(Guid id)
		{
			this.id = id;
		}

		public Guid ID { get { return id; } }
	}

	public class ObjectMoveDifference : IDifference
	{
		private readonly Guid objectID;
		private readonly Guid containerID;
		private readonly string propertyName;

		public ObjectMoveDifference(Guid objectID, Guid containerID, string propertyName)
		{
			this.objectID = objectID;
			this.containerID = containerID;
			this.propertyName = propertyName;
		}

		/// <summary>
		/// ID is the object being moved; the destination is given separately by ContainerID and
		/// PropertyName.
		/// </summary>
		public Guid ID { get { return objectID; } }
		public Guid ContainerID { get { return containerID; } }
		public string PropertyName { get { return propertyName; } }
	}

	public class ObjectUseDifference : IDifference
	{
		private readonly Guid destinationID;

		public ObjectUseDifference(Guid destinationID)
		{
			this.destinationID = destinationID;
		}
		/// <summary>
		/// The only stored value, the destination ID, is what ID returns.
		/// </summary>
		public Guid ID { get { return destinationID; } }
	}
}

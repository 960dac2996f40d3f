/*
 * Helpers and editor views for the types a Java action can use. MxTypeUtil holds placeholder
 * entity and enumeration identifiers and recognises them by reference identity. Each MxTypeView
 * supplies a caption and a Create method that produces its type. ObjectOrListTypeView adds an
 * entity selector that stores the chosen entity in one pointer and then the created type in
 * another, and it reports a blocking error while the placeholder entity is selected.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Description = Zenranix.Modeler.Utility.Description;
using Zenranix.Common;

namespace Zenranix.Modeler.JavaActions
{
	static class MxTypeUtil
	{
		public static EntityIdentifier DefaultEntityId { get; } =
			EntityIdentifier.FromString("default.entity");

		public static EnumerationIdentifier DefaultEnumerationId { get; } =
			EnumerationIdentifier.FromString("default.enumeration");

		public static bool IsDefault(this EnumerationType enumType)
		{
			return enumType != null && IsDefault(enumType.EnumerationId);
		}

		public static bool IsDefault(EnumerationIdentifier enumerationId)
		{
			// The casts to object force reference comparison, so only the shared
			// DefaultEnumerationId instance counts; another identifier parsed from the same text
			// does not.
			return (object)enumerationId == (object)DefaultEnumerationId;
		}

		public static bool IsDefault(this ConcreteEntityType entityType)
		{
			// A null entity type is never treated as the placeholder.
			return entityType != null && (object)entityType.EntityId == (object)DefaultEntityId;
		}

		public static string GetCaption(Type type)
		{
			// " (deprecated)" is appended only for FloatType; every other type gets just its
			// description.
			return string.Format("{0}{1}", Description.Type(type), type == typeof(FloatType) ? " (deprecated)" : "");
		}
	}


	abstract class MxTypeView<T> : IMxTypeView<T>
		where T : MxType
	{
		public abstract T Create();

		public string Caption => MxTypeUtil.GetCaption(typeof(T));

		public bool IsFor(MxType type)
		{
			// The is check also matches subclasses of T.
			return type is T;
		}

		public virtual void CollectControls(IJavaAction javaAction, IGroup grp)
		{
		}
	}

	abstract class ObjectOrListTypeView<T> : MxTypeView<T>
		where T : MxType
	{
		readonly Pointer<EntityType> entityTypePointer;
		readonly Pointer<MxType> typePointer;

		protected ObjectOrListTypeView([NotNull] Pointer<EntityType> entityTypePointer, [NotNull] Pointer<MxType> typePointer)
		{
			if (entityTypePointer == null)
				throw new ArgumentNullException(nameof(entityTypePointer));
			if (typePointer == null)
				throw new ArgumentNullException(nameof(typePointer));

			this.entityTypePointer = entityTypePointer;
			this.typePointer = typePointer;
		}

		public override void CollectControls(IJavaAction javaAction, IGroup grp)
		{
			GroupUtil.AddSelector(grp, "Entity",
					entityType => SelectorUtil.SelectEntityType(javaAction, entityType))
				.Get(() =>
				{
					// The placeholder entity is shown as null so the selector appears empty.
					var entityType = entityTypePointer.Get();
					if (MxTypeUtil.IsDefault(entityType as ConcreteEntityType))
						return null;
					return entityType;
				})
				.Set(v =>
				{
					// A null selection is ignored. The entity pointer is set before Create runs
					// because Create, as in ObjectTypeView, reads that pointer.
					if (v != null)
					{
						entityTypePointer.Set(v);
						typePointer.Set(Create());
					}
				}).Validate(GetValidation);
		}

		Validation GetValidation()
		{
			// Saving stays blocked until the placeholder is replaced by a real choice.
			if (MxTypeUtil.IsDefault(entityTypePointer.Get() as ConcreteEntityType))
				return Validation.BlockingError("Please select a concrete entity or a type parameter.");
			return null;
		}
	}

	class ObjectTypeView : ObjectOrListTypeView<EntityType>
	{
		[NotNull] readonly Pointer<EntityType> entityTypePointer;

		public ObjectTypeView([NotNull] Pointer<EntityType> entityTypePointer, Pointer<MxType> typePointer)
			: base(entityTypePointer, typePointer)
		{
			this.entityTypePointer = entityTypePointer;
		}

		public override EntityType Create()
		{
			// Returns whatever the entity pointer holds at the time of the call.
			return entityTypePointer.Get();
		}
	}

	class PrimitiveTypeView<T> : MxTypeView<T> where T : MxType
	{
		[NotNull] private readonly T mxType;

		public PrimitiveTypeView([NotNull] T mxType)
		{
			this.mxType = mxType;
		}

		/// <summary>
		/// The same instance given to the constructor is returned on every call.
		/// </summary>
		public override T Create()
		{
			return mxType;
		}
	}
}

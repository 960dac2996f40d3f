/*
 * Produces a ListType for the type form from the shared entity-type pointer. When an existing list
 * is being edited, Create replaces that list's element in place and returns it. Otherwise it
 * builds a new list around the pointer's current entity type.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.JavaActions
{
	internal class ListTypeView: ObjectOrListTypeView<ListType>
	{
		public ListTypeView(ListType listType, [NotNull] Pointer<EntityType> entityTypePointer, Pointer<MxType> typePointer): base(entityTypePointer, typePointer)
		{
			this.listType = listType;
			this.entityTypePointer = entityTypePointer;
		}

		public override ListType Create()
		{
			if (listType != null)
			{
				listType.Parameter = entityTypePointer.Get();
				return listType;
			}
			return new ListType(null, entityTypePointer.Get());
		}

		private readonly ListType listType;
		private readonly Pointer<EntityType> entityTypePointer;
	}
}

/*
 * Ordered, undo-aware collection of SortItem entries whose entity comes from its container. Check
 * validates each item and reports every failure at the list level.
 */
using System.Collections;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
	[ModelClass("Microflows", "SortingsList", SdkName = "Microflows$SortItemList")]
	public sealed class SortItemList : DocumentObject<ISortingsListContainer>
	{
		private readonly UndoAwareList<SortItem> items;
		public Identifier<IEntity> EntityId => Container.EntityId;

		public void Check(IProblems problems)
		{
			foreach (SortItem cur in Items)
			{
				Result result = cur.IsValid();
				// Each failing item adds its own error, so two invalid items produce two errors,
				// both attached to the list.
				problems.AddErrorIfFailed(result).At(this);
			}
		}

		public SortItemList(ISortingsListContainer container) : base(container)
		{
			items = new UndoAwareList<SortItem>(this);
		}

		[ModelProperty("Sortings", RetentionType.Composite, SdkName = "items")]
		public IList<SortItem> Items => items;
	}
}

/*
 * A list operation that sorts the list by a list of sort items and keeps the list's type as its
 * result. The sort items get the list's entity through IEntityContainer and are offered attributes
 * only, without associations. Check runs the base checks and then the sort items' checks.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "Sort", SdkName = "Microflows$Sort")]
    public sealed class Sort : ListOperation, ISortingsListContainer
    {
        private SortItemList sortItemList;

        EntityIdentifier IEntityContainer.EntityId => GetListType().EntityId;

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            SortItemList.Check(problems);
        }

        public override DataType ResultDataType => GetListType();

        public MemberTreeConfig MemberTreeConfig => new MemberTreeConfig
        {
            IncludeAttributes = true,
            AllowedAssociationTypes = AllowedAssociationType.None
        };

        public bool SortingSupportedForCalculatedAttributes => true;

        public Sort(ListOperationAction container) : base(container)
        {
            // The initial sort list gets this operation as its container through its constructor.
            sortItemList = new SortItemList(this);
        }

        #region ISortingsListContainer Implementation

        [ModelProperty("Sortings", RetentionType.Relational, SdkName = "sortItemList")]
        public SortItemList SortItemList
        {
            get { return sortItemList; }
            set
            {
                // A null list is rejected, and an accepted one is given this operation as its
                // container.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                sortItemList = value;
                value.Container = this;
            }
        }

        #endregion

        public override string GetHelpPageName() => "list-operation";
    }
}

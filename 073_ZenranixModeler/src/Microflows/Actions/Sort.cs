/*
 * Operation that sorts the input list and returns a list of the same type. Its sort items are kept
 * in a SortItemList, which it validates and shows in the form. As ISortingsListContainer it
 * reports the list's entity and allows sorting on attributes only, including calculated ones, with
 * no associations.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using System.Collections.Generic;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "Sort")]
    public class Sort : ListOperation, ISortingsListContainer
    {
        /// <summary>
        /// Created in the constructor with this operation as owner; the setter replaces it without
        /// undo tracking.
        /// </summary>
        private SortItemList sortItemList;

        public Sort(ListOperationAction container) : base(container)
        {
            sortItemList = new SortItemList(this);
        }

        [ModelProperty("Sortings", RetentionType.External)]
        public SortItemList SortItemList
        {
            get { return sortItemList; }
            set { sortItemList = value; }
        }

        /// <summary>
        /// The entity used by the sort items is read live from the input list, so changing the list
        /// changes which attributes they refer to.
        /// </summary>
        EntityIdentifier IEntityContainer.EntityId
        {
            get { return GetListType().EntityId; }
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            // Base problems come first, then those found by the sort items.
            sortItemList.Check(problems);
        }

        public override DataType ResultDataType
        {
            get { return GetListType(); }
        }

        public override IFormPart GetFormPart(List<Variable> scopeVariables)
        {
            return new FormPart(this, scopeVariables);
        }

        /// <summary>
        /// A new config on each read: attributes are included and no association types are allowed.
        /// </summary>
        public MemberTreeConfig MemberTreeConfig
        {
            get { return new MemberTreeConfig
            {
                IncludeAttributes = true,
                AllowedAssociationTypes = AllowedAssociationType.None
            }; }
        }

        /// <summary>
        /// Always true, so calculated attributes may be chosen as sort keys.
        /// </summary>
        public bool SortingSupportedForCalculatedAttributes
        {
            get { return true; }
        }

        private class FormPart : ListOperationFormPart
        {
            private readonly Sort sortOperation;

            public FormPart (Sort sortOperation, IList<Variable> scopeVariables) : base (sortOperation, scopeVariables)
            {
                this.sortOperation = sortOperation;
            }

            public override void CollectControls(IGroup grp)
            {
                base.CollectControls(grp);
                // The sort item controls go below the common list controls, with their label
                // shown.
                sortOperation.sortItemList.CollectControls(grp).ShowLabel();
            }
        }
    }
}

/*
 * Represents one entry in a document template grid's sort bar: an attribute reference paired with
 * a sort direction. Both values sit in undo-aware holders, so changes go through the undo system.
 * Any reference stored here is pointed back at this item as its container. AttributePath converts
 * between the stored reference and a path form. Check reports an error when the container rejects
 * the path, or when the resolved attribute is calculated or not sortable.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids
{
    [ModelClass("DocumentTemplates", "GridSortItem", SdkName = "DocumentTemplates$GridSortItem")]
    [UINameAttribute("Sort item")]
    public sealed class DocGridSortItem : DocumentObject<DocGridSortBar>
    {
        public const SortDirection DEFAULT_SORT_ORDER = SortDirection.Ascending;

        private readonly UndoAware<AttributeRef> _attributeRef;
        private readonly UndoAware<SortDirection> _sortOrder;

        /// <summary>
        /// Converts the path with ToRef and defers to the reference-based constructor below, which
        /// rejects a null reference.
        /// </summary>
        public DocGridSortItem(DocGridSortBar container, [NotNull] AttributePath attributePath, SortDirection sortOrder)
            : this(container, attributePath.ToRef(), sortOrder)
        {
        }

        /// <summary>
        /// A separately stored path; the AttributePath accessors below neither read nor write it.
        /// </summary>
        [ModelProperty("AttributePath", RetentionType.Mandatory)]
        internal AttributePath OldAttributePath { get; set; }

        public AttributePath AttributePath
        {
            get { return AttributeRefStorage?.ToPath(); }
            // Asks the current reference for one built from the new path, then stores it through
            // AttributeRefStorage's setter so its container is set to this item.
            set { AttributeRefStorage = AttributeRefStorage.FromPath(value); }
        }

        /// <summary>
        /// Joins the entity path of the sort bar's container with this item's attribute path into
        /// one string, read by the runtime-only AttributePathWithStartpoint property.
        /// </summary>
        private string GetAttributePathWithStartpoint()
        {
            // note: should contain full 't#a'
            return AttributePathUtil.ToStringWithStartpoint(Container.Container.EntityPath, AttributePath);
        }

        public override string ToString()
        {
            // Produces text such as "<description> (ascending)" for SortDirection.Ascending,
            // because the direction name is lower-cased.
            return AttributePath.GetDescription() + " (" + SortOrder.ToString().ToLowerInvariant() + ")";
        }

        /// <summary>
        /// The container's verdict on the path is always recorded first. Attribute checks then run
        /// only for a non-null path. When the path resolves, a calculated attribute and a
        /// non-sortable one each produce their own error.
        /// </summary>
        internal void Check(IProblems problems)
        {
            problems.AddErrorIfFailed(Container.Accepts(AttributePath)).At(this);

            if (AttributePath != null)
            {
                IAttr attr = AttributePath.Resolve(this);
                if (attr == null)
                {
                    // An attribute that cannot be resolved gets no further error from this method.
                    return;
                }

                if (attr.IsCalculated)
                {
                    problems.AddError(ProblemDescriptions.CE0405__SORTING_ON_CALCULATED_NOT_SUPPORTED(attr.TypeAndName())).At(this);
                    // Returning here keeps a calculated attribute from also getting the
                    // non-sortable error below.
                    return;
                }

                if (attr.Capabilities.IsSortable.Failed)
                {
                    problems.AddError(ProblemDescriptions.CE0500__SORTING_ON_NON_SORTABLE_NOT_SUPPORTED(attr.Name)).At(this);
                }
            }
        }

        /// <summary>
        /// Rejects a null reference and binds both undo-aware holders to this item. It then sets
        /// the reference's container to this item through UndoManager.JustDo.
        /// </summary>
        public DocGridSortItem(DocGridSortBar container, [NotNull] AttributeRef attributeRef, SortDirection sortOrder)
            : base(container)
        {
            if (attributeRef == null)
            {
                throw new ArgumentNullException("attributeRef");
            }

            _attributeRef = new UndoAware<AttributeRef>(this, attributeRef);
            _sortOrder = new UndoAware<SortDirection>(this, sortOrder);

            UndoManager.JustDo(this, () => AttributeRefStorage.Container = this);
        }

        /// <summary>
        /// Supplies a fixed placeholder reference and DEFAULT_SORT_ORDER, which satisfies the
        /// non-null rule of the main constructor.
        /// </summary>
        [UsedImplicitly]
        private DocGridSortItem(DocGridSortBar container)
            : this(container, new AttributeRef(null, null, AttributeIdentifier.FromString("Dummy.Dummy.Attribute")), DEFAULT_SORT_ORDER)
        {
        }

        [ModelProperty("AttributeRef", RetentionType.Absolute, SdkName = "attributeRef")]
        private AttributeRef AttributeRefStorage
        {
            get { return _attributeRef.Value; }
            // Null is rejected, so after construction the stored reference is never null. Each new
            // value gets this item as its container right after it is stored.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                _attributeRef.Value = value;
                value.Container = this;
            }
        }

        /// <summary>
        /// Read-only and recomputed on each read from the current container and path.
        /// </summary>
        [ModelProperty("AttributePath", RetentionType.Runtime, SdkName = "attributePathRuntime")]
        private string AttributePathWithStartpoint
        {
            get { return GetAttributePathWithStartpoint(); }
        }

        [ModelProperty("SortOrder", RetentionType.Relative, SdkName = "sortOrder")]
        public SortDirection SortOrder
        {
            get { return _sortOrder.Value; }
            set { _sortOrder.Value = value; }
        }

        public override string GetHelpPageName()
        {
            return "sort-bar";
        }
    }
}

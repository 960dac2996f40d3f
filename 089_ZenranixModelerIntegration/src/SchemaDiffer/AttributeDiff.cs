/*
 * Records one change to an attribute between two schema versions: an addition, a deletion or a
 * type change. Additions and deletions store the attribute's single type as both old and new type,
 * while type changes store both. Description renders the change, for example "Deletion: Attribute
 * 'Order.total'." for attribute total of entity Order.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Integration.DataContract.Schema;

namespace Zenranix.Modeler.Integration.SchemaDiffer
{
    internal class AttributeDiff : IDiff
    {
        internal AttributeDiff(DiffType diffType, AttributeDiffElement attribute)
        {
            // Any other diff type, including TypeChange, is rejected here; type changes must use
            // the other constructor.
            if (!new[] {DiffType.Addition, DiffType.Deletion}.Contains(diffType))
            {
                throw new ArgumentException($"{diffType} is not allowed. This is only for addition and deletion.", nameof(diffType));
            }

            DiffType = diffType;
            Attribute = attribute;
            OldType = attribute.Attribute.ZenranixType;
            NewType = OldType;
        }

        /// <summary>
        /// Used for a type change, where AttributeDiffer passes the attribute from the new schema.
        /// </summary>
        internal AttributeDiff(IZenranixType oldType, IZenranixType newType, AttributeDiffElement attribute)
        {
            DiffType = DiffType.TypeChange;
            Attribute = attribute;
            OldType = oldType;
            NewType = newType;
        }

        public DiffType DiffType { get; }
        public IZenranixType OldType { get; }
        public IZenranixType NewType { get; }
        /// <summary>
        /// A deletion or a type change counts as breaking; an added attribute does not.
        /// </summary>
        public bool IsBreaking => DiffType != DiffType.Addition;
        public AttributeDiffElement Attribute { get; }

        /// <summary>
        /// Each access builds a new EntityDiffElement from the attribute's owning entity.
        /// </summary>
        public EntityDiffElement ConnectedEntity => Attribute.Parent;

        public string Description
        {
            get
            {
                var name = $"Attribute \'{ConnectedEntity.Name}.{Attribute.Name}\'";

                return DiffType switch
                {
                    DiffType.Addition => $"Addition: {name}.",
                    DiffType.Deletion => $"Deletion: {name}.",
                    DiffType.TypeChange => $"Type change: {name} from \'{OldType.Name}\' to \'{NewType.Name}\'.",
                    _ => throw new ArgumentOutOfRangeException()
                };
            }
        }
    }
}

/*
 * Shared base for entity-valued data members. It holds the referenced entity identifier, an item
 * name used in optimized output, and an undo-aware list of child members. The entity is resolved
 * from its identifier on each access. Exposed-name refreshes and usage collection are passed down
 * to, or reported from, this element.
 */
using System.Collections.Generic;
using Eto.Drawing;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;



namespace Zenranix.Modeler.Integration
{
    [ModelClass("WebServices", "DataEntityBase", SdkName = "WebServices$DataEntityBase")]
    public abstract class DataEntityBase : DataMember, IDataEntityBase, IHasUsages
    {
        public const string DEFAULT_EXPOSED_ITEM_NAME = "";

        private readonly UndoAwareList<IDataMember> childMembers;
        private readonly UndoAware<EntityIdentifier> _entityId;
        private readonly UndoAware<string> _exposedItemName;

        /// <summary>
        /// Resolved again on every read, so the result follows later changes to EntityId.
        /// </summary>
        public IEntity Entity => IdentifierUtil.Resolve(EntityId, this);

        /// <summary>
        /// Entity members report DataType.Integer.
        /// </summary>
        public override DataType DataType => DataType.Integer;

        public string GetExposedItemName()
        {
            return ExposedItemName;
        }

        /// <summary>
        /// Uses |= rather than ||, so every child is refreshed even after an earlier one reports a
        /// rename. The result is true if any child was renamed.
        /// </summary>
        public override bool RefreshExposedNames()
        {
            var renamed = false;
            foreach (var member in this.ChildMembers)
            {
                renamed |= member.RefreshExposedNames();
            }

            return renamed;
        }

        public override Identifier DataMemberId => EntityId;
        public override Image EtoImage => EtoIcons.Entity;

        /// <summary>
        /// The entity identifier starts as null and the item name starts empty until set by a
        /// caller or by loading.
        /// </summary>
        protected DataEntityBase(IDocumentObject container) : base(container)
        {
            childMembers = new UndoAwareList<IDataMember>(this);
            _entityId = new UndoAware<EntityIdentifier>(this, null);
            _exposedItemName = new UndoAware<string>(this, DEFAULT_EXPOSED_ITEM_NAME);
        }

        /// <summary>
        /// Exposes the list instance itself, so callers such as DataEntityNode.RefreshDataMember
        /// add and remove children directly on it.
        /// </summary>
        [ModelProperty("ChildMembers", RetentionType.KeepAndRecycle, SdkName = "childMembers")]
        public IList<IDataMember> ChildMembers => childMembers;

        #region Model Properties

        /// <summary>
        /// The entity this structure member references
        /// </summary>
        [ModelProperty("Entity", RetentionType.KeepAndRecycle, SdkName = "entity", Optional = true)]
        public EntityIdentifier EntityId
        {
            get { return _entityId.Value; }
            set { _entityId.Value = value; }
        }
        /// <summary>
        /// The name of the items when exposing this entity
        /// </summary>
        [ModelProperty("ObjectElementName", RetentionType.KeepAndRecycle, SdkName = "exposedItemName")]
        public string ExposedItemName
        {
            get { return _exposedItemName.Value; }
            set { _exposedItemName.Value = value; }
        }
        #endregion

        #region Implementation of IHasUsages

        /// <summary>
        /// Virtual, so derived entity members can report more usages; the base reports only the
        /// entity identifier.
        /// </summary>
        public virtual void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, EntityId, "Entity");
        }

        #endregion
    }
}

/*
 * Describes one document's version-control status for display. It holds the MPR object, three
 * status kinds (head, mine and new), icons and summary text fixed at construction, and a list of
 * per-object status items. One public constructor sets only the new status and the other sets the
 * head and mine pair; the unset statuses stay None. Equality and hashing use the three statuses
 * and the object's ID, not the object reference, the text or the child items.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage.Database;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class DocumentStatusItem
    {
        public DocumentStatusItem(MprObject obj,
            DocumentStatusKind newStatus,
            IEnumerable<ObjectStatusItem> objectStatusItems = null)
            : this(obj, DocumentStatusKind.None, DocumentStatusKind.None, newStatus, objectStatusItems)
        {
        }

        public DocumentStatusItem(MprObject obj,
            DocumentStatusKind headStatus,
            DocumentStatusKind mineStatus,
            IEnumerable<ObjectStatusItem> objectStatusItems = null)
            : this(obj, headStatus, mineStatus, DocumentStatusKind.None, objectStatusItems)
        {
        }

        /// <summary>
        /// Icons and summary are computed once here, so later edits to the object are not reflected
        /// in them. The child items are copied into a new list, and a null argument gives an empty
        /// list.
        /// </summary>
        private DocumentStatusItem(MprObject obj,
            DocumentStatusKind headStatus,
            DocumentStatusKind mineStatus,
            DocumentStatusKind newStatus,
            IEnumerable<ObjectStatusItem> objectStatusItems)
        {
            Object = obj;
            HeadStatus = headStatus;
            MineStatus = mineStatus;
            NewStatus = newStatus;
            ElementIcon = GetIcon(obj);
            ElementEtoIcon = GetEtoIcon(obj);
            ElementText = obj.GetSummary(false);
            ObjectStatusItems = new List<ObjectStatusItem>();
            if (objectStatusItems != null)
            {
                ObjectStatusItems.AddRange(objectStatusItems);
            }
        }

        /// <summary>
        /// Gets the Document that is identified as the anchor for the GrandUpdate
        /// this is typically the domain model or microflow
        /// </summary>
        public MprObject Object { get; }

        public string ElementText { get; }
        public List<ObjectStatusItem> ObjectStatusItems { get; }

        public DocumentStatusKind HeadStatus { get; }
        public DocumentStatusKind MineStatus { get; }
        public DocumentStatusKind NewStatus { get; }

        public Image ElementIcon { get; }
        public Eto.Drawing.Image ElementEtoIcon { get; }

        public Image HeadStatusIcon => RevUtil.GetIcon(HeadStatus);

        public Image MineStatusIcon => RevUtil.GetIcon(MineStatus);

        public Image NewStatusIcon => RevUtil.GetIcon(NewStatus);

        public bool Equals(DocumentStatusItem other)
        {
            if (other == null)
            {
                return false;
            }

            // && binds tighter than ||, so this reads: the same reference, or all three statuses
            // and the object ID equal.
            return ReferenceEquals(this, other)
                   || Equals(other.HeadStatus, HeadStatus)
                   && Equals(other.MineStatus, MineStatus)
                   && Equals(other.NewStatus, NewStatus)
                   && Equals(other.Object.ID, Object.ID);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires the exact type, so a subclass instance never equals a DocumentStatusItem.
            if (obj.GetType() != typeof(DocumentStatusItem))
            {
                return false;
            }

            return Equals((DocumentStatusItem)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Folds the four values Equals compares by multiplying by 397 and XOR-ing, so equal
            // items hash alike.
            return (((((HeadStatus.GetHashCode() * 397) ^ MineStatus.GetHashCode()) * 397) ^ NewStatus.GetHashCode()) *
                    397) ^ Object.ID.GetHashCode();
        }

        private static Image GetIcon(MprObject mprObject)
        {
            // Resolves the icon manager from the service locator on every call, so construction
            // needs that container set up. The object's Type is mapped to a CLR type through
            // TypeCache, and a null icon falls back to the generic one.
            var iconManager = DIContainer.ServiceLocator.Resolve<IIconManager>();
            var type = TypeCache.GetCachedType(mprObject.Type).Type;
            return iconManager.GetIcon(type) ?? Icons.GenericObject;
        }

        private static Eto.Drawing.Image GetEtoIcon(MprObject mprObject)
        {
            var iconManager = DIContainer.ServiceLocator.Resolve<IIconManager>();
            var type = TypeCache.GetCachedType(mprObject.Type).Type;
            return iconManager.GetEtoIcon(type) ?? EtoIcons.GenericObject;
        }
    }
}

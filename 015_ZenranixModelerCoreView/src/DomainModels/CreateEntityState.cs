using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Recommendations;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.DomainModels.Entities;
using Zenranix.Modeler.Core.View.Drawing;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    /// <summary>
    /// Places a new entity: a preview follows the mouse, and a click adds a copy of the prototype
    /// there. With Shift held the state stays for more placements.
    /// </summary>
    internal class CreateEntityState : EditState
    {
        private readonly IEntity entity;
        private readonly IIconManager iconManager;
        private readonly IModelerVersionProvider modelerVersionProvider;
        private readonly IUpdaterFactory updaterFactory;
        private readonly IRemoteAssociationsCreator remoteAssociationsCreator;
        private readonly IAssociationRenameManager associationRenameManager;
        private readonly IRemoteEntityMenuItemsProvider remoteEntityMenuItemsProvider;
        private readonly IPerformanceBotRecommendationsManager recommendationsManager;
        private readonly IEntityMover entityMover;
        private readonly IDocumentManager documentManager;

        public CreateEntityState(DomainModelEditor editor, IEntity entity, IKeysPressedProvider keysPressedProvider, IIconManager iconManager, IModelerVersionProvider modelerVersionProvider,
            IUpdaterFactory updaterFactory, IRemoteAssociationsCreator remoteAssociationsCreator, IAssociationRenameManager associationRenameManager,
            IRemoteEntityMenuItemsProvider remoteEntityMenuItemsProvider, IPerformanceBotRecommendationsManager recommendationsManager, IEntityMover entityMover, IDocumentManager documentManager)
            : base(editor, PointF.Empty, keysPressedProvider)
        {
            this.entity = entity;
            this.iconManager = iconManager;
            this.modelerVersionProvider = modelerVersionProvider;
            this.updaterFactory = updaterFactory;
            this.remoteAssociationsCreator = remoteAssociationsCreator;
            this.associationRenameManager = associationRenameManager;
            this.remoteEntityMenuItemsProvider = remoteEntityMenuItemsProvider;
            this.recommendationsManager = recommendationsManager;
            this.entityMover = entityMover;
            this.documentManager = documentManager;
        }

        internal override void Paint(IGraphics graphics, RectangleF visibleRect)
        {
            base.Paint(graphics, visibleRect);
            // The entity being placed is drawn at the snapped mouse position, else it is hard to
            // know where it will end up.
            var entityView = new EntityView(entity, Selection, iconManager, modelerVersionProvider, updaterFactory, remoteAssociationsCreator, associationRenameManager,
                recommendationsManager, remoteEntityMenuItemsProvider, entityMover, documentManager, (Location)Grid.Snap(Mouse));
            entityView.Paint(graphics, visibleRect);
        }

        internal override void MouseUp(MouseEventArgs e)
        {
            base.MouseUp(e);
            // A copy is added, so holding Shift can place several entities from the same
            // prototype.
            IEntity added = Replicator.MakeCopy(entity, DomainModel);
            Editor.AddEntity(added, e.Location);
            if (!KeysPressedProvider.ShiftPressed)
            {
                Editor.SelectPointer();
            }
        }

        /// <summary>
        /// Releasing Shift after placing entities with it held leaves the state.
        /// </summary>
        internal override void KeyUp(KeyEventArgs e)
        {
            base.KeyUp(e);
            if (!KeysPressedProvider.ShiftPressed)
            {
                Editor.SelectPointer();
            }
        }
    }
}

/*
 * Builds and owns the drawable views for one domain model. Rebuild turns the model's entities,
 * annotations, associations, cross associations and self-referencing associations into view
 * objects, and keeps the entity views in a dictionary so each association view can be attached to
 * the views of its endpoints. Paint draws in layers: associations first, then annotations, then
 * entities on top. FindView hit-tests in the reverse order so the topmost item wins. The same view
 * lists feed image export, rectangle selection and lookup by model element, and the class answers
 * drag-and-drop, context-menu, property, copy and delete requests for the model as a whole.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Recommendations;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.Drawing;
using Zenranix.Modeler.Core.View.DomainModels.Entities;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Wintellect.PowerCollections;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    public class DomainModelView : DomainView<DomainModel>, IDragDropTarget, IContextMenu, ICustomPropertiesProvider, ICopyable, IDeletable
    {
        private readonly DomainModelEditor editor;
        private readonly Selection selection;
        private readonly IGraphicsFactory graphicsFactory;
        private readonly IIconManager iconManager;
        private readonly IModelerVersionProvider modelerVersionProvider;
        private readonly IUpdaterFactory updaterFactory;
        private readonly IRemoteAssociationsCreator remoteAssociationsCreator;
        private readonly IRemoteEntityMenuItemsProvider remoteEntityMenuItemsProvider;
        private readonly IAssociationRenameManager associationRenameManager;

        private readonly IPerformanceBotRecommendationsManager recommendationsManager;
        private readonly IDomainModelPaster domainModelPaster;
        private readonly IEntityMover entityMover;
        private readonly IDocumentManager documentManager;

        /// <summary>
        /// Keyed by model entity so association views can look up the views of their endpoints;
        /// every endpoint used in Rebuild must be a key here or the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        private IDictionary<IEntity, EntityView> entityViews;
        private IEnumerable<AnnotationView> annotationViews;
        private IList<AssociationView> associationViews;
        private IList<CrossAssociationView> crossAssociationViews;
        private IList<SelfReferencingAssociationView> selfReferencingAssociationViews;

        // Settings
        public bool ShowAssociationNames { get; set; } = true;
        /// <summary>
        /// Both settings are read only while Rebuild builds the views, so changing either shows no
        /// effect until Rebuild runs again; with ShowCrossAssociations false the cross-association
        /// list stays empty.
        /// </summary>
        public bool ShowCrossAssociations { get; set; } = true;

        public DomainModelView([NotNull] DomainModelEditor editor, [NotNull] DomainModel domainModel, [NotNull] Selection selection, IGraphics graphics, IGraphicsFactory graphicsFactory, IIconManager iconManager,
            IModelerVersionProvider modelerVersionProvider, IUpdaterFactory updaterFactory, IRemoteAssociationsCreator remoteAssociationsCreator, IAssociationRenameManager associationRenameManager,
            IRemoteEntityMenuItemsProvider remoteEntityMenuItemsProvider, IPerformanceBotRecommendationsManager recommendationsManager, IDomainModelPaster domainModelPaster, IEntityMover entityMover, IDocumentManager documentManager
            ) : base(domainModel)
        {
            // graphics is used only by Rebuild, for the annotation views, and is not stored;
            // editor and selection are checked as well, while the remaining services are stored
            // without checks.
            if (graphics == null)
            {
                throw new ArgumentNullException(nameof(graphics));
            }

            this.editor = editor ?? throw new ArgumentNullException(nameof(editor));
            this.selection = selection ?? throw new ArgumentNullException(nameof(selection));

            this.modelerVersionProvider = modelerVersionProvider;
            this.updaterFactory = updaterFactory;
            this.remoteAssociationsCreator = remoteAssociationsCreator;
            this.associationRenameManager = associationRenameManager;
            this.graphicsFactory = graphicsFactory;
            this.iconManager = iconManager;
            this.remoteEntityMenuItemsProvider = remoteEntityMenuItemsProvider;

            this.recommendationsManager = recommendationsManager;
            this.domainModelPaster = domainModelPaster;
            this.entityMover = entityMover;
            this.documentManager = documentManager;

            // Rebuild must come last because the entity views it creates receive the services
            // assigned above; the property initializers have already run, so both Show settings
            // are true here.
            Rebuild(graphics);
        }

        /// <summary>
        /// Replaces every view collection wholesale, discarding the views from the previous build;
        /// entity views are created first because all association kinds resolve their endpoints
        /// through entityViews.
        /// </summary>
        public void Rebuild(IGraphics graphics)
        {
            entityViews = Element.Entities.ToDictionary(e => e, e => new EntityView(e, selection, iconManager, modelerVersionProvider,
                updaterFactory, remoteAssociationsCreator, associationRenameManager, recommendationsManager, remoteEntityMenuItemsProvider, entityMover, documentManager));

            annotationViews = Element.Annotations.Select(a => new AnnotationView(a, selection, graphics)).ToList();

            // Associations whose parent equals their child are skipped here and drawn by the
            // self-referencing views instead; each remaining view is tied to its parent and child
            // entity views.
            associationViews = Element.Associations.Cast<Association>()
                .Where(a => a.Parent != a.Child)
                .Select(association => new AssociationView(association, selection, entityViews[association.Parent], entityViews[association.ChildEntity], ShowAssociationNames))
                .ToList();

            CreateCrossAssociationViews();
            CreateSelfReferencingAssociationViews();
        }

        private void CreateCrossAssociationViews()
        {
            crossAssociationViews = new List<CrossAssociationView>();

            if (!ShowCrossAssociations)
            {
                return;
            }

            // Create cross associations between all entities inside this container (to allow the user to see all cross associations in the model).
            MultiDictionary<IEntity, CrossAssociation> entityResourcesMapping = new MultiDictionary<IEntity, CrossAssociation>(false);
            // Groups cross associations by the entity of this model they attach to, with the false
            // argument to MultiDictionary disallowing duplicate values under one key; associations
            // owned by this model are keyed by their parent entity.
            foreach (CrossAssociation association in Element.CrossAssociations.Cast<CrossAssociation>())
            {
                entityResourcesMapping[association.Parent].Add(association);
            }

            // Modules come from two container levels above the model. For every other module,
            // cross associations whose child entity lives in this model are keyed by that child,
            // so incoming associations are drawn at their target; a null child is skipped by the
            // null-conditional check.
            foreach (IModule module in Element.Container.Container.GetModules(ModuleCategory.AppStoreAndUser))
            {
                if (module.DomainModel != Element)
                {
                    // Add all associations from entities that are outside this model, but point to entities inside this model.
                    foreach (CrossAssociation association in module.DomainModel.CrossAssociations.Cast<CrossAssociation>())
                    {
                        IEntity entity = association.ChildEntity;
                        if (entity?.Container == Element)
                        {
                            entityResourcesMapping[entity].Add(association);
                        }
                    }
                }
            }

            // Each entity's associations are numbered from zero and every view also gets the total
            // count: an entity with three cross associations yields views with indexes 0, 1 and 2,
            // each with count 3.
            foreach (IEntity entity in entityResourcesMapping.Keys)
            {
                ICollection<CrossAssociation> associations = entityResourcesMapping[entity];
                int index = 0;
                foreach (CrossAssociation association in associations)
                {
                    // True when the entity this view hangs on is the association's parent, as for
                    // those taken from this model; false for incoming associations keyed by their
                    // child.
                    bool parentEditable = association.Parent == entity;
                    crossAssociationViews.Add(new CrossAssociationView(association, selection, entityViews[entity], iconManager, ShowAssociationNames, parentEditable, index, associations.Count));
                    index++;
                }
            }
        }

        private void CreateSelfReferencingAssociationViews()
        {
            // Self-references are grouped per entity and numbered within each group, so an entity
            // with two loops gets indexes 0 and 1, while another entity's first loop starts again
            // at 0.
            selfReferencingAssociationViews =
                Element.Associations.Cast<Association>()
                    .Where(a => a.Parent == a.Child)
                    .GroupBy(a => a.Parent)
                    .SelectMany(group => group.Select((a, i) => new SelfReferencingAssociationView(a, selection, i, entityViews[a.Parent], ShowAssociationNames)))
                    .ToList();
        }

        /// <summary>
        /// Draw order sets stacking, since later items cover earlier ones: lines end up beneath
        /// annotations, and entity boxes end up on top.
        /// </summary>
        public void Paint(IGraphics graphics, RectangleF visibleRect)
        {
            // Paint the bottom
            foreach (AssociationView view in associationViews)
            {
                view.Paint(graphics, visibleRect);
            }

            foreach (CrossAssociationView view in crossAssociationViews)
            {
                view.Paint(graphics, visibleRect);
            }

            foreach (SelfReferencingAssociationView view in selfReferencingAssociationViews)
            {
                view.Paint(graphics, visibleRect);
            }

            // Paint the middle
            foreach (AnnotationView view in annotationViews)
            {
                view.Paint(graphics, visibleRect);
            }

            // Paint the top
            foreach (EntityView view in entityViews.Values)
            {
                view.Paint(graphics, visibleRect);
            }
        }

        /// <summary>
        /// Sizes a bitmap to fit the content and paints the whole area into it. The graphics object
        /// is disposed before the bitmap is returned, and the caller owns the image.
        /// </summary>
        public Image CreateImage()
        {
            SizeF size = GetImageSize();

            var result = new Bitmap((Size)size, PixelFormat.Format32bppRgba);
            using (IGraphics graphics = graphicsFactory.FromImage(result))
            {
                Paint(graphics, new RectangleF(0, 0, size.Width, size.Height));
            }
            return result;
        }

        private SizeF GetImageSize()
        {
            // Starts from a 50 by 50 minimum and grows to the right and bottom edges of every box
            // view, then adds a margin of 21. Example: a box at X=100 with width 200, and a box
            // reaching Y=80, give 300 by 80, so the result is 321 by 101.
            float width = 50;
            float height = 50;
            foreach (IDomainBoxView view in GetAllViews().OfType<IDomainBoxView>())
            {
                width = Math.Max(width, view.Rectangle.X + view.Rectangle.Width);
                height = Math.Max(height, view.Rectangle.Y + view.Rectangle.Height);
            }
            return new SizeF(width, height) + 21f;
        }

        /// <summary>
        /// Searches entities, then annotations, each in reverse paint order so the item drawn last
        /// is found first. It then searches associations, cross associations and self-referencing
        /// associations in list order, taking a null from a child's FindView as a miss. When
        /// nothing is hit, the model view itself is returned, so the result is never null.
        /// </summary>
        public IDomainView FindView(PointF location)
        {
            // Find the first (inverse paint = backwards order) box to be found (hit).
            IDomainView box = entityViews.Values.Reverse().Select(ev => ev.FindView(location: location)).FirstOrDefault(v => v != null) ??
                              annotationViews.Reverse().Select(av => av.FindView(location: location)).FirstOrDefault(v => v != null) ??
                              associationViews.Select(av => av.FindView(location: location)).FirstOrDefault(v => v != null) ??
                              crossAssociationViews.Select(cv => cv.FindView(location: location)).FirstOrDefault(v => v != null) ??
                              selfReferencingAssociationViews.Select(sv => sv.FindView(location: location)).FirstOrDefault(v => v != null) ??
                              (IDomainView)this;
            return box;
        }

        [CanBeNull]
        public EntityView FindEntityBorder(PointF point)
        {
            // Find the first (inverse paint = backwards order) box to be found (hit).
            return entityViews.Values.Reverse().FirstOrDefault(ev => ev.ConnectionBorderContains(point));
        }

        /// <summary>
        /// A box is included only if its whole rectangle lies inside the given rectangle; boxes
        /// that only partly overlap are left out.
        /// </summary>
        public IEnumerable<IDomainBoxView> GetBoxesInsideRectangle(RectangleF rectangle)
        {
            return this.GetAllViews().OfType<IDomainBoxView>().Where(view => rectangle.Contains(view.Rectangle));
        }

        /// <summary>
        /// Collects every view on each call and returns the first whose UntypedElement equals the
        /// element, or null when none matches.
        /// </summary>
        public IDomainView FindView(Zenranix.Modeler.Common.IDocumentObject element)
        {
            List<IDomainView> allViews = new List<IDomainView>();
            this.CollectViews(allViews);
            return allViews.FirstOrDefault(v => v.UntypedElement == element);
        }

        public IList<IDomainView> GetAllViews()
        {
            List<IDomainView> domainViews = new List<IDomainView>();
            this.CollectViews(domainViews);
            return domainViews;
        }

        /// <summary>
        /// Adds this view first, then lets each entity view add its own views, then the annotation,
        /// association, cross-association and self-referencing views; lookup by element returns the
        /// earliest match in this order.
        /// </summary>
        private void CollectViews(IList<IDomainView> views)
        {
            views.Add(this);
            foreach (EntityView entityView in this.entityViews.Values)
            {
                entityView.CollectViews(views);
            }
            foreach (AnnotationView av in this.annotationViews)
            {
                views.Add(av);
            }
            foreach (AssociationView av in this.associationViews)
            {
                views.Add(av);
            }
            foreach (CrossAssociationView cav in this.crossAssociationViews)
            {
                views.Add(cav);
            }
            foreach (SelfReferencingAssociationView sv in this.selfReferencingAssociationViews)
            {
                views.Add(sv);
            }
        }

        /// <summary>
        /// Only another DomainModelView is accepted; any other object yields a failing result that
        /// carries the message.
        /// </summary>
        public Result Accepts(object obj)
        {
            return Result.Conditional(obj is DomainModelView, "Domain model only accepts entities and annotations.");
        }

        /// <summary>
        /// Assumes Accepts approved obj, since the cast throws InvalidCastException for anything
        /// else; the dropped model's contents are pasted into this model at the drop location.
        /// </summary>
        public void Drop(object obj, PointF location)
        {
            DomainModel source = ((DomainModelView)obj).Element;
            domainModelPaster.Paste(source, Element, location);
        }

        /// <summary>
        /// Read-only models get an empty list. Otherwise the click position is captured once and
        /// used by both actions, which add either a new entity with a unique name based on "Entity"
        /// or a new annotation at that point.
        /// </summary>
        public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor _editor, int locationX, int locationY)
        {
            var location = new Point(locationX, locationY);

            var extraMenuItems = new List<MenuItemModel>();
            if (!Element.Editable)
            {
                return extraMenuItems;
            }

            extraMenuItems.Add(new ActionMenuItemModel("Add entity", () => { editor.AddEntity(new Entity(Element, Element.GetUniqueEntityName("Entity", false)), location); }, iconManager.GetIcon(typeof(Entity))));

            extraMenuItems.Add(new ActionMenuItemModel("Add annotation", () => { editor.AddAnnotation(new Annotation(Element), location); }, iconManager.GetIcon(typeof(Annotation))));

            return extraMenuItems;
        }

        public ICustomTypeDescriptor GetCustomProperties()
        {
            return PropertiesControl.GetCustomTypeDescriptor(new DomainModelForm(Element), Element);
        }

        public override void Edit()
        {
            FormSpecUtil.ShowEtoDialogInTransaction(new DomainModelForm(Element), Element, "edit domain model");
        }

        /// <summary>
        /// The model as a whole cannot be deleted from this view, and Delete throws
        /// NotSupportedException, so callers must check CanBeDeleted first.
        /// </summary>
        public bool CanBeDeleted()
        {
            return false;
        }

        public void Delete()
        {
            throw new NotSupportedException();
        }

        public bool CanBeCopied()
        {
            return true;
        }

        /// <summary>
        /// Copies the model into the same container as the original and wraps the copy in a new
        /// view with its own Selection and a graphics object created for the editor; the new view
        /// shares this view's editor and services.
        /// </summary>
        public ICopyable GetCopy()
        {
            return CreateDomainModelView(Replicator.MakeCopy<DomainModel>(Element, Element.Container));
        }

        public DomainModelView CreateDomainModelView(DomainModel domainModel)
        {
            return new DomainModelView(editor, domainModel, new Selection(domainModel), graphicsFactory.Create(editor), graphicsFactory, iconManager, modelerVersionProvider,
                updaterFactory, remoteAssociationsCreator, associationRenameManager, remoteEntityMenuItemsProvider, recommendationsManager, domainModelPaster, entityMover, documentManager);
        }
    }
}

/*
 * Hosts a canvas editor for one domain model. It builds a DomainModelView over the document,
 * paints it, and sends every mouse and key event to the current EditState. EnterState swaps that
 * state between pointer, create-entity and create-annotation modes. When the undo manager commits,
 * the selection is remapped onto freshly rebuilt views; when the active problems change, the whole
 * view is rebuilt. A flag set by ApiChanged decides whether the project is told after a commit
 * that its structure changed. Handlers subscribed in the constructor are removed in OnClosed,
 * which also disposes the view graphics that RebuildContents checks before redrawing.
 */
namespace Zenranix.Modeler.Core.View.DomainModels
{
  using System;
  using System.Linq;
  using System.Collections.Generic;
  using Eto.Drawing;
  using Eto.Forms;
  using Zenranix.Modeler.Common;
  using Zenranix.Modeler.Common.Recommendations;
  using Zenranix.Modeler.Controls.ToolBar;
  using Zenranix.Modeler.Controls.ToolBar.ViewModels;
  using Zenranix.Modeler.Core.Gui;
  using Zenranix.Modeler.Core.View.Drawing;
  using Zenranix.Modeler.Core.View.TabbedEditors;
  using Zenranix.Modeler.DomainModels;
  using Zenranix.Modeler.Operations;
  using Zenranix.Modeler.Sharing.Import;
  using Zenranix.Modeler.Theming;
  using Zenranix.Modeler.UIFramework;
  using Zenranix.Modeler.Utility;
  using Zenranix.Modeler.Undo;
  using Zenranix.Modeler.Utility.Platform;
  using Zenranix.Modeler.Utility.Progress;
  using Zenranix.Modeler.Core.View.DomainModels.Entities;
  using Zenranix.Modeler.Core.View.VersionControl;
  using Zenranix.Modeler.Main;
  using Zenranix.Modeler.Controls.Menus;
  using Zenranix.Modeler.Projects;
  using Zenranix.Modeler.Storage;
  using IPlatformProvider = Zenranix.Modeler.Utility.Platform.IPlatformProvider;

  public class DomainModelEditor : TabbedCanvasEditor, ICreateImage
  {
    /// <summary>
    /// The same key is used to write, test and read clipboard data, so only content placed there
    /// under this type can be pasted here.
    /// </summary>
    private const string CLIPBOARD_TYPE = "domain model editor";

    /// <summary>
    /// Passed on to the states and views this editor creates.
    /// </summary>
    private readonly IPerformanceBotRecommendationsManager recommendationsManager;
    private readonly IEntityMover entityMover;
    private readonly IDocumentManager documentManager;
    private readonly IAssociationRenameManager associationRenameManager;
    private readonly IKeysPressedProvider keysPressedProvider;
    private readonly ITabbedEditorManager tabbedEditorManager;
    private readonly IToolWindowManager toolWindowManager;
    private readonly IIconManager iconManager;
    private readonly IActiveProblemsManager activeProblemsManager;
    private readonly IModelerVersionProvider modelerVersionProvider;
    private readonly IUpdaterFactory updaterFactory;
    private readonly IRemoteAssociationsCreator remoteAssociationsCreator;
    private readonly IRemoteEntityMenuItemsProvider remoteEntityMenuItemsProvider;
    private readonly IProcessRunnerFactory processRunnerFactory;
    private readonly IGraphics viewGraphics;
    /// <summary>
    /// Sorted by Weight in ascending order in the constructor, so lower weights add their toolbar
    /// items first.
    /// </summary>
    private readonly List<IDomainModelToolBarItemsProvider> toolbarItemProviders;
    /// <summary>
    /// Read once from DomainModel.Editable at construction. It disables the toolbox and Update
    /// security buttons and blocks property editing, paste and drops; later changes to the model's
    /// flag are not picked up.
    /// </summary>
    private readonly bool editable;
    /// <summary>
    /// Receives every input event and paint call; replaced only through EnterState.
    /// </summary>
    private EditState editState;
    /// <summary>
    /// Set by the ApiChanged handler and cleared on the next commit, so at most one
    /// structure-changed notice is raised per committed step.
    /// </summary>
    private bool apiChanged;

    public override string Title
    {
      // For a container named Sales this yields "Domain Model [Sales]".
      get { return "Domain Model [" + this.DomainModel.Container.Name + "]"; }
    }

    public DomainModel DomainModel
    {
      // Yields null when the document is not a DomainModel. The constructor dereferences it, so
      // the editor needs a DomainModel document.
      get { return this.Document as DomainModel; }
    }

    public DomainModelView View { get; }

    public DomainModelEditor(IDocument document, IAssociationRenameManager associationRenameManager, IKeysPressedProvider keysPressedProvider, ITabbedEditorManager tabbedEditorManager, IGraphicsFactory graphicsFactory, IToolWindowManager toolWindowManager, IPlatformProvider platformProvider, ICrossPlatformYesNo crossPlatformYesNo, IProjectManager projectManager, IStorageUI storageUI, IClipboard clipboard, IIconManager iconManager, IModelerSettingsManager modelerSettingsManager, IActiveProblemsManager activeProblemsManager, IModelerVersionProvider modelerVersionProvider, IUpdaterFactory updaterFactory,
      IRemoteAssociationsCreator remoteAssociationsCreator, IRemoteEntityMenuItemsProvider remoteEntityMenuItemsProvider, IProcessRunnerFactory processRunnerFactory, IPerformanceBotRecommendationsManager recommendationsManager, IDomainModelPaster domainModelPaster, IEntityMover entityMover, IDocumentManager documentManager, IConflictStatusBarFactory conflictStatusBarFactory, IEnumerable<IDomainModelToolBarItemsProvider> toolbarItemProviders)
      : base(document, graphicsFactory, platformProvider, keysPressedProvider, crossPlatformYesNo, projectManager, storageUI, toolWindowManager, clipboard, modelerSettingsManager, conflictStatusBarFactory)
    {
      this.associationRenameManager = associationRenameManager;
      this.keysPressedProvider = keysPressedProvider;
      this.tabbedEditorManager = tabbedEditorManager;
      this.toolWindowManager = toolWindowManager;
      this.iconManager = iconManager;
      this.activeProblemsManager = activeProblemsManager;
      this.modelerVersionProvider = modelerVersionProvider;
      this.updaterFactory = updaterFactory;
      this.remoteAssociationsCreator = remoteAssociationsCreator;
      this.remoteEntityMenuItemsProvider = remoteEntityMenuItemsProvider;
      this.processRunnerFactory = processRunnerFactory;
      this.recommendationsManager = recommendationsManager;
      this.entityMover = entityMover;
      this.documentManager = documentManager;
      this.toolbarItemProviders = toolbarItemProviders.OrderBy(p => p.Weight).ToList();

      // Starts in pointer mode with the mouse at the origin.
      this.editState = new PointerState(this, PointF.Empty, keysPressedProvider, associationRenameManager, toolWindowManager, recommendationsManager);
      this.editable = this.DomainModel.Editable;

      // Each editor creates its own graphics object. The view renders with it, and OnClosed
      // disposes it.
      this.viewGraphics = graphicsFactory.Create(this);
      this.View = new DomainModelView(this, this.DomainModel, this.Selection, this.viewGraphics, graphicsFactory, iconManager, modelerVersionProvider, updaterFactory, remoteAssociationsCreator, associationRenameManager, remoteEntityMenuItemsProvider, recommendationsManager, domainModelPaster, entityMover, documentManager);
      // Rooting the selection at the view has to wait until the view exists, which is why it
      // follows its construction.
      this.Selection.SetRoot(this.View);

      // A read-only model is shown on a light grey background.
      if (!this.editable)
        this.Canvas.BackgroundColor = Colors.LightGrey;

      // Each of these four subscriptions is undone in OnClosed.
      this.DomainModel.ApiChanged += this.DomainModelOnApiChanged;
      this.DomainModel.UndoManager.AfterCommit += this.UndoManagerOnAfterCommit;
      this.DomainModel.UndoManager.AfterUndoOrRedo += this.UndoManagerOnAfterUndoOrRedo;
      activeProblemsManager.ActiveProblemsChanged += this.RebuildContents;
      // Runs last because the View menu toggles read their initial checked state from the
      // already-built View.
      this.InitializeToolbar();
    }

    private void InitializeToolbar()
    {
      foreach (var category in this.GetToolboxCategories())
      {
        foreach (var tool in category.Tools)
        {
          // The foreach variable is fresh on each iteration, so each button's lambda keeps its own
          // tool.
          this.AddToolBoxButton(tool.Icon, () => this.OnToolBoxButtonClicked(tool), tool.Caption).Enabled = this.editable;
        }
        this.ToolBar.AddSeparatorIfNecessary();
      }

      // Each toggle writes its flag into the view and rebuilds it, so the change is drawn at once.
      var onlyCrossMenu = new ToggleMenuItemModel(
        "Cross-module associations",
        value =>
        {
          this.View.ShowCrossAssociations = value;
          this.RebuildContents();
        },
        this.iconManager.GetIcon(typeof(Zenranix.Modeler.DomainModels.CrossAssociation)),
        null,
        System.Windows.Forms.Keys.None,
        true,
        this.View.ShowCrossAssociations);

      var associationCaptionsMenu = new ToggleMenuItemModel(
        "Association names",
        value =>
        {
          this.View.ShowAssociationNames = value;
          this.RebuildContents();
        },
        EtoIcons.AssociationCaption,
        null,
        System.Windows.Forms.Keys.None,
        true,
        this.View.ShowAssociationNames);

      this.ToolBar.AddMenu(null, "View", new MenuItemModel[] { onlyCrossMenu, associationCaptionsMenu }, "");
      this.ToolBar.AddSeparatorIfNecessary();
      // Calls DomainModel.UpdateSecurity directly; disabled for read-only models.
      this.ToolBar.AddButton(EtoIcons.UpdateSecurity, () => this.DomainModel.UpdateSecurity(), "Update security").Enabled = this.editable;

      foreach (var itemsProvider in this.toolbarItemProviders)
      {
        // Each provider receives the shared toolbar and the module that owns this document.
        itemsProvider.Populate(this.ToolBar, this.Document.GetModule());
      }
    }

    private void OnToolBoxButtonClicked(ToolboxTool tool)
    {
      // The selection is cleared so the create state starts with nothing selected.
      this.Selection.Clear();

      var element = tool.CreateObject();
      // The toolbox only produces entities and annotations, so anything that is not an IEntity is
      // cast to IAnnotation below.
      var domainModelElement = element as IEntity;
      if (domainModelElement != null)
      {
        this.EnterState(new CreateEntityState(this, domainModelElement, this.keysPressedProvider, this.iconManager, this.modelerVersionProvider, this.updaterFactory, this.remoteAssociationsCreator, this.associationRenameManager, this.remoteEntityMenuItemsProvider, this.recommendationsManager, this.entityMover, this.documentManager));
      }
      else
      {
        this.EnterState(new CreateAnnotationState(this, (IAnnotation) element, this.keysPressedProvider));
      }
    }

    protected override void OnSelectButtonClicked()
    {
      this.SelectPointer();
    }

    public void SelectPointer()
    {
      // Checks the pointer button and carries the previous state's mouse position into the new
      // pointer state.
      this.PointerButtonViewModel.Checked = true;
      this.EnterState(new PointerState(this, this.editState.Mouse, this.keysPressedProvider, this.associationRenameManager, this.toolWindowManager, this.recommendationsManager));
    }

    private void UndoManagerOnAfterCommit(AfterCommitEventArgs args)
    {
      // The project hears of a structure change only if the model's API changed during this step.
      if (this.apiChanged)
        this.DomainModel.GetProject().RaiseStructureChanged();

      this.apiChanged = false;
      // Invoke runs the remapping through the Eto application instance after the commit has been
      // handled.
      Application.Instance.Invoke(this.RebuildSelection);
    }

    private void UndoManagerOnAfterUndoOrRedo(bool onlyVisualChanges)
    {
      // Undo and redo raise the project notice unless the change was purely visual.
      if (!onlyVisualChanges)
        this.DomainModel.GetProject().RaiseStructureChanged();
    }

    private void RebuildSelection()
    {
      // Each old selected view is matched by Equals against the rebuilt views and replaced by its
      // match. Views with no match, and selected objects that are not IDomainView, drop out
      // because SetMany replaces the whole selection.
      var newSelection = new List<IDomainView>();
      IList<IDomainView> views = this.View.GetAllViews();
      foreach (IDomainView oldView in this.Selection.Objects.OfType<IDomainView>())
      {
        IDomainView findView = views.FirstOrDefault(v => v.Equals(oldView));
        if (findView != null)
          newSelection.Add(findView);
      }
      this.Selection.SetMany(newSelection);
    }

    protected override void PurgeSelection()
    {
    }

    private void DomainModelOnApiChanged()
    {
      this.apiChanged = true;
    }

    /// <summary>
    /// Only pointer mode counts as neutral; any create state does not.
    /// </summary>
    public override bool IsInNeutralMode { get { return this.editState is PointerState; } }

    internal void EnterState(EditState newEditState)
    {
      // The cursor is reset before the new state's EnterState runs, so a state can set its own
      // cursor there. Focus keeps key events on the canvas, and the invalidate repaints what the
      // state draws.
      this.SetCursor(Eto.Forms.Cursors.Default);
      this.editState = newEditState;
      this.editState.EnterState();
      this.RaiseSelectedObjectChanged();
      this.Focus();
      this.Canvas.Invalidate();
    }

    internal void SetCursor(Cursor cursor)
    {
      this.Canvas.Cursor = cursor;
    }

    private void UpdateCanvasDimensions()
    {
      var allViews = this.View.GetAllViews().OfType<IDomainBoxView>().ToList();
      // The canvas reaches 80 units past the furthest box edge and is never smaller than 160. With
      // box right edges at 50 and 300 the width is max(160, 130, 380) = 380; with no boxes it is
      // 160 by 160.
      float width = allViews.Aggregate(160F, (x, view) => Math.Max(x, view.Rectangle.Right + 80F));
      float height = allViews.Aggregate(160F, (y, view) => Math.Max(y, view.Rectangle.Bottom + 80F));
      // The rectangle always starts at the origin, so only the far edges grow or shrink.
      this.SetCanvasDimensions(new RectangleF(0, 0, width, height), false);
    }

    public System.Drawing.Image CreateImage()
    {
      return Zenranix.Modeler.Theming.ImageConverter.ToSystemImage(this.View.CreateImage());
    }

    protected override void OnShown()
    {
      this.UpdateCanvasDimensions();
    }

    public override void RebuildContents()
    {
      // After OnClosed has disposed the graphics, a late rebuild request (for example from a menu
      // toggle) does nothing.
      if (this.viewGraphics.IsDisposed)
        return;
      // The view is rebuilt first so that the canvas size is measured from the new box positions.
      this.View.Rebuild(this.viewGraphics);
      this.UpdateCanvasDimensions();
      this.Canvas.Invalidate();
    }

    protected override void OnClosed()
    {
      // Mirrors the constructor's subscriptions, so a closed editor no longer reacts to model or
      // problem events.
      this.DomainModel.ApiChanged -= this.DomainModelOnApiChanged;
      this.DomainModel.UndoManager.AfterCommit -= this.UndoManagerOnAfterCommit;
      this.DomainModel.UndoManager.AfterUndoOrRedo -= this.UndoManagerOnAfterUndoOrRedo;
      this.viewGraphics.Dispose();
      activeProblemsManager.ActiveProblemsChanged -= this.RebuildContents;
      base.OnClosed();
    }

    protected override void OnSelectionChanged()
    {
      base.OnSelectionChanged();
      this.Canvas.Invalidate();
    }

    public override bool CanEditProperties(object obj)
    {
      if (!this.editable)
        return false;
      // A cross-module association view is editable here only if its association's parent belongs
      // to this domain model.
      if (obj is CrossAssociationView cav)
      {
        return cav.Element.Parent.Container == this.DomainModel;
      }
      return true;
    }

    public override void FocusElement(FocusInfo focusInfo)
    {
      IDocumentObject element = focusInfo.Element as IDocumentObject;
      // Elements that are neither held by this model nor shown here as cross associations are
      // ignored.
      if (!this.IsObjectVisibleHere(element))
        return;

      if (element is DomainModel)
      {
        this.Selection.Clear();
        return;
      }

      if (element is Attr attribute)
      {
        // An attribute centers the canvas on its owning entity but selects the attribute's own
        // view.
        this.CenterEntity(attribute.Container);
        this.Selection.Set(this.View.FindView(attribute));
        return;
      }

      if (element is IEntity entity)
      {
        this.CenterEntity(entity);
        this.Selection.Set(this.View.FindView(entity));
        return;
      }

      if (element is AbstractAssociation association)
      {
        // If the parent entity lives in another model, the view centers on the child entity
        // instead, when there is one.
        if (this.DomainModel.Entities.Contains(association.Parent))
          this.CenterEntity(association.Parent);
        else
        {
          if (association.ChildEntity != null)
            this.CenterEntity(association.ChildEntity);
        }

        this.Selection.Set(this.View.FindView(association));
        return;
      }

      // Access rules, event handlers, indexes and validation rules have no view of their own, so
      // their containing entity is centered and selected.
      if (element is AccessRule or Zenranix.Modeler.DomainModels.EventHandler or Zenranix.Modeler.DomainModels.Index or ValidationRule)
      {
        var parentEntity = element.FindContaining<Entity>();
        this.CenterEntity(parentEntity);
        this.Selection.Set(this.View.FindView(parentEntity));
        if (focusInfo.OpenPopups)
        {
          // When popups are requested, the entity form opens on the focused element inside an
          // "edit entity" transaction.
          var f = new EntityForm(parentEntity, this.modelerVersionProvider, this.remoteAssociationsCreator, this.associationRenameManager, element);
          f.ShowDialogInTransaction(parentEntity, "edit entity");
        }
      }
    }

    private bool IsObjectVisibleHere(object obj)
    {
      // First case: the object is stored in this model.
      if (this.DomainModel.Contains(obj as IStorageObject))
        return true;
      // Second case: a cross association listed by its own container whose child entity sits in
      // this model.
      if (obj is CrossAssociation ca && ca.Container.CrossAssociations.Contains(ca) && this.DomainModel.Entities.Contains(ca.ChildEntity))
        return true;
      return false;
    }

    private void CenterEntity(IEntity entity)
    {
      _ = this.Canvas.ScrollSize;
      // The cast expects an entity to be drawn as an EntityView.
      var view = (EntityView) this.View.FindView(entity);
      this.Canvas.CenterOn(view.Rectangle);
    }

    public override void EditProperties(object obj)
    {
      // Domain views edit themselves; other objects go to the base editor.
      if (obj is IDomainView view)
        view.Edit();
      else
        base.EditProperties(obj);
    }

    protected override void OnPaint(IGraphics graphics, RectangleF visibleRect)
    {
      this.View.Paint(graphics, visibleRect);
      // The state paints after the view, so its drawing lies on top of the model.
      this.editState.Paint(graphics, visibleRect);
    }

    protected override void OnCanvasMouseDown(MouseEventArgs e)
    {
      // Buttons are compared for exact equality, so combined or other buttons are not forwarded.
      if (e.Buttons == Eto.Forms.MouseButtons.Primary)
        this.editState.MouseDown(e.Location);
      else if (e.Buttons == Eto.Forms.MouseButtons.Alternate)
        this.editState.RightMouseDown(e);
    }

    internal IDomainView GetViewAt(PointF location)
    {
      return this.View.FindView(location);
    }

    protected override void OnCanvasMouseMove(MouseEventArgs e)
    {
      // The canvas repaints on every move so that state drawing follows the pointer.
      this.editState.MouseMove(e.Location);
      this.Canvas.Invalidate();
    }

    protected override void OnCanvasMouseUp(MouseEventArgs e)
    {
      this.editState.MouseUp(e);
    }

    protected override void OnCanvasKeyDown(KeyEventArgs e)
    {
      this.editState.KeyDown(e);
    }

    protected override void OnCanvasKeyPress(KeyEventArgs e)
    {
      this.editState.KeyPress(e);
    }

    protected override void OnCanvasKeyUp(KeyEventArgs e)
    {
      this.editState.KeyUp(e);
    }

    protected override void OnCanvasMouseDoubleClick(MouseEventArgs e)
    {
      this.editState.MouseDoubleClick(e);
    }

    protected override bool CanCopy()
    {
      // An empty selection cannot be copied. Otherwise every selected object must be ICopyable and
      // report CanBeCopied.
      if (this.Selection.Objects.Any())
        return this.Selection.Objects.All(o => o is ICopyable c && c.CanBeCopied());
      return false;
    }

    protected override void Copy(IClipboard clipboard)
    {
      // A single selected attribute is copied on its own.
      if (this.Selection.Objects.Count() == 1)
      {
        if (this.Selection.Objects.First() is AttributeView attribute)
        {
          clipboard.SetClipboard(CLIPBOARD_TYPE, this.Document.GetModule(), attribute.Singleton().Cast<ICopyable>());
          return;
        }
      }

      // A selection made only of entities and annotations is copied as a view of a cropped model
      // holding just those elements. Any other mix copies nothing.
      if (this.Selection.Objects.All(o => o is EntityView || o is AnnotationView))
      {
        var entities = this.Selection.Objects.OfType<EntityView>().Select(ev => ev.Element);
        var storages = this.Selection.Objects.OfType<AnnotationView>().Select(av => (Annotation) av.Element);
        var copy = this.View.CreateDomainModelView(this.DomainModel.Crop(entities, storages));
        clipboard.SetClipboard(CLIPBOARD_TYPE, this.Document.GetModule(), copy.Singleton().Cast<ICopyable>());
        return;
      }
    }

    protected override bool CanPaste(IClipboard clipboard)
    {
      if (!this.editable)
        return false;

      // Paste also needs exactly one selected drop target that accepts the view from the
      // clipboard.
      if (!clipboard.HasData(CLIPBOARD_TYPE))
        return false;

      IDomainView domainView = this.GetDomainViewFromClipboard(clipboard);
      var dropTarget = this.Selection.GetSingle() as IDragDropTarget;
      if (dropTarget != null)
        return dropTarget.Accepts(domainView).Successful;

      return false;
    }

    protected override void Paste(IClipboard clipboard)
    {
      // The current edit state decides where the pasted view goes.
      this.editState.Paste(this.GetDomainViewFromClipboard(clipboard));
    }

    private IDomainView GetDomainViewFromClipboard(IClipboard clipboard)
    {
      var (storageObject, elementID) = clipboard.GetSingleViewFromClipboard(CLIPBOARD_TYPE, this.Document.GetProject());
      // The clipboard yields a storage object and an element ID. The object is treated as a domain
      // model, and the view whose element has that ID is returned, or null if none matches.
      return this.View.CreateDomainModelView((DomainModel)storageObject).GetAllViews().FirstOrDefault(v => v.UntypedElement.ID == elementID);
    }

    private IEnumerable<ToolboxCategory> GetToolboxCategories()
    {
      // New entities get a unique name based on "Entity". Both tools create elements at an empty
      // location, which is replaced when the element is placed.
      yield return new ToolboxCategory("Domain model", new List<ToolboxTool>
      {
        new("Entity", EtoIcons.EntityTransparent, null, Icons.EntityTransparent, () => new Entity(this.DomainModel, this.DomainModel.GetUniqueEntityName("Entity"), Zenranix.Modeler.Common.Location.Empty)),
        new("Annotation", this.iconManager.GetIcon(typeof(Annotation)), null, Icons.Annotate, () => new Annotation(this.DomainModel, Zenranix.Modeler.Common.Location.Empty)),
      });
    }

    public override IEnumerable<ToolboxTab> GetTools()
    {
      yield return new ToolboxTab(ToolboxEditorType.DomainModel, "Domain model elements", this.GetToolboxCategories());
    }

    protected override void OnDragOver(DragEventArgs e)
    {
      var modelerData = DragDropUtil.GetModelerData(e.Data);
      // A drop is offered as a copy only on an editable model and only for entities, annotations
      // or domain-model operations.
      e.Effects = this.editable && (modelerData is IEntity || modelerData is IAnnotation || modelerData is IDomainModelOperation) ? DragEffects.Copy : DragEffects.None;
    }

    protected override void OnDragDrop(DragEventArgs e)
    {
      // The editor is activated first so that it is current when the drop is applied.
      this.tabbedEditorManager.ActivateEditor(this);

      var modelerData = DragDropUtil.GetModelerData(e.Data);

      var entity = modelerData as IEntity;
      if (entity != null)
      {
        var copy = entity.MakeCopy(this.DomainModel);
        // The dropped copy is renamed to a unique name before AddEntity places it.
        UndoManager.JustDo(this.DomainModel, () => copy.UnsafeRename(this.DomainModel.GetUniqueEntityName("Entity")));
        this.AddEntity(copy, e.Location);
      }

      var annotation = modelerData as IAnnotation;
      if (annotation != null)
      {
        var copy = annotation.MakeCopy(this.DomainModel);
        this.AddAnnotation(copy, e.Location);
      }

      if (modelerData is IDomainModelOperation entitiesSource)
      {
        // Operations run as a one-step process, applied inside an "add external entity" undo step
        // at the drop point.
        var process = new Process("Add External Entity");
        process.AddStep("", false, info =>
        {
          UndoManager.Do(this.DomainModel, "add external entity", () => entitiesSource.Apply(this.DomainModel, (Location)e.Location, info));
        });

        this.processRunnerFactory.Create(process).Run();
      }
    }

    public void AddEntity(IEntity entity, PointF point)
    {
      UndoManager.Do(this.DomainModel, "add entity", () =>
      {
        // The point is snapped to the grid before the entity is added, all inside one undo step.
        entity.Location = (Location)Zenranix.Modeler.Core.View.Grid.Snap(point);
        this.DomainModel.AddEntity(entity);
        // A dummy view is selected; after the commit, RebuildSelection swaps it for an equal view
        // from the rebuilt tree if there is one.
        this.Selection.Set(EntityView.CreateDummyView(entity));
      });
    }

    public void AddAnnotation(IAnnotation annotation, PointF point)
    {
      UndoManager.Do(this.DomainModel, "add annotation", () =>
      {
        // Same sequence as AddEntity: snap to the grid, add the annotation, then select a dummy
        // view inside a single "add annotation" undo step.
        annotation.Location = (Location)Zenranix.Modeler.Core.View.Grid.Snap(point);
        this.DomainModel.AddAnnotation(annotation);
        this.Selection.Set(AnnotationView.CreateDummyView(annotation));
      });
    }
  }
}

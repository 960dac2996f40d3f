/*
 * Hosts a workflow document in an editor tab whose canvas is a pooled web editor, and translates
 * between the host's selection, undo and property model and string messages exchanged with that
 * browser control. The constructor opens the workflow in the browser together with its active
 * problems, hooks browser, selection, problem and project events, and builds the tab layout.
 * Browser messages carry element IDs as strings, which are parsed to Guids, resolved to document
 * objects and then to views through the view registry. Host selection changes, problem changes and
 * workflow content changes are pushed back as messages. The toolbox combines fixed activity
 * factories with project microflows that carry workflow action info.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.GUI;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.TabbedEditors;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebEditors;
using Zenranix.Modeler.WebEditors.Common;
using Zenranix.Modeler.WebEditors.Pool;
using Zenranix.Modeler.WebUI.Gui.WebPageEditors;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.View.Analytics;
using Zenranix.Modeler.Workflows.View.Sdk;
using Zenranix.Modeler.Workflows.View.ViewModel;
using Flow = Zenranix.Modeler.Workflows.Model.Flow;
using HorizontalAlignment = Eto.Forms.HorizontalAlignment;
using IMoveLeftRight = Zenranix.Modeler.Workflows.View.ViewModel.IMoveLeftRight;
using ToolBar = Zenranix.Modeler.Controls.ToolBar.ToolBar;

namespace Zenranix.Modeler.Workflows.View
{
  public class WorkflowEditor : TabbedEditor
  {
    private readonly Workflow workflow;
    private readonly IWorkflowViewRegistry viewRegistry;
    private readonly IIconManager iconManager;
    private readonly IActiveProblemsManager problemsManager;
    private readonly IAnalyticsEventManager analyticsEventManager;
    private readonly IWorkflowElementView workflowView;
    private readonly IWebEditor workflowEditor;
    private readonly bool showCallWorkflowAction;

    /// <summary>
    /// Holds a value only when the factory produces a status bar for the document; it is then
    /// placed above the toolbar.
    /// </summary>
    private readonly Option<Control> conflictStatusBar;

    public WorkflowEditor(Workflow workflow, IWebEditorPool pool, IWorkflowViewRegistry viewRegistry, IIconManager iconManager,
      IDevSettingsProvider devSettingsProvider, IProjectManager projectManager, IStorageUI storageUI,
      IToolWindowManager toolWindowManager, IClipboard clipboard, IModelerSettingsManager modelerSettingsManager, IActiveProblemsManager problemsManager,
      IAnalyticsEventManager analyticsEventManager, IConflictStatusBarFactory conflictStatusBarFactory, bool showCallWorkflowAction) :
      base(workflow, projectManager, storageUI, toolWindowManager, clipboard, modelerSettingsManager)
    {
      this.workflow = workflow;
      this.viewRegistry = viewRegistry;
      this.iconManager = iconManager;
      this.problemsManager = problemsManager;
      this.analyticsEventManager = analyticsEventManager;
      this.showCallWorkflowAction = showCallWorkflowAction;

      // Calls Value directly, so the registry must yield a view for the workflow itself; that view
      // becomes the selection root and the fallback target for the context menu.
      this.workflowView = viewRegistry.CreateView(workflow).Value;
      Selection.SetRoot(this.workflowView);
      this.workflowEditor = pool.GetEditor();
      // Sends the workflow ID and the serialized problem list; OnEditorReload posts the same
      // message so a reloaded page opens the workflow again.
      this.workflowEditor.PostMessage("openWorkflow", this.workflow.ID.ToString(), GetActiveProblemsJson());
      this.workflowEditor.OnReload += OnEditorReload;
      this.workflowEditor.OnMessage += OnEditorMessage;
      this.workflowEditor.OnKeyDown += OnEditorKeyDown;
      Selection.Changed += OnEditorSelectionChanged;
      problemsManager.ActiveProblemsChanged += OnActiveProblemsChanged;

      var toolBar = new ToolBar();
      toolBar.AddIcon(EtoIcons.Workflow, ToolBarItemAlignment.Left);
      toolBar.AddLabel("Workflow", ToolBarItemAlignment.Left);
      if (devSettingsProvider.IsDevModeEnabled)
      {
        toolBar.AddButton(EtoIcons.Bug, () => this.workflowEditor.ShowDevTools(), null, null, ToolBarItemAlignment.Right);
      }

      this.conflictStatusBar = conflictStatusBarFactory.CreateStatusBar(Document);
      var layout = new StackLayout();
      if (this.conflictStatusBar.HasValue)
      {
        layout.Items.Add(new StackLayoutItem(this.conflictStatusBar.Value, HorizontalAlignment.Stretch, expand: false));
      }
      layout.Items.Add(new StackLayoutItem(toolBar, HorizontalAlignment.Stretch, expand: false));
      // Only the web control expands; the status bar and toolbar keep their natural height.
      layout.Items.Add(new StackLayoutItem(this.workflowEditor.GetControl(), HorizontalAlignment.Stretch, expand: true));
      Content = layout;

      // This event fires for changes anywhere in the project, so OnDocumentContentsChanged filters
      // for this workflow.
      workflow.GetProject().DocumentContentsChanged += OnDocumentContentsChanged;
    }

    /// <summary>
    /// Arrow keys move the single selected element sideways when it supports IMoveLeftRight and
    /// allows the move; Handled is set only when a move happened, so other keys and refused moves
    /// pass through.
    /// </summary>
    private void OnEditorKeyDown(KeyEventArgs ev)
    {
      switch (ev.KeyData)
      {
        case Keys.Left:
          if (Selection.GetSingle() is IMoveLeftRight moveableLeft && moveableLeft.CanMoveLeft())
          {
            moveableLeft.MoveLeft();
            ev.Handled = true;
          }
          break;
        case Keys.Right:
          if (Selection.GetSingle() is IMoveLeftRight moveableRight && moveableRight.CanMoveRight())
          {
            moveableRight.MoveRight();
            ev.Handled = true;
          }
          break;
      }
    }

    private void OnEditorReload()
    {
      this.workflowEditor.PostMessage("openWorkflow", this.workflow.ID.ToString(), GetActiveProblemsJson());
    }

    private void OnDocumentContentsChanged(IEnumerable<IDocumentBase> documents, bool onlyVisualChanges, ChangeSource source)
    {
      // Only changes that include this workflow recollect its dependencies and push them to the
      // browser; the visual-only flag and the change source are not consulted.
      if (documents.Contains(workflow))
      {
        var dependencies = new WorkflowDependencyCollector().GetDependencies(workflow);
        workflowEditor.PushUnitsToBrowser(dependencies);
      }
    }

    public override void RebuildContents()
    {
    }

    private void OnActiveProblemsChanged()
    {
      workflowEditor.PostMessage("pushProblems", GetActiveProblemsJson());
    }

    private string GetActiveProblemsJson()
    {
      // Each active problem of this workflow is converted by ProblemsUtil.ProblemToObject, and the
      // whole list is serialized as one JSON string for the browser.
      return ApiUtil.SerializeObject(this.problemsManager.GetActiveProblemsForDocument(this.workflow).Select(ProblemsUtil.ProblemToObject).ToList());
    }

    private Option<IDocumentObject> GetElement(Guid elementId)
    {
      // Scans every storage object in the workflow for a matching ID, and Option.From wraps the
      // null default as an empty option when nothing matches.
      return Option.From(EnumerableUtil.SingleOrDefaultSafe(this.workflow.GetAllStorageObjects<IDocumentObject>(), obj => obj.ID == elementId, null));
    }

    private Option<IWorkflowElementView> GetView(Guid elementId)
    {
      // Empty when the element is not found; when the registry has no view for the element, the
      // mapped value is the view's default.
      return GetElement(elementId).Select(element => this.viewRegistry.CreateView(element).ValueOrDefault());
    }

    private void OnEditorMessage(string message, dynamic data)
    {
      switch (message)
      {
        case "selectionChanged":
          Guid selectedElementId;
          // An elementId that does not parse as a Guid, such as a null ID, clears the selection; a
          // valid ID that matches no element leaves the selection unchanged.
          if (Guid.TryParse((string)data.elementId, out selectedElementId))
          {
            GetView(selectedElementId).Do(Selection.Set);
          }
          else
          {
            Selection.Clear();
          }

          break;
        case "doubleClick":
          Guid doubleClickedElementId;
          if (Guid.TryParse((string)data.elementId, out doubleClickedElementId))
          {
            GetView(doubleClickedElementId).Do(EditProperties);
          }

          break;
        case "contextMenu":
          Guid contextMenuElementId;
          if (Guid.TryParse((string)data.elementId, out contextMenuElementId))
          {
            GetView(contextMenuElementId).Do(ShowContextMenu);
          }
          else
          {
            // A context menu request without a valid element ID falls back to the menu of the
            // workflow itself.
            ShowContextMenu(this.workflowView);
          }
          break;
        case "dragDrop":
          Guid dropElementId;
          if (Guid.TryParse((string)data.elementId, out dropElementId))
          {
            // The drag data is read and cleared before its type is checked, so a dropped object
            // that is not a WorkflowActivity is discarded and nothing else happens.
            var newElement = this.workflowEditor.GetAndClearDragData();
            var activity = newElement as WorkflowActivity;
            if (activity == null)
            {
              return;
            }
            // The creation analytics event is sent only for an activity that has no container yet.
            if (activity.Container == null)
            {
              analyticsEventManager.SendEvent(() => new ActivityCreatedAnalyticsEvent(activity));
            }
            // The drop target must resolve to a Flow, or nothing is added; the insertion runs as
            // one undo step on the workflow, at the index sent by the browser, which may be null.
            GetElement(dropElementId).Select(v => v as Flow).Do(flow =>
            {
              UndoManager.Do(this.workflow, "add workflow activity", () =>
              {
                WorkflowUtils.AddToFlow(activity, flow, (int?)data.index, true);
              });
            });
          }
          break;
      }
    }

    private void OnEditorSelectionChanged()
    {
      var selected = Selection.GetSingle() as IWorkflowElementView;
      // Mirrors host selection into the browser: the ID of the single selected workflow element
      // view, or null when the selection holds no such view.
      this.workflowEditor.PostMessage("selectionChanged", selected != null ? selected.UntypedElement.ID.ToString() : null);
    }

    public override bool CanEditProperties(object obj)
    {
      return obj is IWorkflowElementView view && view.HasProperties;
    }

    public override void EditProperties(object obj)
    {
      // The cast throws for anything other than a workflow element view, so callers are expected
      // to check CanEditProperties first.
      EditProperties((IWorkflowElementView) obj);
    }

    private void EditProperties(IWorkflowElementView view)
    {
      if (view.HasProperties)
      {
        // The dialog runs inside a transaction on the workflow, named "edit " followed by the
        // element's type and name.
        FormSpecUtil.ShowEtoDialogInTransaction(view.GetProperties(), workflow, "edit " + Description.TypeAndName(view.UntypedElement, true, true));
      }
    }

    protected override bool CanDelete()
    {
      var selectedView = Selection.GetSingle() as IDeletableView;
      return selectedView != null && selectedView.CanBeDeleted();
    }

    protected override void Delete()
    {
      var selected = Selection.GetSingle();
      var deletableView = selected as IDeletableView;
      if (deletableView == null)
      {
        return;
      }
      var identifiable = deletableView as IIdentifiableView;
      // Only identifiable views ask for confirmation; other deletable views are deleted without a
      // prompt.
      if (identifiable == null || new Deleter(Document).ConfirmDelete(identifiable.GetIdentifiable()))
      {
        // Deletion and the following selection change form one undo step: the element returned by
        // Delete is focused, or the selection is cleared when none is returned.
        UndoManager.Do(Document, "delete", () =>
        {
          var nextElement = deletableView.Delete();
          if (nextElement.HasValue)
          {
            FocusElement(nextElement.Value);
          }
          else
          {
            Selection.Clear();
          }
        });
      }
    }

    private void ShowContextMenu(IWorkflowElementView view)
    {
      // Problem-highlight items come before the generated items, and no menu is shown when both
      // lists are empty.
      var problemHighlightItems = ProblemHighlight.GetContextMenuItems(view.UntypedElement).ToList();
      var contextMenuItems = ContextMenuGenerator.GetMenuItems(view, this, 0, 0);

      if (!problemHighlightItems.Any() && !contextMenuItems.Any())
      {
        return;
      }

      var menuModel = new List<MenuItemModel>();
      menuModel.AddRange(problemHighlightItems);
      menuModel.AddRange(contextMenuItems);

      ContextMenuUtils.BuildContextMenu(menuModel)
        .Show();
    }

    public override void FocusElement(FocusInfo focusInfo)
    {
      var element = focusInfo.Element as IDocumentObject;
      // Focus requests for non-document objects or for elements of other documents are ignored.
      if (element?.GetDocument() == workflow)
      {
        FocusElement(element);
      }
    }

    private void FocusElement(IDocumentObject element)
    {
      // Walks up the container chain until the registry can build a view, so a nested element
      // without its own view selects its nearest viewable ancestor; reaching the workflow clears
      // the selection, and a null container ends the walk without changing it.
      while (element != null)
      {
        if (element == this.workflow)
        {
          Selection.Clear();
          break;
        }
        var view = this.viewRegistry.CreateView(element);
        if (view.HasValue)
        {
          Selection.Set(view.Value);
          break;
        }

        element = element.GetUntypedContainer();
      }
    }

    public override IEnumerable<ToolboxTab> GetTools()
    {
      yield return new ToolboxTab(ToolboxEditorType.Workflow, "Workflow elements", GetWorkflowElements());
    }

    private IEnumerable<ToolboxCategory> GetWorkflowElements()
    {
      yield return new ToolboxCategory("General", GetGeneralTools());
      yield return new ToolboxCategory("User tasks", GetUserTaskTools());
      yield return new ToolboxCategory("System actions", GetSystemTools());
      // After the three fixed categories, one category is added for each distinct
      // WorkflowActionInfo.Category among project microflows whose action info is set.
      var actions = from m in workflow.GetProject().GetDocuments<Microflow>()
          where m.WorkflowActionInfo != null
          group m by m.WorkflowActionInfo.Category
        into g
        select g;
      foreach (var actionGroup in actions)
      {
        yield return new ToolboxCategory(actionGroup.Key, actionGroup.Select(CreateCustomTool));
      }
    }

    private IEnumerable<ToolboxTool> GetGeneralTools()
    {
      yield return CreateTool(() => WorkflowUtils.CreateDecision());
      yield return CreateTool(() => WorkflowUtils.CreateParallelSplit());
      yield return CreateTool(() => WorkflowUtils.CreateJumpTo());
      yield return CreateTool(() => WorkflowUtils.CreateEndActivity());
    }

    private IEnumerable<ToolboxTool> GetUserTaskTools()
    {
      yield return CreateTool(() => WorkflowUtils.CreateSingleUserTask());
    }

    private IEnumerable<ToolboxTool> GetSystemTools()
    {
      yield return CreateTool(() => WorkflowUtils.CreateCallMicroflowTask());
      // The call-workflow tool appears only when the constructor flag is set.
      if (showCallWorkflowAction)
      {
        yield return CreateTool(() => WorkflowUtils.CreateCallWorkflowActivity());
      }
    }

    private ToolboxTool CreateTool<T>(Func<T> decision) where T : class
    {
      // The caption and both icon forms are derived from the type T returned by the factory passed
      // in as decision.
      return new ToolboxTool(Description.Type(typeof(T)), iconManager.GetIcon(typeof(T)), null, iconManager.GetLegacyIcon(typeof(T), IconSize.Small), decision);
    }

    private static ToolboxTool CreateCustomTool(Microflow action)
    {
      // IconId is optional; when it is null or does not resolve, the default call-microflow icons
      // are used instead.
      var icon = action.WorkflowActionInfo.IconId?.Resolve(action);
      return new ToolboxTool(action.WorkflowActionInfo.Caption, icon?.EtoImage ?? EtoIcons.WorkflowCallMicroflow, null,
        icon?.Image ?? Icons.WorkflowCallMicroflow, () =>
        {
          // Every use of the tool creates a new CallMicroflowTask whose caption and microflow ID
          // are copied from the microflow's action info and identifier.
          var activity = new CallMicroflowTask(null);
          activity.Caption = action.WorkflowActionInfo.Caption;
          activity.MicroflowId = action.Identifier;
          return activity;
        });
    }
  }
}

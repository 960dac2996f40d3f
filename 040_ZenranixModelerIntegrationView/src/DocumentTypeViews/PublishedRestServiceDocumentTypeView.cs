/*
 * Describes the published REST service document type to the modeler: its icons, name prefix,
 * category, weight, and how its documents are edited and shown in the project explorer. Documents
 * open in a tabbed PublishedRestServiceEditor built from the injected services, while asking for a
 * modal editor throws. In the project explorer each document becomes a PublishedRestServiceNode.
 * The explicit GetUniqueName exposes the base class's unique-name logic through
 * IPublishedRestServiceDocumentTypeView.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Sharing;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Settings;

namespace Zenranix.Modeler.Integration.View.DocumentTypeViews
{
  [Service]
  public class PublishedRestServiceDocumentTypeView :
    NamedDocumentTypeView<PublishedRestService>,
    IDocumentViewProvider,
    IPublishedRestServiceDocumentTypeView
  {
    /// <summary>
    /// Injected services are stored only to be forwarded to the editor and the explorer node.
    /// </summary>
    private readonly IApplicationRootUrlProvider applicationRootUrlProvider;
    private readonly Sharing.Import.IClipboard clipboard;
    private readonly IDialogManager dialogManager;
    private readonly IDialogs dialogs;
    private readonly IDragDropHelper dragDropHelper;
    private readonly ILocalRunner localRunner;
    private readonly IModelerSettingsManager modelerSettingsManager;
    private readonly IProjectManager projectManager;
    private readonly IRestOperationParameterUpdater parameterUpdater;
    private readonly IStorageUI storageUI;
    private readonly IToolWindowManager toolWindowManager;
    private readonly IUIFrameworkControlFactory controlFactory;
    private readonly IConflictStatusBarFactory conflictStatusBarFactory;

    public PublishedRestServiceDocumentTypeView(IApplicationRootUrlProvider applicationRootUrlProvider,
      Sharing.Import.IClipboard clipboard, IDialogManager dialogManager, IDialogs dialogs, IDragDropHelper dragDropHelper,
      ILocalRunner localRunner, IModelerSettingsManager modelerSettingsManager, IProjectManager projectManager,
      IRestOperationParameterUpdater parameterUpdater, IStorageUI storageUI, IToolWindowManager toolWindowManager,
      IUIFrameworkControlFactory controlFactory, IConflictStatusBarFactory conflictStatusBarFactory)
    {
      this.applicationRootUrlProvider = applicationRootUrlProvider;
      this.clipboard = clipboard;
      this.dialogManager = dialogManager;
      this.dialogs = dialogs;
      this.dragDropHelper = dragDropHelper;
      this.localRunner = localRunner;
      this.modelerSettingsManager = modelerSettingsManager;
      this.projectManager = projectManager;
      this.parameterUpdater = parameterUpdater;
      this.storageUI = storageUI;
      this.toolWindowManager = toolWindowManager;
      this.controlFactory = controlFactory;
      this.conflictStatusBarFactory = conflictStatusBarFactory;
    }

    /// <summary>
    /// Forwards the base class's Type, so IDocumentViewProvider reports the same document type as
    /// the base view.
    /// </summary>
    public Type DocumentType => Type;

    public override Eto.Drawing.Image EtoIcon => Theming.EtoIcons.PublishedRestService;

    public override Image Icon => Theming.Icons.PublishedRestService;

    /// <summary>
    /// False, in step with CreateModalEditor throwing and CreateTabbedEditor returning an editor.
    /// </summary>
    public bool HasModalEditor => false;

    public bool IsEnabled => true;

    public override string NamePrefix => "MyService";

    public override float Weight => 3;

    public override INamedDocumentCategory Category => IntegrationPlugin.SERVICES;

    public ITabbedEditor CreateTabbedEditor(IDocument document)
    {
      // The cast throws InvalidCastException if the document is not a PublishedRestService, and
      // each call creates a new editor instance.
      return new PublishedRestServiceEditor((PublishedRestService) document, projectManager, storageUI, toolWindowManager, clipboard,
        modelerSettingsManager, controlFactory, applicationRootUrlProvider, parameterUpdater, localRunner, dragDropHelper, dialogManager, conflictStatusBarFactory);
    }

    public ModalEditorControl CreateModalEditor(IDocument document, FocusInfo focusInfo, bool isNew = false)
    {
      // Always throws, since documents of this type have only a tabbed editor.
      throw new InvalidOperationException("Attempting to create a modal editor for a document with a tabbed editor.");
    }

    /// <summary>
    /// Existing documents return at once; only a newly created document gets past this guard.
    /// </summary>
    public void AfterEditorOpened(IDocument document, bool isNew)
    {
      if (!isNew)
      {
        return;
      }

      CreateTabbedEditor(document);
    }

    public override ProjectExplorerNode CreateDocumentNode(IExplorerOperations explorerOperations,
      INamedDocument doc, ProjectExplorerTreeInfo info)
    {
      // The node gets the application root URL provider and dialogs besides the explorer context,
      // and the cast requires a PublishedRestService.
      return new PublishedRestServiceNode(explorerOperations, (PublishedRestService) doc, info,
        applicationRootUrlProvider, dialogs);
    }

    /// <summary>
    /// As an explicit implementation it is reachable only through the interface. It delegates to
    /// the inherited GetUniqueName with the same folder and suggested name.
    /// </summary>
    string IPublishedRestServiceDocumentTypeView.GetUniqueName(IFolder folder, string suggestedName)
    {
      return GetUniqueName(folder, suggestedName);
    }
  }
}

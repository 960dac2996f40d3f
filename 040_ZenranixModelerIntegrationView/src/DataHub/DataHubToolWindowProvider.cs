/*
 * Registers the Data Hub tool window with the main window. It supplies the fixed id, titles, menu
 * position, default visibility, docking and order, and builds the pane's content. The constructor
 * only stores injected services, and nothing is created until Init. Init builds one
 * DataHubViewModel from those services and then a DataHubControl bound to it. View and ViewModel
 * are null before Init has run.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Core.View.ToolWindows;
using IToolWindowContentViewModel = Zenranix.Modeler.Core.View.ToolWindows.IToolWindowContentViewModel;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.View.DataHub
{
  [Service]
  public class DataHubToolWindowProvider : ToolWindowProvider
  {
    /// <summary>
    /// These services are kept only to be forwarded to DataHubViewModel in Init.
    /// </summary>
    private readonly IDataHubDataManager dataManager;
    private readonly IDataHubServiceCache serviceCache;
    private readonly ISignInManager signInManager;
    private readonly IDialogs dialogs;
    private readonly IDataHubProjectViewFactory dataHubProjectViewFactory;
    private readonly IProjectManager projectManager;
    private readonly IDataHubSearchResultsViewFactory dataHubSearchResultsViewFactory;
    private readonly IDataHubServiceViewModelFactory dataHubServiceViewModelFactory;
    private readonly IAnalyticsEventManager analyticsEventManager;
    private readonly IDataHubAuthorizationManager dataHubAuthorizationManager;
    private readonly IDataHubNoAccessViewFactory dataHubNoAccessViewFactory;
    private readonly IOptionProvider optionProvider;
    private readonly IUrlResolver urlResolver;
    private readonly IMarketRestrictions marketRestrictions;
    private DataHubControl view;
    private DataHubViewModel viewModel;

    /// <summary>
    /// Id returns this constant, so code using the constant and the window's Id always agree.
    /// </summary>
    public const string ID = "DataHub";

    public DataHubToolWindowProvider(IDataHubDataManager dataManager, IDataHubServiceCache serviceCache,
      ISignInManager signInManager, IDialogs dialogs, IDataHubProjectViewFactory dataHubProjectViewFactory,
      IProjectManager projectManager, IDataHubSearchResultsViewFactory dataHubSearchResultsViewFactory,
      IDataHubServiceViewModelFactory dataHubServiceViewModelFactory, IAnalyticsEventManager analyticsEventManager,
      IDataHubAuthorizationManager dataHubAuthorizationManager, IDataHubNoAccessViewFactory dataHubNoAccessViewFactory,
      IOptionProvider optionProvider, IMarketRestrictions marketRestrictions, IGuiThreadExecutor guiThreadExecutor
      , IUrlResolver urlResolver)
    {
      this.dataManager = dataManager;
      this.serviceCache = serviceCache;
      this.signInManager = signInManager;
      this.dialogs = dialogs;
      this.dataHubProjectViewFactory = dataHubProjectViewFactory;
      this.projectManager = projectManager;
      this.dataHubSearchResultsViewFactory = dataHubSearchResultsViewFactory;
      this.dataHubServiceViewModelFactory = dataHubServiceViewModelFactory;
      this.analyticsEventManager = analyticsEventManager;
      this.dataHubAuthorizationManager = dataHubAuthorizationManager;
      this.dataHubNoAccessViewFactory = dataHubNoAccessViewFactory;
      this.optionProvider = optionProvider;
      this.urlResolver = urlResolver;
      this.marketRestrictions = marketRestrictions;
    }

    public override string Id => ID;

    public override string Title => "Data Hub";

    /// <summary>
    /// The ampersand marks b as the menu access key; the text shown is Data Hub.
    /// </summary>
    public override string MenuItemTitle => "Data Hu&b";

    /// <summary>
    /// Position among the window menu's entries; where it lands relative to neighbours depends on
    /// the other providers' values.
    /// </summary>
    public override int MenuItemPosition => 4;

    public override bool DefaultIsVisible => true;

    // the dock has no centre position (Left, Right, Bottom); the pane opens on the right
    public override DefaultDockPosition DefaultDockPosition => DefaultDockPosition.Right;

    public override int Order => 0;

    public override Core.Gui.IDockableWindowContent View => view;
    public override IToolWindowContentViewModel ViewModel => viewModel;

    public override void Init()
    {
      // The view model is built first because DataHubControl takes it as its only argument.
      // Calling Init again replaces both with fresh instances.
      viewModel = new DataHubViewModel(dataHubProjectViewFactory, dataHubSearchResultsViewFactory, dataManager,
        serviceCache, dialogs, projectManager, signInManager, dataHubServiceViewModelFactory, analyticsEventManager,
        dataHubAuthorizationManager, dataHubNoAccessViewFactory, urlResolver, marketRestrictions, optionProvider);
      view = new DataHubControl(viewModel);
    }
  }
}

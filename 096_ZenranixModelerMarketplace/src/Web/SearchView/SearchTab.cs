/*
 * Hosts the marketplace as a dockable pane. SearchTab is the exported extension: it builds a
 * SearchTabViewModel on Open, keeps it so that sign-in and sign-out events can reach it, and
 * passes itself as the provider of the current app. The view model's Init shows the login page
 * when there are no credentials. Otherwise it shows the connecting page, checks availability, then
 * loads either the unavailable page or the index page and posts an initMarketplace message
 * carrying settings and the user's token. Page messages open a single shared details tab, start
 * sign-in, or run Init again. Closing the pane also closes the details tab.
 */
using Zenranix.Modeler.Marketplace.Import;
using Zenranix.Modeler.Marketplace.Settings;
using Zenranix.Modeler.Marketplace.Utils;
using Zenranix.StudioPro.ExtensionsAPI;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.DockablePane;
using Zenranix.StudioPro.ExtensionsAPI.UI.Events;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.Tab;
using Zenranix.StudioPro.ExtensionsAPI.UI.WebView;
using System;
using System.ComponentModel.Composition;
using System.Security;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Nodes;

namespace Zenranix.Modeler.Marketplace.Web.SearchView
{
  [Export(typeof(DockablePaneExtension))]
  internal class SearchTab : DockablePaneExtension, ICurrentAppProvider
  {
    /// <summary>
    /// Null before Open and after the pane closes, which is why the event handlers use
    /// null-conditional calls.
    /// </summary>
    private SearchTabViewModel SearchTabViewModel { get; set; }

    private readonly IMarketplaceSettings marketplaceSettings;
    private readonly IAppStoreImporterUI appStoreImporterUI;
    private readonly IMessageBoxService messageBoxService;
    private readonly IConfigurationService configurationService;
    private readonly IDockingWindowService dockingWindowService;
    private readonly IUserAuthenticationService userAuthenticationService;
    private readonly IExtensionFileService extensionFileService;
    private readonly ILogService logService;
    private readonly IHttpUtils httpUtils;

    [ImportingConstructor]
    public SearchTab(IMarketplaceSettings marketplaceSettings,
      IConfigurationService configurationService,
      IDockingWindowService dockingWindowService, IUserAuthenticationService userAuthenticationService,
      IExtensionFileService extensionFileService,
      IMessageBoxService messageBoxService,
      IAppStoreImporterUI appStoreImporterUI, ILogService logService, IHttpUtils httpUtils)
    {
      this.marketplaceSettings = marketplaceSettings;
      this.configurationService = configurationService;
      this.dockingWindowService = dockingWindowService;
      this.userAuthenticationService = userAuthenticationService;
      this.extensionFileService = extensionFileService;
      this.messageBoxService = messageBoxService;
      this.appStoreImporterUI = appStoreImporterUI;
      this.logService = logService;
      this.httpUtils = httpUtils;

      // Subscribed in the constructor, so the handlers live as long as the extension, whether or
      // not the pane is open.
      Subscribe<UserSignedOut>(OnUserLogOut);
      Subscribe<UserSignedIn>(OnUserLogIn);      
    }

    private void OnUserLogIn()
    {
      // Signing in runs the full Init sequence again: credentials, availability check, index page
      // and initMarketplace message.
      SearchTabViewModel?.NavigateHome();
    }
    private void OnUserLogOut()
    {
      SearchTabViewModel?.UserLogOutFallback();
    }

    /// <summary>
    /// This Id is the name that the menu item and the top bar button pass to OpenPane.
    /// </summary>
    public override string Id => StringUtils.GetExtensionName();

    public override DockablePaneViewModelBase Open()
    {
      var searchTabViewModel = new SearchTabViewModel(this, marketplaceSettings,
         configurationService, dockingWindowService, userAuthenticationService,
         extensionFileService, messageBoxService, appStoreImporterUI, logService, httpUtils, WebServerBaseUrl);
      // Closes any open details tab along with the pane, then drops the view model so that later
      // sign-in and sign-out events do nothing.
      searchTabViewModel.OnClosed = () =>
      {
        if (SearchTabViewModel?.DetailsTab is TabViewModelBase detailsTab)
          dockingWindowService.CloseTab(detailsTab);
        SearchTabViewModel = null;
      };
      SearchTabViewModel = searchTabViewModel;
      return searchTabViewModel;
    }
    /// <summary>
    /// Returns the pane's CurrentApp at call time. The details tab calls this when an install is
    /// requested, so the import targets the app open at that moment.
    /// </summary>
    public IModel GetCurrentApp()
    {
      return CurrentApp;
    }
  }

  internal class SearchTabViewModel : WebViewDockablePaneViewModel, IWebViewModel
  {
    private readonly ICurrentAppProvider currentAppProvider;
    private readonly IMarketplaceSettings marketplaceSettings;
    private readonly IConfigurationService configurationService;
    private readonly IDockingWindowService dockingWindowService;
    private readonly IUserAuthenticationService userAuthenticationService;
    private readonly IExtensionFileService extensionFileService;
    private readonly IMessageBoxService messageBoxService;
    private readonly IAppStoreImporterUI appImporter;
    private readonly ILogService logService;
    private readonly IHttpUtils httpUtils;
    /// <summary>
    /// Read once in the constructor, so the local pages of this pane keep the theme it had when
    /// opened.
    /// </summary>
    private readonly bool darkThemeEnabled;
    private readonly Uri webServerBaseUrl;

    internal IWebView WebView { get; set; }

    /// <summary>
    /// At most one details tab exists per pane. It is reused across "OpenDetails" messages and
    /// cleared by its own OnClosed.
    /// </summary>
    public IWebViewModel DetailsTab { get; set; }

    public SearchTabViewModel(ICurrentAppProvider currentAppProvider,
      IMarketplaceSettings marketplaceSettings, IConfigurationService configurationService,
      IDockingWindowService dockingWindowService, IUserAuthenticationService userAuthenticationService,
      IExtensionFileService extensionFileService, Zenranix.StudioPro.ExtensionsAPI.UI.Services.IMessageBoxService messageBoxService,
      IAppStoreImporterUI appStoreImporterUi, ILogService logService, IHttpUtils httpUtils, Uri webServerBaseUrl)
    {
      this.currentAppProvider = currentAppProvider;
      this.marketplaceSettings = marketplaceSettings;
      this.configurationService = configurationService;
      this.dockingWindowService = dockingWindowService;
      this.userAuthenticationService = userAuthenticationService;
      this.extensionFileService = extensionFileService;
      this.messageBoxService = messageBoxService;
      this.appImporter = appStoreImporterUi;
      this.logService = logService;
      this.httpUtils = httpUtils;
      this.webServerBaseUrl = webServerBaseUrl;

      darkThemeEnabled = configurationService.Configuration.Theme == ThemeSupport.DarkTheme;
    }

    public override void InitWebView(IWebView webView)
    {
      Title = StringUtils.GetExtensionName();

      WebView = webView;
      WebView.MessageReceived += WebView_OnMessageReceived;

      Init();
    }

    internal void WebView_OnMessageReceived(object sender, MessageReceivedEventArgs e)
    {
      switch (e.Message)
      {
        case "OpenDetails":
          // A new details tab is built only when none is open. Its OnClosed resets DetailsTab, so
          // the next message builds a fresh one.
          if (DetailsTab == null)
          {
            var detailsTabViewModel = new DetailsView.DetailsTabViewModel(currentAppProvider, configurationService.Configuration,
              extensionFileService, messageBoxService, appImporter, httpUtils, userAuthenticationService, logService, webServerBaseUrl);
            detailsTabViewModel.OnClosed = () =>
            {
              DetailsTab = null;
            };
            DetailsTab = detailsTabViewModel;
          }

          // The cast holds because DetailsTab is only ever assigned a DetailsTabViewModel here.
          dockingWindowService.OpenTab((WebViewTabViewModel)DetailsTab);
          // The package URL is the configured component URL plus the packageUuid from the message
          // data. DetailsTab.Navigate then performs its own availability check.
          DetailsTab.Navigate($"{marketplaceSettings.MarketplaceInIDEComponentUrl}/{e.Data["packageUuid"]}");
          break;
        case "LogIn":
          // Not awaited. SearchTab's UserSignedIn handler is what runs Init again after sign-in.
          userAuthenticationService.RetrieveCredentialsOrSignInAsync();
          break;

        case "Reconnect":
          NavigateHome();
          break;
      }
    }

    internal void Init()
    {
      // Calling Init before InitWebView does nothing, and InitWebView itself calls Init once the
      // view exists.
      if (this.WebView is null)
        return;

      logService.Info("Initializing Search Tab...");

      // Blocks the calling thread until the credential lookup completes.
      var credentials = userAuthenticationService.TryRetrieveCredentialsAsync().ConfigureAwait(false).GetAwaiter().GetResult();

      // A null result means no credentials: the login page is shown and any details tab is closed.
      if (credentials == null)
      {
        logService.Warn("Please sign in to access this feature set.");
        UserLogOutFallback();
        return;
      }

      // The connecting page is requested before the availability check runs.
      NavigateToLocalPage(ContentServer.CONNECTING);
      var (username, token) = credentials.Value;
      // The token is converted to a plain string because it is sent to the page inside the message
      // below.
      string tokenString = token.ToUnsecureString();

      var available = httpUtils.CheckMarketplaceAvailable(token);

      if (!available)
      {
        NavigateToLocalPage(ContentServer.UNAVAILABLE);
        logService.Warn("Marketplace unavailable. Please contact Marketplace support.");
        return;
      }

      // The index page is requested first, and the initMarketplace message is then posted to the
      // web view.
      NavigateToLocalPage(ContentServer.INDEX);

      // The anonymous object's property names become the payload keys. It carries marketplace
      // settings, the theme flag, the username and the plain token.
      WebView.PostMessage("initMarketplace", new
      {
        url = marketplaceSettings.MarketplaceInIDELoginUrl,
        appVersion = marketplaceSettings.IDEVersion,
        latestVersion = marketplaceSettings.LatestSupportedLegacyVersion,
        earliestVersion = marketplaceSettings.EarliestSupportedLegacyVersion,
        theme = darkThemeEnabled,
        userGuid = marketplaceSettings.IDEMarketplaceRequestGUID,
        apiVersion = marketplaceSettings.APIVersion,
        username = username,
        token = tokenString
      });
      logService.Info("Initialization complete.");
    }

    /// <summary>
    /// Closing the details tab here triggers its OnClosed, which sets DetailsTab back to null.
    /// </summary>
    public void UserLogOutFallback()
    {
      NavigateToLocalPage(ContentServer.LOGIN);

      if(DetailsTab is WebViewTabViewModel webViewTab)
        dockingWindowService.CloseTab(webViewTab);
    }

    public void Reload()
    {
      WebView?.Reload();
    }

    public void NavigateHome()
    {
      Init();
    }
    public void Navigate(String address)
    {
      if (WebView == null)
        return;
      // Navigating to the address already shown returns early, leaving the web view as it is.
      if (WebView.Address.ToString() == address)
        return;

      // RelativeOrAbsolute accepts relative strings as well, whereas DetailsTabViewModel.Navigate
      // requires an absolute URI.
      WebView.Address = new Uri(address, UriKind.RelativeOrAbsolute);
    }

    public void NavigateToLocalPage(string path)
    {
      // Uses the theme flag captured at construction, not the current configuration as the details
      // tab does.
      var query = $"webServerUrl={webServerBaseUrl.AbsoluteUri}&darkTheme={darkThemeEnabled}";
      var addressUri = new Uri($"{webServerBaseUrl}{path}?{query}");

      if (WebView == null)
        return;
      if (WebView.Address.AbsoluteUri == addressUri.AbsoluteUri)
        return;

      WebView.Address = addressUri;
    }
  }

}

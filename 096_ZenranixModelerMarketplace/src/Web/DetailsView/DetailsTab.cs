/*
 * Tab view model for a single marketplace package page, created by SearchTabViewModel when its
 * page sends "OpenDetails". Navigate checks credentials and marketplace availability before
 * pointing the web view at the package URL, and shows the local unavailable page otherwise. The
 * page can send "Reconnect" to retry the last package URL, or "InstallModule" with JSON package
 * details. Those details go to the importer for the currently open app, and the tab reloads after
 * a successful import. PackageDetails describes that JSON payload.
 */
using Zenranix.Modeler.Marketplace.Import;
using Zenranix.Modeler.Marketplace.Settings;
using Zenranix.Modeler.Marketplace.Utils;
using Zenranix.StudioPro.ExtensionsAPI;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.Tab;
using Zenranix.StudioPro.ExtensionsAPI.UI.WebView;
using Zenranix.StudioPro.ExtensionsAPI.UI.Events;
using System;
using Zenranix.StudioPro.ExtensionsAPI.Drawing;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace Zenranix.Modeler.Marketplace.Web.DetailsView
{
  internal class DetailsTabViewModel : WebViewTabViewModel, IWebViewModel
  {
    private readonly ICurrentAppProvider currentAppProvider;
    private readonly IConfiguration configuration;
    private readonly IExtensionFileService extensionFileService;
    private readonly IMessageBoxService messageBoxService;
    private readonly IAppStoreImporterUI appImporter;
    private readonly IHttpUtils httpUtils;
    private readonly IUserAuthenticationService userAuthenticationService;
    private readonly ILogService logService;

    /// <summary>
    /// Base address of ContentServer, used to build local page URLs with their query string.
    /// </summary>
    private readonly Uri webServerBaseUrl;

    internal IWebView WebView { get; set; }
    /// <summary>
    /// Set in Navigate before the availability check, so that after the unavailable page is shown,
    /// "Reconnect" can retry the same package URL.
    /// </summary>
    internal string ModuleUrl {  get; set; }

    public DetailsTabViewModel(ICurrentAppProvider currentAppProvider,
      IConfiguration configuration, IExtensionFileService extensionFileService,
      IMessageBoxService messageBoxService, IAppStoreImporterUI appImporter,
      IHttpUtils httpUtils, IUserAuthenticationService userAuthenticationService,
      ILogService logService,
      Uri webServerBaseUrl)
    {
      this.currentAppProvider = currentAppProvider;
      this.configuration = configuration;
      this.extensionFileService = extensionFileService;
      this.messageBoxService = messageBoxService;
      this.appImporter = appImporter;
      this.httpUtils = httpUtils;
      this.userAuthenticationService = userAuthenticationService;
      this.logService = logService;
      this.webServerBaseUrl = webServerBaseUrl;
    }

    public override void InitWebView(IWebView webView)
    {
      Title = StringUtils.GetExtensionName();

      // The icon comes from a per-theme subfolder, chosen from the current theme when the web view
      // is initialized.
      Icon = new StudioProImage(extensionFileService.ResolvePath(new[] { "Resources", "WebContent", "Icons", configuration.Theme.GetThemeDirName(), "Marketplace_gray.png" }));

      WebView = webView;
      // The handler must be attached before the page can post messages. It is attached once per
      // InitWebView call.
      WebView.MessageReceived += WebView_OnMessageReceived;
    }

    internal void WebView_OnMessageReceived(object sender, MessageReceivedEventArgs e)
    {
      switch (e.Message)
      {
        case "Reconnect":
          // Does nothing until Navigate has recorded a package URL.
          if (!string.IsNullOrEmpty(ModuleUrl)) Navigate(ModuleUrl);
          break;
        case "InstallModule":
          var currentApp = currentAppProvider.GetCurrentApp();
          // The current app comes from SearchTab at install time, so installing needs an open app.
          if (currentApp is null)
          {
            messageBoxService.ShowInformation("Please open an app first.");
            break;
          }
          try
          {
            // Because every PackageDetails property is JsonRequired, a payload missing one throws
            // here. The catch below logs the error and shows it.
            var packageDetails = JsonSerializer.Deserialize<PackageDetails>(e.Data);
            // A package type string that does not match an AppType name is mapped to
            // AppType.Unknown instead of failing.
            var appType = Enum.TryParse(packageDetails.PackageType, out AppType type) ? type : AppType.Unknown;
            var success = appImporter.DownloadAndImportApp(currentApp, appType, packageDetails.SpTargetVersion, packageDetails.Name, packageDetails.FileName, packageDetails.VersionId, packageDetails.VersionNumber, packageDetails.Id);
            // On an unsuccessful import the page is left as it is, without a reload.
            if (!success)
              break;
            Reload();
          }
          catch (Exception exc)
          {
            logService.Error("Module installation failed.", exc);
            messageBoxService.ShowInformation("We are unable to download the asset at this time. Please see the logs for extra information.", exc.Message);
          }
          break;

      }
    }

    public void Reload()
    {
      WebView?.Reload();
    }
    
    public void Navigate(String address)
    {
      if (WebView == null)
        return;
      // Navigating to the address already shown returns early, so the availability check is
      // skipped and ModuleUrl keeps its earlier value.
      if (WebView.Address.ToString() == address)
        return;

      ModuleUrl = address;

      // Blocks the calling thread until the credential lookup finishes.
      var credentials = userAuthenticationService.TryRetrieveCredentialsAsync().ConfigureAwait(false).GetAwaiter().GetResult();

      // Item2 of the credentials tuple is the token, matching the (username, token) deconstruction
      // in SearchTabViewModel. No credentials and an unreachable marketplace lead to the same
      // fallback.
      if (!credentials.HasValue || !httpUtils.CheckMarketplaceAvailable(credentials.Value.Item2))
      {
        NavigateToLocalPage(ContentServer.UNAVAILABLE);
        logService.Warn("Marketplace unavailable. Please contact Marketplace support.");
        return;
      }

      WebView.Address = new Uri(address);
    }

    public void NavigateToLocalPage(string path)
    {
      // The local page receives the web server URL and a theme flag, which is read from the
      // configuration on each call.
      var query = $"webServerUrl={webServerBaseUrl.AbsoluteUri}&darkTheme={configuration.Theme == ThemeSupport.DarkTheme}";
      var addressUri = new Uri($"{webServerBaseUrl}{path}?{query}");

      if (WebView == null)
        return;
      // Absolute URIs are compared so that an already displayed local page is not loaded again.
      if (WebView.Address.AbsoluteUri == addressUri.AbsoluteUri)
        return;

      WebView.Address = addressUri;
    }
  }
  /// <summary>
  /// JsonRequired makes deserialization fail whenever a property is absent. The empty-string
  /// defaults only apply to instances created in code.
  /// </summary>
  class PackageDetails
  {
    [JsonPropertyName("packageUuid"), JsonRequired]
    public string Id { get; init; } = "";
    [JsonPropertyName("packageName"), JsonRequired]
    public string Name { get; init; } = "";
    [JsonPropertyName("packageFileName"), JsonRequired]
    public string FileName { get; init; } = "";
    [JsonPropertyName("spTargetVersion"), JsonRequired]
    public string SpTargetVersion { get; init; } = "";
    [JsonPropertyName("versionId"), JsonRequired]
    public string VersionId { get; init; } = "";
    [JsonPropertyName("packageType"), JsonRequired]
    public string PackageType { get; init; } = "";
    [JsonPropertyName("packageVersionNumber"), JsonRequired]
    public string VersionNumber { get; init; } = "";
  }
}

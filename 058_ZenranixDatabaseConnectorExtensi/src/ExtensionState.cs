/*
 * Process-wide singleton shared by the extension's classes, holding the current model, a session
 * ID and the web server base URL published on extension load.
 */
using Zenranix.DatabaseConnector.Services;
using Zenranix.StudioPro.ExtensionsAPI.Model;

namespace Zenranix.DatabaseConnector.Extension;

internal sealed class ExtensionState
{
    private static ExtensionState instance = null;

    internal IModel Model { get; set; }
    public string SessionID { get; internal set; } = string.Empty;

    private Uri _webServerBaseUrl;
    public Uri WebServerBaseUrl
    {
        get { return _webServerBaseUrl; }
        internal set { _webServerBaseUrl = value; }
    }

    public static ExtensionState GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new ExtensionState();
            }
            return instance;
        }
    }

    private ExtensionState()
    {
    }

    /// <summary>
    /// Reads the theme anew on each call and needs StudioProServices already constructed so
    /// ConfigurationService is set.
    /// </summary>
    public bool isDarkTheme()
    { 
        return StudioProServices.ConfigurationService.Configuration.Theme == StudioPro.ExtensionsAPI.ThemeSupport.Dark;
    }
}

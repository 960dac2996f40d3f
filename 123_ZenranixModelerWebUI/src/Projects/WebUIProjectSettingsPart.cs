/*
 * Holds a project's web UI settings as stored model properties, each backed by an UndoAware value
 * created with this part. Every property reads and writes its backing value directly, with no
 * checks or side effects of its own. WebUIProjectSettingsPartProvider creates a new part, with the
 * defaults set in the constructor, whenever the settings ask it for one.
 */
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Projects
{
    /// <summary>
    /// Web UI part of the project settings: the theme, the theme module, the client kind and the
    /// conversion marks that the web UI conversions set once. AddWebUIProjectSettingsPart installs
    /// it; callers reach it through ProjectUtil.GetWebUIPart.
    /// </summary>
    [ModelClass("Settings", "WebUIProjectSettingsPart", SdkName = "Settings$WebUIProjectSettingsPart")]
    public sealed class WebUIProjectSettingsPart : ProjectSettingsPart
    {
        /// <summary>
        /// The fields are readonly and are built only in the constructor; the properties read them,
        /// so none may be left unassigned.
        /// </summary>
        private readonly UndoAware<string> _theme;
        private readonly UndoAware<string> _themeModuleName;
        private readonly UndoAware<string> _oldThemeModuleName;
        private readonly UndoAware<string> _themeZipFile;
        private readonly UndoAware<ThemeConversionStatusEnum> _themeConversionStatus;
        private readonly UndoAware<bool> _useModernUI;
        private readonly UndoAware<UseOptimizedClient> _useOptimizedClient;
        private readonly UndoAware<bool> _enableMicroflowReachabilityAnalysis;
        private readonly UndoAware<bool> _feedbackWidgetUpdated;
        private readonly UndoAware<string> _urlPrefix;

        /// <summary>
        /// The container goes to the base part first, and only then are the backing values created
        /// with this part.
        /// </summary>
        public WebUIProjectSettingsPart(IProjectSettings container) : base(container)
        {
            // Defaults: every string is empty, the conversion status is Done, the modern UI,
            // reachability analysis and feedback widget flags are false, and the optimized client
            // is No.
            _theme = new UndoAware<string>(this, "");
            _themeModuleName = new UndoAware<string>(this, "");
            _oldThemeModuleName = new UndoAware<string>(this, "");
            _themeZipFile = new UndoAware<string>(this, "");
            _themeConversionStatus = new UndoAware<ThemeConversionStatusEnum>(this, ThemeConversionStatusEnum.Done);
            _useModernUI = new UndoAware<bool>(this, false);
            _useOptimizedClient = new UndoAware<UseOptimizedClient>(this, UseOptimizedClient.No);
            _enableMicroflowReachabilityAnalysis = new UndoAware<bool>(this, false);
            _feedbackWidgetUpdated = new UndoAware<bool>(this, false);
            _urlPrefix = new UndoAware<string>(this, "");
        }

        /// <summary>
        /// Each property passes its value straight through in both directions; the property itself
        /// neither checks nor converts, so callers must supply a usable value.
        /// </summary>
        [ModelProperty("Theme", RetentionType.Value, SdkName = "theme")]
        public string Theme
        {
            get => _theme.Value;
            set => _theme.Value = value;
        }

        [ModelProperty("ThemeModuleName", RetentionType.Value, SdkName = "themeModuleName")]
        public string ThemeModuleName
        {
            get => _themeModuleName.Value;
            set => _themeModuleName.Value = value;
        }

        /// <summary>
        /// The theme module as older versions stored it; AtlasCategoryConversion reads it to find
        /// the old theme module's building blocks.
        /// </summary>
        [ModelProperty("OldThemeModuleName", RetentionType.Value, Optional = true)]
        public string OldThemeModuleName
        {
            // Unlike the other properties, this one is marked Optional and has no SdkName in its
            // attribute.
            get => _oldThemeModuleName.Value;
            set => _oldThemeModuleName.Value = value;
        }

        [ModelProperty("ThemeZipFile", RetentionType.Value, SdkName = "themeZipFile")]
        public string ThemeZipFile
        {
            get => _themeZipFile.Value;
            set => _themeZipFile.Value = value;
        }

        [ModelProperty("ThemeConversionStatus", RetentionType.Value, SdkName = "themeConversionStatus")]
        public ThemeConversionStatusEnum ThemeConversionStatus
        {
            // The status is an enum value like the client setting; this class itself only ever
            // chooses Done, as the starting value.
            get => _themeConversionStatus.Value;
            set => _themeConversionStatus.Value = value;
        }

        [ModelProperty("UseModernUI", RetentionType.Value, SdkName = "useModernUI")]
        public bool UseModernUI
        {
            get => _useModernUI.Value;
            set => _useModernUI.Value = value;
        }

        [ModelProperty("UseOptimizedClient", RetentionType.Value, SdkName = "useOptimizedClient")]
        public UseOptimizedClient UseOptimizedClient
        {
            get => _useOptimizedClient.Value;
            set => _useOptimizedClient.Value = value;
        }

        [ModelProperty("EnableMicroflowReachabilityAnalysis", RetentionType.Value, SdkName = "enableMicroflowReachabilityAnalysis")]
        public bool EnableMicroflowReachabilityAnalysis
        {
            get => _enableMicroflowReachabilityAnalysis.Value;
            set => _enableMicroflowReachabilityAnalysis.Value = value;
        }

        [ModelProperty("FeedbackWidgetUpdated", RetentionType.Value, SdkName = "feedbackWidgetUpdated")]
        public bool FeedbackWidgetUpdated
        {
            get => _feedbackWidgetUpdated.Value;
            set => _feedbackWidgetUpdated.Value = value;
        }

        [ModelProperty("UrlPrefix", RetentionType.Value, SdkName = "urlPrefix")]
        public string UrlPrefix
        {
            // An empty prefix is the default, and the getter returns it unchanged, so callers
            // decide what an empty prefix means.
            get => _urlPrefix.Value;
            set => _urlPrefix.Value = value;
        }
    }

    /// <summary>
    /// Gives a new app's settings their web UI part, as the other settings parts are given theirs
    /// (ProjectUtil.GetWebUIPart expects one).
    /// </summary>
    [Service]
    internal class WebUIProjectSettingsPartProvider : IProjectSettingsPartProvider
    {
        /// <summary>
        /// Each call returns a new part bound to the given container; the provider keeps no
        /// reference, so repeated calls never share a part.
        /// </summary>
        public IProjectSettingsPart CreatePart(IProjectSettings container)
        {
            return new WebUIProjectSettingsPart(container);
        }
    }
}

/*
 * Declares the theme settings service. It raises ThemeChanged, lists theme CSS files, applies a
 * CSS file conversion to a project and tells whether a platform has a flex layout. It also returns
 * the design properties that apply to an element, or all of them, and reports flags for upgrade
 * conflicts, invalid settings and theme generation.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.ModelSDK.Client;
using Zenranix.Modeler.Analytics.Extensions;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates {
    public interface IThemeSettingsManager {
        event Action ThemeChanged;
        IEnumerable<string> ThemeCssFiles { get; }
        void ApplyCssFilesConversion(IProject project, string[] cssFiles);
        bool HasFlexLayout(SupportedPlatform platform);
        IEnumerable<DesignPropertyDefinition> GetApplicableDesignProperties(IDocumentObject element);
        IEnumerable<DesignPropertyDefinition> GetAllDesignProperties();
        bool HasAtlasUpgradeConflicts { get; }
        bool HasInvalidThemeSettings { get; }
        bool ShouldGenerateTheme { get; }
    }
}

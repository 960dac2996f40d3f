/*
 * Stores and resolves each toolbox tab's view mode in the modeler settings dictionary. GetViewMode
 * reads the stored value and otherwise derives a default from the tab's available modes.
 * SetViewMode validates the requested mode, writes it, and reports whether anything changed so
 * callers can skip redundant refreshes.
 */
using System.ComponentModel;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    [Service]
    public class ToolboxTabViewModeManager : IToolboxTabViewModeManager
    {
        public ToolboxTabViewModeManager(IModelerSettingsManager settingsManager)
        {
            this.settingsManager = settingsManager;
        }

        public ToolboxTabMode GetViewMode(ToolboxTab toolboxTab)
        {
            // A missing entry or a stored zero value falls back to TileMode if the tab offers it,
            // otherwise ListMode. For example, a tab with only ListMode available and no stored
            // entry yields ListMode.
            return settingsManager.Settings.ToolboxTabViewMode.TryGetValue(GetSettingsKey(toolboxTab), out var value) && value != default
                ? value
                : toolboxTab.AvailableModes.HasFlag(ToolboxTabMode.TileMode) ? ToolboxTabMode.TileMode : ToolboxTabMode.ListMode;
        }

        public bool SetViewMode(ToolboxTab toolboxTab, ToolboxTabMode toolboxTabMode)
        {
            // Only a single concrete mode that this tab supports is accepted; the zero value and
            // the combined TileAndListMode flag are rejected.
            if (toolboxTabMode is default(ToolboxTabMode) or ToolboxTabMode.TileAndListMode || !toolboxTab.AvailableModes.HasFlag(toolboxTabMode))
            {
                throw new InvalidEnumArgumentException($"Unexpected value of {nameof(toolboxTab)} argument {toolboxTabMode}");
            }

            var viewModes = settingsManager.Settings.ToolboxTabViewMode;
            var key = GetSettingsKey(toolboxTab);
            // Returning false when the mode is unchanged lets callers skip resetting state and
            // raising notifications.
            if (viewModes.TryGetValue(key, out var currentMode) && currentMode == toolboxTabMode)
            {
                return false;
            }

            viewModes[key] = toolboxTabMode;

            return true;
        }

        /// <summary>
        /// Uses Caption.OriginalValue rather than the localized text, so the key stays the same
        /// across UI languages.
        /// </summary>
        internal static string GetSettingsKey(ToolboxTab toolboxTab) => $"{toolboxTab.EditorType}_{toolboxTab.Caption.OriginalValue}";

        private readonly IModelerSettingsManager settingsManager;
    }
}

using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Settings.ProjectSettings
{
    /// <summary>
    /// A settings tab UI part.
    /// </summary>
    public interface IProjectSettingsUIPart
    {
        /// <summary>
        /// Collects all content for this UI part, i.e. tabs.
        /// </summary>
        void CollectTabs(ITabCollection tabs);

        /// <summary>
        /// Collects all controls for this UI part in a tab.
        /// </summary>
        /// <param name="tabName">name of a tab that was added in CollectTabs</param>
        /// <param name="grp">tab of the tab into which controls are to be added</param>
        void CollectControls(LocalizableString tabName, IGroup grp);

        /// <summary>
        /// Called before committing of all settings (in preferences form) is done
        /// </summary>
        bool BeforeCommit();
    }

    /// <summary>
    /// Creates project settings UI parts.
    /// </summary>
    [RegisterAll]
    public interface IProjectSettingsUIPartProvider
    {
        /// <summary>
        /// A lower weight places the part earlier.
        /// </summary>
        double Weight { get; }

        /// <summary>
        /// Called once before any UI parts are created.
        /// </summary>
        void Init();

        /// <summary>
        /// Creates a UI part for the settings. Can return null if no UI part is needed, e.g. if setting for different platform
        /// e.g. PhoneGap in WebModeler, or invisible.
        /// </summary>
        /// <param name="projectSettings">the project settings</param>
        /// <returns>
        /// The settings UI part. 
        /// </returns>
        [CanBeNull]
        IProjectSettingsUIPart CreateUIPart(IProjectSettings projectSettings);
    }
}

using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;

namespace Zenranix.Modeler.Core.View.Experimental
{
    [RegisterAll]
    public interface IExperimentalOption : IExperimentalSetting
    {
        LocalizableString Group { get; }
        LocalizableString Name { get; }

        void CollectControls(IGroup group);

        /// <summary>
        /// Initializes the current setting with a user preference.
        /// This method is called once from its property getter
        /// and not through a CreateHandler function.
        /// </summary>
        void Init();

        /// <summary>
        /// Immediately saves the current user preference on toggle.
        /// </summary>
        void UpdateSettings();

        /// <summary>
        /// Default member: an option counts as available only when licensed and not blocked for
        /// isolated projects; both flags come from IExperimentalSetting.
        /// </summary>
        bool IsAvailable => IsAvailableForLicense && !IsBlockedFromIsolatedProject;
    }
}

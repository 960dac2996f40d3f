/*
 * Contracts for building the settings UI. A provider has a Weight, an Init step and a CreateUIPart
 * method that may return null. A part adds named, weighted tabs to an ITabCollection, fills the
 * controls for a named tab into an IGroup, and answers a BeforeCommit check.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Settings
{
    public interface ITabCollection
    {
        void AddTab(string name, double weight);
    }

    [RegisterAll]
    public interface IProjectSettingsUIPartProvider
    {
        double Weight { get; }

        void Init();
        
        /// <summary>
        /// The result is marked CanBeNull, so callers must skip providers that return no part.
        /// </summary>
        [CanBeNull] IProjectSettingsUIPart CreateUIPart(IProjectSettings projectSettings);
    }

    public interface IProjectSettingsUIPart
    {
        void CollectTabs(ITabCollection tabs);
        void CollectControls(string tabName, IGroup grp);
        /// <summary>
        /// Returns a bool before the settings are committed.
        /// </summary>
        bool BeforeCommit();
    }
}

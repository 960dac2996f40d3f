using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Core.View.Settings.ProjectSettings
{
    /// <summary>
    /// A collection of tabs.
    /// </summary>
    public interface ITabCollection
    {
        /// <summary>
        /// Adds a tab.
        /// </summary>
        /// <param name="name">The name of the tap</param>
        /// <param name="weight">The weight impacts the order in which tabs appear on the screen. Lower weight -> earlier index. 
        /// Weight of existing tabs: standard installation WebModeler has 4 tabs, and PhoneGap (which is separate)has 3 tabs.
        /// General settings(0) - Security(10) - Services(20) - PhoneGap(30).
        /// You want to insert your tab somewhere between.
        /// </param>
        void AddTab(LocalizableString name, double weight);
    }
}

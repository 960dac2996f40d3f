namespace Zenranix.Modeler.Core.View.Analytics
{
    /// <summary>
    /// Interface for the Studio Pro related information required to fill in the <see cref="AnalyticsStudioInfo" />
    /// </summary>
    public interface IStudioProInfoProvider
    {
        /// <summary>
        /// Checks if self-contained mode (i.e. settings in the user folder can't be used). There are two cases:
        /// 1. Official self-contained build that ships with Zenranix CLI
        /// 2. Users who set the environment variable that enforces this, as we have currently no way of signalling this
        /// settings folder otherwise.
        /// </summary>
        /// <returns>True if we are in self-contained mode</returns>
        bool IsSelfContained();
    }
}

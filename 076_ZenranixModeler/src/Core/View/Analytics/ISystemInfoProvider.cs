namespace Zenranix.Modeler.Core.View.Analytics
{
    /// <summary>
    /// Interface for gathering system informations.
    /// </summary>
    public interface ISystemInfoProvider
    {
        /// <summary>
        /// Gathers the necessary system data for the system info analytics event
        /// </summary>
        /// <returns>Struct containing all the necessary information about the user's system</returns>
        SystemInfo GetSystemInfo();

        /// <summary>
        /// Gathers the screen data for the system info analytics event
        /// </summary>
        /// <returns>Struct containing all the necessary information about the user's screen</returns>
        ScreenInfo GetScreenInfo();
    }
}

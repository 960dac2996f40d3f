namespace Zenranix.Modeler.Theming
{
    /// <summary>
    /// Used to make a difference between not knowing (Undefined) and knowing that the light/dark mode could not be
    /// detected from the environment.
    /// </summary>
    public enum OsColorMode
    {
        // The current value has not been set
        Undefined = 0,

        /// <summary>
        /// Explicit numbers keep stored values stable if members get reordered.
        /// </summary>
        Light = 1,

        Dark = 2
    }
}

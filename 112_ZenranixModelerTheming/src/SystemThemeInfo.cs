namespace Zenranix.Modeler.Theming
{
    /// <summary>
    /// The light/dark modes the OS reports: for the system itself and for applications.
    /// </summary>
    public class SystemThemeInfo
    {
        public SystemThemeInfo(OsColorMode osColorMode, OsColorMode appsColorMode)
        {
            OsColorMode = osColorMode;
            AppsColorMode = appsColorMode;
        }

        public OsColorMode OsColorMode { get; }

        public OsColorMode AppsColorMode { get; }
    }
}

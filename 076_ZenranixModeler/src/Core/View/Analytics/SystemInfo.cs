/*
 * Immutable snapshot of machine details for analytics. Every value is already a formatted string,
 * including memory in megabytes and the screen and CPU counts. SystemInfoProviderBase puts its
 * not-available placeholder in fields it could not read, so a field may hold that text instead of
 * a real value. The properties can therefore be copied straight into a string payload without
 * converting anything.
 */
namespace Zenranix.Modeler.Core.View.Analytics
{
    public class SystemInfo
    {
        public string OperatingSystemName { get; }
        public string OperatingSystemVersion { get; }
        public string OperatingSystemColorMode { get; }
        public string OperatingSystemAppsColorMode { get; }
        public string PhysicalMemory { get; }
        public string UICulture { get; }
        public string NumberOfScreens { get; }
        public string NumberOfCpus { get; }
        public string RenderMode { get; }

        public SystemInfo(
            string operatingSystemName,
            string operatingSystemVersion,
            string operatingSystemColorMode,
            string operatingSystemAppsColorMode,
            string physicalMemory,
            string uiCulture,
            string numberOfScreens,
            string numberOfCpus,
            string renderMode)
        {
            OperatingSystemName = operatingSystemName;
            OperatingSystemVersion = operatingSystemVersion;
            OperatingSystemColorMode = operatingSystemColorMode;
            OperatingSystemAppsColorMode = operatingSystemAppsColorMode;
            PhysicalMemory = physicalMemory;
            UICulture = uiCulture;
            NumberOfScreens = numberOfScreens;
            NumberOfCpus = numberOfCpus;
            RenderMode = renderMode;
        }
    }
}

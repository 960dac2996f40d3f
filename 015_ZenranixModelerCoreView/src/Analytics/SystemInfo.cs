/*
 * Holds system facts for analytics in get-only properties. Every value is a string, including
 * numeric ones such as memory size and CPU count, so the values can go straight into the string
 * map of the session-start event.
 */
namespace Zenranix.Modeler.Core.View.Analytics
{
    public class SystemInfo
    {
        public string OperatingSystemName { get; }
        public string OperatingSystemVersion { get; }
        public string PhysicalMemory { get; }
        public string UICulture { get; }
        public string NumberOfScreens { get; }
        public string NumberOfCpus { get; }

        public SystemInfo(string operatingSystemName, string operatingSystemVersion, string physicalMemory, string uiCulture, string numberOfScreens, string numberOfCpus)
        {
            OperatingSystemName = operatingSystemName;
            OperatingSystemVersion = operatingSystemVersion;
            PhysicalMemory = physicalMemory;
            UICulture = uiCulture;
            NumberOfScreens = numberOfScreens;
            NumberOfCpus = numberOfCpus;
        }
    }
}

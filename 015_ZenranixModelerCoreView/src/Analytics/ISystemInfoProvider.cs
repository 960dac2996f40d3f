/*
 * Supplies the system and screen facts gathered for analytics events.
 */
namespace Zenranix.Modeler.Core.View.Analytics
{
    public interface ISystemInfoProvider
    {
        SystemInfo GetSystemInfo();
        ScreenInfo GetScreenInfo();
    }
}

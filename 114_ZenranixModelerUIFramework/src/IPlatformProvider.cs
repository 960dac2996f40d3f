/*
 * Exposes two flags telling callers whether the program runs on macOS or Windows.
 */
namespace Zenranix.Modeler.UIFramework
{
    public interface IPlatformProvider
    {
        bool IsMac { get; }

        bool IsWindows { get; }
    }
}

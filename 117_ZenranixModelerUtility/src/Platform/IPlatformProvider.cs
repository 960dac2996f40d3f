/*
 * Reports whether the current platform is Mac or Windows.
 */
namespace Zenranix.Modeler.Utility.Platform
{
    public interface IPlatformProvider
    {
        bool IsMac { get; }
        bool IsWindows { get; }
    }
}

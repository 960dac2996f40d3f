/*
 * Exposes two boolean flags, IsCrossPlatform and IsLegacyUI, for implementers to report.
 */
namespace Zenranix.Modeler.Utility
{
    public interface ICrossPlatformYesNo
    {
        bool IsCrossPlatform { get; }
        bool IsLegacyUI { get; }
    }
}

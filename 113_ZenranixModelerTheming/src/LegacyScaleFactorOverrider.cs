/*
 * Sets DpiUtil's scaling factor from a given screen DPI, corrected by the ratio of physical to
 * logical desktop height.
 */
using System.Runtime.Versioning;

namespace Zenranix.Modeler.Theming;

[SupportedOSPlatform("windows")]
public static class LegacyScaleFactorOverrider
{
    private const float DEFAULT_DPI = 96f;
    
    public static void Override(float screenDpi) 
    {
        DpiUtil.OverrideScalingFactor(CalculateScalingFactor(screenDpi));
    }

    private static float CalculateScalingFactor(float screenDpi)
    {
        var screenScalingFactor = GetScreenScalingFactor();
        // For example, 144 DPI with 2160 physical and 1440 logical rows gives 144 * 1.5 / 96 =
        // 2.25.
        return screenDpi * screenScalingFactor / DEFAULT_DPI;
    }

    private static float GetScreenScalingFactor()
    {
        var realVerticalResolution = Win32DisplayInterop.GetPhysicalVerticalResolution();
        var logicalVerticalResolution = Win32DisplayInterop.GetLogicalVerticalResolution();
        return (float)realVerticalResolution / logicalVerticalResolution;
    }
}

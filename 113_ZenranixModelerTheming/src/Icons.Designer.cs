using System;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

namespace Zenranix.Modeler.Theming;

#pragma warning disable 436

public partial class Icons
{
    // SprintrFeature
    public static Image SprintrFeatureWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return SprintrFeature_Half;

            case IconSize.Unscaled:
                return SprintrFeature_Unscaled;

            case IconSize.OneAndAHalf:
                return SprintrFeature_OneAndAHalf;

            case IconSize.Double:
                return SprintrFeature_Double;

            case IconSize.Scaled:
                return SprintrFeature;

            default:
                throw new NotSupportedException($"SprintrFeatureWithSize does not support size {iconSize}");
        }
    }

    public static Image SprintrFeature_DarkModeAware => lazy_SprintrFeature_DarkModeAware.Value;

    // SprintrTask_Raw
    public static Image SprintrTask_Raw => lazy_SprintrTask_Raw.Value;

    // SprintrTask
    public static Image SprintrTask => lazy_SprintrTask.Value;

    // SprintrTask_Unscaled
    public static Image SprintrTask_Unscaled => lazy_SprintrTask_Unscaled.Value;

    // SprintrTask_Half
    public static Image SprintrTask_Half => lazy_SprintrTask_Half.Value;

    // SprintrTask_OneAndAHalf
    public static Image SprintrTask_OneAndAHalf => lazy_SprintrTask_OneAndAHalf.Value;

    // SprintrTask_Double
    public static Image SprintrTask_Double => lazy_SprintrTask_Double.Value;

    // SprintrTask
    public static Image SprintrTaskWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return SprintrTask_Half;

            case IconSize.Unscaled:
                return SprintrTask_Unscaled;

            case IconSize.OneAndAHalf:
                return SprintrTask_OneAndAHalf;

            case IconSize.Double:
                return SprintrTask_Double;

            case IconSize.Scaled:
                return SprintrTask;

            default:
                throw new NotSupportedException($"SprintrTaskWithSize does not support size {iconSize}");
        }
    }

    public static Image SprintrTask_DarkModeAware => lazy_SprintrTask_DarkModeAware.Value;

    // Start_Raw
    public static Image Start_Raw => lazy_Start_Raw.Value;

    // Start
    public static Image Start => lazy_Start.Value;

    // Start_Unscaled
    public static Image Start_Unscaled => lazy_Start_Unscaled.Value;

    // Start_Half
    public static Image Start_Half => lazy_Start_Half.Value;

    // Start_OneAndAHalf
    public static Image Start_OneAndAHalf => lazy_Start_OneAndAHalf.Value;

    // Start_Double
    public static Image Start_Double => lazy_Start_Double.Value;

    // Start
    public static Image StartWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return Start_Half;

            case IconSize.Unscaled:
                return Start_Unscaled;

            case IconSize.OneAndAHalf:
                return Start_OneAndAHalf;

            case IconSize.Double:
                return Start_Double;

            case IconSize.Scaled:
                return Start;

            default:
                throw new NotSupportedException($"StartWithSize does not support size {iconSize}");
        }
    }

    public static Image Start_DarkModeAware => lazy_Start_DarkModeAware.Value;

    // StaticLabel_Raw
    public static Image StaticLabel_Raw => lazy_StaticLabel_Raw.Value;

    // StaticLabel
    public static Image StaticLabel => lazy_StaticLabel.Value;

    // StaticLabel_Unscaled
    public static Image StaticLabel_Unscaled => lazy_StaticLabel_Unscaled.Value;

    // StaticLabel_Half
    public static Image StaticLabel_Half => lazy_StaticLabel_Half.Value;

    // StaticLabel_OneAndAHalf
    public static Image StaticLabel_OneAndAHalf => lazy_StaticLabel_OneAndAHalf.Value;

    // StaticLabel_Double
    public static Image StaticLabel_Double => lazy_StaticLabel_Double.Value;

    // StaticLabel
    public static Image StaticLabelWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return StaticLabel_Half;

            case IconSize.Unscaled:
                return StaticLabel_Unscaled;

            case IconSize.OneAndAHalf:
                return StaticLabel_OneAndAHalf;

            case IconSize.Double:
                return StaticLabel_Double;

            case IconSize.Scaled:
                return StaticLabel;

            default:
                throw new NotSupportedException($"StaticLabelWithSize does not support size {iconSize}");
        }
    }

    public static Image StaticLabel_DarkModeAware => lazy_StaticLabel_DarkModeAware.Value;

    // StepInto_Raw
    public static Image StepInto_Raw => lazy_StepInto_Raw.Value;

    // StepInto
    public static Image StepInto => lazy_StepInto.Value;

    // StepInto_Unscaled
    public static Image StepInto_Unscaled => lazy_StepInto_Unscaled.Value;

    // StepInto_Half
    public static Image StepInto_Half => lazy_StepInto_Half.Value;

    // StepInto_OneAndAHalf
    public static Image StepInto_OneAndAHalf => lazy_StepInto_OneAndAHalf.Value;

    // StepInto_Double
    public static Image StepInto_Double => lazy_StepInto_Double.Value;

    // StepInto
    public static Image StepIntoWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return StepInto_Half;

            case IconSize.Unscaled:
                return StepInto_Unscaled;

            case IconSize.OneAndAHalf:
                return StepInto_OneAndAHalf;

            case IconSize.Double:
                return StepInto_Double;

            case IconSize.Scaled:
                return StepInto;

            default:
                throw new NotSupportedException($"StepIntoWithSize does not support size {iconSize}");
        }
    }

    public static Image StepInto_DarkModeAware => lazy_StepInto_DarkModeAware.Value;

    // StepOut_Raw
    public static Image StepOut_Raw => lazy_StepOut_Raw.Value;

    // StepOut
    public static Image StepOut => lazy_StepOut.Value;

    // StepOut_Unscaled
    public static Image StepOut_Unscaled => lazy_StepOut_Unscaled.Value;

    // StepOut_Half
    public static Image StepOut_Half => lazy_StepOut_Half.Value;

    // StepOut_OneAndAHalf
    public static Image StepOut_OneAndAHalf => lazy_StepOut_OneAndAHalf.Value;

    // StepOut_Double
    public static Image StepOut_Double => lazy_StepOut_Double.Value;

    // StepOut
    public static Image StepOutWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return StepOut_Half;

            case IconSize.Unscaled:
                return StepOut_Unscaled;

            case IconSize.OneAndAHalf:
                return StepOut_OneAndAHalf;

            case IconSize.Double:
                return StepOut_Double;

            case IconSize.Scaled:
                return StepOut;

            default:
                throw new NotSupportedException($"StepOutWithSize does not support size {iconSize}");
        }
    }

    public static Image StepOut_DarkModeAware => lazy_StepOut_DarkModeAware.Value;

    // StepOutUp_Raw
    public static Image StepOutUp_Raw => lazy_StepOutUp_Raw.Value;

    // StepOutUp
    public static Image StepOutUp => lazy_StepOutUp.Value;

    // StepOutUp_Unscaled
    public static Image StepOutUp_Unscaled => lazy_StepOutUp_Unscaled.Value;

    // StepOutUp_Half
    public static Image StepOutUp_Half => lazy_StepOutUp_Half.Value;

    // StepOutUp_OneAndAHalf
    public static Image StepOutUp_OneAndAHalf => lazy_StepOutUp_OneAndAHalf.Value;

    // StepOutUp_Double
    public static Image StepOutUp_Double => lazy_StepOutUp_Double.Value;

    // StepOutUp
    public static Image StepOutUpWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return StepOutUp_Half;

            case IconSize.Unscaled:
                return StepOutUp_Unscaled;

            case IconSize.OneAndAHalf:
                return StepOutUp_OneAndAHalf;

            case IconSize.Double:
                return StepOutUp_Double;

            case IconSize.Scaled:
                return StepOutUp;

            default:
                throw new NotSupportedException($"StepOutUpWithSize does not support size {iconSize}");
        }
    }

    public static Image StepOutUp_DarkModeAware => lazy_StepOutUp_DarkModeAware.Value;

    // StepOver_Raw
    public static Image StepOver_Raw => lazy_StepOver_Raw.Value;

    // StepOver
    public static Image StepOver => lazy_StepOver.Value;

    // StepOver_Unscaled
    public static Image StepOver_Unscaled => lazy_StepOver_Unscaled.Value;

    // StepOver_Half
    public static Image StepOver_Half => lazy_StepOver_Half.Value;

    // StepOver_OneAndAHalf
    public static Image StepOver_OneAndAHalf => lazy_StepOver_OneAndAHalf.Value;

    // StepOver_Double
    public static Image StepOver_Double => lazy_StepOver_Double.Value;

    // StepOver
    public static Image StepOverWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return StepOver_Half;

            case IconSize.Unscaled:
                return StepOver_Unscaled;

            case IconSize.OneAndAHalf:
                return StepOver_OneAndAHalf;

            case IconSize.Double:
                return StepOver_Double;

            case IconSize.Scaled:
                return StepOver;

            default:
                throw new NotSupportedException($"StepOverWithSize does not support size {iconSize}");
        }
    }

    public static Image StepOver_DarkModeAware => lazy_StepOver_DarkModeAware.Value;

    // Stop_Raw
    public static Image Stop_Raw => lazy_Stop_Raw.Value;

    // Stop
    public static Image Stop => lazy_Stop.Value;

    // Stop_Unscaled
    public static Image Stop_Unscaled => lazy_Stop_Unscaled.Value;

    // Stop_Half
    public static Image Stop_Half => lazy_Stop_Half.Value;

    // Stop_OneAndAHalf
    public static Image Stop_OneAndAHalf => lazy_Stop_OneAndAHalf.Value;

    // Stop_Double
    public static Image Stop_Double => lazy_Stop_Double.Value;

    // Stop
    public static Image StopWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return Stop_Half;

            case IconSize.Unscaled:
                return Stop_Unscaled;

            case IconSize.OneAndAHalf:
                return Stop_OneAndAHalf;

            case IconSize.Double:
                return Stop_Double;

            case IconSize.Scaled:
                return Stop;

            default:
                throw new NotSupportedException($"StopWithSize does not support size {iconSize}");
        }
    }

    public static Image Stop_DarkModeAware => lazy_Stop_DarkModeAware.Value;

    // StopAndRun_Raw
    public static Image StopAndRun_Raw => lazy_StopAndRun_Raw.Value;

    // StopAndRun
    public static Image StopAndRun => lazy_StopAndRun.Value;

    // StopAndRun_Unscaled
    public static Image StopAndRun_Unscaled => lazy_StopAndRun_Unscaled.Value;

    // StopAndRun_Half
    public static Image StopAndRun_Half => lazy_StopAndRun_Half.Value;

    // StopAndRun_OneAndAHalf
    public static Image StopAndRun_OneAndAHalf => lazy_StopAndRun_OneAndAHalf.Value;

    // StopAndRun_Double
    public static Image StopAndRun_Double => lazy_StopAndRun_Double.Value;

    // StopAndRun
    public static Image StopAndRunWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return StopAndRun_Half;

            case IconSize.Unscaled:
                return StopAndRun_Unscaled;

            case IconSize.OneAndAHalf:
                return StopAndRun_OneAndAHalf;

            case IconSize.Double:
                return StopAndRun_Double;

            case IconSize.Scaled:
                return StopAndRun;

            default:
                throw new NotSupportedException($"StopAndRunWithSize does not support size {iconSize}");
        }
    }

    public static Image StopAndRun_DarkModeAware => lazy_StopAndRun_DarkModeAware.Value;

    // StopAndRunSolid_Raw
    public static Image StopAndRunSolid_Raw => lazy_StopAndRunSolid_Raw.Value;

    // StopAndRunSolid
    public static Image StopAndRunSolid => lazy_StopAndRunSolid.Value;

    // StopAndRunSolid_Unscaled
    public static Image StopAndRunSolid_Unscaled => lazy_StopAndRunSolid_Unscaled.Value;

    // StopAndRunSolid_Half
    public static Image StopAndRunSolid_Half => lazy_StopAndRunSolid_Half.Value;

    // StopAndRunSolid_OneAndAHalf
    public static Image StopAndRunSolid_OneAndAHalf => lazy_StopAndRunSolid_OneAndAHalf.Value;

    // StopAndRunSolid_Double
    public static Image StopAndRunSolid_Double => lazy_StopAndRunSolid_Double.Value;

    // StopAndRunSolid
    public static Image StopAndRunSolidWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return StopAndRunSolid_Half;

            case IconSize.Unscaled:
                return StopAndRunSolid_Unscaled;

            case IconSize.OneAndAHalf:
                return StopAndRunSolid_OneAndAHalf;

            case IconSize.Double:
                return StopAndRunSolid_Double;

            case IconSize.Scaled:
                return StopAndRunSolid;

            default:
                throw new NotSupportedException($"StopAndRunSolidWithSize does not support size {iconSize}");
        }
    }

    public static Image StopAndRunSolid_DarkModeAware => lazy_StopAndRunSolid_DarkModeAware.Value;

    // StopRunning_Raw
    public static Image StopRunning_Raw => lazy_StopRunning_Raw.Value;

    // StopRunning
    public static Image StopRunning => lazy_StopRunning.Value;

    // StopRunning_Unscaled
    public static Image StopRunning_Unscaled => lazy_StopRunning_Unscaled.Value;

    // StopRunning_Half
    public static Image StopRunning_Half => lazy_StopRunning_Half.Value;

    // StopRunning_OneAndAHalf
    public static Image StopRunning_OneAndAHalf => lazy_StopRunning_OneAndAHalf.Value;

    // StopRunning_Double
    public static Image StopRunning_Double => lazy_StopRunning_Double.Value;

    // StopRunning
    public static Image StopRunningWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return StopRunning_Half;

            case IconSize.Unscaled:
                return StopRunning_Unscaled;

            case IconSize.OneAndAHalf:
                return StopRunning_OneAndAHalf;

            case IconSize.Double:
                return StopRunning_Double;

            case IconSize.Scaled:
                return StopRunning;

            default:
                throw new NotSupportedException($"StopRunningWithSize does not support size {iconSize}");
        }
    }

    public static Image StopRunning_DarkModeAware => lazy_StopRunning_DarkModeAware.Value;

    // StopSolid_Raw
    public static Image StopSolid_Raw => lazy_StopSolid_Raw.Value;

    // StopSolid
    public static Image StopSolid => lazy_StopSolid.Value;

    // StopSolid_Unscaled
    public static Image StopSolid_Unscaled => lazy_StopSolid_Unscaled.Value;

    // StopSolid_Half
    public static Image StopSolid_Half => lazy_StopSolid_Half.Value;

    // StopSolid_OneAndAHalf
    public static Image StopSolid_OneAndAHalf => lazy_StopSolid_OneAndAHalf.Value;

    // StopSolid_Double
    public static Image StopSolid_Double => lazy_StopSolid_Double.Value;

    // StopSolid
    public static Image StopSolidWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return StopSolid_Half;

            case IconSize.Unscaled:
                return StopSolid_Unscaled;

            case IconSize.OneAndAHalf:
                return StopSolid_OneAndAHalf;

            case IconSize.Double:
                return StopSolid_Double;

            case IconSize.Scaled:
                return StopSolid;

            default:
                throw new NotSupportedException($"StopSolidWithSize does not support size {iconSize}");
        }
    }

    public static Image StopSolid_DarkModeAware => lazy_StopSolid_DarkModeAware.Value;

    // Styling_Raw
    public static Image Styling_Raw => lazy_Styling_Raw.Value;

    // Styling
    public static Image Styling => lazy_Styling.Value;

    // Styling_Unscaled
    public static Image Styling_Unscaled => lazy_Styling_Unscaled.Value;

    // Styling_Half
    public static Image Styling_Half => lazy_Styling_Half.Value;

    // Styling_OneAndAHalf
    public static Image Styling_OneAndAHalf => lazy_Styling_OneAndAHalf.Value;

    // Styling_Double
    public static Image Styling_Double => lazy_Styling_Double.Value;

    // Styling
    public static Image StylingWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return Styling_Half;

            case IconSize.Unscaled:
                return Styling_Unscaled;

            case IconSize.OneAndAHalf:
                return Styling_OneAndAHalf;

            case IconSize.Double:
                return Styling_Double;

            case IconSize.Scaled:
                return Styling;

            default:
                throw new NotSupportedException($"StylingWithSize does not support size {iconSize}");
        }
    }

    public static Image Styling_DarkModeAware => lazy_Styling_DarkModeAware.Value;

    // StylingCSS_Raw
    public static Image StylingCSS_Raw => lazy_StylingCSS_Raw.Value;

    // StylingCSS
    public static Image StylingCSS => lazy_StylingCSS.Value;

    // StylingCSS_Unscaled
    public static Image StylingCSS_Unscaled => lazy_StylingCSS_Unscaled.Value;

    // StylingCSS_Half
    public static Image StylingCSS_Half => lazy_StylingCSS_Half.Value;

    // StylingCSS_OneAndAHalf
    public static Image StylingCSS_OneAndAHalf => lazy_StylingCSS_OneAndAHalf.Value;

    // StylingCSS_Double
    public static Image StylingCSS_Double => lazy_StylingCSS_Double.Value;

    // StylingCSS
    public static Image StylingCSSWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return StylingCSS_Half;

            case IconSize.Unscaled:
                return StylingCSS_Unscaled;

            case IconSize.OneAndAHalf:
                return StylingCSS_OneAndAHalf;

            case IconSize.Double:
                return StylingCSS_Double;

            case IconSize.Scaled:
                return StylingCSS;

            default:
                throw new NotSupportedException($"StylingCSSWithSize does not support size {iconSize}");
        }
    }

    public static Image StylingCSS_DarkModeAware => lazy_StylingCSS_DarkModeAware.Value;

    // StylingExplorer_Raw
    public static Image StylingExplorer_Raw => lazy_StylingExplorer_Raw.Value;

    // StylingExplorer
    public static Image StylingExplorer => lazy_StylingExplorer.Value;

    // StylingExplorer_Unscaled
    public static Image StylingExplorer_Unscaled => lazy_StylingExplorer_Unscaled.Value;

    // StylingExplorer_Half
    public static Image StylingExplorer_Half => lazy_StylingExplorer_Half.Value;

    // StylingExplorer_OneAndAHalf
    public static Image StylingExplorer_OneAndAHalf => lazy_StylingExplorer_OneAndAHalf.Value;

    // StylingExplorer_Double
    public static Image StylingExplorer_Double => lazy_StylingExplorer_Double.Value;

    // StylingExplorer
    public static Image StylingExplorerWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return StylingExplorer_Half;

            case IconSize.Unscaled:
                return StylingExplorer_Unscaled;

            case IconSize.OneAndAHalf:
                return StylingExplorer_OneAndAHalf;

            case IconSize.Double:
                return StylingExplorer_Double;

            case IconSize.Scaled:
                return StylingExplorer;

            default:
                throw new NotSupportedException($"StylingExplorerWithSize does not support size {iconSize}");
        }
    }

    public static Image StylingExplorer_DarkModeAware => lazy_StylingExplorer_DarkModeAware.Value;

    // StylingJS_Raw
    public static Image StylingJS_Raw => lazy_StylingJS_Raw.Value;

    // StylingJS
    public static Image StylingJS => lazy_StylingJS.Value;

    // StylingJS_Unscaled
    public static Image StylingJS_Unscaled => lazy_StylingJS_Unscaled.Value;

    // StylingJS_Half
    public static Image StylingJS_Half => lazy_StylingJS_Half.Value;

    // StylingJS_OneAndAHalf
    public static Image StylingJS_OneAndAHalf => lazy_StylingJS_OneAndAHalf.Value;

    // StylingJS_Double
    public static Image StylingJS_Double => lazy_StylingJS_Double.Value;

    // StylingJS
    public static Image StylingJSWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return StylingJS_Half;

            case IconSize.Unscaled:
                return StylingJS_Unscaled;

            case IconSize.OneAndAHalf:
                return StylingJS_OneAndAHalf;

            case IconSize.Double:
                return StylingJS_Double;

            case IconSize.Scaled:
                return StylingJS;

            default:
                throw new NotSupportedException($"StylingJSWithSize does not support size {iconSize}");
        }
    }

    public static Image StylingJS_DarkModeAware => lazy_StylingJS_DarkModeAware.Value;

    // StylingJSON_Raw
    public static Image StylingJSON_Raw => lazy_StylingJSON_Raw.Value;

    // StylingJSON
    public static Image StylingJSON => lazy_StylingJSON.Value;

    // StylingJSON_Unscaled
    public static Image StylingJSON_Unscaled => lazy_StylingJSON_Unscaled.Value;

    // StylingJSON_Half
    public static Image StylingJSON_Half => lazy_StylingJSON_Half.Value;

    // StylingJSON_OneAndAHalf
    public static Image StylingJSON_OneAndAHalf => lazy_StylingJSON_OneAndAHalf.Value;

    // StylingJSON_Double
    public static Image StylingJSON_Double => lazy_StylingJSON_Double.Value;

    // StylingJSON
    public static Image StylingJSONWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return StylingJSON_Half;

            case IconSize.Unscaled:
                return StylingJSON_Unscaled;

            case IconSize.OneAndAHalf:
                return StylingJSON_OneAndAHalf;

            case IconSize.Double:
                return StylingJSON_Double;

            case IconSize.Scaled:
                return StylingJSON;

            default:
                throw new NotSupportedException($"StylingJSONWithSize does not support size {iconSize}");
        }
    }

    public static Image StylingJSON_DarkModeAware => lazy_StylingJSON_DarkModeAware.Value;

    // StylingSCSS_Raw
    public static Image StylingSCSS_Raw => lazy_StylingSCSS_Raw.Value;

    // StylingSCSS
    public static Image StylingSCSS => lazy_StylingSCSS.Value;

    // StylingSCSS_Unscaled
    public static Image StylingSCSS_Unscaled => lazy_StylingSCSS_Unscaled.Value;

    // StylingSCSS_Half
    public static Image StylingSCSS_Half => lazy_StylingSCSS_Half.Value;

    // StylingSCSS_OneAndAHalf
    public static Image StylingSCSS_OneAndAHalf => lazy_StylingSCSS_OneAndAHalf.Value;

    // StylingSCSS_Double
    public static Image StylingSCSS_Double => lazy_StylingSCSS_Double.Value;

    // StylingSCSS
    public static Image StylingSCSSWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return StylingSCSS_Half;

            case IconSize.Unscaled:
                return StylingSCSS_Unscaled;

            case IconSize.OneAndAHalf:
                return StylingSCSS_OneAndAHalf;

            case IconSize.Double:
                return StylingSCSS_Double;

            case IconSize.Scaled:
                return StylingSCSS;

            default:
                throw new NotSupportedException($"StylingSCSSWithSize does not support size {iconSize}");
        }
    }

    public static Image StylingSCSS_DarkModeAware => lazy_StylingSCSS_DarkModeAware.Value;

    // Switch_Raw
    public static Image Switch_Raw => lazy_Switch_Raw.Value;

    // Switch
    public static Image Switch => lazy_Switch.Value;

    // Switch_Unscaled
    public static Image Switch_Unscaled => lazy_Switch_Unscaled.Value;

    // Switch_Half
    public static Image Switch_Half => lazy_Switch_Half.Value;

    // Switch_OneAndAHalf
    public static Image Switch_OneAndAHalf => lazy_Switch_OneAndAHalf.Value;

    // Switch_Double
    public static Image Switch_Double => lazy_Switch_Double.Value;

    // Switch
    public static Image SwitchWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return Switch_Half;

            case IconSize.Unscaled:
                return Switch_Unscaled;

            case IconSize.OneAndAHalf:
                return Switch_OneAndAHalf;

            case IconSize.Double:
                return Switch_Double;

            case IconSize.Scaled:
                return Switch;

            default:
                throw new NotSupportedException($"SwitchWithSize does not support size {iconSize}");
        }
    }

    public static Image Switch_DarkModeAware => lazy_Switch_DarkModeAware.Value;

    // SwitchToLandscapeOrientation_Raw
    public static Image SwitchToLandscapeOrientation_Raw => lazy_SwitchToLandscapeOrientation_Raw.Value;

    // SwitchToLandscapeOrientation
    public static Image SwitchToLandscapeOrientation => lazy_SwitchToLandscapeOrientation.Value;

    // SwitchToLandscapeOrientation_Unscaled
    public static Image SwitchToLandscapeOrientation_Unscaled => lazy_SwitchToLandscapeOrientation_Unscaled.Value;

    // SwitchToLandscapeOrientation_Half
    public static Image SwitchToLandscapeOrientation_Half => lazy_SwitchToLandscapeOrientation_Half.Value;

    // SwitchToLandscapeOrientation_OneAndAHalf
    public static Image SwitchToLandscapeOrientation_OneAndAHalf => lazy_SwitchToLandscapeOrientation_OneAndAHalf.Value;

    // SwitchToLandscapeOrientation_Double
    public static Image SwitchToLandscapeOrientation_Double => lazy_SwitchToLandscapeOrientation_Double.Value;

    // SwitchToLandscapeOrientation
    public static Image SwitchToLandscapeOrientationWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return SwitchToLandscapeOrientation_Half;

            case IconSize.Unscaled:
                return SwitchToLandscapeOrientation_Unscaled;

            case IconSize.OneAndAHalf:
                return SwitchToLandscapeOrientation_OneAndAHalf;

            case IconSize.Double:
                return SwitchToLandscapeOrientation_Double;

            case IconSize.Scaled:
                return SwitchToLandscapeOrientation;

            default:
                throw new NotSupportedException($"SwitchToLandscap\u200EeOrientationWithSize does not support size {iconSize}");
        }
    }

    public static Image SwitchToLandscapeOrientation_DarkModeAware => lazy_SwitchToLandscapeOrientation_DarkModeAware.Value;

    // SwitchToPortraitOrientation_Raw
    public static Image SwitchToPortraitOrientation_Raw => lazy_SwitchToPortraitOrientation_Raw.Value;

    // SwitchToPortraitOrientation
    public static Image SwitchToPortraitOrientation => lazy_SwitchToPortraitOrientation.Value;

    // SwitchToPortraitOrientation_Unscaled
    public static Image SwitchToPortraitOrientation_Unscaled => lazy_SwitchToPortraitOrientation_Unscaled.Value;

    // SwitchToPortraitOrientation_Half
    public static Image SwitchToPortraitOrientation_Half => lazy_SwitchToPortraitOrientation_Half.Value;

    // SwitchToPortraitOrientation_OneAndAHalf
    public static Image SwitchToPortraitOrientation_OneAndAHalf => lazy_SwitchToPortraitOrientation_OneAndAHalf.Value;

    // SwitchToPortraitOrientation_Double
    public static Image SwitchToPortraitOrientation_Double => lazy_SwitchToPortraitOrientation_Double.Value;

    // SwitchToPortraitOrientation
    public static Image SwitchToPortraitOrientationWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return SwitchToPortraitOrientation_Half;

            case IconSize.Unscaled:
                return SwitchToPortraitOrientation_Unscaled;

            case IconSize.OneAndAHalf:
                return SwitchToPortraitOrientation_OneAndAHalf;

            case IconSize.Double:
                return SwitchToPortraitOrientation_Double;

            case IconSize.Scaled:
                return SwitchToPortraitOrientation;

            default:
                throw new NotSupportedException($"SwitchToPortrai\u200EtOrientationWithSize does not support size {iconSize}");
        }
    }

    public static Image SwitchToPortraitOrientation_DarkModeAware => lazy_SwitchToPortraitOrientation_DarkModeAware.Value;

    // Sync_Raw
    public static Image Sync_Raw => lazy_Sync_Raw.Value;

    // Sync
    public static Image Sync => lazy_Sync.Value;
}

/*
 * Exposes a set of named images as static properties of the shared Icons class. Each icon has
 * seven properties: _Raw, an unsuffixed one, _Unscaled, _Half, _OneAndAHalf, _Double and
 * _DarkModeAware. Every property just returns the Value of the lazy_ field with the same name, so
 * nothing here creates, copies or resizes an image. A WithSize method per icon uses a switch to
 * turn an IconSize into one of the five scaled properties, so callers can pick a size at run time.
 * The _Raw and _DarkModeAware properties are never returned by a switch and are reached only by
 * name.
 */
using System;
using Drawing = System.Drawing;

namespace Zenranix.Modeler.Theming;

public partial class Icons
{
    /// <summary>
    /// Maps a requested size to the matching property of this icon. For example,
    /// IconSize.OneAndAHalf returns ToolboxTileWorkflowMicroflowNotifyWorkflow_OneAndAHalf.
    /// IconSize.Default returns the property with no suffix, since no property is named _Default.
    /// </summary>
    public static Drawing.Image ToolboxTileWorkflowMicroflowNotifyWorkflowWithSize(IconSize iconSize)
    {
        // The discard arm catches any IconSize value that has no arm of its own, such as an
        // integer cast to the enum, and throws NotSupportedException. nameof keeps the message
        // correct if the method is renamed. A new IconSize member needs an arm in every WithSize
        // method, or requests for that size fail at run time.
        return iconSize switch
        {
            IconSize.Half => ToolboxTileWorkflowMicroflowNotifyWorkflow_Half,
            IconSize.Default => ToolboxTileWorkflowMicroflowNotifyWorkflow,
            IconSize.Unscaled => ToolboxTileWorkflowMicroflowNotifyWorkflow_Unscaled,
            IconSize.OneAndAHalf => ToolboxTileWorkflowMicroflowNotifyWorkflow_OneAndAHalf,
            IconSize.Double => ToolboxTileWorkflowMicroflowNotifyWorkflow_Double,
            _ => throw new NotSupportedException($"{nameof(ToolboxTileWorkflowMicroflowNotifyWorkflowWithSize)} does not support size {iconSize}")
        };
    }


    /// <summary>
    /// No arm of ToolboxTileWorkflowMicroflowNotifyWorkflowWithSize returns this property, so a
    /// caller who wants the dark-mode image must ask for it by name.
    /// </summary>
    public static Drawing.Image ToolboxTileWorkflowMicroflowNotifyWorkflow_DarkModeAware
        => lazy_ToolboxTileWorkflowMicroflowNotifyWorkflow_DarkModeAware.Value;



    /// <summary>
    /// _Raw is outside the size mapping: no arm of ToolboxTileWorkflowMicroflowUnlockWithSize
    /// returns it, so choosing it is up to the caller.
    /// </summary>
    public static Drawing.Image ToolboxTileWorkflowMicroflowUnlock_Raw
        => lazy_ToolboxTileWorkflowMicroflowUnlock_Raw.Value;

    /// <summary>
    /// This unsuffixed property is what IconSize.Default resolves to in
    /// ToolboxTileWorkflowMicroflowUnlockWithSize.
    /// </summary>
    public static Drawing.Image ToolboxTileWorkflowMicroflowUnlock
        => lazy_ToolboxTileWorkflowMicroflowUnlock.Value;

    /// <summary>
    /// _Unscaled is a separate entry from _Raw. IconSize.Unscaled maps here, not to
    /// ToolboxTileWorkflowMicroflowUnlock_Raw.
    /// </summary>
    public static Drawing.Image ToolboxTileWorkflowMicroflowUnlock_Unscaled
        => lazy_ToolboxTileWorkflowMicroflowUnlock_Unscaled.Value;

    public static Drawing.Image ToolboxTileWorkflowMicroflowUnlock_Half
        => lazy_ToolboxTileWorkflowMicroflowUnlock_Half.Value;

    public static Drawing.Image ToolboxTileWorkflowMicroflowUnlock_OneAndAHalf
        => lazy_ToolboxTileWorkflowMicroflowUnlock_OneAndAHalf.Value;

    public static Drawing.Image ToolboxTileWorkflowMicroflowUnlock_Double
        => lazy_ToolboxTileWorkflowMicroflowUnlock_Double.Value;

    /// <summary>
    /// Uses the same mapping as the other WithSize methods. IconSize.Half yields
    /// ToolboxTileWorkflowMicroflowUnlock_Half and IconSize.Double yields
    /// ToolboxTileWorkflowMicroflowUnlock_Double. Each call reads the property again, so the result
    /// is whatever its lazy_ field returns at that moment.
    /// </summary>
    public static Drawing.Image ToolboxTileWorkflowMicroflowUnlockWithSize(IconSize iconSize)
    {
        // The arms are constant patterns on distinct enum members, so their order does not change
        // the result. Removing an arm sends that size to the throwing discard arm.
        return iconSize switch
        {
            IconSize.Half => ToolboxTileWorkflowMicroflowUnlock_Half,
            IconSize.Default => ToolboxTileWorkflowMicroflowUnlock,
            IconSize.Unscaled => ToolboxTileWorkflowMicroflowUnlock_Unscaled,
            IconSize.OneAndAHalf => ToolboxTileWorkflowMicroflowUnlock_OneAndAHalf,
            IconSize.Double => ToolboxTileWorkflowMicroflowUnlock_Double,
            _ => throw new NotSupportedException($"{nameof(ToolboxTileWorkflowMicroflowUnlockWithSize)} does not support size {iconSize}")
        };
    }


    /// <summary>
    /// Reached only by name: no IconSize passed to ToolboxTileWorkflowMicroflowUnlockWithSize
    /// returns this image.
    /// </summary>
    public static Drawing.Image ToolboxTileWorkflowMicroflowUnlock_DarkModeAware
        => lazy_ToolboxTileWorkflowMicroflowUnlock_DarkModeAware.Value;



    /// <summary>
    /// Starts the ToolboxTileWorkflowMultiUserTask group, which has the same seven properties, each
    /// reading the lazy_ field of the same name, plus a WithSize method.
    /// </summary>
    public static Drawing.Image ToolboxTileWorkflowMultiUserTask_Raw
        => lazy_ToolboxTileWorkflowMultiUserTask_Raw.Value;

    public static Drawing.Image ToolboxTileWorkflowMultiUserTask
        => lazy_ToolboxTileWorkflowMultiUserTask.Value;

    public static Drawing.Image ToolboxTileWorkflowMultiUserTask_Unscaled
        => lazy_ToolboxTileWorkflowMultiUserTask_Unscaled.Value;

    public static Drawing.Image ToolboxTileWorkflowMultiUserTask_Half
        => lazy_ToolboxTileWorkflowMultiUserTask_Half.Value;

    public static Drawing.Image ToolboxTileWorkflowMultiUserTask_OneAndAHalf
        => lazy_ToolboxTileWorkflowMultiUserTask_OneAndAHalf.Value;

    public static Drawing.Image ToolboxTileWorkflowMultiUserTask_Double
        => lazy_ToolboxTileWorkflowMultiUserTask_Double.Value;

    /// <summary>
    /// Example: ToolboxTileWorkflowMultiUserTaskWithSize(IconSize.Unscaled) matches the third arm
    /// and returns ToolboxTileWorkflowMultiUserTask_Unscaled. That property in turn reads
    /// lazy_ToolboxTileWorkflowMultiUserTask_Unscaled.Value.
    /// </summary>
    public static Drawing.Image ToolboxTileWorkflowMultiUserTaskWithSize(IconSize iconSize)
    {
        // An unmatched value throws instead of falling back to the default image, so a caller
        // passing an unexpected size gets the exception at this call.
        return iconSize switch
        {
            IconSize.Half => ToolboxTileWorkflowMultiUserTask_Half,
            IconSize.Default => ToolboxTileWorkflowMultiUserTask,
            IconSize.Unscaled => ToolboxTileWorkflowMultiUserTask_Unscaled,
            IconSize.OneAndAHalf => ToolboxTileWorkflowMultiUserTask_OneAndAHalf,
            IconSize.Double => ToolboxTileWorkflowMultiUserTask_Double,
            _ => throw new NotSupportedException($"{nameof(ToolboxTileWorkflowMultiUserTaskWithSize)} does not support size {iconSize}")
        };
    }


    /// <summary>
    /// The dark-mode entry is outside the switch above and has its own field,
    /// lazy_ToolboxTileWorkflowMultiUserTask_DarkModeAware.
    /// </summary>
    public static Drawing.Image ToolboxTileWorkflowMultiUserTask_DarkModeAware
        => lazy_ToolboxTileWorkflowMultiUserTask_DarkModeAware.Value;



    /// <summary>
    /// Starts the ToolboxTileWorkflowParallelSplit group. To rename this icon, rename all seven
    /// properties, their lazy_ fields and the switch arms together.
    /// </summary>
    public static Drawing.Image ToolboxTileWorkflowParallelSplit_Raw
        => lazy_ToolboxTileWorkflowParallelSplit_Raw.Value;

    public static Drawing.Image ToolboxTileWorkflowParallelSplit
        => lazy_ToolboxTileWorkflowParallelSplit.Value;

    public static Drawing.Image ToolboxTileWorkflowParallelSplit_Unscaled
        => lazy_ToolboxTileWorkflowParallelSplit_Unscaled.Value;

    public static Drawing.Image ToolboxTileWorkflowParallelSplit_Half
        => lazy_ToolboxTileWorkflowParallelSplit_Half.Value;

    public static Drawing.Image ToolboxTileWorkflowParallelSplit_OneAndAHalf
        => lazy_ToolboxTileWorkflowParallelSplit_OneAndAHalf.Value;

    public static Drawing.Image ToolboxTileWorkflowParallelSplit_Double
        => lazy_ToolboxTileWorkflowParallelSplit_Double.Value;

    /// <summary>
    /// IconSize.Default returns ToolboxTileWorkflowParallelSplit, the unsuffixed property; the
    /// other four sizes return the property with the matching suffix.
    /// </summary>
    public static Drawing.Image ToolboxTileWorkflowParallelSplitWithSize(IconSize iconSize)
    {
        // The five arms cover Half, Default, Unscaled, OneAndAHalf and Double. Any other value
        // reaches the discard arm and throws NotSupportedException.
        return iconSize switch
        {
            IconSize.Half => ToolboxTileWorkflowParallelSplit_Half,
            IconSize.Default => ToolboxTileWorkflowParallelSplit,
            IconSize.Unscaled => ToolboxTileWorkflowParallelSplit_Unscaled,
            IconSize.OneAndAHalf => ToolboxTileWorkflowParallelSplit_OneAndAHalf,
            IconSize.Double => ToolboxTileWorkflowParallelSplit_Double,
            _ => throw new NotSupportedException($"{nameof(ToolboxTileWorkflowParallelSplitWithSize)} does not support size {iconSize}")
        };
    }


    /// <summary>
    /// Not among the sizes returned by ToolboxTileWorkflowParallelSplitWithSize, so a caller must
    /// ask for it by name.
    /// </summary>
    public static Drawing.Image ToolboxTileWorkflowParallelSplit_DarkModeAware
        => lazy_ToolboxTileWorkflowParallelSplit_DarkModeAware.Value;



    /// <summary>
    /// Starts the ToolboxTileWorkflowTimer group; each of its properties forwards to its own lazy_
    /// field.
    /// </summary>
    public static Drawing.Image ToolboxTileWorkflowTimer_Raw
        => lazy_ToolboxTileWorkflowTimer_Raw.Value;

    public static Drawing.Image ToolboxTileWorkflowTimer
        => lazy_ToolboxTileWorkflowTimer.Value;

    public static Drawing.Image ToolboxTileWorkflowTimer_Unscaled
        => lazy_ToolboxTileWorkflowTimer_Unscaled.Value;

    public static Drawing.Image ToolboxTileWorkflowTimer_Half
        => lazy_ToolboxTileWorkflowTimer_Half.Value;

    public static Drawing.Image ToolboxTileWorkflowTimer_OneAndAHalf
        => lazy_ToolboxTileWorkflowTimer_OneAndAHalf.Value;

    public static Drawing.Image ToolboxTileWorkflowTimer_Double
        => lazy_ToolboxTileWorkflowTimer_Double.Value;

    /// <summary>
    /// Example: passing IconSize.OneAndAHalf matches the fourth arm and returns
    /// ToolboxTileWorkflowTimer_OneAndAHalf.
    /// </summary>
    public static Drawing.Image ToolboxTileWorkflowTimerWithSize(IconSize iconSize)
    {
        // The exception message includes the rejected value, so the log shows both the method that
        // failed and the size it was given.
        return iconSize switch
        {
            IconSize.Half => ToolboxTileWorkflowTimer_Half,
            IconSize.Default => ToolboxTileWorkflowTimer,
            IconSize.Unscaled => ToolboxTileWorkflowTimer_Unscaled,
            IconSize.OneAndAHalf => ToolboxTileWorkflowTimer_OneAndAHalf,
            IconSize.Double => ToolboxTileWorkflowTimer_Double,
            _ => throw new NotSupportedException($"{nameof(ToolboxTileWorkflowTimerWithSize)} does not support size {iconSize}")
        };
    }


    /// <summary>
    /// Dark-mode variant of the timer tile, read from its own field and never returned by
    /// ToolboxTileWorkflowTimerWithSize.
    /// </summary>
    public static Drawing.Image ToolboxTileWorkflowTimer_DarkModeAware
        => lazy_ToolboxTileWorkflowTimer_DarkModeAware.Value;



    /// <summary>
    /// Starts the ToolboxTileWorkflowUserTask group, one of the toolbox tile sets; it follows the
    /// same pattern as the groups above.
    /// </summary>
    public static Drawing.Image ToolboxTileWorkflowUserTask_Raw
        => lazy_ToolboxTileWorkflowUserTask_Raw.Value;

    public static Drawing.Image ToolboxTileWorkflowUserTask
        => lazy_ToolboxTileWorkflowUserTask.Value;

    public static Drawing.Image ToolboxTileWorkflowUserTask_Unscaled
        => lazy_ToolboxTileWorkflowUserTask_Unscaled.Value;

    public static Drawing.Image ToolboxTileWorkflowUserTask_Half
        => lazy_ToolboxTileWorkflowUserTask_Half.Value;

    public static Drawing.Image ToolboxTileWorkflowUserTask_OneAndAHalf
        => lazy_ToolboxTileWorkflowUserTask_OneAndAHalf.Value;

    public static Drawing.Image ToolboxTileWorkflowUserTask_Double
        => lazy_ToolboxTileWorkflowUserTask_Double.Value;

    /// <summary>
    /// Example: IconSize.Half returns ToolboxTileWorkflowUserTask_Half and IconSize.Default returns
    /// ToolboxTileWorkflowUserTask.
    /// </summary>
    public static Drawing.Image ToolboxTileWorkflowUserTaskWithSize(IconSize iconSize)
    {
        // The switch expression is the whole method body, so any arm's result is returned
        // directly.
        return iconSize switch
        {
            IconSize.Half => ToolboxTileWorkflowUserTask_Half,
            IconSize.Default => ToolboxTileWorkflowUserTask,
            IconSize.Unscaled => ToolboxTileWorkflowUserTask_Unscaled,
            IconSize.OneAndAHalf => ToolboxTileWorkflowUserTask_OneAndAHalf,
            IconSize.Double => ToolboxTileWorkflowUserTask_Double,
            _ => throw new NotSupportedException($"{nameof(ToolboxTileWorkflowUserTaskWithSize)} does not support size {iconSize}")
        };
    }


    /// <summary>
    /// Reached only by name; ToolboxTileWorkflowUserTaskWithSize never returns it.
    /// </summary>
    public static Drawing.Image ToolboxTileWorkflowUserTask_DarkModeAware
        => lazy_ToolboxTileWorkflowUserTask_DarkModeAware.Value;



    /// <summary>
    /// Starts the ToolboxTileWorkflowWaitForNotification group.
    /// </summary>
    public static Drawing.Image ToolboxTileWorkflowWaitForNotification_Raw
        => lazy_ToolboxTileWorkflowWaitForNotification_Raw.Value;

    public static Drawing.Image ToolboxTileWorkflowWaitForNotification
        => lazy_ToolboxTileWorkflowWaitForNotification.Value;

    public static Drawing.Image ToolboxTileWorkflowWaitForNotification_Unscaled
        => lazy_ToolboxTileWorkflowWaitForNotification_Unscaled.Value;

    public static Drawing.Image ToolboxTileWorkflowWaitForNotification_Half
        => lazy_ToolboxTileWorkflowWaitForNotification_Half.Value;

    public static Drawing.Image ToolboxTileWorkflowWaitForNotification_OneAndAHalf
        => lazy_ToolboxTileWorkflowWaitForNotification_OneAndAHalf.Value;

    public static Drawing.Image ToolboxTileWorkflowWaitForNotification_Double
        => lazy_ToolboxTileWorkflowWaitForNotification_Double.Value;

    /// <summary>
    /// IconSize.Double returns ToolboxTileWorkflowWaitForNotification_Double. An out-of-range size
    /// such as a cast integer with no arm throws NotSupportedException instead of returning an
    /// image.
    /// </summary>
    public static Drawing.Image ToolboxTileWorkflowWaitForNotificationWithSize(IconSize iconSize)
    {
        // Each arm names a property, not its field, so any change to how a property produces its
        // image also applies to what this method returns.
        return iconSize switch
        {
            IconSize.Half => ToolboxTileWorkflowWaitForNotification_Half,
            IconSize.Default => ToolboxTileWorkflowWaitForNotification,
            IconSize.Unscaled => ToolboxTileWorkflowWaitForNotification_Unscaled,
            IconSize.OneAndAHalf => ToolboxTileWorkflowWaitForNotification_OneAndAHalf,
            IconSize.Double => ToolboxTileWorkflowWaitForNotification_Double,
            _ => throw new NotSupportedException($"{nameof(ToolboxTileWorkflowWaitForNotificationWithSize)} does not support size {iconSize}")
        };
    }


    /// <summary>
    /// The dark-mode image for this tile; not reachable through
    /// ToolboxTileWorkflowWaitForNotificationWithSize.
    /// </summary>
    public static Drawing.Image ToolboxTileWorkflowWaitForNotification_DarkModeAware
        => lazy_ToolboxTileWorkflowWaitForNotification_DarkModeAware.Value;



    /// <summary>
    /// Starts the TypeParameter group. Its property names do not share the ToolboxTile prefix but
    /// follow the same seven-property pattern.
    /// </summary>
    public static Drawing.Image TypeParameter_Raw
        => lazy_TypeParameter_Raw.Value;

    public static Drawing.Image TypeParameter
        => lazy_TypeParameter.Value;

    public static Drawing.Image TypeParameter_Unscaled
        => lazy_TypeParameter_Unscaled.Value;

    public static Drawing.Image TypeParameter_Half
        => lazy_TypeParameter_Half.Value;

    public static Drawing.Image TypeParameter_OneAndAHalf
        => lazy_TypeParameter_OneAndAHalf.Value;

    public static Drawing.Image TypeParameter_Double
        => lazy_TypeParameter_Double.Value;

    /// <summary>
    /// Example: TypeParameterWithSize(IconSize.Unscaled) returns TypeParameter_Unscaled, not
    /// TypeParameter_Raw.
    /// </summary>
    public static Drawing.Image TypeParameterWithSize(IconSize iconSize)
    {
        // Only the five listed IconSize values return an image; anything else throws.
        return iconSize switch
        {
            IconSize.Half => TypeParameter_Half,
            IconSize.Default => TypeParameter,
            IconSize.Unscaled => TypeParameter_Unscaled,
            IconSize.OneAndAHalf => TypeParameter_OneAndAHalf,
            IconSize.Double => TypeParameter_Double,
            _ => throw new NotSupportedException($"{nameof(TypeParameterWithSize)} does not support size {iconSize}")
        };
    }


    /// <summary>
    /// Dark-mode TypeParameter image, reached by name only.
    /// </summary>
    public static Drawing.Image TypeParameter_DarkModeAware
        => lazy_TypeParameter_DarkModeAware.Value;



    /// <summary>
    /// Starts the UncheckAll group.
    /// </summary>
    public static Drawing.Image UncheckAll_Raw
        => lazy_UncheckAll_Raw.Value;

    public static Drawing.Image UncheckAll
        => lazy_UncheckAll.Value;

    public static Drawing.Image UncheckAll_Unscaled
        => lazy_UncheckAll_Unscaled.Value;

    public static Drawing.Image UncheckAll_Half
        => lazy_UncheckAll_Half.Value;

    public static Drawing.Image UncheckAll_OneAndAHalf
        => lazy_UncheckAll_OneAndAHalf.Value;

    public static Drawing.Image UncheckAll_Double
        => lazy_UncheckAll_Double.Value;

    /// <summary>
    /// IconSize.OneAndAHalf returns UncheckAll_OneAndAHalf, and IconSize.Default returns
    /// UncheckAll.
    /// </summary>
    public static Drawing.Image UncheckAllWithSize(IconSize iconSize)
    {
        // Because of nameof, the exception message reads "UncheckAllWithSize does not support
        // size" followed by the value.
        return iconSize switch
        {
            IconSize.Half => UncheckAll_Half,
            IconSize.Default => UncheckAll,
            IconSize.Unscaled => UncheckAll_Unscaled,
            IconSize.OneAndAHalf => UncheckAll_OneAndAHalf,
            IconSize.Double => UncheckAll_Double,
            _ => throw new NotSupportedException($"{nameof(UncheckAllWithSize)} does not support size {iconSize}")
        };
    }


    /// <summary>
    /// Dark-mode UncheckAll image, not part of the size mapping.
    /// </summary>
    public static Drawing.Image UncheckAll_DarkModeAware
        => lazy_UncheckAll_DarkModeAware.Value;



    /// <summary>
    /// Starts the Undo group; each property reads the lazy_ field of the same name.
    /// </summary>
    public static Drawing.Image Undo_Raw
        => lazy_Undo_Raw.Value;

    public static Drawing.Image Undo
        => lazy_Undo.Value;

    public static Drawing.Image Undo_Unscaled
        => lazy_Undo_Unscaled.Value;

    public static Drawing.Image Undo_Half
        => lazy_Undo_Half.Value;

    public static Drawing.Image Undo_OneAndAHalf
        => lazy_Undo_OneAndAHalf.Value;

    public static Drawing.Image Undo_Double
        => lazy_Undo_Double.Value;

    /// <summary>
    /// Example: UndoWithSize(IconSize.Double) matches the last named arm and returns Undo_Double.
    /// </summary>
    public static Drawing.Image UndoWithSize(IconSize iconSize)
    {
        // Renaming an IconSize member breaks every arm that names it at compile time, so the
        // switches and the enum must change together.
        return iconSize switch
        {
            IconSize.Half => Undo_Half,
            IconSize.Default => Undo,
            IconSize.Unscaled => Undo_Unscaled,
            IconSize.OneAndAHalf => Undo_OneAndAHalf,
            IconSize.Double => Undo_Double,
            _ => throw new NotSupportedException($"{nameof(UndoWithSize)} does not support size {iconSize}")
        };
    }


    /// <summary>
    /// Dark-mode Undo image, requested by name.
    /// </summary>
    public static Drawing.Image Undo_DarkModeAware
        => lazy_Undo_DarkModeAware.Value;



    /// <summary>
    /// Starts the Unlock group. It is separate from ToolboxTileWorkflowMicroflowUnlock above and
    /// reads different lazy_ fields.
    /// </summary>
    public static Drawing.Image Unlock_Raw
        => lazy_Unlock_Raw.Value;

    public static Drawing.Image Unlock
        => lazy_Unlock.Value;

    public static Drawing.Image Unlock_Unscaled
        => lazy_Unlock_Unscaled.Value;

    public static Drawing.Image Unlock_Half
        => lazy_Unlock_Half.Value;

    public static Drawing.Image Unlock_OneAndAHalf
        => lazy_Unlock_OneAndAHalf.Value;

    public static Drawing.Image Unlock_Double
        => lazy_Unlock_Double.Value;

    /// <summary>
    /// IconSize.Half returns Unlock_Half; an IconSize with no arm here throws
    /// NotSupportedException.
    /// </summary>
    public static Drawing.Image UnlockWithSize(IconSize iconSize)
    {
        // Every arm returns a property of this same icon, so the size chosen never switches to a
        // different icon.
        return iconSize switch
        {
            IconSize.Half => Unlock_Half,
            IconSize.Default => Unlock,
            IconSize.Unscaled => Unlock_Unscaled,
            IconSize.OneAndAHalf => Unlock_OneAndAHalf,
            IconSize.Double => Unlock_Double,
            _ => throw new NotSupportedException($"{nameof(UnlockWithSize)} does not support size {iconSize}")
        };
    }


    /// <summary>
    /// Dark-mode Unlock image, reached only by name.
    /// </summary>
    public static Drawing.Image Unlock_DarkModeAware
        => lazy_Unlock_DarkModeAware.Value;



    /// <summary>
    /// Starts the UnMerge group; note the capital M in every property name and in UnMergeWithSize.
    /// </summary>
    public static Drawing.Image UnMerge_Raw
        => lazy_UnMerge_Raw.Value;

    public static Drawing.Image UnMerge
        => lazy_UnMerge.Value;

    public static Drawing.Image UnMerge_Unscaled
        => lazy_UnMerge_Unscaled.Value;

    public static Drawing.Image UnMerge_Half
        => lazy_UnMerge_Half.Value;

    public static Drawing.Image UnMerge_OneAndAHalf
        => lazy_UnMerge_OneAndAHalf.Value;

    public static Drawing.Image UnMerge_Double
        => lazy_UnMerge_Double.Value;

    /// <summary>
    /// Example: UnMergeWithSize(IconSize.Unscaled) returns UnMerge_Unscaled.
    /// </summary>
    public static Drawing.Image UnMergeWithSize(IconSize iconSize)
    {
        return iconSize switch
        {
            IconSize.Half => UnMerge_Half,
            IconSize.Default => UnMerge,
            IconSize.Unscaled => UnMerge_Unscaled,
            IconSize.OneAndAHalf => UnMerge_OneAndAHalf,
            IconSize.Double => UnMerge_Double,
            _ => throw new NotSupportedException($"{nameof(UnMergeWithSize)} does not support size {iconSize}")
        };
    }


    /// <summary>
    /// Dark-mode UnMerge image, outside the size switch.
    /// </summary>
    public static Drawing.Image UnMerge_DarkModeAware
        => lazy_UnMerge_DarkModeAware.Value;



    /// <summary>
    /// Starts the Up group.
    /// </summary>
    public static Drawing.Image Up_Raw
        => lazy_Up_Raw.Value;

    public static Drawing.Image Up
        => lazy_Up.Value;

    public static Drawing.Image Up_Unscaled
        => lazy_Up_Unscaled.Value;

    public static Drawing.Image Up_Half
        => lazy_Up_Half.Value;

    public static Drawing.Image Up_OneAndAHalf
        => lazy_Up_OneAndAHalf.Value;

    public static Drawing.Image Up_Double
        => lazy_Up_Double.Value;

    /// <summary>
    /// IconSize.Default returns Up; the four suffixed sizes return Up_Half, Up_Unscaled,
    /// Up_OneAndAHalf or Up_Double.
    /// </summary>
    public static Drawing.Image UpWithSize(IconSize iconSize)
    {
        return iconSize switch
        {
            IconSize.Half => Up_Half,
            IconSize.Default => Up,
            IconSize.Unscaled => Up_Unscaled,
            IconSize.OneAndAHalf => Up_OneAndAHalf,
            IconSize.Double => Up_Double,
            _ => throw new NotSupportedException($"{nameof(UpWithSize)} does not support size {iconSize}")
        };
    }


    /// <summary>
    /// Dark-mode Up image, requested by name.
    /// </summary>
    public static Drawing.Image Up_DarkModeAware
        => lazy_Up_DarkModeAware.Value;



    /// <summary>
    /// Starts the UpdateAvailableBlue group.
    /// </summary>
    public static Drawing.Image UpdateAvailableBlue_Raw
        => lazy_UpdateAvailableBlue_Raw.Value;

    public static Drawing.Image UpdateAvailableBlue
        => lazy_UpdateAvailableBlue.Value;

    public static Drawing.Image UpdateAvailableBlue_Unscaled
        => lazy_UpdateAvailableBlue_Unscaled.Value;

    public static Drawing.Image UpdateAvailableBlue_Half
        => lazy_UpdateAvailableBlue_Half.Value;

    public static Drawing.Image UpdateAvailableBlue_OneAndAHalf
        => lazy_UpdateAvailableBlue_OneAndAHalf.Value;

    public static Drawing.Image UpdateAvailableBlue_Double
        => lazy_UpdateAvailableBlue_Double.Value;

    /// <summary>
    /// Example: passing IconSize.Half returns UpdateAvailableBlue_Half; a value with no arm throws
    /// with UpdateAvailableBlueWithSize in the message.
    /// </summary>
    public static Drawing.Image UpdateAvailableBlueWithSize(IconSize iconSize)
    {
        return iconSize switch
        {
            IconSize.Half => UpdateAvailableBlue_Half,
            IconSize.Default => UpdateAvailableBlue,
            IconSize.Unscaled => UpdateAvailableBlue_Unscaled,
            IconSize.OneAndAHalf => UpdateAvailableBlue_OneAndAHalf,
            IconSize.Double => UpdateAvailableBlue_Double,
            _ => throw new NotSupportedException($"{nameof(UpdateAvailableBlueWithSize)} does not support size {iconSize}")
        };
    }


    /// <summary>
    /// Dark-mode UpdateAvailableBlue image; no WithSize arm returns it.
    /// </summary>
    public static Drawing.Image UpdateAvailableBlue_DarkModeAware
        => lazy_UpdateAvailableBlue_DarkModeAware.Value;



    /// <summary>
    /// Starts the UpdateSecurity group.
    /// </summary>
    public static Drawing.Image UpdateSecurity_Raw
        => lazy_UpdateSecurity_Raw.Value;

    public static Drawing.Image UpdateSecurity
        => lazy_UpdateSecurity.Value;

    public static Drawing.Image UpdateSecurity_Unscaled
        => lazy_UpdateSecurity_Unscaled.Value;

    public static Drawing.Image UpdateSecurity_Half
        => lazy_UpdateSecurity_Half.Value;

    public static Drawing.Image UpdateSecurity_OneAndAHalf
        => lazy_UpdateSecurity_OneAndAHalf.Value;

    public static Drawing.Image UpdateSecurity_Double
        => lazy_UpdateSecurity_Double.Value;

    /// <summary>
    /// IconSize.OneAndAHalf returns UpdateSecurity_OneAndAHalf; the _Raw and _DarkModeAware
    /// variants cannot be reached from here.
    /// </summary>
    public static Drawing.Image UpdateSecurityWithSize(IconSize iconSize)
    {
        return iconSize switch
        {
            IconSize.Half => UpdateSecurity_Half,
            IconSize.Default => UpdateSecurity,
            IconSize.Unscaled => UpdateSecurity_Unscaled,
            IconSize.OneAndAHalf => UpdateSecurity_OneAndAHalf,
            IconSize.Double => UpdateSecurity_Double,
            _ => throw new NotSupportedException($"{nameof(UpdateSecurityWithSize)} does not support size {iconSize}")
        };
    }


    /// <summary>
    /// Dark-mode UpdateSecurity image, reached by name.
    /// </summary>
    public static Drawing.Image UpdateSecurity_DarkModeAware
        => lazy_UpdateSecurity_DarkModeAware.Value;



    /// <summary>
    /// Starts the Upload group.
    /// </summary>
    public static Drawing.Image Upload_Raw
        => lazy_Upload_Raw.Value;

    public static Drawing.Image Upload
        => lazy_Upload.Value;

    public static Drawing.Image Upload_Unscaled
        => lazy_Upload_Unscaled.Value;

    public static Drawing.Image Upload_Half
        => lazy_Upload_Half.Value;

    public static Drawing.Image Upload_OneAndAHalf
        => lazy_Upload_OneAndAHalf.Value;

    public static Drawing.Image Upload_Double
        => lazy_Upload_Double.Value;

    /// <summary>
    /// Example: UploadWithSize(IconSize.Double) returns Upload_Double, which reads
    /// lazy_Upload_Double.Value.
    /// </summary>
    public static Drawing.Image UploadWithSize(IconSize iconSize)
    {
        return iconSize switch
        {
            IconSize.Half => Upload_Half,
            IconSize.Default => Upload,
            IconSize.Unscaled => Upload_Unscaled,
            IconSize.OneAndAHalf => Upload_OneAndAHalf,
            IconSize.Double => Upload_Double,
            _ => throw new NotSupportedException($"{nameof(UploadWithSize)} does not support size {iconSize}")
        };
    }


    /// <summary>
    /// Dark-mode Upload image, outside the size mapping.
    /// </summary>
    public static Drawing.Image Upload_DarkModeAware
        => lazy_Upload_DarkModeAware.Value;



    /// <summary>
    /// Starts the UsedSmall group; despite "Small" in its name, it offers the same five sizes as
    /// every other icon here.
    /// </summary>
    public static Drawing.Image UsedSmall_Raw
        => lazy_UsedSmall_Raw.Value;

    public static Drawing.Image UsedSmall
        => lazy_UsedSmall.Value;

    public static Drawing.Image UsedSmall_Unscaled
        => lazy_UsedSmall_Unscaled.Value;

    public static Drawing.Image UsedSmall_Half
        => lazy_UsedSmall_Half.Value;

    public static Drawing.Image UsedSmall_OneAndAHalf
        => lazy_UsedSmall_OneAndAHalf.Value;

    public static Drawing.Image UsedSmall_Double
        => lazy_UsedSmall_Double.Value;

    /// <summary>
    /// IconSize.Default returns UsedSmall; IconSize.Unscaled returns UsedSmall_Unscaled.
    /// </summary>
    public static Drawing.Image UsedSmallWithSize(IconSize iconSize)
    {
        return iconSize switch
        {
            IconSize.Half => UsedSmall_Half,
            IconSize.Default => UsedSmall,
            IconSize.Unscaled => UsedSmall_Unscaled,
            IconSize.OneAndAHalf => UsedSmall_OneAndAHalf,
            IconSize.Double => UsedSmall_Double,
            _ => throw new NotSupportedException($"{nameof(UsedSmallWithSize)} does not support size {iconSize}")
        };
    }


    /// <summary>
    /// Dark-mode UsedSmall image, requested by name.
    /// </summary>
    public static Drawing.Image UsedSmall_DarkModeAware
        => lazy_UsedSmall_DarkModeAware.Value;



    /// <summary>
    /// Starts the User group, which is separate from the Users group that follows.
    /// </summary>
    public static Drawing.Image User_Raw
        => lazy_User_Raw.Value;

    public static Drawing.Image User
        => lazy_User.Value;

    public static Drawing.Image User_Unscaled
        => lazy_User_Unscaled.Value;

    public static Drawing.Image User_Half
        => lazy_User_Half.Value;

    public static Drawing.Image User_OneAndAHalf
        => lazy_User_OneAndAHalf.Value;

    public static Drawing.Image User_Double
        => lazy_User_Double.Value;

    /// <summary>
    /// Example: UserWithSize(IconSize.Half) returns User_Half, not an image from the Users group.
    /// </summary>
    public static Drawing.Image UserWithSize(IconSize iconSize)
    {
        return iconSize switch
        {
            IconSize.Half => User_Half,
            IconSize.Default => User,
            IconSize.Unscaled => User_Unscaled,
            IconSize.OneAndAHalf => User_OneAndAHalf,
            IconSize.Double => User_Double,
            _ => throw new NotSupportedException($"{nameof(UserWithSize)} does not support size {iconSize}")
        };
    }


    /// <summary>
    /// Dark-mode User image, reached only by name.
    /// </summary>
    public static Drawing.Image User_DarkModeAware
        => lazy_User_DarkModeAware.Value;



    /// <summary>
    /// Starts the Users group, which has its own lazy_Users fields.
    /// </summary>
    public static Drawing.Image Users_Raw
        => lazy_Users_Raw.Value;

    public static Drawing.Image Users
        => lazy_Users.Value;

    public static Drawing.Image Users_Unscaled
        => lazy_Users_Unscaled.Value;

    public static Drawing.Image Users_Half
        => lazy_Users_Half.Value;

    public static Drawing.Image Users_OneAndAHalf
        => lazy_Users_OneAndAHalf.Value;

    public static Drawing.Image Users_Double
        => lazy_Users_Double.Value;

    /// <summary>
    /// IconSize.OneAndAHalf returns Users_OneAndAHalf; any unlisted value throws with UsersWithSize
    /// in the message.
    /// </summary>
    public static Drawing.Image UsersWithSize(IconSize iconSize)
    {
        return iconSize switch
        {
            IconSize.Half => Users_Half,
            IconSize.Default => Users,
            IconSize.Unscaled => Users_Unscaled,
            IconSize.OneAndAHalf => Users_OneAndAHalf,
            IconSize.Double => Users_Double,
            _ => throw new NotSupportedException($"{nameof(UsersWithSize)} does not support size {iconSize}")
        };
    }


    /// <summary>
    /// Dark-mode Users image, outside UsersWithSize.
    /// </summary>
    public static Drawing.Image Users_DarkModeAware
        => lazy_Users_DarkModeAware.Value;



    /// <summary>
    /// Starts the Validated group, the last one here. This group has no _DarkModeAware property.
    /// </summary>
    public static Drawing.Image Validated_Raw
        => lazy_Validated_Raw.Value;

    public static Drawing.Image Validated
        => lazy_Validated.Value;

    public static Drawing.Image Validated_Unscaled
        => lazy_Validated_Unscaled.Value;

    public static Drawing.Image Validated_Half
        => lazy_Validated_Half.Value;

    public static Drawing.Image Validated_OneAndAHalf
        => lazy_Validated_OneAndAHalf.Value;

    public static Drawing.Image Validated_Double
        => lazy_Validated_Double.Value;

    /// <summary>
    /// Example: ValidatedWithSize(IconSize.Default) returns Validated and IconSize.Double returns
    /// Validated_Double. An unlisted size throws NotSupportedException.
    /// </summary>
    public static Drawing.Image ValidatedWithSize(IconSize iconSize)
    {
        // Same five-arm switch as the other groups, so a new IconSize member needs an arm added
        // here as well.
        return iconSize switch
        {
            IconSize.Half => Validated_Half,
            IconSize.Default => Validated,
            IconSize.Unscaled => Validated_Unscaled,
            IconSize.OneAndAHalf => Validated_OneAndAHalf,
            IconSize.Double => Validated_Double,
            _ => throw new NotSupportedException($"{nameof(ValidatedWithSize)} does not support size {iconSize}")
        };
    }
}

/*
 * Exposes a set of System.Drawing images as static read-only properties on the partial Icons
 * class, and every property here only returns the Value of a matching lazy_ field. The names come
 * in groups of up to seven: a _Raw image, an unsuffixed image, _Unscaled, _Half, _OneAndAHalf and
 * _Double variants, and a _DarkModeAware image. For each group that has all five sized properties,
 * a WithSize method takes an IconSize value and uses a switch to pick one of those five. Any other
 * IconSize value makes it throw NotSupportedException. The class keeps no state of its own besides
 * the lazy_ fields the properties read.
 */
namespace Zenranix.Modeler.Theming;

using System;
using System.Drawing;

#pragma warning disable 8618
public partial class Icons
{
    /// <summary>
    /// Returns lazy_ToolboxTileFlowCallWorkflow_DarkModeAware.Value. Like every _DarkModeAware
    /// property in this file, no WithSize switch can return it, so callers must ask for it by name.
    /// </summary>
    public static Image ToolboxTileFlowCallWorkflow_DarkModeAware => lazy_ToolboxTileFlowCallWorkflow_DarkModeAware.Value;

    /// <summary>
    /// No IconSize arm leads to a _Raw property, so ToolboxTileFlowCastObjectWithSize cannot return
    /// it. A caller that needs the raw image has to read this property directly.
    /// </summary>
    public static Image ToolboxTileFlowCastObject_Raw => lazy_ToolboxTileFlowCastObject_Raw.Value;

    /// <summary>
    /// This unsuffixed property is what the switch below returns for IconSize.Scaled. Pointing it
    /// at a different field also changes that case of ToolboxTileFlowCastObjectWithSize.
    /// </summary>
    public static Image ToolboxTileFlowCastObject => lazy_ToolboxTileFlowCastObject.Value;

    /// <summary>
    /// IconSize.Unscaled has its own arm and returns this property, separate from the unsuffixed
    /// one used for Scaled. Unscaled therefore never falls back to the Scaled image.
    /// </summary>
    public static Image ToolboxTileFlowCastObject_Unscaled => lazy_ToolboxTileFlowCastObject_Unscaled.Value;

    public static Image ToolboxTileFlowCastObject_Half => lazy_ToolboxTileFlowCastObject_Half.Value;

    public static Image ToolboxTileFlowCastObject_OneAndAHalf => lazy_ToolboxTileFlowCastObject_OneAndAHalf.Value;

    public static Image ToolboxTileFlowCastObject_Double => lazy_ToolboxTileFlowCastObject_Double.Value;

    /// <summary>
    /// Maps an IconSize to one of the five sized properties above. For example, IconSize.Double
    /// selects ToolboxTileFlowCastObject_Double, which returns
    /// lazy_ToolboxTileFlowCastObject_Double.Value. Any value not named in an arm reaches the
    /// discard arm and throws NotSupportedException; this includes an integer cast to IconSize that
    /// matches no member. The message holds the method name and the value, so a cast 42 produces
    /// "ToolboxTileFlowCastObjectWithSize does not support size 42".
    /// </summary>
    public static Image ToolboxTileFlowCastObjectWithSize(IconSize iconSize) => iconSize switch {
        IconSize.Half => ToolboxTileFlowCastObject_Half,
        IconSize.Scaled => ToolboxTileFlowCastObject,
        IconSize.Unscaled => ToolboxTileFlowCastObject_Unscaled,
        IconSize.OneAndAHalf => ToolboxTileFlowCastObject_OneAndAHalf,
        IconSize.Double => ToolboxTileFlowCastObject_Double,
        _ => throw new NotSupportedException($"ToolboxTileFlowCastObjectWithSize does not support size {iconSize}")
    };

    /// <summary>
    /// Like _Raw, this property has no arm in ToolboxTileFlowCastObjectWithSize. Code that wants
    /// the dark-mode-aware image must name this property and cannot pass a size.
    /// </summary>
    public static Image ToolboxTileFlowCastObject_DarkModeAware => lazy_ToolboxTileFlowCastObject_DarkModeAware.Value;

    public static Image ToolboxTileFlowChangeList_Raw => lazy_ToolboxTileFlowChangeList_Raw.Value;

    /// <summary>
    /// This unsuffixed property is the IconSize.Scaled result of ToolboxTileFlowChangeListWithSize.
    /// </summary>
    public static Image ToolboxTileFlowChangeList => lazy_ToolboxTileFlowChangeList.Value;

    public static Image ToolboxTileFlowChangeList_Unscaled => lazy_ToolboxTileFlowChangeList_Unscaled.Value;

    public static Image ToolboxTileFlowChangeList_Half => lazy_ToolboxTileFlowChangeList_Half.Value;

    public static Image ToolboxTileFlowChangeList_OneAndAHalf => lazy_ToolboxTileFlowChangeList_OneAndAHalf.Value;

    public static Image ToolboxTileFlowChangeList_Double => lazy_ToolboxTileFlowChangeList_Double.Value;

    /// <summary>
    /// Each arm tests a different constant, so reordering the arms does not change which image is
    /// returned. Only the discard arm must stay last, because C# reports an error for an arm that
    /// an earlier pattern already covers.
    /// </summary>
    public static Image ToolboxTileFlowChangeListWithSize(IconSize iconSize) => iconSize switch {
        IconSize.Half => ToolboxTileFlowChangeList_Half,
        IconSize.Scaled => ToolboxTileFlowChangeList,
        IconSize.Unscaled => ToolboxTileFlowChangeList_Unscaled,
        IconSize.OneAndAHalf => ToolboxTileFlowChangeList_OneAndAHalf,
        IconSize.Double => ToolboxTileFlowChangeList_Double,
        _ => throw new NotSupportedException($"ToolboxTileFlowChangeListWithSize does not support size {iconSize}")
    };

    /// <summary>
    /// Returns lazy_ToolboxTileFlowChangeList_DarkModeAware.Value. No IconSize value passed to
    /// ToolboxTileFlowChangeListWithSize reaches it.
    /// </summary>
    public static Image ToolboxTileFlowChangeList_DarkModeAware => lazy_ToolboxTileFlowChangeList_DarkModeAware.Value;

    public static Image ToolboxTileFlowChangeObject_Raw => lazy_ToolboxTileFlowChangeObject_Raw.Value;

    /// <summary>
    /// The switch in ToolboxTileFlowChangeObjectWithSize returns this property for IconSize.Scaled.
    /// </summary>
    public static Image ToolboxTileFlowChangeObject => lazy_ToolboxTileFlowChangeObject.Value;

    public static Image ToolboxTileFlowChangeObject_Unscaled => lazy_ToolboxTileFlowChangeObject_Unscaled.Value;

    public static Image ToolboxTileFlowChangeObject_Half => lazy_ToolboxTileFlowChangeObject_Half.Value;

    public static Image ToolboxTileFlowChangeObject_OneAndAHalf => lazy_ToolboxTileFlowChangeObject_OneAndAHalf.Value;

    public static Image ToolboxTileFlowChangeObject_Double => lazy_ToolboxTileFlowChangeObject_Double.Value;

    /// <summary>
    /// The arms read the public properties rather than the lazy_ fields. A direct property read and
    /// this method therefore take the same path, and editing a property body changes what this
    /// method returns for that size.
    /// </summary>
    public static Image ToolboxTileFlowChangeObjectWithSize(IconSize iconSize) => iconSize switch {
        IconSize.Half => ToolboxTileFlowChangeObject_Half,
        IconSize.Scaled => ToolboxTileFlowChangeObject,
        IconSize.Unscaled => ToolboxTileFlowChangeObject_Unscaled,
        IconSize.OneAndAHalf => ToolboxTileFlowChangeObject_OneAndAHalf,
        IconSize.Double => ToolboxTileFlowChangeObject_Double,
        _ => throw new NotSupportedException($"ToolboxTileFlowChangeObjectWithSize does not support size {iconSize}")
    };

    /// <summary>
    /// Outside the size switch. Read it by name when the dark-mode-aware image is wanted.
    /// </summary>
    public static Image ToolboxTileFlowChangeObject_DarkModeAware => lazy_ToolboxTileFlowChangeObject_DarkModeAware.Value;

    /// <summary>
    /// A _Raw property has no IconSize arm, so ToolboxTileFlowChangeVariableWithSize never returns
    /// it.
    /// </summary>
    public static Image ToolboxTileFlowChangeVariable_Raw => lazy_ToolboxTileFlowChangeVariable_Raw.Value;

    public static Image ToolboxTileFlowChangeVariable => lazy_ToolboxTileFlowChangeVariable.Value;

    public static Image ToolboxTileFlowChangeVariable_Unscaled => lazy_ToolboxTileFlowChangeVariable_Unscaled.Value;

    public static Image ToolboxTileFlowChangeVariable_Half => lazy_ToolboxTileFlowChangeVariable_Half.Value;

    public static Image ToolboxTileFlowChangeVariable_OneAndAHalf => lazy_ToolboxTileFlowChangeVariable_OneAndAHalf.Value;

    public static Image ToolboxTileFlowChangeVariable_Double => lazy_ToolboxTileFlowChangeVariable_Double.Value;

    /// <summary>
    /// The method name in the exception message is typed into the string rather than taken from
    /// nameof. If the method is renamed, the message keeps the old name until the literal is edited
    /// too.
    /// </summary>
    public static Image ToolboxTileFlowChangeVariableWithSize(IconSize iconSize) => iconSize switch {
        IconSize.Half => ToolboxTileFlowChangeVariable_Half,
        IconSize.Scaled => ToolboxTileFlowChangeVariable,
        IconSize.Unscaled => ToolboxTileFlowChangeVariable_Unscaled,
        IconSize.OneAndAHalf => ToolboxTileFlowChangeVariable_OneAndAHalf,
        IconSize.Double => ToolboxTileFlowChangeVariable_Double,
        _ => throw new NotSupportedException($"ToolboxTileFlowChangeVariableWithSize does not support size {iconSize}")
    };

    /// <summary>
    /// Returns lazy_ToolboxTileFlowChangeVariable_DarkModeAware.Value and is not reachable through
    /// the size switch.
    /// </summary>
    public static Image ToolboxTileFlowChangeVariable_DarkModeAware => lazy_ToolboxTileFlowChangeVariable_DarkModeAware.Value;

    public static Image ToolboxTileFlowClearFromClient_Raw => lazy_ToolboxTileFlowClearFromClient_Raw.Value;

    /// <summary>
    /// The switch in ToolboxTileFlowClearFromClientWithSize returns this property for
    /// IconSize.Scaled.
    /// </summary>
    public static Image ToolboxTileFlowClearFromClient => lazy_ToolboxTileFlowClearFromClient.Value;

    public static Image ToolboxTileFlowClearFromClient_Unscaled => lazy_ToolboxTileFlowClearFromClient_Unscaled.Value;

    public static Image ToolboxTileFlowClearFromClient_Half => lazy_ToolboxTileFlowClearFromClient_Half.Value;

    public static Image ToolboxTileFlowClearFromClient_OneAndAHalf => lazy_ToolboxTileFlowClearFromClient_OneAndAHalf.Value;

    public static Image ToolboxTileFlowClearFromClient_Double => lazy_ToolboxTileFlowClearFromClient_Double.Value;

    /// <summary>
    /// IconSize is an enum, so the argument cannot be null. default(IconSize), numeric 0, returns
    /// an image only if one of the five listed members has the value 0; otherwise it throws like
    /// any other unlisted value.
    /// </summary>
    public static Image ToolboxTileFlowClearFromClientWithSize(IconSize iconSize) => iconSize switch {
        IconSize.Half => ToolboxTileFlowClearFromClient_Half,
        IconSize.Scaled => ToolboxTileFlowClearFromClient,
        IconSize.Unscaled => ToolboxTileFlowClearFromClient_Unscaled,
        IconSize.OneAndAHalf => ToolboxTileFlowClearFromClient_OneAndAHalf,
        IconSize.Double => ToolboxTileFlowClearFromClient_Double,
        _ => throw new NotSupportedException($"ToolboxTileFlowClearFromClientWithSize does not support size {iconSize}")
    };

    /// <summary>
    /// Returns lazy_ToolboxTileFlowClearFromClient_DarkModeAware.Value. Callers must name it,
    /// because ToolboxTileFlowClearFromClientWithSize has no arm for it.
    /// </summary>
    public static Image ToolboxTileFlowClearFromClient_DarkModeAware => lazy_ToolboxTileFlowClearFromClient_DarkModeAware.Value;

    public static Image ToolboxTileFlowClosePage_Raw => lazy_ToolboxTileFlowClosePage_Raw.Value;

    /// <summary>
    /// ToolboxTileFlowClosePageWithSize returns this property for IconSize.Scaled.
    /// </summary>
    public static Image ToolboxTileFlowClosePage => lazy_ToolboxTileFlowClosePage.Value;

    public static Image ToolboxTileFlowClosePage_Unscaled => lazy_ToolboxTileFlowClosePage_Unscaled.Value;

    public static Image ToolboxTileFlowClosePage_Half => lazy_ToolboxTileFlowClosePage_Half.Value;

    public static Image ToolboxTileFlowClosePage_OneAndAHalf => lazy_ToolboxTileFlowClosePage_OneAndAHalf.Value;

    public static Image ToolboxTileFlowClosePage_Double => lazy_ToolboxTileFlowClosePage_Double.Value;

    /// <summary>
    /// The switch has no compile-time check that it covers every member. A new IconSize member goes
    /// to the discard arm and throws at run time until an arm is written for it here and in the
    /// other WithSize methods.
    /// </summary>
    public static Image ToolboxTileFlowClosePageWithSize(IconSize iconSize) => iconSize switch {
        IconSize.Half => ToolboxTileFlowClosePage_Half,
        IconSize.Scaled => ToolboxTileFlowClosePage,
        IconSize.Unscaled => ToolboxTileFlowClosePage_Unscaled,
        IconSize.OneAndAHalf => ToolboxTileFlowClosePage_OneAndAHalf,
        IconSize.Double => ToolboxTileFlowClosePage_Double,
        _ => throw new NotSupportedException($"ToolboxTileFlowClosePageWithSize does not support size {iconSize}")
    };

    /// <summary>
    /// Returns lazy_ToolboxTileFlowClosePage_DarkModeAware.Value and is outside the size switch.
    /// </summary>
    public static Image ToolboxTileFlowClosePage_DarkModeAware => lazy_ToolboxTileFlowClosePage_DarkModeAware.Value;

    public static Image ToolboxTileFlowCommitObjects_Raw => lazy_ToolboxTileFlowCommitObjects_Raw.Value;

    /// <summary>
    /// This is the IconSize.Scaled result of ToolboxTileFlowCommitObjectsWithSize.
    /// </summary>
    public static Image ToolboxTileFlowCommitObjects => lazy_ToolboxTileFlowCommitObjects.Value;

    public static Image ToolboxTileFlowCommitObjects_Unscaled => lazy_ToolboxTileFlowCommitObjects_Unscaled.Value;

    public static Image ToolboxTileFlowCommitObjects_Half => lazy_ToolboxTileFlowCommitObjects_Half.Value;

    public static Image ToolboxTileFlowCommitObjects_OneAndAHalf => lazy_ToolboxTileFlowCommitObjects_OneAndAHalf.Value;

    public static Image ToolboxTileFlowCommitObjects_Double => lazy_ToolboxTileFlowCommitObjects_Double.Value;

    /// <summary>
    /// The switch does no resizing itself; it only picks which existing property to read. Half
    /// returns ToolboxTileFlowCommitObjects_Half and OneAndAHalf returns
    /// ToolboxTileFlowCommitObjects_OneAndAHalf.
    /// </summary>
    public static Image ToolboxTileFlowCommitObjectsWithSize(IconSize iconSize) => iconSize switch {
        IconSize.Half => ToolboxTileFlowCommitObjects_Half,
        IconSize.Scaled => ToolboxTileFlowCommitObjects,
        IconSize.Unscaled => ToolboxTileFlowCommitObjects_Unscaled,
        IconSize.OneAndAHalf => ToolboxTileFlowCommitObjects_OneAndAHalf,
        IconSize.Double => ToolboxTileFlowCommitObjects_Double,
        _ => throw new NotSupportedException($"ToolboxTileFlowCommitObjectsWithSize does not support size {iconSize}")
    };

    /// <summary>
    /// Returns lazy_ToolboxTileFlowCommitObjects_DarkModeAware.Value. Not reachable through the
    /// size switch.
    /// </summary>
    public static Image ToolboxTileFlowCommitObjects_DarkModeAware => lazy_ToolboxTileFlowCommitObjects_DarkModeAware.Value;

    public static Image ToolboxTileFlowCompleteUserTask_Raw => lazy_ToolboxTileFlowCompleteUserTask_Raw.Value;

    /// <summary>
    /// ToolboxTileFlowCompleteUserTaskWithSize returns this property for IconSize.Scaled.
    /// </summary>
    public static Image ToolboxTileFlowCompleteUserTask => lazy_ToolboxTileFlowCompleteUserTask.Value;

    public static Image ToolboxTileFlowCompleteUserTask_Unscaled => lazy_ToolboxTileFlowCompleteUserTask_Unscaled.Value;

    public static Image ToolboxTileFlowCompleteUserTask_Half => lazy_ToolboxTileFlowCompleteUserTask_Half.Value;

    public static Image ToolboxTileFlowCompleteUserTask_OneAndAHalf => lazy_ToolboxTileFlowCompleteUserTask_OneAndAHalf.Value;

    public static Image ToolboxTileFlowCompleteUserTask_Double => lazy_ToolboxTileFlowCompleteUserTask_Double.Value;

    /// <summary>
    /// As an example, IconSize.Half goes to ToolboxTileFlowCompleteUserTask_Half, which returns
    /// lazy_ToolboxTileFlowCompleteUserTask_Half.Value. That value becomes this method's result
    /// without any further change.
    /// </summary>
    public static Image ToolboxTileFlowCompleteUserTaskWithSize(IconSize iconSize) => iconSize switch {
        IconSize.Half => ToolboxTileFlowCompleteUserTask_Half,
        IconSize.Scaled => ToolboxTileFlowCompleteUserTask,
        IconSize.Unscaled => ToolboxTileFlowCompleteUserTask_Unscaled,
        IconSize.OneAndAHalf => ToolboxTileFlowCompleteUserTask_OneAndAHalf,
        IconSize.Double => ToolboxTileFlowCompleteUserTask_Double,
        _ => throw new NotSupportedException($"ToolboxTileFlowCompleteUserTaskWithSize does not support size {iconSize}")
    };

    /// <summary>
    /// Returns lazy_ToolboxTileFlowCompleteUserTask_DarkModeAware.Value and is only reachable by
    /// name.
    /// </summary>
    public static Image ToolboxTileFlowCompleteUserTask_DarkModeAware => lazy_ToolboxTileFlowCompleteUserTask_DarkModeAware.Value;

    public static Image ToolboxTileFlowContinueEvent_Raw => lazy_ToolboxTileFlowContinueEvent_Raw.Value;

    /// <summary>
    /// The IconSize.Scaled arm of ToolboxTileFlowContinueEventWithSize returns this property.
    /// </summary>
    public static Image ToolboxTileFlowContinueEvent => lazy_ToolboxTileFlowContinueEvent.Value;

    public static Image ToolboxTileFlowContinueEvent_Unscaled => lazy_ToolboxTileFlowContinueEvent_Unscaled.Value;

    public static Image ToolboxTileFlowContinueEvent_Half => lazy_ToolboxTileFlowContinueEvent_Half.Value;

    public static Image ToolboxTileFlowContinueEvent_OneAndAHalf => lazy_ToolboxTileFlowContinueEvent_OneAndAHalf.Value;

    public static Image ToolboxTileFlowContinueEvent_Double => lazy_ToolboxTileFlowContinueEvent_Double.Value;

    /// <summary>
    /// The method caches nothing itself; calling it twice with the same size reads the same
    /// property twice. Whether both calls return one Image object is decided by that property's
    /// lazy_ field.
    /// </summary>
    public static Image ToolboxTileFlowContinueEventWithSize(IconSize iconSize) => iconSize switch {
        IconSize.Half => ToolboxTileFlowContinueEvent_Half,
        IconSize.Scaled => ToolboxTileFlowContinueEvent,
        IconSize.Unscaled => ToolboxTileFlowContinueEvent_Unscaled,
        IconSize.OneAndAHalf => ToolboxTileFlowContinueEvent_OneAndAHalf,
        IconSize.Double => ToolboxTileFlowContinueEvent_Double,
        _ => throw new NotSupportedException($"ToolboxTileFlowContinueEventWithSize does not support size {iconSize}")
    };

    /// <summary>
    /// Returns lazy_ToolboxTileFlowContinueEvent_DarkModeAware.Value. No IconSize arm leads to it.
    /// </summary>
    public static Image ToolboxTileFlowContinueEvent_DarkModeAware => lazy_ToolboxTileFlowContinueEvent_DarkModeAware.Value;

    public static Image ToolboxTileFlowCounterPlusOne_Raw => lazy_ToolboxTileFlowCounterPlusOne_Raw.Value;

    /// <summary>
    /// ToolboxTileFlowCounterPlusOneWithSize returns this property for IconSize.Scaled.
    /// </summary>
    public static Image ToolboxTileFlowCounterPlusOne => lazy_ToolboxTileFlowCounterPlusOne.Value;

    public static Image ToolboxTileFlowCounterPlusOne_Unscaled => lazy_ToolboxTileFlowCounterPlusOne_Unscaled.Value;

    public static Image ToolboxTileFlowCounterPlusOne_Half => lazy_ToolboxTileFlowCounterPlusOne_Half.Value;

    public static Image ToolboxTileFlowCounterPlusOne_OneAndAHalf => lazy_ToolboxTileFlowCounterPlusOne_OneAndAHalf.Value;

    public static Image ToolboxTileFlowCounterPlusOne_Double => lazy_ToolboxTileFlowCounterPlusOne_Double.Value;

    /// <summary>
    /// The five sizes in this switch match those in every other WithSize method in this file. A new
    /// size variant therefore needs a property plus an arm in each method that should support it.
    /// </summary>
    public static Image ToolboxTileFlowCounterPlusOneWithSize(IconSize iconSize) => iconSize switch {
        IconSize.Half => ToolboxTileFlowCounterPlusOne_Half,
        IconSize.Scaled => ToolboxTileFlowCounterPlusOne,
        IconSize.Unscaled => ToolboxTileFlowCounterPlusOne_Unscaled,
        IconSize.OneAndAHalf => ToolboxTileFlowCounterPlusOne_OneAndAHalf,
        IconSize.Double => ToolboxTileFlowCounterPlusOne_Double,
        _ => throw new NotSupportedException($"ToolboxTileFlowCounterPlusOneWithSize does not support size {iconSize}")
    };

    /// <summary>
    /// Returns lazy_ToolboxTileFlowCounterPlusOne_DarkModeAware.Value and is outside the size
    /// switch.
    /// </summary>
    public static Image ToolboxTileFlowCounterPlusOne_DarkModeAware => lazy_ToolboxTileFlowCounterPlusOne_DarkModeAware.Value;

    public static Image ToolboxTileFlowCreateConflictResolutionOptions_Raw => lazy_ToolboxTileFlowCreateConflictResolutionOptions_Raw.Value;

    /// <summary>
    /// The IconSize.Scaled arm of ToolboxTileFlowCreateConflictResolutionOptionsWithSize returns
    /// this property.
    /// </summary>
    public static Image ToolboxTileFlowCreateConflictResolutionOptions => lazy_ToolboxTileFlowCreateConflictResolutionOptions.Value;

    public static Image ToolboxTileFlowCreateConflictResolutionOptions_Unscaled => lazy_ToolboxTileFlowCreateConflictResolutionOptions_Unscaled.Value;

    public static Image ToolboxTileFlowCreateConflictResolutionOptions_Half => lazy_ToolboxTileFlowCreateConflictResolutionOptions_Half.Value;

    public static Image ToolboxTileFlowCreateConflictResolutionOptions_OneAndAHalf => lazy_ToolboxTileFlowCreateConflictResolutionOptions_OneAndAHalf.Value;

    public static Image ToolboxTileFlowCreateConflictResolutionOptions_Double => lazy_ToolboxTileFlowCreateConflictResolutionOptions_Double.Value;

    /// <summary>
    /// An unlisted size throws NotSupportedException, and the message begins with this method's
    /// full name. That lets a stack-free log line still show which group was asked for.
    /// </summary>
    public static Image ToolboxTileFlowCreateConflictResolutionOptionsWithSize(IconSize iconSize) => iconSize switch {
        IconSize.Half => ToolboxTileFlowCreateConflictResolutionOptions_Half,
        IconSize.Scaled => ToolboxTileFlowCreateConflictResolutionOptions,
        IconSize.Unscaled => ToolboxTileFlowCreateConflictResolutionOptions_Unscaled,
        IconSize.OneAndAHalf => ToolboxTileFlowCreateConflictResolutionOptions_OneAndAHalf,
        IconSize.Double => ToolboxTileFlowCreateConflictResolutionOptions_Double,
        _ => throw new NotSupportedException($"ToolboxTileFlowCreateConflictResolutionOptionsWithSize does not support size {iconSize}")
    };

    /// <summary>
    /// Returns lazy_ToolboxTileFlowCreateConflictResolutionOptions_DarkModeAware.Value and is only
    /// reachable by name.
    /// </summary>
    public static Image ToolboxTileFlowCreateConflictResolutionOptions_DarkModeAware => lazy_ToolboxTileFlowCreateConflictResolutionOptions_DarkModeAware.Value;

    public static Image ToolboxTileFlowCreateList_Raw => lazy_ToolboxTileFlowCreateList_Raw.Value;

    /// <summary>
    /// ToolboxTileFlowCreateListWithSize returns this property for IconSize.Scaled.
    /// </summary>
    public static Image ToolboxTileFlowCreateList => lazy_ToolboxTileFlowCreateList.Value;

    public static Image ToolboxTileFlowCreateList_Unscaled => lazy_ToolboxTileFlowCreateList_Unscaled.Value;

    public static Image ToolboxTileFlowCreateList_Half => lazy_ToolboxTileFlowCreateList_Half.Value;

    public static Image ToolboxTileFlowCreateList_OneAndAHalf => lazy_ToolboxTileFlowCreateList_OneAndAHalf.Value;

    public static Image ToolboxTileFlowCreateList_Double => lazy_ToolboxTileFlowCreateList_Double.Value;

    /// <summary>
    /// Only the five named sizes return an image; any other value throws. Callers that take a size
    /// from settings or user input should expect NotSupportedException here.
    /// </summary>
    public static Image ToolboxTileFlowCreateListWithSize(IconSize iconSize) => iconSize switch {
        IconSize.Half => ToolboxTileFlowCreateList_Half,
        IconSize.Scaled => ToolboxTileFlowCreateList,
        IconSize.Unscaled => ToolboxTileFlowCreateList_Unscaled,
        IconSize.OneAndAHalf => ToolboxTileFlowCreateList_OneAndAHalf,
        IconSize.Double => ToolboxTileFlowCreateList_Double,
        _ => throw new NotSupportedException($"ToolboxTileFlowCreateListWithSize does not support size {iconSize}")
    };

    /// <summary>
    /// Returns lazy_ToolboxTileFlowCreateList_DarkModeAware.Value. No IconSize arm reaches it.
    /// </summary>
    public static Image ToolboxTileFlowCreateList_DarkModeAware => lazy_ToolboxTileFlowCreateList_DarkModeAware.Value;

    public static Image ToolboxTileFlowCreateObjects_Raw => lazy_ToolboxTileFlowCreateObjects_Raw.Value;

    /// <summary>
    /// The IconSize.Scaled arm of ToolboxTileFlowCreateObjectsWithSize returns this property.
    /// </summary>
    public static Image ToolboxTileFlowCreateObjects => lazy_ToolboxTileFlowCreateObjects.Value;

    public static Image ToolboxTileFlowCreateObjects_Unscaled => lazy_ToolboxTileFlowCreateObjects_Unscaled.Value;

    public static Image ToolboxTileFlowCreateObjects_Half => lazy_ToolboxTileFlowCreateObjects_Half.Value;

    public static Image ToolboxTileFlowCreateObjects_OneAndAHalf => lazy_ToolboxTileFlowCreateObjects_OneAndAHalf.Value;

    public static Image ToolboxTileFlowCreateObjects_Double => lazy_ToolboxTileFlowCreateObjects_Double.Value;

    /// <summary>
    /// For example, IconSize.OneAndAHalf selects ToolboxTileFlowCreateObjects_OneAndAHalf, which
    /// returns lazy_ToolboxTileFlowCreateObjects_OneAndAHalf.Value.
    /// </summary>
    public static Image ToolboxTileFlowCreateObjectsWithSize(IconSize iconSize) => iconSize switch {
        IconSize.Half => ToolboxTileFlowCreateObjects_Half,
        IconSize.Scaled => ToolboxTileFlowCreateObjects,
        IconSize.Unscaled => ToolboxTileFlowCreateObjects_Unscaled,
        IconSize.OneAndAHalf => ToolboxTileFlowCreateObjects_OneAndAHalf,
        IconSize.Double => ToolboxTileFlowCreateObjects_Double,
        _ => throw new NotSupportedException($"ToolboxTileFlowCreateObjectsWithSize does not support size {iconSize}")
    };

    /// <summary>
    /// Returns lazy_ToolboxTileFlowCreateObjects_DarkModeAware.Value and is outside the size
    /// switch.
    /// </summary>
    public static Image ToolboxTileFlowCreateObjects_DarkModeAware => lazy_ToolboxTileFlowCreateObjects_DarkModeAware.Value;

    public static Image ToolboxTileFlowCreateVariable_Raw => lazy_ToolboxTileFlowCreateVariable_Raw.Value;

    /// <summary>
    /// ToolboxTileFlowCreateVariableWithSize returns this property for IconSize.Scaled.
    /// </summary>
    public static Image ToolboxTileFlowCreateVariable => lazy_ToolboxTileFlowCreateVariable.Value;

    public static Image ToolboxTileFlowCreateVariable_Unscaled => lazy_ToolboxTileFlowCreateVariable_Unscaled.Value;

    public static Image ToolboxTileFlowCreateVariable_Half => lazy_ToolboxTileFlowCreateVariable_Half.Value;

    public static Image ToolboxTileFlowCreateVariable_OneAndAHalf => lazy_ToolboxTileFlowCreateVariable_OneAndAHalf.Value;

    public static Image ToolboxTileFlowCreateVariable_Double => lazy_ToolboxTileFlowCreateVariable_Double.Value;

    /// <summary>
    /// Same mapping as the other WithSize methods: Half, Scaled, Unscaled, OneAndAHalf and Double
    /// each pick their own property, and any other value throws.
    /// </summary>
    public static Image ToolboxTileFlowCreateVariableWithSize(IconSize iconSize) => iconSize switch {
        IconSize.Half => ToolboxTileFlowCreateVariable_Half,
        IconSize.Scaled => ToolboxTileFlowCreateVariable,
        IconSize.Unscaled => ToolboxTileFlowCreateVariable_Unscaled,
        IconSize.OneAndAHalf => ToolboxTileFlowCreateVariable_OneAndAHalf,
        IconSize.Double => ToolboxTileFlowCreateVariable_Double,
        _ => throw new NotSupportedException($"ToolboxTileFlowCreateVariableWithSize does not support size {iconSize}")
    };

    /// <summary>
    /// Returns lazy_ToolboxTileFlowCreateVariable_DarkModeAware.Value. Only reachable by name.
    /// </summary>
    public static Image ToolboxTileFlowCreateVariable_DarkModeAware => lazy_ToolboxTileFlowCreateVariable_DarkModeAware.Value;

    public static Image ToolboxTileFlowDecision_Raw => lazy_ToolboxTileFlowDecision_Raw.Value;

    /// <summary>
    /// The IconSize.Scaled arm of ToolboxTileFlowDecisionWithSize returns this property.
    /// </summary>
    public static Image ToolboxTileFlowDecision => lazy_ToolboxTileFlowDecision.Value;

    public static Image ToolboxTileFlowDecision_Unscaled => lazy_ToolboxTileFlowDecision_Unscaled.Value;

    public static Image ToolboxTileFlowDecision_Half => lazy_ToolboxTileFlowDecision_Half.Value;

    public static Image ToolboxTileFlowDecision_OneAndAHalf => lazy_ToolboxTileFlowDecision_OneAndAHalf.Value;

    public static Image ToolboxTileFlowDecision_Double => lazy_ToolboxTileFlowDecision_Double.Value;

    /// <summary>
    /// As an example, IconSize.Unscaled returns ToolboxTileFlowDecision_Unscaled rather than the
    /// unsuffixed ToolboxTileFlowDecision, which is kept for Scaled.
    /// </summary>
    public static Image ToolboxTileFlowDecisionWithSize(IconSize iconSize) => iconSize switch {
        IconSize.Half => ToolboxTileFlowDecision_Half,
        IconSize.Scaled => ToolboxTileFlowDecision,
        IconSize.Unscaled => ToolboxTileFlowDecision_Unscaled,
        IconSize.OneAndAHalf => ToolboxTileFlowDecision_OneAndAHalf,
        IconSize.Double => ToolboxTileFlowDecision_Double,
        _ => throw new NotSupportedException($"ToolboxTileFlowDecisionWithSize does not support size {iconSize}")
    };

    /// <summary>
    /// Returns lazy_ToolboxTileFlowDecision_DarkModeAware.Value and is outside the size switch.
    /// </summary>
    public static Image ToolboxTileFlowDecision_DarkModeAware => lazy_ToolboxTileFlowDecision_DarkModeAware.Value;

    /// <summary>
    /// A _Raw property has no arm in ToolboxTileFlowDeleteExternalObjectWithSize, so it can only be
    /// read by name.
    /// </summary>
    public static Image ToolboxTileFlowDeleteExternalObject_Raw => lazy_ToolboxTileFlowDeleteExternalObject_Raw.Value;

    /// <summary>
    /// ToolboxTileFlowDeleteExternalObjectWithSize returns this property for IconSize.Scaled.
    /// </summary>
    public static Image ToolboxTileFlowDeleteExternalObject => lazy_ToolboxTileFlowDeleteExternalObject.Value;

    public static Image ToolboxTileFlowDeleteExternalObject_Unscaled => lazy_ToolboxTileFlowDeleteExternalObject_Unscaled.Value;

    public static Image ToolboxTileFlowDeleteExternalObject_Half => lazy_ToolboxTileFlowDeleteExternalObject_Half.Value;

    public static Image ToolboxTileFlowDeleteExternalObject_OneAndAHalf => lazy_ToolboxTileFlowDeleteExternalObject_OneAndAHalf.Value;

    public static Image ToolboxTileFlowDeleteExternalObject_Double => lazy_ToolboxTileFlowDeleteExternalObject_Double.Value;

    /// <summary>
    /// As an example, IconSize.Double returns ToolboxTileFlowDeleteExternalObject_Double, which
    /// reads lazy_ToolboxTileFlowDeleteExternalObject_Double.Value. Any unlisted value throws
    /// NotSupportedException, and the message names this method.
    /// </summary>
    public static Image ToolboxTileFlowDeleteExternalObjectWithSize(IconSize iconSize) => iconSize switch {
        IconSize.Half => ToolboxTileFlowDeleteExternalObject_Half,
        IconSize.Scaled => ToolboxTileFlowDeleteExternalObject,
        IconSize.Unscaled => ToolboxTileFlowDeleteExternalObject_Unscaled,
        IconSize.OneAndAHalf => ToolboxTileFlowDeleteExternalObject_OneAndAHalf,
        IconSize.Double => ToolboxTileFlowDeleteExternalObject_Double,
        _ => throw new NotSupportedException($"ToolboxTileFlowDeleteExternalObjectWithSize does not support size {iconSize}")
    };
}

/*
 * Exposes toolbox-tile images as static, read-only properties of the partial Icons class, grouped
 * by tile name, with one getter per variant: raw, default, unscaled, half, one-and-a-half, double
 * and, where declared, dark-mode-aware. Each getter is expression-bodied and returns the Value of
 * the lazy_ member with the same name, so the properties keep no state of their own and any
 * caching belongs to those members. Callers that hold an IconSize rather than a fixed variant use
 * the WithSize methods. Each WithSize method switches over five IconSize values and returns one of
 * that tile's sized getters. No WithSize switch returns a Raw or DarkModeAware getter, so those
 * variants are read only by their own names.
 */
using Zenranix.Modeler.Theming;
using System;
using System.Drawing;
using System.Runtime.Versioning;

namespace Zenranix.Modeler.Theming
{
    public partial class Icons
    {
        /// <summary>
        /// Reads the Value of lazy_ToolboxTileFlowObjectTypeDecision_Raw on every access. No
        /// WithSize arm returns this getter, so code that needs the raw image must name it
        /// directly.
        /// </summary>
        public static Image ToolboxTileFlowObjectTypeDecision_Raw => lazy_ToolboxTileFlowObjectTypeDecision_Raw.Value;
        /// <summary>
        /// The unsuffixed getter is the one that IconSize.Default selects in the switch below.
        /// Pointing it at a different lazy_ member changes what every Default caller of
        /// ToolboxTileFlowObjectTypeDecisionWithSize receives.
        /// </summary>
        public static Image ToolboxTileFlowObjectTypeDecision => lazy_ToolboxTileFlowObjectTypeDecision.Value;
        /// <summary>
        /// Unscaled is a separate member from Raw, and only this one is reachable through the
        /// IconSize.Unscaled arm.
        /// </summary>
        public static Image ToolboxTileFlowObjectTypeDecision_Unscaled => lazy_ToolboxTileFlowObjectTypeDecision_Unscaled.Value;
        /// <summary>
        /// Selected by IconSize.Half in the switch below.
        /// </summary>
        public static Image ToolboxTileFlowObjectTypeDecision_Half => lazy_ToolboxTileFlowObjectTypeDecision_Half.Value;
        /// <summary>
        /// Selected by IconSize.OneAndAHalf.
        /// </summary>
        public static Image ToolboxTileFlowObjectTypeDecision_OneAndAHalf => lazy_ToolboxTileFlowObjectTypeDecision_OneAndAHalf.Value;
        /// <summary>
        /// Selected by IconSize.Double, which is the last named arm before the throwing discard.
        /// </summary>
        public static Image ToolboxTileFlowObjectTypeDecision_Double => lazy_ToolboxTileFlowObjectTypeDecision_Double.Value;
        /// <summary>
        /// The switch arms are constant patterns over the enum and do not overlap, so their order
        /// has no effect. Each arm only reads another property, so the method adds no lookup of its
        /// own. Any IconSize value that no arm names, such as one produced by casting an int, falls
        /// to the discard and throws NotSupportedException. The interpolated message formats an
        /// unnamed enum value as its number, for example "does not support size 7", and names this
        /// method, so the failing tile is visible in the message.
        /// </summary>
        public static Image ToolboxTileFlowObjectTypeDecisionWithSize(IconSize iconSize) =>
            iconSize switch
            {
                IconSize.Half => ToolboxTileFlowObjectTypeDecision_Half,
                IconSize.Default => ToolboxTileFlowObjectTypeDecision,
                IconSize.Unscaled => ToolboxTileFlowObjectTypeDecision_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowObjectTypeDecision_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowObjectTypeDecision_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowObjectTypeDecisionWithSize does not support size {iconSize}")
            };
        /// <summary>
        /// No arm of the switch above returns this getter, so size-based callers never get the
        /// dark-mode-aware image. It forwards to
        /// lazy_ToolboxTileFlowObjectTypeDecision_DarkModeAware in the same way as the other
        /// getters.
        /// </summary>
        public static Image ToolboxTileFlowObjectTypeDecision_DarkModeAware => lazy_ToolboxTileFlowObjectTypeDecision_DarkModeAware.Value;
    
        /// <summary>
        /// The getters are expression-bodied and have no backing field here, so they cannot drift
        /// out of step with their lazy_ members. Each access goes straight to the member's Value.
        /// </summary>
        public static Image ToolboxTileFlowParameter_Raw => lazy_ToolboxTileFlowParameter_Raw.Value;
        public static Image ToolboxTileFlowParameter => lazy_ToolboxTileFlowParameter.Value;
        public static Image ToolboxTileFlowParameter_Unscaled => lazy_ToolboxTileFlowParameter_Unscaled.Value;
        public static Image ToolboxTileFlowParameter_Half => lazy_ToolboxTileFlowParameter_Half.Value;
        public static Image ToolboxTileFlowParameter_OneAndAHalf => lazy_ToolboxTileFlowParameter_OneAndAHalf.Value;
        public static Image ToolboxTileFlowParameter_Double => lazy_ToolboxTileFlowParameter_Double.Value;
        /// <summary>
        /// Worked case: ToolboxTileFlowParameterWithSize(IconSize.OneAndAHalf) matches the fourth
        /// arm and returns ToolboxTileFlowParameter_OneAndAHalf, which reads
        /// lazy_ToolboxTileFlowParameter_OneAndAHalf.Value. If a new IconSize member is added, this
        /// switch throws for it until an arm is written.
        /// </summary>
        public static Image ToolboxTileFlowParameterWithSize(IconSize iconSize) =>
            iconSize switch
            {
                IconSize.Half => ToolboxTileFlowParameter_Half,
                IconSize.Default => ToolboxTileFlowParameter,
                IconSize.Unscaled => ToolboxTileFlowParameter_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowParameter_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowParameter_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowParameterWithSize does not support size {iconSize}")
            };
        /// <summary>
        /// Like the other DarkModeAware getters, this one sits outside the size switch and is read
        /// only by name.
        /// </summary>
        public static Image ToolboxTileFlowParameter_DarkModeAware => lazy_ToolboxTileFlowParameter_DarkModeAware.Value;
    
        /// <summary>
        /// The Raw getter of the ResolveConflict group, returned by no WithSize arm.
        /// </summary>
        public static Image ToolboxTileFlowResolveConflict_Raw => lazy_ToolboxTileFlowResolveConflict_Raw.Value;
        public static Image ToolboxTileFlowResolveConflict => lazy_ToolboxTileFlowResolveConflict.Value;
        public static Image ToolboxTileFlowResolveConflict_Unscaled => lazy_ToolboxTileFlowResolveConflict_Unscaled.Value;
        public static Image ToolboxTileFlowResolveConflict_Half => lazy_ToolboxTileFlowResolveConflict_Half.Value;
        public static Image ToolboxTileFlowResolveConflict_OneAndAHalf => lazy_ToolboxTileFlowResolveConflict_OneAndAHalf.Value;
        public static Image ToolboxTileFlowResolveConflict_Double => lazy_ToolboxTileFlowResolveConflict_Double.Value;
        /// <summary>
        /// The arms must name getters of the same tile. The compiler does not catch a mismatch such
        /// as returning ToolboxTileFlowRetrieve_Half here, and callers would silently get another
        /// tile's image. Worked case: IconSize.Default matches the second arm and returns the
        /// unsuffixed ToolboxTileFlowResolveConflict.
        /// </summary>
        public static Image ToolboxTileFlowResolveConflictWithSize(IconSize iconSize) =>
            iconSize switch
            {
                IconSize.Half => ToolboxTileFlowResolveConflict_Half,
                IconSize.Default => ToolboxTileFlowResolveConflict,
                IconSize.Unscaled => ToolboxTileFlowResolveConflict_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowResolveConflict_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowResolveConflict_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowResolveConflictWithSize does not support size {iconSize}")
            };
        /// <summary>
        /// Dark-mode-aware variant of ResolveConflict, outside the size switch.
        /// </summary>
        public static Image ToolboxTileFlowResolveConflict_DarkModeAware => lazy_ToolboxTileFlowResolveConflict_DarkModeAware.Value;
    
        /// <summary>
        /// Raw getter of the Retrieve group. The longer Retrieve… names that follow are separate
        /// groups with their own lazy_ members.
        /// </summary>
        public static Image ToolboxTileFlowRetrieve_Raw => lazy_ToolboxTileFlowRetrieve_Raw.Value;
        public static Image ToolboxTileFlowRetrieve => lazy_ToolboxTileFlowRetrieve.Value;
        public static Image ToolboxTileFlowRetrieve_Unscaled => lazy_ToolboxTileFlowRetrieve_Unscaled.Value;
        public static Image ToolboxTileFlowRetrieve_Half => lazy_ToolboxTileFlowRetrieve_Half.Value;
        public static Image ToolboxTileFlowRetrieve_OneAndAHalf => lazy_ToolboxTileFlowRetrieve_OneAndAHalf.Value;
        public static Image ToolboxTileFlowRetrieve_Double => lazy_ToolboxTileFlowRetrieve_Double.Value;
        /// <summary>
        /// IconSize is an enum, so it is a value type and cannot be null. The only failure path is
        /// the discard arm for a value that no arm names.
        /// </summary>
        public static Image ToolboxTileFlowRetrieveWithSize(IconSize iconSize) =>
            iconSize switch
            {
                IconSize.Half => ToolboxTileFlowRetrieve_Half,
                IconSize.Default => ToolboxTileFlowRetrieve,
                IconSize.Unscaled => ToolboxTileFlowRetrieve_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowRetrieve_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowRetrieve_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowRetrieveWithSize does not support size {iconSize}")
            };
        /// <summary>
        /// Dark-mode-aware Retrieve image, read only by name.
        /// </summary>
        public static Image ToolboxTileFlowRetrieve_DarkModeAware => lazy_ToolboxTileFlowRetrieve_DarkModeAware.Value;
    
        /// <summary>
        /// Raw getter of the RetrieveWorkflowActivityRecords group. This group shares its Retrieve
        /// prefix with the group above but reads none of its members.
        /// </summary>
        public static Image ToolboxTileFlowRetrieveWorkflowActivityRecords_Raw => lazy_ToolboxTileFlowRetrieveWorkflowActivityRecords_Raw.Value;
        public static Image ToolboxTileFlowRetrieveWorkflowActivityRecords => lazy_ToolboxTileFlowRetrieveWorkflowActivityRecords.Value;
        public static Image ToolboxTileFlowRetrieveWorkflowActivityRecords_Unscaled => lazy_ToolboxTileFlowRetrieveWorkflowActivityRecords_Unscaled.Value;
        public static Image ToolboxTileFlowRetrieveWorkflowActivityRecords_Half => lazy_ToolboxTileFlowRetrieveWorkflowActivityRecords_Half.Value;
        public static Image ToolboxTileFlowRetrieveWorkflowActivityRecords_OneAndAHalf => lazy_ToolboxTileFlowRetrieveWorkflowActivityRecords_OneAndAHalf.Value;
        public static Image ToolboxTileFlowRetrieveWorkflowActivityRecords_Double => lazy_ToolboxTileFlowRetrieveWorkflowActivityRecords_Double.Value;
        /// <summary>
        /// Worked case: IconSize.Half matches the first arm and returns
        /// ToolboxTileFlowRetrieveWorkflowActivityRecords_Half. An undefined value such as
        /// (IconSize)42 throws, and its message ends in "size 42".
        /// </summary>
        public static Image ToolboxTileFlowRetrieveWorkflowActivityRecordsWithSize(IconSize iconSize) =>
            iconSize switch
            {
                IconSize.Half => ToolboxTileFlowRetrieveWorkflowActivityRecords_Half,
                IconSize.Default => ToolboxTileFlowRetrieveWorkflowActivityRecords,
                IconSize.Unscaled => ToolboxTileFlowRetrieveWorkflowActivityRecords_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowRetrieveWorkflowActivityRecords_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowRetrieveWorkflowActivityRecords_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowRetrieveWorkflowActivityRecordsWithSize does not support size {iconSize}")
            };
        /// <summary>
        /// Reads lazy_ToolboxTileFlowRetrieveWorkflowActivityRecords_DarkModeAware.Value, and no
        /// size arm returns it.
        /// </summary>
        public static Image ToolboxTileFlowRetrieveWorkflowActivityRecords_DarkModeAware => lazy_ToolboxTileFlowRetrieveWorkflowActivityRecords_DarkModeAware.Value;
    
        /// <summary>
        /// Raw getter of the RetrieveWorkflowObject group.
        /// </summary>
        public static Image ToolboxTileFlowRetrieveWorkflowObject_Raw => lazy_ToolboxTileFlowRetrieveWorkflowObject_Raw.Value;
        public static Image ToolboxTileFlowRetrieveWorkflowObject => lazy_ToolboxTileFlowRetrieveWorkflowObject.Value;
        public static Image ToolboxTileFlowRetrieveWorkflowObject_Unscaled => lazy_ToolboxTileFlowRetrieveWorkflowObject_Unscaled.Value;
        public static Image ToolboxTileFlowRetrieveWorkflowObject_Half => lazy_ToolboxTileFlowRetrieveWorkflowObject_Half.Value;
        public static Image ToolboxTileFlowRetrieveWorkflowObject_OneAndAHalf => lazy_ToolboxTileFlowRetrieveWorkflowObject_OneAndAHalf.Value;
        public static Image ToolboxTileFlowRetrieveWorkflowObject_Double => lazy_ToolboxTileFlowRetrieveWorkflowObject_Double.Value;
        /// <summary>
        /// The mapping is the same as for every other tile in this class: Half, Default, Unscaled,
        /// OneAndAHalf and Double each go to the getter with the matching suffix, and Default goes
        /// to the getter with no suffix.
        /// </summary>
        public static Image ToolboxTileFlowRetrieveWorkflowObjectWithSize(IconSize iconSize) =>
            iconSize switch
            {
                IconSize.Half => ToolboxTileFlowRetrieveWorkflowObject_Half,
                IconSize.Default => ToolboxTileFlowRetrieveWorkflowObject,
                IconSize.Unscaled => ToolboxTileFlowRetrieveWorkflowObject_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowRetrieveWorkflowObject_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowRetrieveWorkflowObject_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowRetrieveWorkflowObjectWithSize does not support size {iconSize}")
            };
        /// <summary>
        /// Dark-mode-aware RetrieveWorkflowObject image, reached only by name.
        /// </summary>
        public static Image ToolboxTileFlowRetrieveWorkflowObject_DarkModeAware => lazy_ToolboxTileFlowRetrieveWorkflowObject_DarkModeAware.Value;
    
        /// <summary>
        /// Raw getter of the Rollback group, returned by no WithSize arm.
        /// </summary>
        public static Image ToolboxTileFlowRollback_Raw => lazy_ToolboxTileFlowRollback_Raw.Value;
        public static Image ToolboxTileFlowRollback => lazy_ToolboxTileFlowRollback.Value;
        public static Image ToolboxTileFlowRollback_Unscaled => lazy_ToolboxTileFlowRollback_Unscaled.Value;
        public static Image ToolboxTileFlowRollback_Half => lazy_ToolboxTileFlowRollback_Half.Value;
        public static Image ToolboxTileFlowRollback_OneAndAHalf => lazy_ToolboxTileFlowRollback_OneAndAHalf.Value;
        public static Image ToolboxTileFlowRollback_Double => lazy_ToolboxTileFlowRollback_Double.Value;
        /// <summary>
        /// Worked case: IconSize.Unscaled matches the third arm and returns
        /// ToolboxTileFlowRollback_Unscaled, not ToolboxTileFlowRollback_Raw. The two are distinct
        /// members backed by distinct lazy_ members.
        /// </summary>
        public static Image ToolboxTileFlowRollbackWithSize(IconSize iconSize) =>
            iconSize switch
            {
                IconSize.Half => ToolboxTileFlowRollback_Half,
                IconSize.Default => ToolboxTileFlowRollback,
                IconSize.Unscaled => ToolboxTileFlowRollback_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowRollback_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowRollback_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowRollbackWithSize does not support size {iconSize}")
            };
        /// <summary>
        /// Dark-mode-aware Rollback image, kept outside the size switch.
        /// </summary>
        public static Image ToolboxTileFlowRollback_DarkModeAware => lazy_ToolboxTileFlowRollback_DarkModeAware.Value;
    
        /// <summary>
        /// Raw getter of the SendExternalObject group.
        /// </summary>
        public static Image ToolboxTileFlowSendExternalObject_Raw => lazy_ToolboxTileFlowSendExternalObject_Raw.Value;
        public static Image ToolboxTileFlowSendExternalObject => lazy_ToolboxTileFlowSendExternalObject.Value;
        public static Image ToolboxTileFlowSendExternalObject_Unscaled => lazy_ToolboxTileFlowSendExternalObject_Unscaled.Value;
        public static Image ToolboxTileFlowSendExternalObject_Half => lazy_ToolboxTileFlowSendExternalObject_Half.Value;
        public static Image ToolboxTileFlowSendExternalObject_OneAndAHalf => lazy_ToolboxTileFlowSendExternalObject_OneAndAHalf.Value;
        public static Image ToolboxTileFlowSendExternalObject_Double => lazy_ToolboxTileFlowSendExternalObject_Double.Value;
        /// <summary>
        /// The exception is raised inside the switch expression, so it propagates to the caller of
        /// this method, and no fallback image is returned.
        /// </summary>
        public static Image ToolboxTileFlowSendExternalObjectWithSize(IconSize iconSize) =>
            iconSize switch
            {
                IconSize.Half => ToolboxTileFlowSendExternalObject_Half,
                IconSize.Default => ToolboxTileFlowSendExternalObject,
                IconSize.Unscaled => ToolboxTileFlowSendExternalObject_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowSendExternalObject_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowSendExternalObject_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowSendExternalObjectWithSize does not support size {iconSize}")
            };
        /// <summary>
        /// Dark-mode-aware SendExternalObject image, read only by name.
        /// </summary>
        public static Image ToolboxTileFlowSendExternalObject_DarkModeAware => lazy_ToolboxTileFlowSendExternalObject_DarkModeAware.Value;
    
        /// <summary>
        /// Raw getter of the ShowHomepage group, which starts the run of Show… tiles.
        /// </summary>
        public static Image ToolboxTileFlowShowHomepage_Raw => lazy_ToolboxTileFlowShowHomepage_Raw.Value;
        public static Image ToolboxTileFlowShowHomepage => lazy_ToolboxTileFlowShowHomepage.Value;
        public static Image ToolboxTileFlowShowHomepage_Unscaled => lazy_ToolboxTileFlowShowHomepage_Unscaled.Value;
        public static Image ToolboxTileFlowShowHomepage_Half => lazy_ToolboxTileFlowShowHomepage_Half.Value;
        public static Image ToolboxTileFlowShowHomepage_OneAndAHalf => lazy_ToolboxTileFlowShowHomepage_OneAndAHalf.Value;
        public static Image ToolboxTileFlowShowHomepage_Double => lazy_ToolboxTileFlowShowHomepage_Double.Value;
        /// <summary>
        /// Worked case: IconSize.Double matches the fifth arm and returns
        /// ToolboxTileFlowShowHomepage_Double, which reads
        /// lazy_ToolboxTileFlowShowHomepage_Double.Value.
        /// </summary>
        public static Image ToolboxTileFlowShowHomepageWithSize(IconSize iconSize) =>
            iconSize switch
            {
                IconSize.Half => ToolboxTileFlowShowHomepage_Half,
                IconSize.Default => ToolboxTileFlowShowHomepage,
                IconSize.Unscaled => ToolboxTileFlowShowHomepage_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowShowHomepage_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowShowHomepage_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowShowHomepageWithSize does not support size {iconSize}")
            };
        /// <summary>
        /// Dark-mode-aware ShowHomepage image, outside the size switch.
        /// </summary>
        public static Image ToolboxTileFlowShowHomepage_DarkModeAware => lazy_ToolboxTileFlowShowHomepage_DarkModeAware.Value;
    
        /// <summary>
        /// Raw getter of the ShowMessage group.
        /// </summary>
        public static Image ToolboxTileFlowShowMessage_Raw => lazy_ToolboxTileFlowShowMessage_Raw.Value;
        public static Image ToolboxTileFlowShowMessage => lazy_ToolboxTileFlowShowMessage.Value;
        public static Image ToolboxTileFlowShowMessage_Unscaled => lazy_ToolboxTileFlowShowMessage_Unscaled.Value;
        public static Image ToolboxTileFlowShowMessage_Half => lazy_ToolboxTileFlowShowMessage_Half.Value;
        public static Image ToolboxTileFlowShowMessage_OneAndAHalf => lazy_ToolboxTileFlowShowMessage_OneAndAHalf.Value;
        public static Image ToolboxTileFlowShowMessage_Double => lazy_ToolboxTileFlowShowMessage_Double.Value;
        /// <summary>
        /// This method returns whatever the chosen getter returns and adds no check of its own on
        /// the image.
        /// </summary>
        public static Image ToolboxTileFlowShowMessageWithSize(IconSize iconSize) =>
            iconSize switch
            {
                IconSize.Half => ToolboxTileFlowShowMessage_Half,
                IconSize.Default => ToolboxTileFlowShowMessage,
                IconSize.Unscaled => ToolboxTileFlowShowMessage_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowShowMessage_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowShowMessage_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowShowMessageWithSize does not support size {iconSize}")
            };
        /// <summary>
        /// Dark-mode-aware ShowMessage image, read only by name.
        /// </summary>
        public static Image ToolboxTileFlowShowMessage_DarkModeAware => lazy_ToolboxTileFlowShowMessage_DarkModeAware.Value;
    
        /// <summary>
        /// Raw getter of the ShowPage group. The ShowUserTaskPage and ShowWorkflowAdminPage groups
        /// below are separate tiles despite the shared word "Page".
        /// </summary>
        public static Image ToolboxTileFlowShowPage_Raw => lazy_ToolboxTileFlowShowPage_Raw.Value;
        public static Image ToolboxTileFlowShowPage => lazy_ToolboxTileFlowShowPage.Value;
        public static Image ToolboxTileFlowShowPage_Unscaled => lazy_ToolboxTileFlowShowPage_Unscaled.Value;
        public static Image ToolboxTileFlowShowPage_Half => lazy_ToolboxTileFlowShowPage_Half.Value;
        public static Image ToolboxTileFlowShowPage_OneAndAHalf => lazy_ToolboxTileFlowShowPage_OneAndAHalf.Value;
        public static Image ToolboxTileFlowShowPage_Double => lazy_ToolboxTileFlowShowPage_Double.Value;
        /// <summary>
        /// Worked case: IconSize.Default returns ToolboxTileFlowShowPage. IconSize.Unscaled returns
        /// ToolboxTileFlowShowPage_Unscaled, which is a different member even though neither name
        /// carries a scale factor.
        /// </summary>
        public static Image ToolboxTileFlowShowPageWithSize(IconSize iconSize) =>
            iconSize switch
            {
                IconSize.Half => ToolboxTileFlowShowPage_Half,
                IconSize.Default => ToolboxTileFlowShowPage,
                IconSize.Unscaled => ToolboxTileFlowShowPage_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowShowPage_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowShowPage_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowShowPageWithSize does not support size {iconSize}")
            };
        /// <summary>
        /// Dark-mode-aware ShowPage image, kept out of the size switch.
        /// </summary>
        public static Image ToolboxTileFlowShowPage_DarkModeAware => lazy_ToolboxTileFlowShowPage_DarkModeAware.Value;
    
        /// <summary>
        /// Raw getter of the ShowUserTaskPage group.
        /// </summary>
        public static Image ToolboxTileFlowShowUserTaskPage_Raw => lazy_ToolboxTileFlowShowUserTaskPage_Raw.Value;
        public static Image ToolboxTileFlowShowUserTaskPage => lazy_ToolboxTileFlowShowUserTaskPage.Value;
        public static Image ToolboxTileFlowShowUserTaskPage_Unscaled => lazy_ToolboxTileFlowShowUserTaskPage_Unscaled.Value;
        public static Image ToolboxTileFlowShowUserTaskPage_Half => lazy_ToolboxTileFlowShowUserTaskPage_Half.Value;
        public static Image ToolboxTileFlowShowUserTaskPage_OneAndAHalf => lazy_ToolboxTileFlowShowUserTaskPage_OneAndAHalf.Value;
        public static Image ToolboxTileFlowShowUserTaskPage_Double => lazy_ToolboxTileFlowShowUserTaskPage_Double.Value;
        /// <summary>
        /// The arms here name only ShowUserTaskPage getters. Keep them that way when editing,
        /// because a neighbouring tile's getter would still compile.
        /// </summary>
        public static Image ToolboxTileFlowShowUserTaskPageWithSize(IconSize iconSize) =>
            iconSize switch
            {
                IconSize.Half => ToolboxTileFlowShowUserTaskPage_Half,
                IconSize.Default => ToolboxTileFlowShowUserTaskPage,
                IconSize.Unscaled => ToolboxTileFlowShowUserTaskPage_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowShowUserTaskPage_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowShowUserTaskPage_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowShowUserTaskPageWithSize does not support size {iconSize}")
            };
        /// <summary>
        /// Dark-mode-aware ShowUserTaskPage image, read only by name.
        /// </summary>
        public static Image ToolboxTileFlowShowUserTaskPage_DarkModeAware => lazy_ToolboxTileFlowShowUserTaskPage_DarkModeAware.Value;
    
        /// <summary>
        /// Raw getter of the ShowWorkflowAdminPage group.
        /// </summary>
        public static Image ToolboxTileFlowShowWorkflowAdminPage_Raw => lazy_ToolboxTileFlowShowWorkflowAdminPage_Raw.Value;
        public static Image ToolboxTileFlowShowWorkflowAdminPage => lazy_ToolboxTileFlowShowWorkflowAdminPage.Value;
        public static Image ToolboxTileFlowShowWorkflowAdminPage_Unscaled => lazy_ToolboxTileFlowShowWorkflowAdminPage_Unscaled.Value;
        public static Image ToolboxTileFlowShowWorkflowAdminPage_Half => lazy_ToolboxTileFlowShowWorkflowAdminPage_Half.Value;
        public static Image ToolboxTileFlowShowWorkflowAdminPage_OneAndAHalf => lazy_ToolboxTileFlowShowWorkflowAdminPage_OneAndAHalf.Value;
        public static Image ToolboxTileFlowShowWorkflowAdminPage_Double => lazy_ToolboxTileFlowShowWorkflowAdminPage_Double.Value;
        /// <summary>
        /// Worked case: IconSize.OneAndAHalf returns
        /// ToolboxTileFlowShowWorkflowAdminPage_OneAndAHalf. Any unnamed value throws a message
        /// that names ToolboxTileFlowShowWorkflowAdminPageWithSize.
        /// </summary>
        public static Image ToolboxTileFlowShowWorkflowAdminPageWithSize(IconSize iconSize) =>
            iconSize switch
            {
                IconSize.Half => ToolboxTileFlowShowWorkflowAdminPage_Half,
                IconSize.Default => ToolboxTileFlowShowWorkflowAdminPage,
                IconSize.Unscaled => ToolboxTileFlowShowWorkflowAdminPage_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowShowWorkflowAdminPage_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowShowWorkflowAdminPage_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowShowWorkflowAdminPageWithSize does not support size {iconSize}")
            };
        /// <summary>
        /// Dark-mode-aware ShowWorkflowAdminPage image, outside the size switch.
        /// </summary>
        public static Image ToolboxTileFlowShowWorkflowAdminPage_DarkModeAware => lazy_ToolboxTileFlowShowWorkflowAdminPage_DarkModeAware.Value;
    
        /// <summary>
        /// Raw getter of the ShowWorkflowData group.
        /// </summary>
        public static Image ToolboxTileFlowShowWorkflowData_Raw => lazy_ToolboxTileFlowShowWorkflowData_Raw.Value;
        public static Image ToolboxTileFlowShowWorkflowData => lazy_ToolboxTileFlowShowWorkflowData.Value;
        public static Image ToolboxTileFlowShowWorkflowData_Unscaled => lazy_ToolboxTileFlowShowWorkflowData_Unscaled.Value;
        public static Image ToolboxTileFlowShowWorkflowData_Half => lazy_ToolboxTileFlowShowWorkflowData_Half.Value;
        public static Image ToolboxTileFlowShowWorkflowData_OneAndAHalf => lazy_ToolboxTileFlowShowWorkflowData_OneAndAHalf.Value;
        public static Image ToolboxTileFlowShowWorkflowData_Double => lazy_ToolboxTileFlowShowWorkflowData_Double.Value;
        /// <summary>
        /// The five arms match the five sized getters of this group one to one, so the method
        /// cannot return the raw image.
        /// </summary>
        public static Image ToolboxTileFlowShowWorkflowDataWithSize(IconSize iconSize) =>
            iconSize switch
            {
                IconSize.Half => ToolboxTileFlowShowWorkflowData_Half,
                IconSize.Default => ToolboxTileFlowShowWorkflowData,
                IconSize.Unscaled => ToolboxTileFlowShowWorkflowData_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowShowWorkflowData_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowShowWorkflowData_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowShowWorkflowDataWithSize does not support size {iconSize}")
            };
        /// <summary>
        /// Dark-mode-aware ShowWorkflowData image, read only by name.
        /// </summary>
        public static Image ToolboxTileFlowShowWorkflowData_DarkModeAware => lazy_ToolboxTileFlowShowWorkflowData_DarkModeAware.Value;
    
        /// <summary>
        /// Raw getter of the StartEvent group.
        /// </summary>
        public static Image ToolboxTileFlowStartEvent_Raw => lazy_ToolboxTileFlowStartEvent_Raw.Value;
        public static Image ToolboxTileFlowStartEvent => lazy_ToolboxTileFlowStartEvent.Value;
        public static Image ToolboxTileFlowStartEvent_Unscaled => lazy_ToolboxTileFlowStartEvent_Unscaled.Value;
        public static Image ToolboxTileFlowStartEvent_Half => lazy_ToolboxTileFlowStartEvent_Half.Value;
        public static Image ToolboxTileFlowStartEvent_OneAndAHalf => lazy_ToolboxTileFlowStartEvent_OneAndAHalf.Value;
        public static Image ToolboxTileFlowStartEvent_Double => lazy_ToolboxTileFlowStartEvent_Double.Value;
        /// <summary>
        /// Worked case: IconSize.Half returns ToolboxTileFlowStartEvent_Half.
        /// </summary>
        public static Image ToolboxTileFlowStartEventWithSize(IconSize iconSize) =>
            iconSize switch
            {
                IconSize.Half => ToolboxTileFlowStartEvent_Half,
                IconSize.Default => ToolboxTileFlowStartEvent,
                IconSize.Unscaled => ToolboxTileFlowStartEvent_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowStartEvent_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowStartEvent_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowStartEventWithSize does not support size {iconSize}")
            };
        /// <summary>
        /// Dark-mode-aware StartEvent image, reached only by name.
        /// </summary>
        public static Image ToolboxTileFlowStartEvent_DarkModeAware => lazy_ToolboxTileFlowStartEvent_DarkModeAware.Value;
    
        /// <summary>
        /// Raw getter of the Synchronize group. Like the getters above, it forwards to the lazy_
        /// member with the same suffix.
        /// </summary>
        public static Image ToolboxTileFlowSynchronize_Raw => lazy_ToolboxTileFlowSynchronize_Raw.Value;
        /// <summary>
        /// Unsuffixed Synchronize image. Code that needs a size-based choice for this tile must
        /// pick among these getters itself, because this file declares no
        /// ToolboxTileFlowSynchronizeWithSize method.
        /// </summary>
        public static Image ToolboxTileFlowSynchronize => lazy_ToolboxTileFlowSynchronize.Value;
        /// <summary>
        /// Unscaled Synchronize image, separate from the Raw getter above.
        /// </summary>
        public static Image ToolboxTileFlowSynchronize_Unscaled => lazy_ToolboxTileFlowSynchronize_Unscaled.Value;
        /// <summary>
        /// Half-size Synchronize image.
        /// </summary>
        public static Image ToolboxTileFlowSynchronize_Half => lazy_ToolboxTileFlowSynchronize_Half.Value;
        /// <summary>
        /// One-and-a-half-size Synchronize image.
        /// </summary>
        public static Image ToolboxTileFlowSynchronize_OneAndAHalf => lazy_ToolboxTileFlowSynchronize_OneAndAHalf.Value;
        /// <summary>
        /// Double-size Synchronize image, the last getter in this file.
        /// </summary>
        public static Image ToolboxTileFlowSynchronize_Double => lazy_ToolboxTileFlowSynchronize_Double.Value;
    }
}

/*
 * Exposes workflow-editor icons as static `System.Drawing.Image` properties on the partial `Icons`
 * class. Each icon comes in a raw form, a regular form, an unscaled form, three scaled forms and a
 * dark-mode-aware form. Every property getter only returns the `Value` of a matching `lazy_`
 * field, so building, caching and theme selection all happen in those fields' initializers, not
 * here. Each `...WithSize` method maps an `IconSize` value onto one of the five sized properties,
 * which gives callers one entry point when the size is only known at run time.
 */
using System;
using System.Drawing;
using System.IO.Compression;
using Eto.Drawing;
using Zenranix.Common;
using Bitmap = System.Drawing.Bitmap;
using Image = System.Drawing.Image;

namespace Zenranix.Modeler.Theming
{
    public partial class Icons
    {
        /// <summary>
        /// Only forwards to the field's `Value`, so this getter adds no work of its own; an
        /// exception thrown while producing the image would come from that field.
        /// </summary>
        public static Image WorkflowDecision_DarkModeAware => lazy_WorkflowDecision_DarkModeAware.Value;

        /// <summary>
        /// The `_Raw` form is not one of the cases in `WorkflowEndOfBoundaryEventPathWithSize`, so
        /// callers can reach it only through this property.
        /// </summary>
        public static Image WorkflowEndOfBoundaryEventPath_Raw => lazy_WorkflowEndOfBoundaryEventPath_Raw.Value;
        /// <summary>
        /// The unsuffixed property is the one that `IconSize.Regular` resolves to; there is no
        /// separate `_Regular` member.
        /// </summary>
        public static Image WorkflowEndOfBoundaryEventPath => lazy_WorkflowEndOfBoundaryEventPath.Value;
        /// <summary>
        /// `_Unscaled` is a separate property from the unsuffixed one, and `IconSize.Unscaled`
        /// selects it rather than the regular image.
        /// </summary>
        public static Image WorkflowEndOfBoundaryEventPath_Unscaled => lazy_WorkflowEndOfBoundaryEventPath_Unscaled.Value;
        public static Image WorkflowEndOfBoundaryEventPath_Half => lazy_WorkflowEndOfBoundaryEventPath_Half.Value;
        public static Image WorkflowEndOfBoundaryEventPath_OneAndAHalf => lazy_WorkflowEndOfBoundaryEventPath_OneAndAHalf.Value;
        public static Image WorkflowEndOfBoundaryEventPath_Double => lazy_WorkflowEndOfBoundaryEventPath_Double.Value;
        /// <summary>
        /// Chooses among the five sized variants by `iconSize` and returns that property's image;
        /// it never builds or resizes an image itself.
        /// </summary>
        public static Image WorkflowEndOfBoundaryEventPathWithSize(IconSize iconSize)
        {
            // The five cases list the sizes in the order Half, Regular, Unscaled, OneAndAHalf,
            // Double, and each one returns at once, so there is no fall-through between them.
            switch (iconSize)
            {
                case IconSize.Half:
                    return WorkflowEndOfBoundaryEventPath_Half;
                // For example, `WorkflowEndOfBoundaryEventPathWithSize(IconSize.Regular)` returns
                // `WorkflowEndOfBoundaryEventPath`, which in turn returns
                // `lazy_WorkflowEndOfBoundaryEventPath.Value`.
                case IconSize.Regular:
                    return WorkflowEndOfBoundaryEventPath;
                case IconSize.Unscaled:
                    return WorkflowEndOfBoundaryEventPath_Unscaled;
                case IconSize.OneAndAHalf:
                    return WorkflowEndOfBoundaryEventPath_OneAndAHalf;
                case IconSize.Double:
                    return WorkflowEndOfBoundaryEventPath_Double;
                // A C# enum variable can hold any value of its underlying type, so a cast such as
                // `(IconSize)99`, or any member not listed above, lands here instead of returning
                // null.
                default:
                    // The message puts the method name together with the size value, so
                    // `(IconSize)99` produces "WorkflowEndOfBoundaryEventPathWithSize does not
                    // support size 99".
                    throw new NotSupportedException($"WorkflowEndOfBoundaryEventPathWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Not reachable through the `WithSize` method; code that wants the dark-mode-aware image
        /// has to read this property by name.
        /// </summary>
        public static Image WorkflowEndOfBoundaryEventPath_DarkModeAware => lazy_WorkflowEndOfBoundaryEventPath_DarkModeAware.Value;

        /// <summary>
        /// This begins the next icon, which has the same shape as the one above: raw, regular,
        /// unscaled, half, one-and-a-half and double getters, a size switch, and a dark-mode-aware
        /// getter.
        /// </summary>
        public static Image WorkflowEndOfParallelSplitPath_Raw => lazy_WorkflowEndOfParallelSplitPath_Raw.Value;
        public static Image WorkflowEndOfParallelSplitPath => lazy_WorkflowEndOfParallelSplitPath.Value;
        public static Image WorkflowEndOfParallelSplitPath_Unscaled => lazy_WorkflowEndOfParallelSplitPath_Unscaled.Value;
        public static Image WorkflowEndOfParallelSplitPath_Half => lazy_WorkflowEndOfParallelSplitPath_Half.Value;
        public static Image WorkflowEndOfParallelSplitPath_OneAndAHalf => lazy_WorkflowEndOfParallelSplitPath_OneAndAHalf.Value;
        public static Image WorkflowEndOfParallelSplitPath_Double => lazy_WorkflowEndOfParallelSplitPath_Double.Value;
        /// <summary>
        /// Uses the same mapping as the other size switches here; a new `IconSize` member would
        /// fall into the throwing default until a case for it is added here and in every sibling
        /// method.
        /// </summary>
        public static Image WorkflowEndOfParallelSplitPathWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return WorkflowEndOfParallelSplitPath_Half;
                case IconSize.Regular:
                    return WorkflowEndOfParallelSplitPath;
                case IconSize.Unscaled:
                    return WorkflowEndOfParallelSplitPath_Unscaled;
                case IconSize.OneAndAHalf:
                    return WorkflowEndOfParallelSplitPath_OneAndAHalf;
                case IconSize.Double:
                    return WorkflowEndOfParallelSplitPath_Double;
                default:
                    // Throws rather than returning a fallback size, so a caller passing an
                    // unsupported size must handle `NotSupportedException` or check the value
                    // before calling.
                    throw new NotSupportedException($"WorkflowEndOfParallelSplitPathWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// As with each `_DarkModeAware` getter, which image it yields depends entirely on the
        /// field's initializer, not on anything in this property.
        /// </summary>
        public static Image WorkflowEndOfParallelSplitPath_DarkModeAware => lazy_WorkflowEndOfParallelSplitPath_DarkModeAware.Value;

        /// <summary>
        /// The raw image for this icon, kept apart from the sized variants and left out of the size
        /// switch.
        /// </summary>
        public static Image WorkflowEndOfSplit_Raw => lazy_WorkflowEndOfSplit_Raw.Value;
        public static Image WorkflowEndOfSplit => lazy_WorkflowEndOfSplit.Value;
        public static Image WorkflowEndOfSplit_Unscaled => lazy_WorkflowEndOfSplit_Unscaled.Value;
        public static Image WorkflowEndOfSplit_Half => lazy_WorkflowEndOfSplit_Half.Value;
        public static Image WorkflowEndOfSplit_OneAndAHalf => lazy_WorkflowEndOfSplit_OneAndAHalf.Value;
        public static Image WorkflowEndOfSplit_Double => lazy_WorkflowEndOfSplit_Double.Value;
        /// <summary>
        /// Maps each of the five supported sizes to the matching `WorkflowEndOfSplit` property; a
        /// value outside those five raises `NotSupportedException`.
        /// </summary>
        public static Image WorkflowEndOfSplitWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return WorkflowEndOfSplit_Half;
                // `IconSize.Regular` yields the unsuffixed `WorkflowEndOfSplit`, not
                // `WorkflowEndOfSplit_Unscaled`; these are two distinct fields.
                case IconSize.Regular:
                    return WorkflowEndOfSplit;
                case IconSize.Unscaled:
                    return WorkflowEndOfSplit_Unscaled;
                case IconSize.OneAndAHalf:
                    return WorkflowEndOfSplit_OneAndAHalf;
                case IconSize.Double:
                    return WorkflowEndOfSplit_Double;
                default:
                    throw new NotSupportedException($"WorkflowEndOfSplitWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware form of the end-of-split icon, available only through this property.
        /// </summary>
        public static Image WorkflowEndOfSplit_DarkModeAware => lazy_WorkflowEndOfSplit_DarkModeAware.Value;

        /// <summary>
        /// First of the end-event icon's getters; like the rest, it holds no state and leaves
        /// creation to the `lazy_` field it reads.
        /// </summary>
        public static Image WorkflowEventEnd_Raw => lazy_WorkflowEventEnd_Raw.Value;
        public static Image WorkflowEventEnd => lazy_WorkflowEventEnd.Value;
        public static Image WorkflowEventEnd_Unscaled => lazy_WorkflowEventEnd_Unscaled.Value;
        public static Image WorkflowEventEnd_Half => lazy_WorkflowEventEnd_Half.Value;
        public static Image WorkflowEventEnd_OneAndAHalf => lazy_WorkflowEventEnd_OneAndAHalf.Value;
        public static Image WorkflowEventEnd_Double => lazy_WorkflowEventEnd_Double.Value;
        /// <summary>
        /// For example, `IconSize.Double` returns `WorkflowEventEnd_Double`, and `IconSize.Half`
        /// returns `WorkflowEventEnd_Half`.
        /// </summary>
        public static Image WorkflowEventEndWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return WorkflowEventEnd_Half;
                case IconSize.Regular:
                    return WorkflowEventEnd;
                case IconSize.Unscaled:
                    return WorkflowEventEnd_Unscaled;
                case IconSize.OneAndAHalf:
                    return WorkflowEventEnd_OneAndAHalf;
                case IconSize.Double:
                    return WorkflowEventEnd_Double;
                // Reached for any size value the five cases above do not name.
                default:
                    throw new NotSupportedException($"WorkflowEventEndWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware form of the end-event icon, outside the size switch.
        /// </summary>
        public static Image WorkflowEventEnd_DarkModeAware => lazy_WorkflowEventEnd_DarkModeAware.Value;

        /// <summary>
        /// Raw form of the jump-to icon; the getters that follow supply its sized variants.
        /// </summary>
        public static Image WorkflowJumpTo_Raw => lazy_WorkflowJumpTo_Raw.Value;
        public static Image WorkflowJumpTo => lazy_WorkflowJumpTo.Value;
        public static Image WorkflowJumpTo_Unscaled => lazy_WorkflowJumpTo_Unscaled.Value;
        public static Image WorkflowJumpTo_Half => lazy_WorkflowJumpTo_Half.Value;
        public static Image WorkflowJumpTo_OneAndAHalf => lazy_WorkflowJumpTo_OneAndAHalf.Value;
        public static Image WorkflowJumpTo_Double => lazy_WorkflowJumpTo_Double.Value;
        /// <summary>
        /// Size dispatch for the jump-to icon; it reads the chosen property on every call, so every
        /// caching decision is left to the underlying field.
        /// </summary>
        public static Image WorkflowJumpToWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return WorkflowJumpTo_Half;
                case IconSize.Regular:
                    return WorkflowJumpTo;
                case IconSize.Unscaled:
                    return WorkflowJumpTo_Unscaled;
                case IconSize.OneAndAHalf:
                    return WorkflowJumpTo_OneAndAHalf;
                case IconSize.Double:
                    // `IconSize.Double` maps to `WorkflowJumpTo_Double`, the last of the five
                    // supported cases.
                    return WorkflowJumpTo_Double;
                default:
                    throw new NotSupportedException($"WorkflowJumpToWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware jump-to icon; `WorkflowJumpToWithSize` never returns it.
        /// </summary>
        public static Image WorkflowJumpTo_DarkModeAware => lazy_WorkflowJumpTo_DarkModeAware.Value;

        /// <summary>
        /// From here on, the icons use the `WorkflowMicroflow` prefix but follow the same member
        /// layout as the `Workflow` icons above.
        /// </summary>
        public static Image WorkflowMicroflowCallWorkflow_Raw => lazy_WorkflowMicroflowCallWorkflow_Raw.Value;
        public static Image WorkflowMicroflowCallWorkflow => lazy_WorkflowMicroflowCallWorkflow.Value;
        public static Image WorkflowMicroflowCallWorkflow_Unscaled => lazy_WorkflowMicroflowCallWorkflow_Unscaled.Value;
        public static Image WorkflowMicroflowCallWorkflow_Half => lazy_WorkflowMicroflowCallWorkflow_Half.Value;
        public static Image WorkflowMicroflowCallWorkflow_OneAndAHalf => lazy_WorkflowMicroflowCallWorkflow_OneAndAHalf.Value;
        public static Image WorkflowMicroflowCallWorkflow_Double => lazy_WorkflowMicroflowCallWorkflow_Double.Value;
        /// <summary>
        /// Returns one of the five sized call-workflow images; any other `IconSize` value throws.
        /// </summary>
        public static Image WorkflowMicroflowCallWorkflowWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return WorkflowMicroflowCallWorkflow_Half;
                case IconSize.Regular:
                    return WorkflowMicroflowCallWorkflow;
                case IconSize.Unscaled:
                    return WorkflowMicroflowCallWorkflow_Unscaled;
                case IconSize.OneAndAHalf:
                    return WorkflowMicroflowCallWorkflow_OneAndAHalf;
                case IconSize.Double:
                    return WorkflowMicroflowCallWorkflow_Double;
                default:
                    throw new NotSupportedException($"WorkflowMicroflowCallWorkflowWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware form of the call-workflow icon, read directly from its field.
        /// </summary>
        public static Image WorkflowMicroflowCallWorkflow_DarkModeAware => lazy_WorkflowMicroflowCallWorkflow_DarkModeAware.Value;

        /// <summary>
        /// Raw form of the complete-task icon, left out of its size switch.
        /// </summary>
        public static Image WorkflowMicroflowCompleteTask_Raw => lazy_WorkflowMicroflowCompleteTask_Raw.Value;
        public static Image WorkflowMicroflowCompleteTask => lazy_WorkflowMicroflowCompleteTask.Value;
        public static Image WorkflowMicroflowCompleteTask_Unscaled => lazy_WorkflowMicroflowCompleteTask_Unscaled.Value;
        public static Image WorkflowMicroflowCompleteTask_Half => lazy_WorkflowMicroflowCompleteTask_Half.Value;
        public static Image WorkflowMicroflowCompleteTask_OneAndAHalf => lazy_WorkflowMicroflowCompleteTask_OneAndAHalf.Value;
        public static Image WorkflowMicroflowCompleteTask_Double => lazy_WorkflowMicroflowCompleteTask_Double.Value;
        /// <summary>
        /// The error text names `WorkflowMicroflowCompleteTaskWithSize`, so the stack message
        /// points to this icon's dispatcher and not to a shared helper.
        /// </summary>
        public static Image WorkflowMicroflowCompleteTaskWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return WorkflowMicroflowCompleteTask_Half;
                case IconSize.Regular:
                    return WorkflowMicroflowCompleteTask;
                case IconSize.Unscaled:
                    return WorkflowMicroflowCompleteTask_Unscaled;
                case IconSize.OneAndAHalf:
                    return WorkflowMicroflowCompleteTask_OneAndAHalf;
                case IconSize.Double:
                    return WorkflowMicroflowCompleteTask_Double;
                default:
                    throw new NotSupportedException($"WorkflowMicroflowCompleteTaskWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware complete-task icon.
        /// </summary>
        public static Image WorkflowMicroflowCompleteTask_DarkModeAware => lazy_WorkflowMicroflowCompleteTask_DarkModeAware.Value;

        /// <summary>
        /// Raw form of the conflict-resolution-options icon; its sized variants follow.
        /// </summary>
        public static Image WorkflowMicroflowCreateConflictResolutionOptions_Raw => lazy_WorkflowMicroflowCreateConflictResolutionOptions_Raw.Value;
        public static Image WorkflowMicroflowCreateConflictResolutionOptions => lazy_WorkflowMicroflowCreateConflictResolutionOptions.Value;
        public static Image WorkflowMicroflowCreateConflictResolutionOptions_Unscaled => lazy_WorkflowMicroflowCreateConflictResolutionOptions_Unscaled.Value;
        public static Image WorkflowMicroflowCreateConflictResolutionOptions_Half => lazy_WorkflowMicroflowCreateConflictResolutionOptions_Half.Value;
        public static Image WorkflowMicroflowCreateConflictResolutionOptions_OneAndAHalf => lazy_WorkflowMicroflowCreateConflictResolutionOptions_OneAndAHalf.Value;
        public static Image WorkflowMicroflowCreateConflictResolutionOptions_Double => lazy_WorkflowMicroflowCreateConflictResolutionOptions_Double.Value;
        /// <summary>
        /// Same five-way mapping as the other dispatchers here; for example, `IconSize.OneAndAHalf`
        /// returns `WorkflowMicroflowCreateConflictResolutionOptions_OneAndAHalf`.
        /// </summary>
        public static Image WorkflowMicroflowCreateConflictResolutionOptionsWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return WorkflowMicroflowCreateConflictResolutionOptions_Half;
                case IconSize.Regular:
                    return WorkflowMicroflowCreateConflictResolutionOptions;
                case IconSize.Unscaled:
                    return WorkflowMicroflowCreateConflictResolutionOptions_Unscaled;
                case IconSize.OneAndAHalf:
                    return WorkflowMicroflowCreateConflictResolutionOptions_OneAndAHalf;
                case IconSize.Double:
                    return WorkflowMicroflowCreateConflictResolutionOptions_Double;
                default:
                    throw new NotSupportedException($"WorkflowMicroflowCreateConflictResolutionOptionsWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware form of the conflict-resolution-options icon.
        /// </summary>
        public static Image WorkflowMicroflowCreateConflictResolutionOptions_DarkModeAware => lazy_WorkflowMicroflowCreateConflictResolutionOptions_DarkModeAware.Value;

        /// <summary>
        /// Raw form of the lock icon.
        /// </summary>
        public static Image WorkflowMicroflowLock_Raw => lazy_WorkflowMicroflowLock_Raw.Value;
        public static Image WorkflowMicroflowLock => lazy_WorkflowMicroflowLock.Value;
        public static Image WorkflowMicroflowLock_Unscaled => lazy_WorkflowMicroflowLock_Unscaled.Value;
        public static Image WorkflowMicroflowLock_Half => lazy_WorkflowMicroflowLock_Half.Value;
        public static Image WorkflowMicroflowLock_OneAndAHalf => lazy_WorkflowMicroflowLock_OneAndAHalf.Value;
        public static Image WorkflowMicroflowLock_Double => lazy_WorkflowMicroflowLock_Double.Value;
        /// <summary>
        /// Picks the lock icon's sized variant; `IconSize.Unscaled` gives
        /// `WorkflowMicroflowLock_Unscaled`, which is separate from the regular
        /// `WorkflowMicroflowLock`.
        /// </summary>
        public static Image WorkflowMicroflowLockWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return WorkflowMicroflowLock_Half;
                case IconSize.Regular:
                    return WorkflowMicroflowLock;
                case IconSize.Unscaled:
                    return WorkflowMicroflowLock_Unscaled;
                case IconSize.OneAndAHalf:
                    return WorkflowMicroflowLock_OneAndAHalf;
                case IconSize.Double:
                    return WorkflowMicroflowLock_Double;
                default:
                    throw new NotSupportedException($"WorkflowMicroflowLockWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware lock icon, reachable only by name.
        /// </summary>
        public static Image WorkflowMicroflowLock_DarkModeAware => lazy_WorkflowMicroflowLock_DarkModeAware.Value;

        /// <summary>
        /// Raw form of the notify-workflow icon.
        /// </summary>
        public static Image WorkflowMicroflowNotifyWorkflow_Raw => lazy_WorkflowMicroflowNotifyWorkflow_Raw.Value;
        public static Image WorkflowMicroflowNotifyWorkflow => lazy_WorkflowMicroflowNotifyWorkflow.Value;
        public static Image WorkflowMicroflowNotifyWorkflow_Unscaled => lazy_WorkflowMicroflowNotifyWorkflow_Unscaled.Value;
        public static Image WorkflowMicroflowNotifyWorkflow_Half => lazy_WorkflowMicroflowNotifyWorkflow_Half.Value;
        public static Image WorkflowMicroflowNotifyWorkflow_OneAndAHalf => lazy_WorkflowMicroflowNotifyWorkflow_OneAndAHalf.Value;
        public static Image WorkflowMicroflowNotifyWorkflow_Double => lazy_WorkflowMicroflowNotifyWorkflow_Double.Value;
        /// <summary>
        /// Returns the notify-workflow image for one of the five supported sizes; an unlisted enum
        /// value ends in `NotSupportedException` with this method's name in the message.
        /// </summary>
        public static Image WorkflowMicroflowNotifyWorkflowWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return WorkflowMicroflowNotifyWorkflow_Half;
                case IconSize.Regular:
                    return WorkflowMicroflowNotifyWorkflow;
                case IconSize.Unscaled:
                    return WorkflowMicroflowNotifyWorkflow_Unscaled;
                case IconSize.OneAndAHalf:
                    return WorkflowMicroflowNotifyWorkflow_OneAndAHalf;
                case IconSize.Double:
                    return WorkflowMicroflowNotifyWorkflow_Double;
                default:
                    throw new NotSupportedException($"WorkflowMicroflowNotifyWorkflowWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware notify-workflow icon.
        /// </summary>
        public static Image WorkflowMicroflowNotifyWorkflow_DarkModeAware => lazy_WorkflowMicroflowNotifyWorkflow_DarkModeAware.Value;

        /// <summary>
        /// Raw form of the open-user-task-page icon.
        /// </summary>
        public static Image WorkflowMicroflowOpenUserTaskPage_Raw => lazy_WorkflowMicroflowOpenUserTaskPage_Raw.Value;
        public static Image WorkflowMicroflowOpenUserTaskPage => lazy_WorkflowMicroflowOpenUserTaskPage.Value;
        public static Image WorkflowMicroflowOpenUserTaskPage_Unscaled => lazy_WorkflowMicroflowOpenUserTaskPage_Unscaled.Value;
        public static Image WorkflowMicroflowOpenUserTaskPage_Half => lazy_WorkflowMicroflowOpenUserTaskPage_Half.Value;
        public static Image WorkflowMicroflowOpenUserTaskPage_OneAndAHalf => lazy_WorkflowMicroflowOpenUserTaskPage_OneAndAHalf.Value;
        public static Image WorkflowMicroflowOpenUserTaskPage_Double => lazy_WorkflowMicroflowOpenUserTaskPage_Double.Value;
        /// <summary>
        /// Size dispatch for the open-user-task-page icon; for example, `IconSize.Half` returns
        /// `WorkflowMicroflowOpenUserTaskPage_Half`.
        /// </summary>
        public static Image WorkflowMicroflowOpenUserTaskPageWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return WorkflowMicroflowOpenUserTaskPage_Half;
                case IconSize.Regular:
                    return WorkflowMicroflowOpenUserTaskPage;
                case IconSize.Unscaled:
                    return WorkflowMicroflowOpenUserTaskPage_Unscaled;
                case IconSize.OneAndAHalf:
                    return WorkflowMicroflowOpenUserTaskPage_OneAndAHalf;
                case IconSize.Double:
                    return WorkflowMicroflowOpenUserTaskPage_Double;
                default:
                    throw new NotSupportedException($"WorkflowMicroflowOpenUserTaskPageWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware open-user-task-page icon.
        /// </summary>
        public static Image WorkflowMicroflowOpenUserTaskPage_DarkModeAware => lazy_WorkflowMicroflowOpenUserTaskPage_DarkModeAware.Value;

        /// <summary>
        /// Raw form of the open-workflow-page icon.
        /// </summary>
        public static Image WorkflowMicroflowOpenWorkflowPage_Raw => lazy_WorkflowMicroflowOpenWorkflowPage_Raw.Value;
        public static Image WorkflowMicroflowOpenWorkflowPage => lazy_WorkflowMicroflowOpenWorkflowPage.Value;
        public static Image WorkflowMicroflowOpenWorkflowPage_Unscaled => lazy_WorkflowMicroflowOpenWorkflowPage_Unscaled.Value;
        public static Image WorkflowMicroflowOpenWorkflowPage_Half => lazy_WorkflowMicroflowOpenWorkflowPage_Half.Value;
        public static Image WorkflowMicroflowOpenWorkflowPage_OneAndAHalf => lazy_WorkflowMicroflowOpenWorkflowPage_OneAndAHalf.Value;
        public static Image WorkflowMicroflowOpenWorkflowPage_Double => lazy_WorkflowMicroflowOpenWorkflowPage_Double.Value;
        /// <summary>
        /// Chooses the open-workflow-page image by size, using the same case order and default as
        /// every other dispatcher in the class.
        /// </summary>
        public static Image WorkflowMicroflowOpenWorkflowPageWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return WorkflowMicroflowOpenWorkflowPage_Half;
                case IconSize.Regular:
                    return WorkflowMicroflowOpenWorkflowPage;
                case IconSize.Unscaled:
                    return WorkflowMicroflowOpenWorkflowPage_Unscaled;
                case IconSize.OneAndAHalf:
                    return WorkflowMicroflowOpenWorkflowPage_OneAndAHalf;
                case IconSize.Double:
                    return WorkflowMicroflowOpenWorkflowPage_Double;
                default:
                    throw new NotSupportedException($"WorkflowMicroflowOpenWorkflowPageWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware open-workflow-page icon.
        /// </summary>
        public static Image WorkflowMicroflowOpenWorkflowPage_DarkModeAware => lazy_WorkflowMicroflowOpenWorkflowPage_DarkModeAware.Value;

        /// <summary>
        /// Raw form of the resolve-conflict icon.
        /// </summary>
        public static Image WorkflowMicroflowResolveConflict_Raw => lazy_WorkflowMicroflowResolveConflict_Raw.Value;
        public static Image WorkflowMicroflowResolveConflict => lazy_WorkflowMicroflowResolveConflict.Value;
        public static Image WorkflowMicroflowResolveConflict_Unscaled => lazy_WorkflowMicroflowResolveConflict_Unscaled.Value;
        public static Image WorkflowMicroflowResolveConflict_Half => lazy_WorkflowMicroflowResolveConflict_Half.Value;
        public static Image WorkflowMicroflowResolveConflict_OneAndAHalf => lazy_WorkflowMicroflowResolveConflict_OneAndAHalf.Value;
        public static Image WorkflowMicroflowResolveConflict_Double => lazy_WorkflowMicroflowResolveConflict_Double.Value;
        /// <summary>
        /// Returns the resolve-conflict image for the requested size; `IconSize.Regular` maps to
        /// the unsuffixed `WorkflowMicroflowResolveConflict`.
        /// </summary>
        public static Image WorkflowMicroflowResolveConflictWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return WorkflowMicroflowResolveConflict_Half;
                case IconSize.Regular:
                    return WorkflowMicroflowResolveConflict;
                case IconSize.Unscaled:
                    return WorkflowMicroflowResolveConflict_Unscaled;
                case IconSize.OneAndAHalf:
                    return WorkflowMicroflowResolveConflict_OneAndAHalf;
                case IconSize.Double:
                    return WorkflowMicroflowResolveConflict_Double;
                default:
                    throw new NotSupportedException($"WorkflowMicroflowResolveConflictWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware resolve-conflict icon.
        /// </summary>
        public static Image WorkflowMicroflowResolveConflict_DarkModeAware => lazy_WorkflowMicroflowResolveConflict_DarkModeAware.Value;

        /// <summary>
        /// Raw form of the retrieve-activity-records icon.
        /// </summary>
        public static Image WorkflowMicroflowRetrieveWorkflowActivityRecords_Raw => lazy_WorkflowMicroflowRetrieveWorkflowActivityRecords_Raw.Value;
        public static Image WorkflowMicroflowRetrieveWorkflowActivityRecords => lazy_WorkflowMicroflowRetrieveWorkflowActivityRecords.Value;
        public static Image WorkflowMicroflowRetrieveWorkflowActivityRecords_Unscaled => lazy_WorkflowMicroflowRetrieveWorkflowActivityRecords_Unscaled.Value;
        public static Image WorkflowMicroflowRetrieveWorkflowActivityRecords_Half => lazy_WorkflowMicroflowRetrieveWorkflowActivityRecords_Half.Value;
        public static Image WorkflowMicroflowRetrieveWorkflowActivityRecords_OneAndAHalf => lazy_WorkflowMicroflowRetrieveWorkflowActivityRecords_OneAndAHalf.Value;
        public static Image WorkflowMicroflowRetrieveWorkflowActivityRecords_Double => lazy_WorkflowMicroflowRetrieveWorkflowActivityRecords_Double.Value;
        /// <summary>
        /// Five-way size dispatch for the retrieve-activity-records icon; any size it does not list
        /// throws instead of falling back to the regular image.
        /// </summary>
        public static Image WorkflowMicroflowRetrieveWorkflowActivityRecordsWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return WorkflowMicroflowRetrieveWorkflowActivityRecords_Half;
                case IconSize.Regular:
                    return WorkflowMicroflowRetrieveWorkflowActivityRecords;
                case IconSize.Unscaled:
                    return WorkflowMicroflowRetrieveWorkflowActivityRecords_Unscaled;
                case IconSize.OneAndAHalf:
                    return WorkflowMicroflowRetrieveWorkflowActivityRecords_OneAndAHalf;
                case IconSize.Double:
                    return WorkflowMicroflowRetrieveWorkflowActivityRecords_Double;
                default:
                    throw new NotSupportedException($"WorkflowMicroflowRetrieveWorkflowActivityRecordsWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware retrieve-activity-records icon.
        /// </summary>
        public static Image WorkflowMicroflowRetrieveWorkflowActivityRecords_DarkModeAware => lazy_WorkflowMicroflowRetrieveWorkflowActivityRecords_DarkModeAware.Value;

        /// <summary>
        /// Raw form of the retrieve-workflow-data icon.
        /// </summary>
        public static Image WorkflowMicroflowRetrieveWorkflowData_Raw => lazy_WorkflowMicroflowRetrieveWorkflowData_Raw.Value;
        public static Image WorkflowMicroflowRetrieveWorkflowData => lazy_WorkflowMicroflowRetrieveWorkflowData.Value;
        public static Image WorkflowMicroflowRetrieveWorkflowData_Unscaled => lazy_WorkflowMicroflowRetrieveWorkflowData_Unscaled.Value;
        public static Image WorkflowMicroflowRetrieveWorkflowData_Half => lazy_WorkflowMicroflowRetrieveWorkflowData_Half.Value;
        public static Image WorkflowMicroflowRetrieveWorkflowData_OneAndAHalf => lazy_WorkflowMicroflowRetrieveWorkflowData_OneAndAHalf.Value;
        public static Image WorkflowMicroflowRetrieveWorkflowData_Double => lazy_WorkflowMicroflowRetrieveWorkflowData_Double.Value;
        /// <summary>
        /// Selects the retrieve-workflow-data image by size; for example, `IconSize.Double` returns
        /// `WorkflowMicroflowRetrieveWorkflowData_Double`.
        /// </summary>
        public static Image WorkflowMicroflowRetrieveWorkflowDataWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return WorkflowMicroflowRetrieveWorkflowData_Half;
                case IconSize.Regular:
                    return WorkflowMicroflowRetrieveWorkflowData;
                case IconSize.Unscaled:
                    return WorkflowMicroflowRetrieveWorkflowData_Unscaled;
                case IconSize.OneAndAHalf:
                    return WorkflowMicroflowRetrieveWorkflowData_OneAndAHalf;
                case IconSize.Double:
                    return WorkflowMicroflowRetrieveWorkflowData_Double;
                default:
                    throw new NotSupportedException($"WorkflowMicroflowRetrieveWorkflowDataWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware retrieve-workflow-data icon.
        /// </summary>
        public static Image WorkflowMicroflowRetrieveWorkflowData_DarkModeAware => lazy_WorkflowMicroflowRetrieveWorkflowData_DarkModeAware.Value;

        /// <summary>
        /// Raw form of the retrieve-workflow-object icon; the getters after it forward to their
        /// `lazy_` fields in the same way.
        /// </summary>
        public static Image WorkflowMicroflowRetrieveWorkflowObject_Raw => lazy_WorkflowMicroflowRetrieveWorkflowObject_Raw.Value;
        public static Image WorkflowMicroflowRetrieveWorkflowObject => lazy_WorkflowMicroflowRetrieveWorkflowObject.Value;
        public static Image WorkflowMicroflowRetrieveWorkflowObject_Unscaled => lazy_WorkflowMicroflowRetrieveWorkflowObject_Unscaled.Value;
        public static Image WorkflowMicroflowRetrieveWorkflowObject_Half => lazy_WorkflowMicroflowRetrieveWorkflowObject_Half.Value;
        /// <summary>
        /// One-and-a-half-size retrieve-workflow-object image, read from its field on each access
        /// like every getter in this class.
        /// </summary>
        public static Image WorkflowMicroflowRetrieveWorkflowObject_OneAndAHalf => lazy_WorkflowMicroflowRetrieveWorkflowObject_OneAndAHalf.Value;
    }
}

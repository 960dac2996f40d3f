/*
 * Exposes toolbox tile images as static properties, and each getter returns the Value of a
 * same-named lazy_ field, so how and when an image is produced is decided by those fields, not
 * here. Most tile names come as a family of properties: _Raw, an unsuffixed one, _Unscaled, _Half,
 * _OneAndAHalf, _Double and _DarkModeAware. Each family has a WithSize method that uses a switch
 * to turn an IconSize into one of five sized properties, so callers can pass a size instead of
 * naming a variant. No WithSize switch returns the _Raw or _DarkModeAware variant; those are
 * reached only by name. The class keeps no state of its own beyond the lazy_ fields, and no call
 * order is required: any property or WithSize method may be used first.
 */
#nullable enable
namespace Zenranix.Modeler.Theming
{
    using System;
    using System.Drawing;

    public partial class Icons
    {
        #region Tiles

        /// <summary>
        /// Turns an IconSize into one of the FlowSynchronize tile variants by returning the
        /// matching static property. The switch builds nothing itself, so a call costs one property
        /// read. For example, IconSize.Large returns ToolboxTileFlowSynchronize_Double and
        /// IconSize.Medium returns ToolboxTileFlowSynchronize_OneAndAHalf.
        /// </summary>
        public static Image ToolboxTileFlowSynchronizeWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return ToolboxTileFlowSynchronize_Half;
                // Unchanged selects the unsuffixed property, not the _Unscaled one. The two are
                // separate variants in every family in this region.
                case IconSize.Unchanged:
                    return ToolboxTileFlowSynchronize;
                // Small selects _Unscaled, so a caller asking for Small and one asking for
                // Unchanged get different properties.
                case IconSize.Small:
                    return ToolboxTileFlowSynchronize_Unscaled;
                case IconSize.Medium:
                    return ToolboxTileFlowSynchronize_OneAndAHalf;
                case IconSize.Large:
                    return ToolboxTileFlowSynchronize_Double;
                // Any IconSize value that matches none of the five cases, such as an integer cast
                // to IconSize, reaches this branch. The message carries the method name and the
                // offending value, which identifies which family rejected it.
                default:
                    throw new NotSupportedException($"ToolboxTileFlowSynchronizeWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware variant of the FlowSynchronize tile. The switch above never returns it,
        /// so code that needs it must read this property directly.
        /// </summary>
        public static Image ToolboxTileFlowSynchronize_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTileFlowSynchronize_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw variant of the SynchronizeToDevice tile. Like every getter here, it adds no scaling,
        /// checks or fallback of its own, so any difference from the sibling variants comes from
        /// the lazy_ field it reads.
        /// </summary>
        public static Image ToolboxTileFlowSynchronizeToDevice_Raw
        {
            get
            {
                return lazy_ToolboxTileFlowSynchronizeToDevice_Raw.Value;
            }
        }

        /// <summary>
        /// Unsuffixed variant, returned by ToolboxTileFlowSynchronizeToDeviceWithSize for
        /// IconSize.Unchanged.
        /// </summary>
        public static Image ToolboxTileFlowSynchronizeToDevice
        {
            get
            {
                return lazy_ToolboxTileFlowSynchronizeToDevice.Value;
            }
        }

        /// <summary>
        /// Returned for IconSize.Small, not for Unchanged, by the switch below.
        /// </summary>
        public static Image ToolboxTileFlowSynchronizeToDevice_Unscaled
        {
            get
            {
                return lazy_ToolboxTileFlowSynchronizeToDevice_Unscaled.Value;
            }
        }

        /// <summary>
        /// Returned for IconSize.Half.
        /// </summary>
        public static Image ToolboxTileFlowSynchronizeToDevice_Half
        {
            get
            {
                return lazy_ToolboxTileFlowSynchronizeToDevice_Half.Value;
            }
        }

        /// <summary>
        /// Returned for IconSize.Medium.
        /// </summary>
        public static Image ToolboxTileFlowSynchronizeToDevice_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTileFlowSynchronizeToDevice_OneAndAHalf.Value;
            }
        }

        /// <summary>
        /// Returned for IconSize.Large.
        /// </summary>
        public static Image ToolboxTileFlowSynchronizeToDevice_Double
        {
            get
            {
                return lazy_ToolboxTileFlowSynchronizeToDevice_Double.Value;
            }
        }

        /// <summary>
        /// Uses the same five-way mapping as ToolboxTileFlowSynchronizeWithSize, aimed at the
        /// SynchronizeToDevice variants: Half to _Half, Unchanged to unsuffixed, Small to
        /// _Unscaled, Medium to _OneAndAHalf and Large to _Double. Each case returns a property
        /// rather than a lazy_ field, so any change made to a getter also applies to this method.
        /// </summary>
        public static Image ToolboxTileFlowSynchronizeToDeviceWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return ToolboxTileFlowSynchronizeToDevice_Half;
                case IconSize.Unchanged:
                    return ToolboxTileFlowSynchronizeToDevice;
                case IconSize.Small:
                    return ToolboxTileFlowSynchronizeToDevice_Unscaled;
                case IconSize.Medium:
                    return ToolboxTileFlowSynchronizeToDevice_OneAndAHalf;
                case IconSize.Large:
                    return ToolboxTileFlowSynchronizeToDevice_Double;
                default:
                    // The method name is written literally in the message. When this block is
                    // copied for a new tile, the name must be edited here too, or errors will name
                    // the wrong method.
                    throw new NotSupportedException($"ToolboxTileFlowSynchronizeToDeviceWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware SynchronizeToDevice tile. It is reached only by name, because no size
        /// argument selects it.
        /// </summary>
        public static Image ToolboxTileFlowSynchronizeToDevice_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTileFlowSynchronizeToDevice_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw ValidationFeedback tile. It is one of the two family members that
        /// ToolboxTileFlowValidationFeedbackWithSize cannot return.
        /// </summary>
        public static Image ToolboxTileFlowValidationFeedback_Raw
        {
            get
            {
                return lazy_ToolboxTileFlowValidationFeedback_Raw.Value;
            }
        }

        /// <summary>
        /// Plain ValidationFeedback tile, which is the result for IconSize.Unchanged.
        /// </summary>
        public static Image ToolboxTileFlowValidationFeedback
        {
            get
            {
                return lazy_ToolboxTileFlowValidationFeedback.Value;
            }
        }

        /// <summary>
        /// Result for IconSize.Small.
        /// </summary>
        public static Image ToolboxTileFlowValidationFeedback_Unscaled
        {
            get
            {
                return lazy_ToolboxTileFlowValidationFeedback_Unscaled.Value;
            }
        }

        /// <summary>
        /// Result for IconSize.Half.
        /// </summary>
        public static Image ToolboxTileFlowValidationFeedback_Half
        {
            get
            {
                return lazy_ToolboxTileFlowValidationFeedback_Half.Value;
            }
        }

        /// <summary>
        /// Result for IconSize.Medium.
        /// </summary>
        public static Image ToolboxTileFlowValidationFeedback_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTileFlowValidationFeedback_OneAndAHalf.Value;
            }
        }

        /// <summary>
        /// Result for IconSize.Large.
        /// </summary>
        public static Image ToolboxTileFlowValidationFeedback_Double
        {
            get
            {
                return lazy_ToolboxTileFlowValidationFeedback_Double.Value;
            }
        }

        /// <summary>
        /// Selects a ValidationFeedback variant by size. For example, passing IconSize.Half returns
        /// ToolboxTileFlowValidationFeedback_Half, and passing IconSize.Small returns
        /// ToolboxTileFlowValidationFeedback_Unscaled. Any image-building failure raised by the
        /// lazy_ field surfaces through this call unchanged, because the switch catches nothing.
        /// </summary>
        public static Image ToolboxTileFlowValidationFeedbackWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return ToolboxTileFlowValidationFeedback_Half;
                case IconSize.Unchanged:
                    return ToolboxTileFlowValidationFeedback;
                case IconSize.Small:
                    return ToolboxTileFlowValidationFeedback_Unscaled;
                case IconSize.Medium:
                    return ToolboxTileFlowValidationFeedback_OneAndAHalf;
                case IconSize.Large:
                    return ToolboxTileFlowValidationFeedback_Double;
                default:
                    // Reached only by IconSize values outside the five handled cases. Adding a new
                    // size to IconSize means adding a case here, or every call with that size
                    // throws NotSupportedException.
                    throw new NotSupportedException($"ToolboxTileFlowValidationFeedbackWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware ValidationFeedback tile. It is not part of the size switch.
        /// </summary>
        public static Image ToolboxTileFlowValidationFeedback_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTileFlowValidationFeedback_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw WorkflowChangeState tile. Its name and those of its siblings repeat the same stem,
        /// and the WithSize method must use exactly that stem for each case to resolve.
        /// </summary>
        public static Image ToolboxTileFlowWorkflowMicroflowWorkflowChangeState_Raw
        {
            get
            {
                return lazy_ToolboxTileFlowWorkflowMicroflowWorkflowChangeState_Raw.Value;
            }
        }

        /// <summary>
        /// Unsuffixed WorkflowChangeState tile, which is the result for IconSize.Unchanged.
        /// </summary>
        public static Image ToolboxTileFlowWorkflowMicroflowWorkflowChangeState
        {
            get
            {
                return lazy_ToolboxTileFlowWorkflowMicroflowWorkflowChangeState.Value;
            }
        }

        /// <summary>
        /// Result for IconSize.Small.
        /// </summary>
        public static Image ToolboxTileFlowWorkflowMicroflowWorkflowChangeState_Unscaled
        {
            get
            {
                return lazy_ToolboxTileFlowWorkflowMicroflowWorkflowChangeState_Unscaled.Value;
            }
        }

        /// <summary>
        /// Result for IconSize.Half.
        /// </summary>
        public static Image ToolboxTileFlowWorkflowMicroflowWorkflowChangeState_Half
        {
            get
            {
                return lazy_ToolboxTileFlowWorkflowMicroflowWorkflowChangeState_Half.Value;
            }
        }

        /// <summary>
        /// Result for IconSize.Medium.
        /// </summary>
        public static Image ToolboxTileFlowWorkflowMicroflowWorkflowChangeState_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTileFlowWorkflowMicroflowWorkflowChangeState_OneAndAHalf.Value;
            }
        }

        /// <summary>
        /// Result for IconSize.Large.
        /// </summary>
        public static Image ToolboxTileFlowWorkflowMicroflowWorkflowChangeState_Double
        {
            get
            {
                return lazy_ToolboxTileFlowWorkflowMicroflowWorkflowChangeState_Double.Value;
            }
        }

        /// <summary>
        /// Maps a size to a WorkflowChangeState variant using the same case order as the other
        /// families. For example, IconSize.Medium goes through the Medium case and returns the
        /// _OneAndAHalf property, which in turn reads
        /// lazy_ToolboxTileFlowWorkflowMicroflowWorkflowChangeState_OneAndAHalf.
        /// </summary>
        public static Image ToolboxTileFlowWorkflowMicroflowWorkflowChangeStateWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return ToolboxTileFlowWorkflowMicroflowWorkflowChangeState_Half;
                case IconSize.Unchanged:
                    return ToolboxTileFlowWorkflowMicroflowWorkflowChangeState;
                case IconSize.Small:
                    return ToolboxTileFlowWorkflowMicroflowWorkflowChangeState_Unscaled;
                case IconSize.Medium:
                    return ToolboxTileFlowWorkflowMicroflowWorkflowChangeState_OneAndAHalf;
                case IconSize.Large:
                    return ToolboxTileFlowWorkflowMicroflowWorkflowChangeState_Double;
                default:
                    // Unhandled sizes throw instead of falling back to the unsuffixed tile, so an
                    // unexpected value fails loudly rather than drawing a wrongly sized image.
                    throw new NotSupportedException($"ToolboxTileFlowWorkflowMicroflowWorkflowChangeStateWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware WorkflowChangeState tile, available only by name.
        /// </summary>
        public static Image ToolboxTileFlowWorkflowMicroflowWorkflowChangeState_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTileFlowWorkflowMicroflowWorkflowChangeState_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw GenericFallback tile, read directly from its lazy_ field.
        /// </summary>
        public static Image ToolboxTileGenericFallback_Raw
        {
            get
            {
                return lazy_ToolboxTileGenericFallback_Raw.Value;
            }
        }

        /// <summary>
        /// Unsuffixed GenericFallback tile. The switch below returns this for IconSize.Unchanged.
        /// </summary>
        public static Image ToolboxTileGenericFallback
        {
            get
            {
                return lazy_ToolboxTileGenericFallback.Value;
            }
        }

        /// <summary>
        /// Result for IconSize.Small.
        /// </summary>
        public static Image ToolboxTileGenericFallback_Unscaled
        {
            get
            {
                return lazy_ToolboxTileGenericFallback_Unscaled.Value;
            }
        }

        /// <summary>
        /// Result for IconSize.Half.
        /// </summary>
        public static Image ToolboxTileGenericFallback_Half
        {
            get
            {
                return lazy_ToolboxTileGenericFallback_Half.Value;
            }
        }

        /// <summary>
        /// Result for IconSize.Medium.
        /// </summary>
        public static Image ToolboxTileGenericFallback_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTileGenericFallback_OneAndAHalf.Value;
            }
        }

        /// <summary>
        /// Result for IconSize.Large.
        /// </summary>
        public static Image ToolboxTileGenericFallback_Double
        {
            get
            {
                return lazy_ToolboxTileGenericFallback_Double.Value;
            }
        }

        /// <summary>
        /// Selects a GenericFallback variant by size. This method does no fallback of its own: an
        /// unknown size throws NotSupportedException rather than returning some default image.
        /// </summary>
        public static Image ToolboxTileGenericFallbackWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return ToolboxTileGenericFallback_Half;
                case IconSize.Unchanged:
                    return ToolboxTileGenericFallback;
                case IconSize.Small:
                    return ToolboxTileGenericFallback_Unscaled;
                case IconSize.Medium:
                    return ToolboxTileGenericFallback_OneAndAHalf;
                case IconSize.Large:
                    return ToolboxTileGenericFallback_Double;
                default:
                    // Message names ToolboxTileGenericFallbackWithSize and the rejected value, for
                    // example an IconSize built by casting an integer outside the enum's declared
                    // members.
                    throw new NotSupportedException($"ToolboxTileGenericFallbackWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware GenericFallback tile. The size switch never returns it.
        /// </summary>
        public static Image ToolboxTileGenericFallback_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTileGenericFallback_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw BottomMenuBar tile from its lazy_ field.
        /// </summary>
        public static Image ToolboxTilePageBottomMenuBar_Raw
        {
            get
            {
                return lazy_ToolboxTilePageBottomMenuBar_Raw.Value;
            }
        }

        /// <summary>
        /// Unsuffixed BottomMenuBar tile, which is the Unchanged result.
        /// </summary>
        public static Image ToolboxTilePageBottomMenuBar
        {
            get
            {
                return lazy_ToolboxTilePageBottomMenuBar.Value;
            }
        }

        /// <summary>
        /// Small result.
        /// </summary>
        public static Image ToolboxTilePageBottomMenuBar_Unscaled
        {
            get
            {
                return lazy_ToolboxTilePageBottomMenuBar_Unscaled.Value;
            }
        }

        /// <summary>
        /// Half result.
        /// </summary>
        public static Image ToolboxTilePageBottomMenuBar_Half
        {
            get
            {
                return lazy_ToolboxTilePageBottomMenuBar_Half.Value;
            }
        }

        /// <summary>
        /// Medium result.
        /// </summary>
        public static Image ToolboxTilePageBottomMenuBar_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTilePageBottomMenuBar_OneAndAHalf.Value;
            }
        }

        /// <summary>
        /// Large result.
        /// </summary>
        public static Image ToolboxTilePageBottomMenuBar_Double
        {
            get
            {
                return lazy_ToolboxTilePageBottomMenuBar_Double.Value;
            }
        }

        /// <summary>
        /// Maps a size to a BottomMenuBar variant with one return per case, so no case can fall
        /// through to the next. For example, IconSize.Large returns
        /// ToolboxTilePageBottomMenuBar_Double.
        /// </summary>
        public static Image ToolboxTilePageBottomMenuBarWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return ToolboxTilePageBottomMenuBar_Half;
                case IconSize.Unchanged:
                    return ToolboxTilePageBottomMenuBar;
                case IconSize.Small:
                    return ToolboxTilePageBottomMenuBar_Unscaled;
                case IconSize.Medium:
                    return ToolboxTilePageBottomMenuBar_OneAndAHalf;
                case IconSize.Large:
                    return ToolboxTilePageBottomMenuBar_Double;
                default:
                    // Throws for any size that is not one of the five matched cases.
                    throw new NotSupportedException($"ToolboxTilePageBottomMenuBarWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware BottomMenuBar tile, reached only by name.
        /// </summary>
        public static Image ToolboxTilePageBottomMenuBar_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTilePageBottomMenuBar_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw BuildingBlockFallback tile.
        /// </summary>
        public static Image ToolboxTilePageBuildingBlockFallback_Raw
        {
            get
            {
                return lazy_ToolboxTilePageBuildingBlockFallback_Raw.Value;
            }
        }

        /// <summary>
        /// Unsuffixed BuildingBlockFallback tile, which is the Unchanged result of the switch
        /// below.
        /// </summary>
        public static Image ToolboxTilePageBuildingBlockFallback
        {
            get
            {
                return lazy_ToolboxTilePageBuildingBlockFallback.Value;
            }
        }

        /// <summary>
        /// Small result.
        /// </summary>
        public static Image ToolboxTilePageBuildingBlockFallback_Unscaled
        {
            get
            {
                return lazy_ToolboxTilePageBuildingBlockFallback_Unscaled.Value;
            }
        }

        /// <summary>
        /// Half result.
        /// </summary>
        public static Image ToolboxTilePageBuildingBlockFallback_Half
        {
            get
            {
                return lazy_ToolboxTilePageBuildingBlockFallback_Half.Value;
            }
        }

        /// <summary>
        /// Medium result.
        /// </summary>
        public static Image ToolboxTilePageBuildingBlockFallback_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTilePageBuildingBlockFallback_OneAndAHalf.Value;
            }
        }

        /// <summary>
        /// Large result.
        /// </summary>
        public static Image ToolboxTilePageBuildingBlockFallback_Double
        {
            get
            {
                return lazy_ToolboxTilePageBuildingBlockFallback_Double.Value;
            }
        }

        /// <summary>
        /// Selects a BuildingBlockFallback variant. Because each case returns a property instead of
        /// reading a lazy_ field directly, renaming a lazy_ field only requires editing its getter
        /// and not this switch.
        /// </summary>
        public static Image ToolboxTilePageBuildingBlockFallbackWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return ToolboxTilePageBuildingBlockFallback_Half;
                case IconSize.Unchanged:
                    return ToolboxTilePageBuildingBlockFallback;
                case IconSize.Small:
                    return ToolboxTilePageBuildingBlockFallback_Unscaled;
                case IconSize.Medium:
                    return ToolboxTilePageBuildingBlockFallback_OneAndAHalf;
                case IconSize.Large:
                    return ToolboxTilePageBuildingBlockFallback_Double;
                default:
                    // Unhandled size; the exception message includes the value so it can be
                    // traced.
                    throw new NotSupportedException($"ToolboxTilePageBuildingBlockFallbackWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware BuildingBlockFallback tile, outside the size switch.
        /// </summary>
        public static Image ToolboxTilePageBuildingBlockFallback_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTilePageBuildingBlockFallback_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw Button tile.
        /// </summary>
        public static Image ToolboxTilePageButton_Raw
        {
            get
            {
                return lazy_ToolboxTilePageButton_Raw.Value;
            }
        }

        /// <summary>
        /// Unsuffixed Button tile, which is the Unchanged result.
        /// </summary>
        public static Image ToolboxTilePageButton
        {
            get
            {
                return lazy_ToolboxTilePageButton.Value;
            }
        }

        /// <summary>
        /// Small result.
        /// </summary>
        public static Image ToolboxTilePageButton_Unscaled
        {
            get
            {
                return lazy_ToolboxTilePageButton_Unscaled.Value;
            }
        }

        /// <summary>
        /// Half result.
        /// </summary>
        public static Image ToolboxTilePageButton_Half
        {
            get
            {
                return lazy_ToolboxTilePageButton_Half.Value;
            }
        }

        /// <summary>
        /// Medium result.
        /// </summary>
        public static Image ToolboxTilePageButton_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTilePageButton_OneAndAHalf.Value;
            }
        }

        /// <summary>
        /// Large result.
        /// </summary>
        public static Image ToolboxTilePageButton_Double
        {
            get
            {
                return lazy_ToolboxTilePageButton_Double.Value;
            }
        }

        /// <summary>
        /// Maps a size to a Button variant. For example, IconSize.Small returns
        /// ToolboxTilePageButton_Unscaled, not the unsuffixed ToolboxTilePageButton.
        /// </summary>
        public static Image ToolboxTilePageButtonWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return ToolboxTilePageButton_Half;
                case IconSize.Unchanged:
                    return ToolboxTilePageButton;
                case IconSize.Small:
                    return ToolboxTilePageButton_Unscaled;
                case IconSize.Medium:
                    return ToolboxTilePageButton_OneAndAHalf;
                case IconSize.Large:
                    return ToolboxTilePageButton_Double;
                default:
                    // Any size outside the five cases throws NotSupportedException.
                    throw new NotSupportedException($"ToolboxTilePageButtonWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware Button tile, available only by name.
        /// </summary>
        public static Image ToolboxTilePageButton_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTilePageButton_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw CallMicroflowButton tile.
        /// </summary>
        public static Image ToolboxTilePageCallMicroflowButton_Raw
        {
            get
            {
                return lazy_ToolboxTilePageCallMicroflowButton_Raw.Value;
            }
        }

        /// <summary>
        /// Unsuffixed CallMicroflowButton tile, which is the Unchanged result.
        /// </summary>
        public static Image ToolboxTilePageCallMicroflowButton
        {
            get
            {
                return lazy_ToolboxTilePageCallMicroflowButton.Value;
            }
        }

        /// <summary>
        /// Small result.
        /// </summary>
        public static Image ToolboxTilePageCallMicroflowButton_Unscaled
        {
            get
            {
                return lazy_ToolboxTilePageCallMicroflowButton_Unscaled.Value;
            }
        }

        /// <summary>
        /// Half result.
        /// </summary>
        public static Image ToolboxTilePageCallMicroflowButton_Half
        {
            get
            {
                return lazy_ToolboxTilePageCallMicroflowButton_Half.Value;
            }
        }

        /// <summary>
        /// Medium result.
        /// </summary>
        public static Image ToolboxTilePageCallMicroflowButton_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTilePageCallMicroflowButton_OneAndAHalf.Value;
            }
        }

        /// <summary>
        /// Large result.
        /// </summary>
        public static Image ToolboxTilePageCallMicroflowButton_Double
        {
            get
            {
                return lazy_ToolboxTilePageCallMicroflowButton_Double.Value;
            }
        }

        /// <summary>
        /// Selects a CallMicroflowButton variant with the shared five-case mapping. For example,
        /// IconSize.Half returns ToolboxTilePageCallMicroflowButton_Half.
        /// </summary>
        public static Image ToolboxTilePageCallMicroflowButtonWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return ToolboxTilePageCallMicroflowButton_Half;
                case IconSize.Unchanged:
                    return ToolboxTilePageCallMicroflowButton;
                case IconSize.Small:
                    return ToolboxTilePageCallMicroflowButton_Unscaled;
                case IconSize.Medium:
                    return ToolboxTilePageCallMicroflowButton_OneAndAHalf;
                case IconSize.Large:
                    return ToolboxTilePageCallMicroflowButton_Double;
                default:
                    // The message names this method and the rejected size.
                    throw new NotSupportedException($"ToolboxTilePageCallMicroflowButtonWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware CallMicroflowButton tile, not reachable through the switch.
        /// </summary>
        public static Image ToolboxTilePageCallMicroflowButton_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTilePageCallMicroflowButton_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw CallNanoflowButton tile.
        /// </summary>
        public static Image ToolboxTilePageCallNanoflowButton_Raw
        {
            get
            {
                return lazy_ToolboxTilePageCallNanoflowButton_Raw.Value;
            }
        }

        /// <summary>
        /// Unsuffixed CallNanoflowButton tile, which is the Unchanged result.
        /// </summary>
        public static Image ToolboxTilePageCallNanoflowButton
        {
            get
            {
                return lazy_ToolboxTilePageCallNanoflowButton.Value;
            }
        }

        /// <summary>
        /// Small result.
        /// </summary>
        public static Image ToolboxTilePageCallNanoflowButton_Unscaled
        {
            get
            {
                return lazy_ToolboxTilePageCallNanoflowButton_Unscaled.Value;
            }
        }

        /// <summary>
        /// Half result.
        /// </summary>
        public static Image ToolboxTilePageCallNanoflowButton_Half
        {
            get
            {
                return lazy_ToolboxTilePageCallNanoflowButton_Half.Value;
            }
        }

        /// <summary>
        /// Medium result.
        /// </summary>
        public static Image ToolboxTilePageCallNanoflowButton_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTilePageCallNanoflowButton_OneAndAHalf.Value;
            }
        }

        /// <summary>
        /// Large result.
        /// </summary>
        public static Image ToolboxTilePageCallNanoflowButton_Double
        {
            get
            {
                return lazy_ToolboxTilePageCallNanoflowButton_Double.Value;
            }
        }

        /// <summary>
        /// Maps a size to a CallNanoflowButton variant. For example, IconSize.Medium returns the
        /// _OneAndAHalf property.
        /// </summary>
        public static Image ToolboxTilePageCallNanoflowButtonWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return ToolboxTilePageCallNanoflowButton_Half;
                case IconSize.Unchanged:
                    return ToolboxTilePageCallNanoflowButton;
                case IconSize.Small:
                    return ToolboxTilePageCallNanoflowButton_Unscaled;
                case IconSize.Medium:
                    return ToolboxTilePageCallNanoflowButton_OneAndAHalf;
                case IconSize.Large:
                    return ToolboxTilePageCallNanoflowButton_Double;
                default:
                    // Thrown for sizes the switch does not list.
                    throw new NotSupportedException($"ToolboxTilePageCallNanoflowButtonWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware CallNanoflowButton tile, read by name only.
        /// </summary>
        public static Image ToolboxTilePageCallNanoflowButton_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTilePageCallNanoflowButton_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw CallWorkflowButton tile.
        /// </summary>
        public static Image ToolboxTilePageCallWorkflowButton_Raw
        {
            get
            {
                return lazy_ToolboxTilePageCallWorkflowButton_Raw.Value;
            }
        }

        /// <summary>
        /// Unsuffixed CallWorkflowButton tile, which is the Unchanged result.
        /// </summary>
        public static Image ToolboxTilePageCallWorkflowButton
        {
            get
            {
                return lazy_ToolboxTilePageCallWorkflowButton.Value;
            }
        }

        /// <summary>
        /// Small result.
        /// </summary>
        public static Image ToolboxTilePageCallWorkflowButton_Unscaled
        {
            get
            {
                return lazy_ToolboxTilePageCallWorkflowButton_Unscaled.Value;
            }
        }

        /// <summary>
        /// Half result.
        /// </summary>
        public static Image ToolboxTilePageCallWorkflowButton_Half
        {
            get
            {
                return lazy_ToolboxTilePageCallWorkflowButton_Half.Value;
            }
        }

        /// <summary>
        /// Medium result.
        /// </summary>
        public static Image ToolboxTilePageCallWorkflowButton_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTilePageCallWorkflowButton_OneAndAHalf.Value;
            }
        }

        /// <summary>
        /// Large result.
        /// </summary>
        public static Image ToolboxTilePageCallWorkflowButton_Double
        {
            get
            {
                return lazy_ToolboxTilePageCallWorkflowButton_Double.Value;
            }
        }

        /// <summary>
        /// Selects a CallWorkflowButton variant. For example, IconSize.Large returns
        /// ToolboxTilePageCallWorkflowButton_Double.
        /// </summary>
        public static Image ToolboxTilePageCallWorkflowButtonWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return ToolboxTilePageCallWorkflowButton_Half;
                case IconSize.Unchanged:
                    return ToolboxTilePageCallWorkflowButton;
                case IconSize.Small:
                    return ToolboxTilePageCallWorkflowButton_Unscaled;
                case IconSize.Medium:
                    return ToolboxTilePageCallWorkflowButton_OneAndAHalf;
                case IconSize.Large:
                    return ToolboxTilePageCallWorkflowButton_Double;
                default:
                    // Unmatched sizes end here with NotSupportedException.
                    throw new NotSupportedException($"ToolboxTilePageCallWorkflowButtonWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware CallWorkflowButton tile, outside the switch.
        /// </summary>
        public static Image ToolboxTilePageCallWorkflowButton_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTilePageCallWorkflowButton_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw CancelButton tile.
        /// </summary>
        public static Image ToolboxTilePageCancelButton_Raw
        {
            get
            {
                return lazy_ToolboxTilePageCancelButton_Raw.Value;
            }
        }

        /// <summary>
        /// Unsuffixed CancelButton tile, which is the Unchanged result.
        /// </summary>
        public static Image ToolboxTilePageCancelButton
        {
            get
            {
                return lazy_ToolboxTilePageCancelButton.Value;
            }
        }

        /// <summary>
        /// Small result.
        /// </summary>
        public static Image ToolboxTilePageCancelButton_Unscaled
        {
            get
            {
                return lazy_ToolboxTilePageCancelButton_Unscaled.Value;
            }
        }

        /// <summary>
        /// Half result.
        /// </summary>
        public static Image ToolboxTilePageCancelButton_Half
        {
            get
            {
                return lazy_ToolboxTilePageCancelButton_Half.Value;
            }
        }

        /// <summary>
        /// Medium result.
        /// </summary>
        public static Image ToolboxTilePageCancelButton_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTilePageCancelButton_OneAndAHalf.Value;
            }
        }

        /// <summary>
        /// Large result.
        /// </summary>
        public static Image ToolboxTilePageCancelButton_Double
        {
            get
            {
                return lazy_ToolboxTilePageCancelButton_Double.Value;
            }
        }

        /// <summary>
        /// Maps a size to a CancelButton variant using the same case order as the other families.
        /// </summary>
        public static Image ToolboxTilePageCancelButtonWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return ToolboxTilePageCancelButton_Half;
                case IconSize.Unchanged:
                    return ToolboxTilePageCancelButton;
                case IconSize.Small:
                    return ToolboxTilePageCancelButton_Unscaled;
                case IconSize.Medium:
                    return ToolboxTilePageCancelButton_OneAndAHalf;
                case IconSize.Large:
                    return ToolboxTilePageCancelButton_Double;
                default:
                    // The message names this method and the unsupported size.
                    throw new NotSupportedException($"ToolboxTilePageCancelButtonWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware CancelButton tile, read by name only.
        /// </summary>
        public static Image ToolboxTilePageCancelButton_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTilePageCancelButton_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw CheckBox tile.
        /// </summary>
        public static Image ToolboxTilePageCheckBox_Raw
        {
            get
            {
                return lazy_ToolboxTilePageCheckBox_Raw.Value;
            }
        }

        /// <summary>
        /// Unsuffixed CheckBox tile, which is the Unchanged result.
        /// </summary>
        public static Image ToolboxTilePageCheckBox
        {
            get
            {
                return lazy_ToolboxTilePageCheckBox.Value;
            }
        }

        /// <summary>
        /// Small result.
        /// </summary>
        public static Image ToolboxTilePageCheckBox_Unscaled
        {
            get
            {
                return lazy_ToolboxTilePageCheckBox_Unscaled.Value;
            }
        }

        /// <summary>
        /// Half result.
        /// </summary>
        public static Image ToolboxTilePageCheckBox_Half
        {
            get
            {
                return lazy_ToolboxTilePageCheckBox_Half.Value;
            }
        }

        /// <summary>
        /// Medium result.
        /// </summary>
        public static Image ToolboxTilePageCheckBox_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTilePageCheckBox_OneAndAHalf.Value;
            }
        }

        /// <summary>
        /// Large result.
        /// </summary>
        public static Image ToolboxTilePageCheckBox_Double
        {
            get
            {
                return lazy_ToolboxTilePageCheckBox_Double.Value;
            }
        }

        /// <summary>
        /// Selects a CheckBox variant. For example, IconSize.Half returns
        /// ToolboxTilePageCheckBox_Half and IconSize.Unchanged returns ToolboxTilePageCheckBox.
        /// </summary>
        public static Image ToolboxTilePageCheckBoxWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return ToolboxTilePageCheckBox_Half;
                case IconSize.Unchanged:
                    return ToolboxTilePageCheckBox;
                case IconSize.Small:
                    return ToolboxTilePageCheckBox_Unscaled;
                case IconSize.Medium:
                    return ToolboxTilePageCheckBox_OneAndAHalf;
                case IconSize.Large:
                    return ToolboxTilePageCheckBox_Double;
                default:
                    // Any other size throws NotSupportedException.
                    throw new NotSupportedException($"ToolboxTilePageCheckBoxWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware CheckBox tile, outside the switch.
        /// </summary>
        public static Image ToolboxTilePageCheckBox_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTilePageCheckBox_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw ClosePageButton tile.
        /// </summary>
        public static Image ToolboxTilePageClosePageButton_Raw
        {
            get
            {
                return lazy_ToolboxTilePageClosePageButton_Raw.Value;
            }
        }

        /// <summary>
        /// Unsuffixed ClosePageButton tile, which is the Unchanged result.
        /// </summary>
        public static Image ToolboxTilePageClosePageButton
        {
            get
            {
                return lazy_ToolboxTilePageClosePageButton.Value;
            }
        }

        /// <summary>
        /// Small result.
        /// </summary>
        public static Image ToolboxTilePageClosePageButton_Unscaled
        {
            get
            {
                return lazy_ToolboxTilePageClosePageButton_Unscaled.Value;
            }
        }

        /// <summary>
        /// Half result.
        /// </summary>
        public static Image ToolboxTilePageClosePageButton_Half
        {
            get
            {
                return lazy_ToolboxTilePageClosePageButton_Half.Value;
            }
        }

        /// <summary>
        /// Medium result.
        /// </summary>
        public static Image ToolboxTilePageClosePageButton_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTilePageClosePageButton_OneAndAHalf.Value;
            }
        }

        /// <summary>
        /// Large result.
        /// </summary>
        public static Image ToolboxTilePageClosePageButton_Double
        {
            get
            {
                return lazy_ToolboxTilePageClosePageButton_Double.Value;
            }
        }

        /// <summary>
        /// Maps a size to a ClosePageButton variant with the shared five-case mapping.
        /// </summary>
        public static Image ToolboxTilePageClosePageButtonWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return ToolboxTilePageClosePageButton_Half;
                case IconSize.Unchanged:
                    return ToolboxTilePageClosePageButton;
                case IconSize.Small:
                    return ToolboxTilePageClosePageButton_Unscaled;
                case IconSize.Medium:
                    return ToolboxTilePageClosePageButton_OneAndAHalf;
                case IconSize.Large:
                    return ToolboxTilePageClosePageButton_Double;
                default:
                    // Unsupported sizes throw, and the message names this method.
                    throw new NotSupportedException($"ToolboxTilePageClosePageButtonWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware ClosePageButton tile, reached by name only.
        /// </summary>
        public static Image ToolboxTilePageClosePageButton_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTilePageClosePageButton_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw CompleteUserTaskButton tile.
        /// </summary>
        public static Image ToolboxTilePageCompleteUserTaskButton_Raw
        {
            get
            {
                return lazy_ToolboxTilePageCompleteUserTaskButton_Raw.Value;
            }
        }

        /// <summary>
        /// Unsuffixed CompleteUserTaskButton tile, which is the Unchanged result.
        /// </summary>
        public static Image ToolboxTilePageCompleteUserTaskButton
        {
            get
            {
                return lazy_ToolboxTilePageCompleteUserTaskButton.Value;
            }
        }

        /// <summary>
        /// Small result.
        /// </summary>
        public static Image ToolboxTilePageCompleteUserTaskButton_Unscaled
        {
            get
            {
                return lazy_ToolboxTilePageCompleteUserTaskButton_Unscaled.Value;
            }
        }

        /// <summary>
        /// Half result.
        /// </summary>
        public static Image ToolboxTilePageCompleteUserTaskButton_Half
        {
            get
            {
                return lazy_ToolboxTilePageCompleteUserTaskButton_Half.Value;
            }
        }

        /// <summary>
        /// Medium result.
        /// </summary>
        public static Image ToolboxTilePageCompleteUserTaskButton_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTilePageCompleteUserTaskButton_OneAndAHalf.Value;
            }
        }

        /// <summary>
        /// Large result.
        /// </summary>
        public static Image ToolboxTilePageCompleteUserTaskButton_Double
        {
            get
            {
                return lazy_ToolboxTilePageCompleteUserTaskButton_Double.Value;
            }
        }

        /// <summary>
        /// Selects a CompleteUserTaskButton variant. For example, IconSize.Small returns the
        /// _Unscaled property.
        /// </summary>
        public static Image ToolboxTilePageCompleteUserTaskButtonWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return ToolboxTilePageCompleteUserTaskButton_Half;
                case IconSize.Unchanged:
                    return ToolboxTilePageCompleteUserTaskButton;
                case IconSize.Small:
                    return ToolboxTilePageCompleteUserTaskButton_Unscaled;
                case IconSize.Medium:
                    return ToolboxTilePageCompleteUserTaskButton_OneAndAHalf;
                case IconSize.Large:
                    return ToolboxTilePageCompleteUserTaskButton_Double;
                default:
                    // Unmatched sizes throw NotSupportedException.
                    throw new NotSupportedException($"ToolboxTilePageCompleteUserTaskButtonWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware CompleteUserTaskButton tile, not returned by the switch.
        /// </summary>
        public static Image ToolboxTilePageCompleteUserTaskButton_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTilePageCompleteUserTaskButton_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw Container tile.
        /// </summary>
        public static Image ToolboxTilePageContainer_Raw
        {
            get
            {
                return lazy_ToolboxTilePageContainer_Raw.Value;
            }
        }

        /// <summary>
        /// Unsuffixed Container tile, which is the Unchanged result.
        /// </summary>
        public static Image ToolboxTilePageContainer
        {
            get
            {
                return lazy_ToolboxTilePageContainer.Value;
            }
        }

        /// <summary>
        /// Small result.
        /// </summary>
        public static Image ToolboxTilePageContainer_Unscaled
        {
            get
            {
                return lazy_ToolboxTilePageContainer_Unscaled.Value;
            }
        }

        /// <summary>
        /// Half result.
        /// </summary>
        public static Image ToolboxTilePageContainer_Half
        {
            get
            {
                return lazy_ToolboxTilePageContainer_Half.Value;
            }
        }

        /// <summary>
        /// Medium result.
        /// </summary>
        public static Image ToolboxTilePageContainer_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTilePageContainer_OneAndAHalf.Value;
            }
        }

        /// <summary>
        /// Large result.
        /// </summary>
        public static Image ToolboxTilePageContainer_Double
        {
            get
            {
                return lazy_ToolboxTilePageContainer_Double.Value;
            }
        }

        /// <summary>
        /// Maps a size to a Container variant. For example, IconSize.Medium returns
        /// ToolboxTilePageContainer_OneAndAHalf.
        /// </summary>
        public static Image ToolboxTilePageContainerWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return ToolboxTilePageContainer_Half;
                case IconSize.Unchanged:
                    return ToolboxTilePageContainer;
                case IconSize.Small:
                    return ToolboxTilePageContainer_Unscaled;
                case IconSize.Medium:
                    return ToolboxTilePageContainer_OneAndAHalf;
                case IconSize.Large:
                    return ToolboxTilePageContainer_Double;
                default:
                    // Any size outside the five cases throws.
                    throw new NotSupportedException($"ToolboxTilePageContainerWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware Container tile, read by name only.
        /// </summary>
        public static Image ToolboxTilePageContainer_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTilePageContainer_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw CreateButton tile, taken from its lazy_ field like the other _Raw getters.
        /// </summary>
        public static Image ToolboxTilePageCreateButton_Raw
        {
            get
            {
                return lazy_ToolboxTilePageCreateButton_Raw.Value;
            }
        }

        /// <summary>
        /// Unsuffixed CreateButton tile; as with every getter in this region, it only forwards the
        /// Value of its lazy_ field.
        /// </summary>
        public static Image ToolboxTilePageCreateButton
        {
            get
            {
                return lazy_ToolboxTilePageCreateButton.Value;
            }
        }
        #endregion
    }
}

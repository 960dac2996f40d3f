/*
 * Publishes, per modeler icon, static Image properties that each return the Value of a same-named
 * lazy_ field: a _Raw form, an unsuffixed form, _Unscaled, _Half, _OneAndAHalf, _Double and
 * _DarkModeAware. Each icon's WithSize method switches on IconSize and returns one of five of
 * those properties, so a caller holding a size value need not pick the property by name. No switch
 * case returns the _Raw or _DarkModeAware form; those are read directly. The properties keep no
 * state of their own, so when an image is built and whether it is reused is settled by the field.
 * Sizes a switch does not list throw NotSupportedException.
 */
using System;
using System.Drawing;

namespace Zenranix.Modeler.Theming
{
    /// <summary>
    /// Defines all icons that are used in the modeler 
    /// </summary>
    public partial class Icons
    {
        /// <summary>
        /// Dark-mode-aware form of the Validated icon; like every property here it returns its
        /// field's Value on each read, and no WithSize switch returns it.
        /// </summary>
        public static Image Validated_DarkModeAware => lazy_Validated_DarkModeAware.Value;
        
        /// <summary>
        /// ValidatedService group: _Raw is reachable only by this name, while the unsuffixed,
        /// _Unscaled, _Half, _OneAndAHalf and _Double properties below are the five that
        /// ValidatedServiceWithSize chooses among.
        /// </summary>
        public static Image ValidatedService_Raw => lazy_ValidatedService_Raw.Value;
        public static Image ValidatedService => lazy_ValidatedService.Value;
        public static Image ValidatedService_Unscaled => lazy_ValidatedService_Unscaled.Value;
        public static Image ValidatedService_Half => lazy_ValidatedService_Half.Value;
        public static Image ValidatedService_OneAndAHalf => lazy_ValidatedService_OneAndAHalf.Value;
        public static Image ValidatedService_Double => lazy_ValidatedService_Double.Value;

        /// <summary>
        /// Maps a size to a property in this group; IconSize.Normal goes to the unsuffixed
        /// ValidatedService, not to a _Normal property, and IconSize.Unscaled goes to
        /// ValidatedService_Unscaled, so Normal and Unscaled yield different properties. The result
        /// is whatever that property returns; the method adds no null check and no caching.
        /// </summary>
        public static Image ValidatedServiceWithSize(IconSize iconSize)
        {
            switch (iconSize) {
                case IconSize.Half: return ValidatedService_Half;
                case IconSize.Normal: return ValidatedService;
                case IconSize.Unscaled: return ValidatedService_Unscaled;
                case IconSize.OneAndAHalf: return ValidatedService_OneAndAHalf;
                case IconSize.Double: return ValidatedService_Double;
                default:
                    // Reached for any IconSize value outside the five listed cases, for example
                    // one cast from an integer; nameof keeps the method name in the message
                    // correct if the method is renamed.
                    throw new NotSupportedException($"{nameof(ValidatedServiceWithSize)} does not support size {iconSize}");
            }
        }
        
        /// <summary>
        /// Not covered by ValidatedServiceWithSize; callers wanting the dark-mode-aware form must
        /// read this property by name.
        /// </summary>
        public static Image ValidatedService_DarkModeAware => lazy_ValidatedService_DarkModeAware.Value;
        
        /// <summary>
        /// ValidationFeedbackAction group, same seven-property shape as ValidatedService, each
        /// property forwarding to its own lazy_ field.
        /// </summary>
        public static Image ValidationFeedbackAction_Raw => lazy_ValidationFeedbackAction_Raw.Value;
        public static Image ValidationFeedbackAction => lazy_ValidationFeedbackAction.Value;
        public static Image ValidationFeedbackAction_Unscaled => lazy_ValidationFeedbackAction_Unscaled.Value;
        public static Image ValidationFeedbackAction_Half => lazy_ValidationFeedbackAction_Half.Value;
        public static Image ValidationFeedbackAction_OneAndAHalf => lazy_ValidationFeedbackAction_OneAndAHalf.Value;
        public static Image ValidationFeedbackAction_Double => lazy_ValidationFeedbackAction_Double.Value;

        /// <summary>
        /// Worked case: IconSize.Half returns ValidationFeedbackAction_Half and IconSize.Double
        /// returns ValidationFeedbackAction_Double. Case order does not matter, because each case
        /// matches one constant and returns at once with no fall-through.
        /// </summary>
        public static Image ValidationFeedbackActionWithSize(IconSize iconSize)
        {
            switch (iconSize) {
                case IconSize.Half: return ValidationFeedbackAction_Half;
                case IconSize.Normal: return ValidationFeedbackAction;
                case IconSize.Unscaled: return ValidationFeedbackAction_Unscaled;
                case IconSize.OneAndAHalf: return ValidationFeedbackAction_OneAndAHalf;
                case IconSize.Double: return ValidationFeedbackAction_Double;
                default:
                    // If the value passed is not a named IconSize member, say 7 cast to IconSize,
                    // enum formatting prints the number, giving a message such as
                    // "ValidationFeedbackActionWithSize does not support size 7".
                    throw new NotSupportedException($"{nameof(ValidationFeedbackActionWithSize)} does not support size {iconSize}");
            }
        }
        
        /// <summary>
        /// Dark-mode-aware ValidationFeedbackAction, read only by name.
        /// </summary>
        public static Image ValidationFeedbackAction_DarkModeAware => lazy_ValidationFeedbackAction_DarkModeAware.Value;
        
        /// <summary>
        /// ValidationMessageWidget group; each property itself reads only its own field, so asking
        /// for one size does not read the fields behind the other sizes.
        /// </summary>
        public static Image ValidationMessageWidget_Raw => lazy_ValidationMessageWidget_Raw.Value;
        public static Image ValidationMessageWidget => lazy_ValidationMessageWidget.Value;
        public static Image ValidationMessageWidget_Unscaled => lazy_ValidationMessageWidget_Unscaled.Value;
        public static Image ValidationMessageWidget_Half => lazy_ValidationMessageWidget_Half.Value;
        public static Image ValidationMessageWidget_OneAndAHalf => lazy_ValidationMessageWidget_OneAndAHalf.Value;
        public static Image ValidationMessageWidget_Double => lazy_ValidationMessageWidget_Double.Value;

        /// <summary>
        /// Same five-way mapping as the sibling WithSize methods; a new IconSize member needs a new
        /// case here and in every sibling, or that size lands in the default branch and throws.
        /// </summary>
        public static Image ValidationMessageWidgetWithSize(IconSize iconSize)
        {
            switch (iconSize) {
                case IconSize.Half: return ValidationMessageWidget_Half;
                case IconSize.Normal: return ValidationMessageWidget;
                case IconSize.Unscaled: return ValidationMessageWidget_Unscaled;
                case IconSize.OneAndAHalf: return ValidationMessageWidget_OneAndAHalf;
                case IconSize.Double: return ValidationMessageWidget_Double;
                default:
                    throw new NotSupportedException($"{nameof(ValidationMessageWidgetWithSize)} does not support size {iconSize}");
            }
        }
        
        /// <summary>
        /// Dark-mode-aware ValidationMessageWidget, outside the WithSize mapping.
        /// </summary>
        public static Image ValidationMessageWidget_DarkModeAware => lazy_ValidationMessageWidget_DarkModeAware.Value;
        
        /// <summary>
        /// VariableChange group: seven properties, each a one-line forward to the field whose name
        /// is the property name prefixed with lazy_.
        /// </summary>
        public static Image VariableChange_Raw => lazy_VariableChange_Raw.Value;
        public static Image VariableChange => lazy_VariableChange.Value;
        public static Image VariableChange_Unscaled => lazy_VariableChange_Unscaled.Value;
        public static Image VariableChange_Half => lazy_VariableChange_Half.Value;
        public static Image VariableChange_OneAndAHalf => lazy_VariableChange_OneAndAHalf.Value;
        public static Image VariableChange_Double => lazy_VariableChange_Double.Value;

        /// <summary>
        /// Returns VariableChange for Normal and VariableChange_OneAndAHalf for OneAndAHalf; every
        /// other listed size likewise returns the property whose suffix matches the enum member's
        /// name.
        /// </summary>
        public static Image VariableChangeWithSize(IconSize iconSize)
        {
            switch (iconSize) {
                case IconSize.Half: return VariableChange_Half;
                case IconSize.Normal: return VariableChange;
                case IconSize.Unscaled: return VariableChange_Unscaled;
                case IconSize.OneAndAHalf: return VariableChange_OneAndAHalf;
                case IconSize.Double: return VariableChange_Double;
                default:
                    // The message names VariableChangeWithSize and the rejected size, so a log
                    // line points straight at the method whose switch lacks the case.
                    throw new NotSupportedException($"{nameof(VariableChangeWithSize)} does not support size {iconSize}");
            }
        }
        
        /// <summary>
        /// Dark-mode-aware VariableChange; no switch case selects it.
        /// </summary>
        public static Image VariableChange_DarkModeAware => lazy_VariableChange_DarkModeAware.Value;
        
        /// <summary>
        /// VariableCreate group; the property names here are the ones VariableCreateWithSize
        /// returns, so renaming one means updating its case too.
        /// </summary>
        public static Image VariableCreate_Raw => lazy_VariableCreate_Raw.Value;
        public static Image VariableCreate => lazy_VariableCreate.Value;
        public static Image VariableCreate_Unscaled => lazy_VariableCreate_Unscaled.Value;
        public static Image VariableCreate_Half => lazy_VariableCreate_Half.Value;
        public static Image VariableCreate_OneAndAHalf => lazy_VariableCreate_OneAndAHalf.Value;
        public static Image VariableCreate_Double => lazy_VariableCreate_Double.Value;

        /// <summary>
        /// Five listed sizes, five distinct properties: Half, Normal, Unscaled, OneAndAHalf and
        /// Double map to VariableCreate_Half, VariableCreate, VariableCreate_Unscaled,
        /// VariableCreate_OneAndAHalf and VariableCreate_Double.
        /// </summary>
        public static Image VariableCreateWithSize(IconSize iconSize)
        {
            switch (iconSize) {
                case IconSize.Half: return VariableCreate_Half;
                case IconSize.Normal: return VariableCreate;
                case IconSize.Unscaled: return VariableCreate_Unscaled;
                case IconSize.OneAndAHalf: return VariableCreate_OneAndAHalf;
                case IconSize.Double: return VariableCreate_Double;
                default:
                    throw new NotSupportedException($"{nameof(VariableCreateWithSize)} does not support size {iconSize}");
            }
        }
        
        /// <summary>
        /// Dark-mode-aware VariableCreate, reached only through this name.
        /// </summary>
        public static Image VariableCreate_DarkModeAware => lazy_VariableCreate_DarkModeAware.Value;
        
        /// <summary>
        /// VerticalFlow group, same layout: _Raw first, then the unsuffixed form and its four
        /// suffixed sizes.
        /// </summary>
        public static Image VerticalFlow_Raw => lazy_VerticalFlow_Raw.Value;
        public static Image VerticalFlow => lazy_VerticalFlow.Value;
        public static Image VerticalFlow_Unscaled => lazy_VerticalFlow_Unscaled.Value;
        public static Image VerticalFlow_Half => lazy_VerticalFlow_Half.Value;
        public static Image VerticalFlow_OneAndAHalf => lazy_VerticalFlow_OneAndAHalf.Value;
        public static Image VerticalFlow_Double => lazy_VerticalFlow_Double.Value;

        /// <summary>
        /// Because the method only returns a property, a call such as
        /// VerticalFlowWithSize(IconSize.Normal) gives the same result as reading VerticalFlow
        /// directly.
        /// </summary>
        public static Image VerticalFlowWithSize(IconSize iconSize)
        {
            switch (iconSize) {
                case IconSize.Half: return VerticalFlow_Half;
                case IconSize.Normal: return VerticalFlow;
                case IconSize.Unscaled: return VerticalFlow_Unscaled;
                case IconSize.OneAndAHalf: return VerticalFlow_OneAndAHalf;
                case IconSize.Double: return VerticalFlow_Double;
                default:
                    // Thrown rather than falling back to the unsuffixed image, so an unlisted size
                    // surfaces as an exception instead of a silently different icon.
                    throw new NotSupportedException($"{nameof(VerticalFlowWithSize)} does not support size {iconSize}");
            }
        }
        
        /// <summary>
        /// Dark-mode-aware VerticalFlow; read directly, as the switch above does not return it.
        /// </summary>
        public static Image VerticalFlow_DarkModeAware => lazy_VerticalFlow_DarkModeAware.Value;
        
        /// <summary>
        /// Video group; each getter reads its field's Value on every access rather than storing the
        /// image in the property.
        /// </summary>
        public static Image Video_Raw => lazy_Video_Raw.Value;
        public static Image Video => lazy_Video.Value;
        public static Image Video_Unscaled => lazy_Video_Unscaled.Value;
        public static Image Video_Half => lazy_Video_Half.Value;
        public static Image Video_OneAndAHalf => lazy_Video_OneAndAHalf.Value;
        public static Image Video_Double => lazy_Video_Double.Value;

        /// <summary>
        /// Worked case: VideoWithSize(IconSize.Unscaled) returns Video_Unscaled, which reads
        /// lazy_Video_Unscaled.Value.
        /// </summary>
        public static Image VideoWithSize(IconSize iconSize)
        {
            switch (iconSize) {
                case IconSize.Half: return Video_Half;
                case IconSize.Normal: return Video;
                case IconSize.Unscaled: return Video_Unscaled;
                case IconSize.OneAndAHalf: return Video_OneAndAHalf;
                case IconSize.Double: return Video_Double;
                default:
                    // Same default as the siblings: any value outside the five cases throws
                    // NotSupportedException naming VideoWithSize.
                    throw new NotSupportedException($"{nameof(VideoWithSize)} does not support size {iconSize}");
            }
        }
        
        /// <summary>
        /// Dark-mode-aware Video, outside the size mapping.
        /// </summary>
        public static Image Video_DarkModeAware => lazy_Video_DarkModeAware.Value;
        
        /// <summary>
        /// Warning_32 group; the _32 is part of the icon name, so the suffixes _Raw, _Unscaled,
        /// _Half, _OneAndAHalf, _Double and _DarkModeAware are appended after it.
        /// </summary>
        public static Image Warning_32_Raw => lazy_Warning_32_Raw.Value;
        public static Image Warning_32 => lazy_Warning_32.Value;
        public static Image Warning_32_Unscaled => lazy_Warning_32_Unscaled.Value;
        public static Image Warning_32_Half => lazy_Warning_32_Half.Value;
        public static Image Warning_32_OneAndAHalf => lazy_Warning_32_OneAndAHalf.Value;
        public static Image Warning_32_Double => lazy_Warning_32_Double.Value;

        /// <summary>
        /// Method name is Warning_32 plus WithSize, matching the pattern used for every other icon;
        /// Normal maps to Warning_32 itself.
        /// </summary>
        public static Image Warning_32WithSize(IconSize iconSize)
        {
            switch (iconSize) {
                case IconSize.Half: return Warning_32_Half;
                case IconSize.Normal: return Warning_32;
                case IconSize.Unscaled: return Warning_32_Unscaled;
                case IconSize.OneAndAHalf: return Warning_32_OneAndAHalf;
                case IconSize.Double: return Warning_32_Double;
                default:
                    // nameof yields "Warning_32WithSize", so the message keeps the underscore from
                    // the icon name.
                    throw new NotSupportedException($"{nameof(Warning_32WithSize)} does not support size {iconSize}");
            }
        }
        
        /// <summary>
        /// Dark-mode-aware Warning_32, read only by name.
        /// </summary>
        public static Image Warning_32_DarkModeAware => lazy_Warning_32_DarkModeAware.Value;
        
        /// <summary>
        /// Warning group, separate from Warning_32: each property reads its own lazy_Warning field,
        /// not the Warning_32 fields.
        /// </summary>
        public static Image Warning_Raw => lazy_Warning_Raw.Value;
        public static Image Warning => lazy_Warning.Value;
        public static Image Warning_Unscaled => lazy_Warning_Unscaled.Value;
        public static Image Warning_Half => lazy_Warning_Half.Value;
        public static Image Warning_OneAndAHalf => lazy_Warning_OneAndAHalf.Value;
        public static Image Warning_Double => lazy_Warning_Double.Value;

        /// <summary>
        /// Returns only Warning properties; WarningWithSize never returns a Warning_32 image.
        /// </summary>
        public static Image WarningWithSize(IconSize iconSize)
        {
            switch (iconSize) {
                case IconSize.Half: return Warning_Half;
                case IconSize.Normal: return Warning;
                case IconSize.Unscaled: return Warning_Unscaled;
                case IconSize.OneAndAHalf: return Warning_OneAndAHalf;
                case IconSize.Double: return Warning_Double;
                default:
                    throw new NotSupportedException($"{nameof(WarningWithSize)} does not support size {iconSize}");
            }
        }
        
        /// <summary>
        /// Dark-mode-aware Warning; the switch above does not cover it.
        /// </summary>
        public static Image Warning_DarkModeAware => lazy_Warning_DarkModeAware.Value;
        
        /// <summary>
        /// WarningSuppression group, seven forwarding properties in the usual order.
        /// </summary>
        public static Image WarningSuppression_Raw => lazy_WarningSuppression_Raw.Value;
        public static Image WarningSuppression => lazy_WarningSuppression.Value;
        public static Image WarningSuppression_Unscaled => lazy_WarningSuppression_Unscaled.Value;
        public static Image WarningSuppression_Half => lazy_WarningSuppression_Half.Value;
        public static Image WarningSuppression_OneAndAHalf => lazy_WarningSuppression_OneAndAHalf.Value;
        public static Image WarningSuppression_Double => lazy_WarningSuppression_Double.Value;

        /// <summary>
        /// Each listed case returns immediately, so exactly one property getter runs per call and
        /// only its field is read.
        /// </summary>
        public static Image WarningSuppressionWithSize(IconSize iconSize)
        {
            switch (iconSize) {
                case IconSize.Half: return WarningSuppression_Half;
                case IconSize.Normal: return WarningSuppression;
                case IconSize.Unscaled: return WarningSuppression_Unscaled;
                case IconSize.OneAndAHalf: return WarningSuppression_OneAndAHalf;
                case IconSize.Double: return WarningSuppression_Double;
                default:
                    throw new NotSupportedException($"{nameof(WarningSuppressionWithSize)} does not support size {iconSize}");
            }
        }
        
        /// <summary>
        /// Dark-mode-aware WarningSuppression, reached only by this name.
        /// </summary>
        public static Image WarningSuppression_DarkModeAware => lazy_WarningSuppression_DarkModeAware.Value;
        
        /// <summary>
        /// Web group; Web, WebReady and WebX each have their own fields, so the shared prefix does
        /// not link their images.
        /// </summary>
        public static Image Web_Raw => lazy_Web_Raw.Value;
        public static Image Web => lazy_Web.Value;
        public static Image Web_Unscaled => lazy_Web_Unscaled.Value;
        public static Image Web_Half => lazy_Web_Half.Value;
        public static Image Web_OneAndAHalf => lazy_Web_OneAndAHalf.Value;
        public static Image Web_Double => lazy_Web_Double.Value;

        /// <summary>
        /// Maps the five listed sizes to the Web properties; for example IconSize.OneAndAHalf
        /// returns Web_OneAndAHalf.
        /// </summary>
        public static Image WebWithSize(IconSize iconSize)
        {
            switch (iconSize) {
                case IconSize.Half: return Web_Half;
                case IconSize.Normal: return Web;
                case IconSize.Unscaled: return Web_Unscaled;
                case IconSize.OneAndAHalf: return Web_OneAndAHalf;
                case IconSize.Double: return Web_Double;
                default:
                    throw new NotSupportedException($"{nameof(WebWithSize)} does not support size {iconSize}");
            }
        }
        
        /// <summary>
        /// Dark-mode-aware Web; read directly.
        /// </summary>
        public static Image Web_DarkModeAware => lazy_Web_DarkModeAware.Value;
        
        /// <summary>
        /// WebReady group, same seven-property layout as Web.
        /// </summary>
        public static Image WebReady_Raw => lazy_WebReady_Raw.Value;
        public static Image WebReady => lazy_WebReady.Value;
        public static Image WebReady_Unscaled => lazy_WebReady_Unscaled.Value;
        public static Image WebReady_Half => lazy_WebReady_Half.Value;
        public static Image WebReady_OneAndAHalf => lazy_WebReady_OneAndAHalf.Value;
        public static Image WebReady_Double => lazy_WebReady_Double.Value;

        /// <summary>
        /// Normal returns the unsuffixed WebReady; Unscaled returns WebReady_Unscaled, a different
        /// property.
        /// </summary>
        public static Image WebReadyWithSize(IconSize iconSize)
        {
            switch (iconSize) {
                case IconSize.Half: return WebReady_Half;
                case IconSize.Normal: return WebReady;
                case IconSize.Unscaled: return WebReady_Unscaled;
                case IconSize.OneAndAHalf: return WebReady_OneAndAHalf;
                case IconSize.Double: return WebReady_Double;
                default:
                    throw new NotSupportedException($"{nameof(WebReadyWithSize)} does not support size {iconSize}");
            }
        }
        
        /// <summary>
        /// Dark-mode-aware WebReady, not returned by any switch.
        /// </summary>
        public static Image WebReady_DarkModeAware => lazy_WebReady_DarkModeAware.Value;
        
        /// <summary>
        /// WebServiceOneWay group; its properties read the lazy_WebServiceOneWay fields, separate
        /// from those of WebServiceTwoWay.
        /// </summary>
        public static Image WebServiceOneWay_Raw => lazy_WebServiceOneWay_Raw.Value;
        public static Image WebServiceOneWay => lazy_WebServiceOneWay.Value;
        public static Image WebServiceOneWay_Unscaled => lazy_WebServiceOneWay_Unscaled.Value;
        public static Image WebServiceOneWay_Half => lazy_WebServiceOneWay_Half.Value;
        public static Image WebServiceOneWay_OneAndAHalf => lazy_WebServiceOneWay_OneAndAHalf.Value;
        public static Image WebServiceOneWay_Double => lazy_WebServiceOneWay_Double.Value;

        /// <summary>
        /// A call with IconSize.Half returns WebServiceOneWay_Half, never the two-way form.
        /// </summary>
        public static Image WebServiceOneWayWithSize(IconSize iconSize)
        {
            switch (iconSize) {
                case IconSize.Half: return WebServiceOneWay_Half;
                case IconSize.Normal: return WebServiceOneWay;
                case IconSize.Unscaled: return WebServiceOneWay_Unscaled;
                case IconSize.OneAndAHalf: return WebServiceOneWay_OneAndAHalf;
                case IconSize.Double: return WebServiceOneWay_Double;
                default:
                    // Unlisted sizes throw here just as in every sibling; there is no shared
                    // lookup table, so each method must be kept in step by hand.
                    throw new NotSupportedException($"{nameof(WebServiceOneWayWithSize)} does not support size {iconSize}");
            }
        }
        
        /// <summary>
        /// Dark-mode-aware WebServiceOneWay, read only by name.
        /// </summary>
        public static Image WebServiceOneWay_DarkModeAware => lazy_WebServiceOneWay_DarkModeAware.Value;
        
        /// <summary>
        /// WebServices group, seven forwarding properties.
        /// </summary>
        public static Image WebServices_Raw => lazy_WebServices_Raw.Value;
        public static Image WebServices => lazy_WebServices.Value;
        public static Image WebServices_Unscaled => lazy_WebServices_Unscaled.Value;
        public static Image WebServices_Half => lazy_WebServices_Half.Value;
        public static Image WebServices_OneAndAHalf => lazy_WebServices_OneAndAHalf.Value;
        public static Image WebServices_Double => lazy_WebServices_Double.Value;

        /// <summary>
        /// Same five-case mapping; a size mapped here but missing from a sibling would make the two
        /// behave differently for that size.
        /// </summary>
        public static Image WebServicesWithSize(IconSize iconSize)
        {
            switch (iconSize) {
                case IconSize.Half: return WebServices_Half;
                case IconSize.Normal: return WebServices;
                case IconSize.Unscaled: return WebServices_Unscaled;
                case IconSize.OneAndAHalf: return WebServices_OneAndAHalf;
                case IconSize.Double: return WebServices_Double;
                default:
                    throw new NotSupportedException($"{nameof(WebServicesWithSize)} does not support size {iconSize}");
            }
        }
        
        /// <summary>
        /// Dark-mode-aware WebServices; outside the WithSize mapping.
        /// </summary>
        public static Image WebServices_DarkModeAware => lazy_WebServices_DarkModeAware.Value;
        
        /// <summary>
        /// WebServiceTwoWay group, counterpart to the one-way group, reading its own fields.
        /// </summary>
        public static Image WebServiceTwoWay_Raw => lazy_WebServiceTwoWay_Raw.Value;
        public static Image WebServiceTwoWay => lazy_WebServiceTwoWay.Value;
        public static Image WebServiceTwoWay_Unscaled => lazy_WebServiceTwoWay_Unscaled.Value;
        public static Image WebServiceTwoWay_Half => lazy_WebServiceTwoWay_Half.Value;
        public static Image WebServiceTwoWay_OneAndAHalf => lazy_WebServiceTwoWay_OneAndAHalf.Value;
        public static Image WebServiceTwoWay_Double => lazy_WebServiceTwoWay_Double.Value;

        /// <summary>
        /// IconSize.Double returns WebServiceTwoWay_Double; the other four listed sizes map by
        /// matching suffix.
        /// </summary>
        public static Image WebServiceTwoWayWithSize(IconSize iconSize)
        {
            switch (iconSize) {
                case IconSize.Half: return WebServiceTwoWay_Half;
                case IconSize.Normal: return WebServiceTwoWay;
                case IconSize.Unscaled: return WebServiceTwoWay_Unscaled;
                case IconSize.OneAndAHalf: return WebServiceTwoWay_OneAndAHalf;
                case IconSize.Double: return WebServiceTwoWay_Double;
                default:
                    throw new NotSupportedException($"{nameof(WebServiceTwoWayWithSize)} does not support size {iconSize}");
            }
        }
        
        /// <summary>
        /// Dark-mode-aware WebServiceTwoWay, reached only through this name.
        /// </summary>
        public static Image WebServiceTwoWay_DarkModeAware => lazy_WebServiceTwoWay_DarkModeAware.Value;
        
        /// <summary>
        /// WebX group; the name is used as it stands for the property, field and method names.
        /// </summary>
        public static Image WebX_Raw => lazy_WebX_Raw.Value;
        public static Image WebX => lazy_WebX.Value;
        public static Image WebX_Unscaled => lazy_WebX_Unscaled.Value;
        public static Image WebX_Half => lazy_WebX_Half.Value;
        public static Image WebX_OneAndAHalf => lazy_WebX_OneAndAHalf.Value;
        public static Image WebX_Double => lazy_WebX_Double.Value;

        /// <summary>
        /// Normal returns WebX and Unscaled returns WebX_Unscaled, following the same pattern as
        /// every other WithSize method.
        /// </summary>
        public static Image WebXWithSize(IconSize iconSize)
        {
            switch (iconSize) {
                case IconSize.Half: return WebX_Half;
                case IconSize.Normal: return WebX;
                case IconSize.Unscaled: return WebX_Unscaled;
                case IconSize.OneAndAHalf: return WebX_OneAndAHalf;
                case IconSize.Double: return WebX_Double;
                default:
                    throw new NotSupportedException($"{nameof(WebXWithSize)} does not support size {iconSize}");
            }
        }
        
        /// <summary>
        /// Dark-mode-aware WebX; the switch above does not return it.
        /// </summary>
        public static Image WebX_DarkModeAware => lazy_WebX_DarkModeAware.Value;
        
        /// <summary>
        /// Workflow group; the Workflow-prefixed groups that follow each have separate fields and
        /// methods.
        /// </summary>
        public static Image Workflow_Raw => lazy_Workflow_Raw.Value;
        public static Image Workflow => lazy_Workflow.Value;
        public static Image Workflow_Unscaled => lazy_Workflow_Unscaled.Value;
        public static Image Workflow_Half => lazy_Workflow_Half.Value;
        public static Image Workflow_OneAndAHalf => lazy_Workflow_OneAndAHalf.Value;
        public static Image Workflow_Double => lazy_Workflow_Double.Value;

        /// <summary>
        /// Returns only Workflow properties; for example IconSize.Half gives Workflow_Half, never
        /// an image from the WorkflowAnnotation or WorkflowDecision groups.
        /// </summary>
        public static Image WorkflowWithSize(IconSize iconSize)
        {
            switch (iconSize) {
                case IconSize.Half: return Workflow_Half;
                case IconSize.Normal: return Workflow;
                case IconSize.Unscaled: return Workflow_Unscaled;
                case IconSize.OneAndAHalf: return Workflow_OneAndAHalf;
                case IconSize.Double: return Workflow_Double;
                default:
                    throw new NotSupportedException($"{nameof(WorkflowWithSize)} does not support size {iconSize}");
            }
        }
        
        /// <summary>
        /// Dark-mode-aware Workflow, read only by name.
        /// </summary>
        public static Image Workflow_DarkModeAware => lazy_Workflow_DarkModeAware.Value;
        
        /// <summary>
        /// WorkflowAnnotation group, seven forwarding properties.
        /// </summary>
        public static Image WorkflowAnnotation_Raw => lazy_WorkflowAnnotation_Raw.Value;
        public static Image WorkflowAnnotation => lazy_WorkflowAnnotation.Value;
        public static Image WorkflowAnnotation_Unscaled => lazy_WorkflowAnnotation_Unscaled.Value;
        public static Image WorkflowAnnotation_Half => lazy_WorkflowAnnotation_Half.Value;
        public static Image WorkflowAnnotation_OneAndAHalf => lazy_WorkflowAnnotation_OneAndAHalf.Value;
        public static Image WorkflowAnnotation_Double => lazy_WorkflowAnnotation_Double.Value;

        /// <summary>
        /// Five listed sizes map to the five sized WorkflowAnnotation properties; _Raw and
        /// _DarkModeAware stay out of reach of this method.
        /// </summary>
        public static Image WorkflowAnnotationWithSize(IconSize iconSize)
        {
            switch (iconSize) {
                case IconSize.Half: return WorkflowAnnotation_Half;
                case IconSize.Normal: return WorkflowAnnotation;
                case IconSize.Unscaled: return WorkflowAnnotation_Unscaled;
                case IconSize.OneAndAHalf: return WorkflowAnnotation_OneAndAHalf;
                case IconSize.Double: return WorkflowAnnotation_Double;
                default:
                    throw new NotSupportedException($"{nameof(WorkflowAnnotationWithSize)} does not support size {iconSize}");
            }
        }
        
        /// <summary>
        /// Dark-mode-aware WorkflowAnnotation; outside the size mapping.
        /// </summary>
        public static Image WorkflowAnnotation_DarkModeAware => lazy_WorkflowAnnotation_DarkModeAware.Value;
        
        /// <summary>
        /// WorkflowCallMicroflow group; names used as they stand.
        /// </summary>
        public static Image WorkflowCallMicroflow_Raw => lazy_WorkflowCallMicroflow_Raw.Value;
        public static Image WorkflowCallMicroflow => lazy_WorkflowCallMicroflow.Value;
        public static Image WorkflowCallMicroflow_Unscaled => lazy_WorkflowCallMicroflow_Unscaled.Value;
        public static Image WorkflowCallMicroflow_Half => lazy_WorkflowCallMicroflow_Half.Value;
        public static Image WorkflowCallMicroflow_OneAndAHalf => lazy_WorkflowCallMicroflow_OneAndAHalf.Value;
        public static Image WorkflowCallMicroflow_Double => lazy_WorkflowCallMicroflow_Double.Value;

        /// <summary>
        /// Worked case: IconSize.OneAndAHalf returns WorkflowCallMicroflow_OneAndAHalf, which reads
        /// its lazy_ field's Value.
        /// </summary>
        public static Image WorkflowCallMicroflowWithSize(IconSize iconSize)
        {
            switch (iconSize) {
                case IconSize.Half: return WorkflowCallMicroflow_Half;
                case IconSize.Normal: return WorkflowCallMicroflow;
                case IconSize.Unscaled: return WorkflowCallMicroflow_Unscaled;
                case IconSize.OneAndAHalf: return WorkflowCallMicroflow_OneAndAHalf;
                case IconSize.Double: return WorkflowCallMicroflow_Double;
                default:
                    throw new NotSupportedException($"{nameof(WorkflowCallMicroflowWithSize)} does not support size {iconSize}");
            }
        }
        
        /// <summary>
        /// Dark-mode-aware WorkflowCallMicroflow, reached only by name.
        /// </summary>
        public static Image WorkflowCallMicroflow_DarkModeAware => lazy_WorkflowCallMicroflow_DarkModeAware.Value;
        
        /// <summary>
        /// WorkflowCallWorkflow group, same layout as the groups above.
        /// </summary>
        public static Image WorkflowCallWorkflow_Raw => lazy_WorkflowCallWorkflow_Raw.Value;
        public static Image WorkflowCallWorkflow => lazy_WorkflowCallWorkflow.Value;
        public static Image WorkflowCallWorkflow_Unscaled => lazy_WorkflowCallWorkflow_Unscaled.Value;
        public static Image WorkflowCallWorkflow_Half => lazy_WorkflowCallWorkflow_Half.Value;
        public static Image WorkflowCallWorkflow_OneAndAHalf => lazy_WorkflowCallWorkflow_OneAndAHalf.Value;
        public static Image WorkflowCallWorkflow_Double => lazy_WorkflowCallWorkflow_Double.Value;

        /// <summary>
        /// Same mapping; Normal returns the unsuffixed WorkflowCallWorkflow.
        /// </summary>
        public static Image WorkflowCallWorkflowWithSize(IconSize iconSize)
        {
            switch (iconSize) {
                case IconSize.Half: return WorkflowCallWorkflow_Half;
                case IconSize.Normal: return WorkflowCallWorkflow;
                case IconSize.Unscaled: return WorkflowCallWorkflow_Unscaled;
                case IconSize.OneAndAHalf: return WorkflowCallWorkflow_OneAndAHalf;
                case IconSize.Double: return WorkflowCallWorkflow_Double;
                default:
                    throw new NotSupportedException($"{nameof(WorkflowCallWorkflowWithSize)} does not support size {iconSize}");
            }
        }
        
        /// <summary>
        /// Dark-mode-aware WorkflowCallWorkflow; no switch returns it.
        /// </summary>
        public static Image WorkflowCallWorkflow_DarkModeAware => lazy_WorkflowCallWorkflow_DarkModeAware.Value;
        
        /// <summary>
        /// WorkflowDecision group; its _DarkModeAware form is not among the properties declared
        /// here.
        /// </summary>
        public static Image WorkflowDecision_Raw => lazy_WorkflowDecision_Raw.Value;
        public static Image WorkflowDecision => lazy_WorkflowDecision.Value;
        public static Image WorkflowDecision_Unscaled => lazy_WorkflowDecision_Unscaled.Value;
        public static Image WorkflowDecision_Half => lazy_WorkflowDecision_Half.Value;
        public static Image WorkflowDecision_OneAndAHalf => lazy_WorkflowDecision_OneAndAHalf.Value;
        public static Image WorkflowDecision_Double => lazy_WorkflowDecision_Double.Value;

        /// <summary>
        /// Last size switch here; IconSize.Unscaled returns WorkflowDecision_Unscaled and the other
        /// listed sizes map by matching suffix.
        /// </summary>
        public static Image WorkflowDecisionWithSize(IconSize iconSize)
        {
            switch (iconSize) {
                case IconSize.Half: return WorkflowDecision_Half;
                case IconSize.Normal: return WorkflowDecision;
                case IconSize.Unscaled: return WorkflowDecision_Unscaled;
                case IconSize.OneAndAHalf: return WorkflowDecision_OneAndAHalf;
                case IconSize.Double: return WorkflowDecision_Double;
                default:
                    // As in every sibling, an unlisted size throws with the method name and the
                    // size in the message, for example "WorkflowDecisionWithSize does not support
                    // size 7" when 7 is not a named member.
                    throw new NotSupportedException($"{nameof(WorkflowDecisionWithSize)} does not support size {iconSize}");
            }
        }
    }
}

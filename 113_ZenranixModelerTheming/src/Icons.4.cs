/*
 * Exposes static Image properties whose getters each return the Value of a matching lazy_ field,
 * so an image is fetched through that field only when its property is read. From ErrorList through
 * ExternalLinkPopup, each icon has seven properties: _Raw, the plain name, _Unscaled, _Half,
 * _OneAndAHalf, _Double and _DarkModeAware. For each icon, a WithSize method switches on IconSize
 * and returns one of five of those properties. That leaves _Raw and _DarkModeAware reachable only
 * by name. Any IconSize value outside the five handled cases makes these methods throw
 * NotSupportedException instead of falling back to another size.
 */
using System;
using System.Drawing;
using System.Runtime.Versioning;

namespace Zenranix.Modeler.Theming
{
    public partial class Icons
    {
        /// <summary>
        /// Expression-bodied getter with no setter. Every read goes back to
        /// lazy_ErrorImage_Double.Value rather than to a copy held by the property, so whatever
        /// that field yields is exactly what callers get.
        /// </summary>
        public static Image ErrorImage_Double => lazy_ErrorImage_Double.Value;
        /// <summary>
        /// Picks one of five ErrorImage properties with a plain switch. Only the chosen property is
        /// read, so asking for IconSize.Half touches lazy_ErrorImage_Half and none of the other
        /// fields. For example, ErrorImageWithSize(IconSize.Double) returns ErrorImage_Double,
        /// declared just above.
        /// </summary>
        public static Image ErrorImageWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ErrorImage_Half;
                // Default maps to the property with no suffix, not to one named _Default. A size
                // member added to IconSize later needs its own case here and in every sibling
                // method, or it falls to the throw.
                case IconSize.Default:
                    return ErrorImage;
                case IconSize.Unscaled:
                    return ErrorImage_Unscaled;
                case IconSize.OneAndAHalf:
                    return ErrorImage_OneAndAHalf;
                case IconSize.Double:
                    return ErrorImage_Double;
                default:
                    // Reached by any value without a case, including an integer cast to IconSize
                    // that matches no handled member. The interpolated enum prints its member name
                    // when it has one and its number otherwise. So (IconSize)42, if no member has
                    // that value, produces a message ending in "size 42".
                    throw new NotSupportedException($"ErrorImageWithSize does not support size {iconSize}");
            }
        }
        /// <summary>
        /// Not among the switch targets above, so ErrorImageWithSize never returns this variant.
        /// Callers that want it must read this property by name.
        /// </summary>
        public static Image ErrorImage_DarkModeAware => lazy_ErrorImage_DarkModeAware.Value;
        /// <summary>
        /// Like DarkModeAware, the Raw variant sits outside ErrorListWithSize and is reached only
        /// through this property.
        /// </summary>
        public static Image ErrorList_Raw => lazy_ErrorList_Raw.Value;
        public static Image ErrorList => lazy_ErrorList.Value;
        public static Image ErrorList_Unscaled => lazy_ErrorList_Unscaled.Value;
        public static Image ErrorList_Half => lazy_ErrorList_Half.Value;
        public static Image ErrorList_OneAndAHalf => lazy_ErrorList_OneAndAHalf.Value;
        public static Image ErrorList_Double => lazy_ErrorList_Double.Value;
        /// <summary>
        /// Same five-way mapping as ErrorImageWithSize. For instance, IconSize.Unscaled returns
        /// ErrorList_Unscaled, which in turn reads lazy_ErrorList_Unscaled.Value. The method
        /// returns the property rather than the field, so a change to any getter here carries
        /// through to callers of this method too.
        /// </summary>
        public static Image ErrorListWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ErrorList_Half;
                case IconSize.Default:
                    return ErrorList;
                case IconSize.Unscaled:
                    return ErrorList_Unscaled;
                case IconSize.OneAndAHalf:
                    return ErrorList_OneAndAHalf;
                case IconSize.Double:
                    return ErrorList_Double;
                default:
                    // The method name in this message is literal text, not nameof. Renaming
                    // ErrorListWithSize leaves the old name in the exception unless this string is
                    // edited as well.
                    throw new NotSupportedException($"ErrorListWithSize does not support size {iconSize}");
            }
        }
        public static Image ErrorList_DarkModeAware => lazy_ErrorList_DarkModeAware.Value;
        /// <summary>
        /// Starts the EvaluationGuide set. The getter itself reads only lazy_EvaluationGuide_Raw,
        /// not any other property of the set.
        /// </summary>
        public static Image EvaluationGuide_Raw => lazy_EvaluationGuide_Raw.Value;
        public static Image EvaluationGuide => lazy_EvaluationGuide.Value;
        public static Image EvaluationGuide_Unscaled => lazy_EvaluationGuide_Unscaled.Value;
        public static Image EvaluationGuide_Half => lazy_EvaluationGuide_Half.Value;
        public static Image EvaluationGuide_OneAndAHalf => lazy_EvaluationGuide_OneAndAHalf.Value;
        public static Image EvaluationGuide_Double => lazy_EvaluationGuide_Double.Value;
        /// <summary>
        /// Case order in the switch does not change the result, because each label is a distinct
        /// constant. IconSize.OneAndAHalf returns EvaluationGuide_OneAndAHalf whatever position its
        /// case holds.
        /// </summary>
        public static Image EvaluationGuideWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return EvaluationGuide_Half;
                case IconSize.Default:
                    return EvaluationGuide;
                case IconSize.Unscaled:
                    return EvaluationGuide_Unscaled;
                case IconSize.OneAndAHalf:
                    return EvaluationGuide_OneAndAHalf;
                case IconSize.Double:
                    return EvaluationGuide_Double;
                default:
                    // The exception propagates straight to the caller, with no fallback to the
                    // plain EvaluationGuide image. Callers that may pass unhandled sizes must
                    // catch it or avoid such values.
                    throw new NotSupportedException($"EvaluationGuideWithSize does not support size {iconSize}");
            }
        }
        public static Image EvaluationGuide_DarkModeAware => lazy_EvaluationGuide_DarkModeAware.Value;
        /// <summary>
        /// Starts the EventBreak set, which follows the same seven-property layout with its own
        /// lazy_ fields.
        /// </summary>
        public static Image EventBreak_Raw => lazy_EventBreak_Raw.Value;
        public static Image EventBreak => lazy_EventBreak.Value;
        public static Image EventBreak_Unscaled => lazy_EventBreak_Unscaled.Value;
        public static Image EventBreak_Half => lazy_EventBreak_Half.Value;
        public static Image EventBreak_OneAndAHalf => lazy_EventBreak_OneAndAHalf.Value;
        public static Image EventBreak_Double => lazy_EventBreak_Double.Value;
        /// <summary>
        /// Worked case: EventBreakWithSize(IconSize.Default) matches the Default label and returns
        /// EventBreak, whose getter returns lazy_EventBreak.Value.
        /// </summary>
        public static Image EventBreakWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return EventBreak_Half;
                case IconSize.Default:
                    return EventBreak;
                case IconSize.Unscaled:
                    return EventBreak_Unscaled;
                case IconSize.OneAndAHalf:
                    return EventBreak_OneAndAHalf;
                case IconSize.Double:
                    return EventBreak_Double;
                default:
                    throw new NotSupportedException($"EventBreakWithSize does not support size {iconSize}");
            }
        }
        /// <summary>
        /// Kept out of EventBreakWithSize's switch, so a caller that needs this variant has to read
        /// it directly.
        /// </summary>
        public static Image EventBreak_DarkModeAware => lazy_EventBreak_DarkModeAware.Value;
        public static Image EventContinue_Raw => lazy_EventContinue_Raw.Value;
        public static Image EventContinue => lazy_EventContinue.Value;
        public static Image EventContinue_Unscaled => lazy_EventContinue_Unscaled.Value;
        public static Image EventContinue_Half => lazy_EventContinue_Half.Value;
        public static Image EventContinue_OneAndAHalf => lazy_EventContinue_OneAndAHalf.Value;
        public static Image EventContinue_Double => lazy_EventContinue_Double.Value;
        /// <summary>
        /// Each WithSize method stands alone: EventContinueWithSize refers only to EventContinue
        /// properties. Adding a case to one method does not add it to any of the others.
        /// </summary>
        public static Image EventContinueWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return EventContinue_Half;
                case IconSize.Default:
                    return EventContinue;
                case IconSize.Unscaled:
                    return EventContinue_Unscaled;
                case IconSize.OneAndAHalf:
                    return EventContinue_OneAndAHalf;
                case IconSize.Double:
                    return EventContinue_Double;
                default:
                    // The message is built only on this path, so the interpolation costs nothing
                    // for the five handled sizes.
                    throw new NotSupportedException($"EventContinueWithSize does not support size {iconSize}");
            }
        }
        public static Image EventContinue_DarkModeAware => lazy_EventContinue_DarkModeAware.Value;
        public static Image EventEnd_Raw => lazy_EventEnd_Raw.Value;
        public static Image EventEnd => lazy_EventEnd.Value;
        public static Image EventEnd_Unscaled => lazy_EventEnd_Unscaled.Value;
        public static Image EventEnd_Half => lazy_EventEnd_Half.Value;
        public static Image EventEnd_OneAndAHalf => lazy_EventEnd_OneAndAHalf.Value;
        public static Image EventEnd_Double => lazy_EventEnd_Double.Value;
        /// <summary>
        /// IconSize.Half returns EventEnd_Half. Every case returns at once, so no break statements
        /// are needed and nothing after the switch is ever reached.
        /// </summary>
        public static Image EventEndWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return EventEnd_Half;
                case IconSize.Default:
                    return EventEnd;
                case IconSize.Unscaled:
                    return EventEnd_Unscaled;
                case IconSize.OneAndAHalf:
                    return EventEnd_OneAndAHalf;
                case IconSize.Double:
                    return EventEnd_Double;
                default:
                    throw new NotSupportedException($"EventEndWithSize does not support size {iconSize}");
            }
        }
        /// <summary>
        /// Static and parameterless like the other properties, so it can be read without an Icons
        /// instance and without calling EventEndWithSize first.
        /// </summary>
        public static Image EventEnd_DarkModeAware => lazy_EventEnd_DarkModeAware.Value;
        public static Image EventError_Raw => lazy_EventError_Raw.Value;
        public static Image EventError => lazy_EventError.Value;
        public static Image EventError_Unscaled => lazy_EventError_Unscaled.Value;
        public static Image EventError_Half => lazy_EventError_Half.Value;
        public static Image EventError_OneAndAHalf => lazy_EventError_OneAndAHalf.Value;
        public static Image EventError_Double => lazy_EventError_Double.Value;
        /// <summary>
        /// Worked case: EventErrorWithSize(IconSize.Double) skips the Half, Default, Unscaled and
        /// OneAndAHalf labels and returns EventError_Double, which reads
        /// lazy_EventError_Double.Value.
        /// </summary>
        public static Image EventErrorWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return EventError_Half;
                case IconSize.Default:
                    return EventError;
                case IconSize.Unscaled:
                    return EventError_Unscaled;
                case IconSize.OneAndAHalf:
                    return EventError_OneAndAHalf;
                case IconSize.Double:
                    return EventError_Double;
                default:
                    // Same rule as the sibling methods: any IconSize outside the five cases ends
                    // here, and the text names EventErrorWithSize literally.
                    throw new NotSupportedException($"EventErrorWithSize does not support size {iconSize}");
            }
        }
        public static Image EventError_DarkModeAware => lazy_EventError_DarkModeAware.Value;
        /// <summary>
        /// Starts the EventsActive set. The plural spelling in this name differs from the
        /// EventBreak and EventError sets, so each set must be referenced by its exact spelling.
        /// </summary>
        public static Image EventsActive_Raw => lazy_EventsActive_Raw.Value;
        public static Image EventsActive => lazy_EventsActive.Value;
        public static Image EventsActive_Unscaled => lazy_EventsActive_Unscaled.Value;
        public static Image EventsActive_Half => lazy_EventsActive_Half.Value;
        public static Image EventsActive_OneAndAHalf => lazy_EventsActive_OneAndAHalf.Value;
        public static Image EventsActive_Double => lazy_EventsActive_Double.Value;
        /// <summary>
        /// IconSize.Unscaled returns EventsActive_Unscaled. Each case reads only its own property,
        /// so unrequested sizes of EventsActive are not touched by this call.
        /// </summary>
        public static Image EventsActiveWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return EventsActive_Half;
                case IconSize.Default:
                    return EventsActive;
                case IconSize.Unscaled:
                    return EventsActive_Unscaled;
                case IconSize.OneAndAHalf:
                    return EventsActive_OneAndAHalf;
                case IconSize.Double:
                    return EventsActive_Double;
                default:
                    throw new NotSupportedException($"EventsActiveWithSize does not support size {iconSize}");
            }
        }
        public static Image EventsActive_DarkModeAware => lazy_EventsActive_DarkModeAware.Value;
        /// <summary>
        /// Starts the EventScheduled set, which has the same getters as the sets above, each bound
        /// to its own lazy_ field.
        /// </summary>
        public static Image EventScheduled_Raw => lazy_EventScheduled_Raw.Value;
        public static Image EventScheduled => lazy_EventScheduled.Value;
        public static Image EventScheduled_Unscaled => lazy_EventScheduled_Unscaled.Value;
        public static Image EventScheduled_Half => lazy_EventScheduled_Half.Value;
        public static Image EventScheduled_OneAndAHalf => lazy_EventScheduled_OneAndAHalf.Value;
        public static Image EventScheduled_Double => lazy_EventScheduled_Double.Value;
        /// <summary>
        /// Worked case: EventScheduledWithSize(IconSize.OneAndAHalf) returns
        /// EventScheduled_OneAndAHalf. An unhandled value throws instead of returning null.
        /// </summary>
        public static Image EventScheduledWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return EventScheduled_Half;
                case IconSize.Default:
                    return EventScheduled;
                case IconSize.Unscaled:
                    return EventScheduled_Unscaled;
                case IconSize.OneAndAHalf:
                    return EventScheduled_OneAndAHalf;
                case IconSize.Double:
                    return EventScheduled_Double;
                default:
                    throw new NotSupportedException($"EventScheduledWithSize does not support size {iconSize}");
            }
        }
        public static Image EventScheduled_DarkModeAware => lazy_EventScheduled_DarkModeAware.Value;
        public static Image EventsNone_Raw => lazy_EventsNone_Raw.Value;
        public static Image EventsNone => lazy_EventsNone.Value;
        public static Image EventsNone_Unscaled => lazy_EventsNone_Unscaled.Value;
        public static Image EventsNone_Half => lazy_EventsNone_Half.Value;
        public static Image EventsNone_OneAndAHalf => lazy_EventsNone_OneAndAHalf.Value;
        public static Image EventsNone_Double => lazy_EventsNone_Double.Value;
        /// <summary>
        /// Handles the same five sizes as the other methods. IconSize.Default returns the
        /// unsuffixed EventsNone property, not EventsNone_Raw.
        /// </summary>
        public static Image EventsNoneWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return EventsNone_Half;
                case IconSize.Default:
                    return EventsNone;
                case IconSize.Unscaled:
                    return EventsNone_Unscaled;
                case IconSize.OneAndAHalf:
                    return EventsNone_OneAndAHalf;
                case IconSize.Double:
                    return EventsNone_Double;
                default:
                    // Throwing here keeps an unknown size from silently mapping to some other
                    // image. The caller sees the failure at once.
                    throw new NotSupportedException($"EventsNoneWithSize does not support size {iconSize}");
            }
        }
        public static Image EventsNone_DarkModeAware => lazy_EventsNone_DarkModeAware.Value;
        public static Image EventStart_Raw => lazy_EventStart_Raw.Value;
        public static Image EventStart => lazy_EventStart.Value;
        public static Image EventStart_Unscaled => lazy_EventStart_Unscaled.Value;
        public static Image EventStart_Half => lazy_EventStart_Half.Value;
        public static Image EventStart_OneAndAHalf => lazy_EventStart_OneAndAHalf.Value;
        public static Image EventStart_Double => lazy_EventStart_Double.Value;
        /// <summary>
        /// IconSize.Half returns EventStart_Half and IconSize.Double returns EventStart_Double. The
        /// mapping is by name, so no arithmetic on sizes takes place here.
        /// </summary>
        public static Image EventStartWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return EventStart_Half;
                case IconSize.Default:
                    return EventStart;
                case IconSize.Unscaled:
                    return EventStart_Unscaled;
                case IconSize.OneAndAHalf:
                    return EventStart_OneAndAHalf;
                case IconSize.Double:
                    return EventStart_Double;
                default:
                    throw new NotSupportedException($"EventStartWithSize does not support size {iconSize}");
            }
        }
        /// <summary>
        /// Outside EventStartWithSize like every _DarkModeAware property, so a size-based lookup
        /// never selects it.
        /// </summary>
        public static Image EventStart_DarkModeAware => lazy_EventStart_DarkModeAware.Value;
        public static Image ExitFullScreen_Raw => lazy_ExitFullScreen_Raw.Value;
        public static Image ExitFullScreen => lazy_ExitFullScreen.Value;
        public static Image ExitFullScreen_Unscaled => lazy_ExitFullScreen_Unscaled.Value;
        public static Image ExitFullScreen_Half => lazy_ExitFullScreen_Half.Value;
        public static Image ExitFullScreen_OneAndAHalf => lazy_ExitFullScreen_OneAndAHalf.Value;
        public static Image ExitFullScreen_Double => lazy_ExitFullScreen_Double.Value;
        /// <summary>
        /// Same pattern for ExitFullScreen: Unscaled returns ExitFullScreen_Unscaled and anything
        /// unlisted throws NotSupportedException naming ExitFullScreenWithSize.
        /// </summary>
        public static Image ExitFullScreenWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ExitFullScreen_Half;
                case IconSize.Default:
                    return ExitFullScreen;
                case IconSize.Unscaled:
                    return ExitFullScreen_Unscaled;
                case IconSize.OneAndAHalf:
                    return ExitFullScreen_OneAndAHalf;
                case IconSize.Double:
                    return ExitFullScreen_Double;
                default:
                    throw new NotSupportedException($"ExitFullScreenWithSize does not support size {iconSize}");
            }
        }
        public static Image ExitFullScreen_DarkModeAware => lazy_ExitFullScreen_DarkModeAware.Value;
        /// <summary>
        /// Starts the Expand set. ExpandAll, ExpandedDropDown, ExpandedSplitButton and ExpandTab
        /// below are separate sets with their own fields, not variants of this one.
        /// </summary>
        public static Image Expand_Raw => lazy_Expand_Raw.Value;
        public static Image Expand => lazy_Expand.Value;
        public static Image Expand_Unscaled => lazy_Expand_Unscaled.Value;
        public static Image Expand_Half => lazy_Expand_Half.Value;
        public static Image Expand_OneAndAHalf => lazy_Expand_OneAndAHalf.Value;
        public static Image Expand_Double => lazy_Expand_Double.Value;
        /// <summary>
        /// Worked case: ExpandWithSize(IconSize.Default) returns Expand, which reads
        /// lazy_Expand.Value. Passing IconSize.Double instead returns Expand_Double.
        /// </summary>
        public static Image ExpandWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Expand_Half;
                case IconSize.Default:
                    return Expand;
                case IconSize.Unscaled:
                    return Expand_Unscaled;
                case IconSize.OneAndAHalf:
                    return Expand_OneAndAHalf;
                case IconSize.Double:
                    return Expand_Double;
                default:
                    throw new NotSupportedException($"ExpandWithSize does not support size {iconSize}");
            }
        }
        public static Image Expand_DarkModeAware => lazy_Expand_DarkModeAware.Value;
        public static Image ExpandAll_Raw => lazy_ExpandAll_Raw.Value;
        public static Image ExpandAll => lazy_ExpandAll.Value;
        public static Image ExpandAll_Unscaled => lazy_ExpandAll_Unscaled.Value;
        public static Image ExpandAll_Half => lazy_ExpandAll_Half.Value;
        public static Image ExpandAll_OneAndAHalf => lazy_ExpandAll_OneAndAHalf.Value;
        public static Image ExpandAll_Double => lazy_ExpandAll_Double.Value;
        /// <summary>
        /// Returns an ExpandAll property only, never one from the Expand set, even though the names
        /// share a prefix.
        /// </summary>
        public static Image ExpandAllWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ExpandAll_Half;
                case IconSize.Default:
                    return ExpandAll;
                case IconSize.Unscaled:
                    return ExpandAll_Unscaled;
                case IconSize.OneAndAHalf:
                    return ExpandAll_OneAndAHalf;
                case IconSize.Double:
                    return ExpandAll_Double;
                default:
                    throw new NotSupportedException($"ExpandAllWithSize does not support size {iconSize}");
            }
        }
        public static Image ExpandAll_DarkModeAware => lazy_ExpandAll_DarkModeAware.Value;
        public static Image ExpandedDropDown_Raw => lazy_ExpandedDropDown_Raw.Value;
        public static Image ExpandedDropDown => lazy_ExpandedDropDown.Value;
        public static Image ExpandedDropDown_Unscaled => lazy_ExpandedDropDown_Unscaled.Value;
        public static Image ExpandedDropDown_Half => lazy_ExpandedDropDown_Half.Value;
        public static Image ExpandedDropDown_OneAndAHalf => lazy_ExpandedDropDown_OneAndAHalf.Value;
        public static Image ExpandedDropDown_Double => lazy_ExpandedDropDown_Double.Value;
        /// <summary>
        /// IconSize.OneAndAHalf returns ExpandedDropDown_OneAndAHalf. As in every sibling, only
        /// that one property's getter runs.
        /// </summary>
        public static Image ExpandedDropDownWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ExpandedDropDown_Half;
                case IconSize.Default:
                    return ExpandedDropDown;
                case IconSize.Unscaled:
                    return ExpandedDropDown_Unscaled;
                case IconSize.OneAndAHalf:
                    return ExpandedDropDown_OneAndAHalf;
                case IconSize.Double:
                    return ExpandedDropDown_Double;
                default:
                    throw new NotSupportedException($"ExpandedDropDownWithSize does not support size {iconSize}");
            }
        }
        public static Image ExpandedDropDown_DarkModeAware => lazy_ExpandedDropDown_DarkModeAware.Value;
        public static Image ExpandedSplitButton_Raw => lazy_ExpandedSplitButton_Raw.Value;
        public static Image ExpandedSplitButton => lazy_ExpandedSplitButton.Value;
        public static Image ExpandedSplitButton_Unscaled => lazy_ExpandedSplitButton_Unscaled.Value;
        public static Image ExpandedSplitButton_Half => lazy_ExpandedSplitButton_Half.Value;
        public static Image ExpandedSplitButton_OneAndAHalf => lazy_ExpandedSplitButton_OneAndAHalf.Value;
        public static Image ExpandedSplitButton_Double => lazy_ExpandedSplitButton_Double.Value;
        /// <summary>
        /// Same five cases as the others. Keeping the case lists identical across methods is what
        /// lets callers switch icons without changing which sizes they may pass.
        /// </summary>
        public static Image ExpandedSplitButtonWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ExpandedSplitButton_Half;
                case IconSize.Default:
                    return ExpandedSplitButton;
                case IconSize.Unscaled:
                    return ExpandedSplitButton_Unscaled;
                case IconSize.OneAndAHalf:
                    return ExpandedSplitButton_OneAndAHalf;
                case IconSize.Double:
                    return ExpandedSplitButton_Double;
                default:
                    throw new NotSupportedException($"ExpandedSplitButtonWithSize does not support size {iconSize}");
            }
        }
        public static Image ExpandedSplitButton_DarkModeAware => lazy_ExpandedSplitButton_DarkModeAware.Value;
        public static Image ExpandTab_Raw => lazy_ExpandTab_Raw.Value;
        public static Image ExpandTab => lazy_ExpandTab.Value;
        public static Image ExpandTab_Unscaled => lazy_ExpandTab_Unscaled.Value;
        public static Image ExpandTab_Half => lazy_ExpandTab_Half.Value;
        public static Image ExpandTab_OneAndAHalf => lazy_ExpandTab_OneAndAHalf.Value;
        public static Image ExpandTab_Double => lazy_ExpandTab_Double.Value;
        /// <summary>
        /// Worked case: ExpandTabWithSize(IconSize.Half) returns ExpandTab_Half. Any other value of
        /// IconSize outside the five cases throws.
        /// </summary>
        public static Image ExpandTabWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ExpandTab_Half;
                case IconSize.Default:
                    return ExpandTab;
                case IconSize.Unscaled:
                    return ExpandTab_Unscaled;
                case IconSize.OneAndAHalf:
                    return ExpandTab_OneAndAHalf;
                case IconSize.Double:
                    return ExpandTab_Double;
                default:
                    throw new NotSupportedException($"ExpandTabWithSize does not support size {iconSize}");
            }
        }
        public static Image ExpandTab_DarkModeAware => lazy_ExpandTab_DarkModeAware.Value;
        public static Image Export_Raw => lazy_Export_Raw.Value;
        public static Image Export => lazy_Export.Value;
        public static Image Export_Unscaled => lazy_Export_Unscaled.Value;
        public static Image Export_Half => lazy_Export_Half.Value;
        public static Image Export_OneAndAHalf => lazy_Export_OneAndAHalf.Value;
        public static Image Export_Double => lazy_Export_Double.Value;
        /// <summary>
        /// Export maps the five sizes to its own properties. ExportCSV and ExportMapping below do
        /// not share these getters or fields.
        /// </summary>
        public static Image ExportWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Export_Half;
                case IconSize.Default:
                    return Export;
                case IconSize.Unscaled:
                    return Export_Unscaled;
                case IconSize.OneAndAHalf:
                    return Export_OneAndAHalf;
                case IconSize.Double:
                    return Export_Double;
                default:
                    // Message text names ExportWithSize literally, so a renamed method keeps this
                    // old wording until the string is changed.
                    throw new NotSupportedException($"ExportWithSize does not support size {iconSize}");
            }
        }
        public static Image Export_DarkModeAware => lazy_Export_DarkModeAware.Value;
        public static Image ExportCSV_Raw => lazy_ExportCSV_Raw.Value;
        public static Image ExportCSV => lazy_ExportCSV.Value;
        public static Image ExportCSV_Unscaled => lazy_ExportCSV_Unscaled.Value;
        public static Image ExportCSV_Half => lazy_ExportCSV_Half.Value;
        public static Image ExportCSV_OneAndAHalf => lazy_ExportCSV_OneAndAHalf.Value;
        public static Image ExportCSV_Double => lazy_ExportCSV_Double.Value;
        /// <summary>
        /// IconSize.Unscaled returns ExportCSV_Unscaled. The result is whatever
        /// lazy_ExportCSV_Unscaled.Value yields at the moment of the call.
        /// </summary>
        public static Image ExportCSVWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ExportCSV_Half;
                case IconSize.Default:
                    return ExportCSV;
                case IconSize.Unscaled:
                    return ExportCSV_Unscaled;
                case IconSize.OneAndAHalf:
                    return ExportCSV_OneAndAHalf;
                case IconSize.Double:
                    return ExportCSV_Double;
                default:
                    throw new NotSupportedException($"ExportCSVWithSize does not support size {iconSize}");
            }
        }
        public static Image ExportCSV_DarkModeAware => lazy_ExportCSV_DarkModeAware.Value;
        public static Image ExportMapping_Raw => lazy_ExportMapping_Raw.Value;
        public static Image ExportMapping => lazy_ExportMapping.Value;
        public static Image ExportMapping_Unscaled => lazy_ExportMapping_Unscaled.Value;
        public static Image ExportMapping_Half => lazy_ExportMapping_Half.Value;
        public static Image ExportMapping_OneAndAHalf => lazy_ExportMapping_OneAndAHalf.Value;
        public static Image ExportMapping_Double => lazy_ExportMapping_Double.Value;
        /// <summary>
        /// Worked case: ExportMappingWithSize(IconSize.Double) returns ExportMapping_Double. The
        /// Raw and DarkModeAware variants cannot be reached through this method.
        /// </summary>
        public static Image ExportMappingWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ExportMapping_Half;
                case IconSize.Default:
                    return ExportMapping;
                case IconSize.Unscaled:
                    return ExportMapping_Unscaled;
                case IconSize.OneAndAHalf:
                    return ExportMapping_OneAndAHalf;
                case IconSize.Double:
                    return ExportMapping_Double;
                default:
                    throw new NotSupportedException($"ExportMappingWithSize does not support size {iconSize}");
            }
        }
        public static Image ExportMapping_DarkModeAware => lazy_ExportMapping_DarkModeAware.Value;
        public static Image ExternalLink_Raw => lazy_ExternalLink_Raw.Value;
        public static Image ExternalLink => lazy_ExternalLink.Value;
        public static Image ExternalLink_Unscaled => lazy_ExternalLink_Unscaled.Value;
        public static Image ExternalLink_Half => lazy_ExternalLink_Half.Value;
        public static Image ExternalLink_OneAndAHalf => lazy_ExternalLink_OneAndAHalf.Value;
        public static Image ExternalLink_Double => lazy_ExternalLink_Double.Value;
        /// <summary>
        /// Same switch as the sibling methods. IconSize.Default returns ExternalLink, and the
        /// ExternalLinkPopup set below is never returned from here.
        /// </summary>
        public static Image ExternalLinkWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ExternalLink_Half;
                case IconSize.Default:
                    return ExternalLink;
                case IconSize.Unscaled:
                    return ExternalLink_Unscaled;
                case IconSize.OneAndAHalf:
                    return ExternalLink_OneAndAHalf;
                case IconSize.Double:
                    return ExternalLink_Double;
                default:
                    throw new NotSupportedException($"ExternalLinkWithSize does not support size {iconSize}");
            }
        }
        public static Image ExternalLink_DarkModeAware => lazy_ExternalLink_DarkModeAware.Value;
        public static Image ExternalLinkPopup_Raw => lazy_ExternalLinkPopup_Raw.Value;
        public static Image ExternalLinkPopup => lazy_ExternalLinkPopup.Value;
        public static Image ExternalLinkPopup_Unscaled => lazy_ExternalLinkPopup_Unscaled.Value;
        public static Image ExternalLinkPopup_Half => lazy_ExternalLinkPopup_Half.Value;
        public static Image ExternalLinkPopup_OneAndAHalf => lazy_ExternalLinkPopup_OneAndAHalf.Value;
        public static Image ExternalLinkPopup_Double => lazy_ExternalLinkPopup_Double.Value;
        /// <summary>
        /// Last full WithSize method in this run. IconSize.Half returns ExternalLinkPopup_Half, and
        /// unhandled sizes throw with ExternalLinkPopupWithSize in the message.
        /// </summary>
        public static Image ExternalLinkPopupWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ExternalLinkPopup_Half;
                case IconSize.Default:
                    return ExternalLinkPopup;
                case IconSize.Unscaled:
                    return ExternalLinkPopup_Unscaled;
                case IconSize.OneAndAHalf:
                    return ExternalLinkPopup_OneAndAHalf;
                case IconSize.Double:
                    return ExternalLinkPopup_Double;
                default:
                    throw new NotSupportedException($"ExternalLinkPopupWithSize does not support size {iconSize}");
            }
        }
        /// <summary>
        /// Read directly by callers. Like every _DarkModeAware getter, it returns its own lazy_
        /// field's Value with no size choice involved.
        /// </summary>
        public static Image ExternalLinkPopup_DarkModeAware => lazy_ExternalLinkPopup_DarkModeAware.Value;
        /// <summary>
        /// Only Eye property here. Like the other _Raw getters, it returns lazy_Eye_Raw.Value and
        /// is not returned by any WithSize method in this class.
        /// </summary>
        public static Image Eye_Raw => lazy_Eye_Raw.Value;
    }
}

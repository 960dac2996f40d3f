/*
 * Exposes each icon in the alphabetical run from EntityTransparent to Export as static Image
 * properties, with up to six variants per icon: Raw, plain, Unscaled, Half, OneAndAHalf and
 * Double. Every getter returns the Value of its matching lazy_ field and adds no logic of its own.
 * Each icon also has a WithSize method that uses a switch to turn an IconSize into one of those
 * properties, so a size known only at runtime flows through WithSize, then the property, then the
 * field's Value. No WithSize case returns the Raw variant, and an unmatched size throws
 * NotSupportedException naming the method and the size.
 */
using System;
using System.Drawing;

namespace Zenranix.Modeler.Theming
{
    public partial class Icons
    {
        // Icons with icon code: EntityTransparent

        public static Image EntityTransparent_OneAndAHalf
        {
            // Returns the EntityTransparent image for the one-and-a-half size step by reading the
            // field's Value. The getter does no scaling or caching itself, so callers get whatever
            // that field yields on each read.
            get
            {
                // EntityTransparentWithSize reaches this image only through this property. If the
                // field and the property are renamed, keep them linked, or both the direct path
                // and the size-driven path break.
                return lazy_EntityTransparent_OneAndAHalf.Value;
            }
        }
        /// <summary>
        /// EntityTransparentWithSize returns this property for IconSize.Double, so any caller that
        /// passes Double as a runtime size gets the same image as a caller that names this
        /// property.
        /// </summary>
        public static Image EntityTransparent_Double
        {
            get
            {
                return lazy_EntityTransparent_Double.Value;
            }
        }

        /// <summary>
        /// Maps an IconSize to the matching EntityTransparent property. For example, IconSize.Half
        /// returns EntityTransparent_Half, and IconSize.Normal returns the plain EntityTransparent
        /// property rather than the Unscaled one. No case returns a Raw image.
        /// </summary>
        public static Image EntityTransparentWithSize(IconSize iconSize)
        {
            // The switch has five cases, each ending in a return, so none falls through. If a
            // member is added to IconSize, it needs a case here and in every other WithSize method
            // of this class, or requests for that size throw.
            switch (iconSize)
            {
                case IconSize.Half:
                    return EntityTransparent_Half;
                case IconSize.Normal:
                    return EntityTransparent;
                // NormalUnscaled has its own case, separate from Normal, and returns a different
                // property. Merging the two cases would silently change which image Unscaled
                // callers receive.
                case IconSize.NormalUnscaled:
                    return EntityTransparent_Unscaled;
                case IconSize.OneAndAHalf:
                    return EntityTransparent_OneAndAHalf;
                case IconSize.Double:
                    return EntityTransparent_Double;
                default:
                    // Reached for any value outside the five cases, including an integer cast to
                    // IconSize. For (IconSize)42, string.Format prints the number and the message
                    // reads "EntityTransparentWithSize does not support size 42". A named enum
                    // value prints as its name instead.
                    throw new NotSupportedException(string.Format("EntityTransparentWithSize does not support size {0}", iconSize));
            }
        }


        // Icons with icon code: Enumeration

        public static Image Enumeration_Raw
        {
            // No WithSize case returns the Raw variant, so code that needs this image must ask for
            // Enumeration_Raw by name.
            get
            {
                // Reads the Value of lazy_Enumeration_Raw on every call. The property keeps no
                // copy of its own, so each read goes back to that field.
                return lazy_Enumeration_Raw.Value;
            }
        }

        /// <summary>
        /// Normal-size Enumeration image. EnumerationWithSize(IconSize.Normal) returns this
        /// property.
        /// </summary>
        public static Image Enumeration
        {
            get
            {
                return lazy_Enumeration.Value;
            }
        }

        /// <summary>
        /// Unscaled counterpart of Enumeration, chosen by the NormalUnscaled case. It is backed by
        /// its own field, so it can yield a different image from the plain property.
        /// </summary>
        public static Image Enumeration_Unscaled
        {
            get
            {
                return lazy_Enumeration_Unscaled.Value;
            }
        }
        /// <summary>
        /// Half-size Enumeration image. EnumerationWithSize(IconSize.Half) resolves to this getter.
        /// </summary>
        public static Image Enumeration_Half
        {
            get
            {
                return lazy_Enumeration_Half.Value;
            }
        }
        public static Image Enumeration_OneAndAHalf
        {
            get
            {
                return lazy_Enumeration_OneAndAHalf.Value;
            }
        }
        public static Image Enumeration_Double
        {
            get
            {
                return lazy_Enumeration_Double.Value;
            }
        }

        /// <summary>
        /// Translates an IconSize into one of the five sized Enumeration properties. For example,
        /// OneAndAHalf returns Enumeration_OneAndAHalf, which in turn reads
        /// lazy_Enumeration_OneAndAHalf.Value.
        /// </summary>
        public static Image EnumerationWithSize(IconSize iconSize)
        {
            // Every case returns immediately, so the order of the cases has no effect on the
            // result. Only the default branch throws.
            switch (iconSize)
            {
                case IconSize.Half:
                    return Enumeration_Half;
                case IconSize.Normal:
                    return Enumeration;
                case IconSize.NormalUnscaled:
                    return Enumeration_Unscaled;
                case IconSize.OneAndAHalf:
                    return Enumeration_OneAndAHalf;
                case IconSize.Double:
                    return Enumeration_Double;
                default:
                    // Any size not listed above ends here. The message embeds the method name and
                    // the size's string form, so a failing lookup shows which icon and which size
                    // were requested.
                    throw new NotSupportedException(string.Format("EnumerationWithSize does not support size {0}", iconSize));
            }
        }


        // Icons with icon code: Environment

        public static Image Environment_Raw
        {
            // Raw Environment image. It is outside the WithSize mapping and is reachable only by
            // this name.
            get
            {
                return lazy_Environment_Raw.Value;
            }
        }

        /// <summary>
        /// Inside Icons, the simple name Environment binds to this property. Code in this class
        /// that needs System.Environment must use the namespace-qualified name, or it will resolve
        /// to this Image.
        /// </summary>
        public static Image Environment
        {
            get
            {
                return lazy_Environment.Value;
            }
        }

        /// <summary>
        /// Unscaled variant returned for IconSize.NormalUnscaled, separate from the Normal case,
        /// which returns Environment.
        /// </summary>
        public static Image Environment_Unscaled
        {
            get
            {
                return lazy_Environment_Unscaled.Value;
            }
        }
        /// <summary>
        /// Half-size Environment image. EnvironmentWithSize returns it for IconSize.Half.
        /// </summary>
        public static Image Environment_Half
        {
            get
            {
                return lazy_Environment_Half.Value;
            }
        }
        public static Image Environment_OneAndAHalf
        {
            get
            {
                return lazy_Environment_OneAndAHalf.Value;
            }
        }
        public static Image Environment_Double
        {
            get
            {
                return lazy_Environment_Double.Value;
            }
        }

        /// <summary>
        /// Picks among the five sized Environment properties by switching on iconSize. For example,
        /// IconSize.Double leads to Environment_Double and then to lazy_Environment_Double.Value.
        /// </summary>
        public static Image EnvironmentWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Environment_Half;
                case IconSize.Normal:
                    // This return refers to the Environment property of this class, not to
                    // System.Environment, because member lookup finds the property first.
                    return Environment;
                case IconSize.NormalUnscaled:
                    return Environment_Unscaled;
                case IconSize.OneAndAHalf:
                    return Environment_OneAndAHalf;
                case IconSize.Double:
                    return Environment_Double;
                default:
                    // An IconSize value without a case, such as one produced by casting an
                    // arbitrary integer, throws here rather than falling back to the Normal image.
                    throw new NotSupportedException(string.Format("EnvironmentWithSize does not support size {0}", iconSize));
            }
        }


        // Icons with icon code: Error

        public static Image Error_Raw
        {
            // Raw Error image. None of the five WithSize cases returns it.
            get
            {
                return lazy_Error_Raw.Value;
            }
        }

        /// <summary>
        /// Normal-size Error image, which ErrorWithSize returns for IconSize.Normal.
        /// </summary>
        public static Image Error
        {
            get
            {
                return lazy_Error.Value;
            }
        }

        public static Image Error_Unscaled
        {
            get
            {
                return lazy_Error_Unscaled.Value;
            }
        }
        public static Image Error_Half
        {
            get
            {
                return lazy_Error_Half.Value;
            }
        }
        /// <summary>
        /// One-and-a-half-size Error variant, selected by the OneAndAHalf case of ErrorWithSize.
        /// </summary>
        public static Image Error_OneAndAHalf
        {
            get
            {
                return lazy_Error_OneAndAHalf.Value;
            }
        }
        public static Image Error_Double
        {
            get
            {
                return lazy_Error_Double.Value;
            }
        }

        /// <summary>
        /// Resolves an IconSize to an Error property in one switch. For example, Half returns
        /// Error_Half, and an unlisted value throws instead of returning null.
        /// </summary>
        public static Image ErrorWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Error_Half;
                case IconSize.Normal:
                    return Error;
                case IconSize.NormalUnscaled:
                    return Error_Unscaled;
                case IconSize.OneAndAHalf:
                    return Error_OneAndAHalf;
                case IconSize.Double:
                    return Error_Double;
                default:
                    // The thrown message starts with "ErrorWithSize", so a failure here can be
                    // told apart from failures in the other icons' WithSize methods.
                    throw new NotSupportedException(string.Format("ErrorWithSize does not support size {0}", iconSize));
            }
        }


        // Icons with icon code: ErrorContinue

        public static Image ErrorContinue_Raw
        {
            // Raw ErrorContinue image, reachable only by name because no size case maps to it.
            get
            {
                return lazy_ErrorContinue_Raw.Value;
            }
        }

        public static Image ErrorContinue
        {
            get
            {
                return lazy_ErrorContinue.Value;
            }
        }

        /// <summary>
        /// ErrorContinue for IconSize.NormalUnscaled. It is backed by its own field, distinct from
        /// the one behind the plain ErrorContinue property.
        /// </summary>
        public static Image ErrorContinue_Unscaled
        {
            get
            {
                return lazy_ErrorContinue_Unscaled.Value;
            }
        }
        public static Image ErrorContinue_Half
        {
            get
            {
                return lazy_ErrorContinue_Half.Value;
            }
        }
        public static Image ErrorContinue_OneAndAHalf
        {
            get
            {
                return lazy_ErrorContinue_OneAndAHalf.Value;
            }
        }
        /// <summary>
        /// Double-size ErrorContinue. ErrorContinueWithSize(IconSize.Double) returns this property.
        /// </summary>
        public static Image ErrorContinue_Double
        {
            get
            {
                return lazy_ErrorContinue_Double.Value;
            }
        }

        /// <summary>
        /// Size dispatcher for ErrorContinue with the same five-case shape as the other WithSize
        /// methods. For example, NormalUnscaled returns ErrorContinue_Unscaled.
        /// </summary>
        public static Image ErrorContinueWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ErrorContinue_Half;
                case IconSize.Normal:
                    return ErrorContinue;
                case IconSize.NormalUnscaled:
                    return ErrorContinue_Unscaled;
                case IconSize.OneAndAHalf:
                    return ErrorContinue_OneAndAHalf;
                case IconSize.Double:
                    return ErrorContinue_Double;
                default:
                    // Unlisted sizes throw NotSupportedException. No default image is substituted,
                    // so callers must pass one of the five handled sizes.
                    throw new NotSupportedException(string.Format("ErrorContinueWithSize does not support size {0}", iconSize));
            }
        }


        // Icons with icon code: ErrorDeployment

        public static Image ErrorDeployment_Raw
        {
            // Raw ErrorDeployment image. It is not part of the WithSize mapping.
            get
            {
                return lazy_ErrorDeployment_Raw.Value;
            }
        }

        /// <summary>
        /// Normal ErrorDeployment image, which the Normal case of ErrorDeploymentWithSize returns.
        /// </summary>
        public static Image ErrorDeployment
        {
            get
            {
                return lazy_ErrorDeployment.Value;
            }
        }

        public static Image ErrorDeployment_Unscaled
        {
            get
            {
                return lazy_ErrorDeployment_Unscaled.Value;
            }
        }
        public static Image ErrorDeployment_Half
        {
            get
            {
                return lazy_ErrorDeployment_Half.Value;
            }
        }
        /// <summary>
        /// ErrorDeployment at one and a half times the normal step, backed by
        /// lazy_ErrorDeployment_OneAndAHalf.
        /// </summary>
        public static Image ErrorDeployment_OneAndAHalf
        {
            get
            {
                return lazy_ErrorDeployment_OneAndAHalf.Value;
            }
        }
        public static Image ErrorDeployment_Double
        {
            get
            {
                return lazy_ErrorDeployment_Double.Value;
            }
        }

        /// <summary>
        /// Chooses an ErrorDeployment property by size. For example, IconSize.Double returns
        /// ErrorDeployment_Double, and (IconSize)-1 throws.
        /// </summary>
        public static Image ErrorDeploymentWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ErrorDeployment_Half;
                case IconSize.Normal:
                    return ErrorDeployment;
                case IconSize.NormalUnscaled:
                    return ErrorDeployment_Unscaled;
                case IconSize.OneAndAHalf:
                    return ErrorDeployment_OneAndAHalf;
                case IconSize.Double:
                    return ErrorDeployment_Double;
                default:
                    // The message reports the requested size. For a named but unhandled IconSize
                    // member, it shows the member's name.
                    throw new NotSupportedException(string.Format("ErrorDeploymentWithSize does not support size {0}", iconSize));
            }
        }


        // Icons with icon code: ErrorImage

        public static Image ErrorImage_Raw
        {
            // Raw ErrorImage. The ErrorImageWithSize switch has no case that returns it.
            get
            {
                return lazy_ErrorImage_Raw.Value;
            }
        }

        public static Image ErrorImage
        {
            get
            {
                return lazy_ErrorImage.Value;
            }
        }

        /// <summary>
        /// Unscaled ErrorImage. This is what ErrorImageWithSize returns for NormalUnscaled, not for
        /// Normal.
        /// </summary>
        public static Image ErrorImage_Unscaled
        {
            get
            {
                return lazy_ErrorImage_Unscaled.Value;
            }
        }
        /// <summary>
        /// Half-size ErrorImage, selected by the IconSize.Half case.
        /// </summary>
        public static Image ErrorImage_Half
        {
            get
            {
                return lazy_ErrorImage_Half.Value;
            }
        }
        public static Image ErrorImage_OneAndAHalf
        {
            get
            {
                return lazy_ErrorImage_OneAndAHalf.Value;
            }
        }
        public static Image ErrorImage_Double
        {
            get
            {
                return lazy_ErrorImage_Double.Value;
            }
        }

        /// <summary>
        /// Returns one of five ErrorImage properties for a given IconSize. For example, Normal
        /// returns the plain ErrorImage property, which reads lazy_ErrorImage.Value.
        /// </summary>
        public static Image ErrorImageWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ErrorImage_Half;
                case IconSize.Normal:
                    return ErrorImage;
                case IconSize.NormalUnscaled:
                    return ErrorImage_Unscaled;
                case IconSize.OneAndAHalf:
                    return ErrorImage_OneAndAHalf;
                case IconSize.Double:
                    return ErrorImage_Double;
                default:
                    // Throws for any size outside the five handled values. The message names
                    // ErrorImageWithSize and the size.
                    throw new NotSupportedException(string.Format("ErrorImageWithSize does not support size {0}", iconSize));
            }
        }


        // Icons with icon code: ErrorList

        public static Image ErrorList_Raw
        {
            // Raw ErrorList image, available only through this property name.
            get
            {
                return lazy_ErrorList_Raw.Value;
            }
        }

        /// <summary>
        /// Normal-size ErrorList, the target of ErrorListWithSize(IconSize.Normal).
        /// </summary>
        public static Image ErrorList
        {
            get
            {
                return lazy_ErrorList.Value;
            }
        }

        public static Image ErrorList_Unscaled
        {
            get
            {
                return lazy_ErrorList_Unscaled.Value;
            }
        }
        public static Image ErrorList_Half
        {
            get
            {
                return lazy_ErrorList_Half.Value;
            }
        }
        /// <summary>
        /// One-and-a-half-size ErrorList. Its field is separate from the Double one, so the two
        /// sizes can yield different images.
        /// </summary>
        public static Image ErrorList_OneAndAHalf
        {
            get
            {
                return lazy_ErrorList_OneAndAHalf.Value;
            }
        }
        public static Image ErrorList_Double
        {
            get
            {
                return lazy_ErrorList_Double.Value;
            }
        }

        /// <summary>
        /// Maps an IconSize to an ErrorList property. For example, Half returns ErrorList_Half,
        /// which returns lazy_ErrorList_Half.Value.
        /// </summary>
        public static Image ErrorListWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ErrorList_Half;
                case IconSize.Normal:
                    return ErrorList;
                case IconSize.NormalUnscaled:
                    return ErrorList_Unscaled;
                case IconSize.OneAndAHalf:
                    return ErrorList_OneAndAHalf;
                case IconSize.Double:
                    return ErrorList_Double;
                default:
                    // Unhandled sizes end in NotSupportedException, formatted with the requested
                    // size.
                    throw new NotSupportedException(string.Format("ErrorListWithSize does not support size {0}", iconSize));
            }
        }


        // Icons with icon code: EventBreak

        public static Image EventBreak_Raw
        {
            // Raw EventBreak image. No size case reaches it.
            get
            {
                return lazy_EventBreak_Raw.Value;
            }
        }

        public static Image EventBreak
        {
            get
            {
                return lazy_EventBreak.Value;
            }
        }

        /// <summary>
        /// Unscaled EventBreak, returned for IconSize.NormalUnscaled.
        /// </summary>
        public static Image EventBreak_Unscaled
        {
            get
            {
                return lazy_EventBreak_Unscaled.Value;
            }
        }
        public static Image EventBreak_Half
        {
            get
            {
                return lazy_EventBreak_Half.Value;
            }
        }
        public static Image EventBreak_OneAndAHalf
        {
            get
            {
                return lazy_EventBreak_OneAndAHalf.Value;
            }
        }
        /// <summary>
        /// Double-size EventBreak, the result of the Double case in EventBreakWithSize.
        /// </summary>
        public static Image EventBreak_Double
        {
            get
            {
                return lazy_EventBreak_Double.Value;
            }
        }

        /// <summary>
        /// Size lookup for EventBreak. For example, IconSize.OneAndAHalf returns
        /// EventBreak_OneAndAHalf, and each case returns before the next is checked.
        /// </summary>
        public static Image EventBreakWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return EventBreak_Half;
                case IconSize.Normal:
                    return EventBreak;
                case IconSize.NormalUnscaled:
                    return EventBreak_Unscaled;
                case IconSize.OneAndAHalf:
                    return EventBreak_OneAndAHalf;
                case IconSize.Double:
                    return EventBreak_Double;
                default:
                    // Any other IconSize value throws, so adding an enum member without a matching
                    // case shows up here at runtime.
                    throw new NotSupportedException(string.Format("EventBreakWithSize does not support size {0}", iconSize));
            }
        }


        // Icons with icon code: EventContinue

        public static Image EventContinue_Raw
        {
            // Raw EventContinue image, left out of the size switch.
            get
            {
                return lazy_EventContinue_Raw.Value;
            }
        }

        /// <summary>
        /// Normal EventContinue image, which EventContinueWithSize returns for IconSize.Normal.
        /// </summary>
        public static Image EventContinue
        {
            get
            {
                return lazy_EventContinue.Value;
            }
        }

        public static Image EventContinue_Unscaled
        {
            get
            {
                return lazy_EventContinue_Unscaled.Value;
            }
        }
        /// <summary>
        /// Half-size EventContinue, chosen by the Half case.
        /// </summary>
        public static Image EventContinue_Half
        {
            get
            {
                return lazy_EventContinue_Half.Value;
            }
        }
        public static Image EventContinue_OneAndAHalf
        {
            get
            {
                return lazy_EventContinue_OneAndAHalf.Value;
            }
        }
        public static Image EventContinue_Double
        {
            get
            {
                return lazy_EventContinue_Double.Value;
            }
        }

        /// <summary>
        /// Returns the EventContinue property that matches iconSize. For example, Double returns
        /// EventContinue_Double, and an out-of-range value throws.
        /// </summary>
        public static Image EventContinueWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return EventContinue_Half;
                case IconSize.Normal:
                    return EventContinue;
                case IconSize.NormalUnscaled:
                    return EventContinue_Unscaled;
                case IconSize.OneAndAHalf:
                    return EventContinue_OneAndAHalf;
                case IconSize.Double:
                    return EventContinue_Double;
                default:
                    // The formatted message includes "EventContinueWithSize" and the size value,
                    // so it identifies which lookup failed.
                    throw new NotSupportedException(string.Format("EventContinueWithSize does not support size {0}", iconSize));
            }
        }


        // Icons with icon code: EventEnd

        public static Image EventEnd_Raw
        {
            // Raw EventEnd image, reachable only by name.
            get
            {
                return lazy_EventEnd_Raw.Value;
            }
        }

        public static Image EventEnd
        {
            get
            {
                return lazy_EventEnd.Value;
            }
        }

        /// <summary>
        /// Unscaled EventEnd variant, selected by NormalUnscaled rather than by Normal.
        /// </summary>
        public static Image EventEnd_Unscaled
        {
            get
            {
                return lazy_EventEnd_Unscaled.Value;
            }
        }
        public static Image EventEnd_Half
        {
            get
            {
                return lazy_EventEnd_Half.Value;
            }
        }
        /// <summary>
        /// EventEnd at the one-and-a-half step, read from lazy_EventEnd_OneAndAHalf.
        /// </summary>
        public static Image EventEnd_OneAndAHalf
        {
            get
            {
                return lazy_EventEnd_OneAndAHalf.Value;
            }
        }
        public static Image EventEnd_Double
        {
            get
            {
                return lazy_EventEnd_Double.Value;
            }
        }

        /// <summary>
        /// Dispatches an IconSize to one of five EventEnd properties. For example, Normal returns
        /// EventEnd and Half returns EventEnd_Half.
        /// </summary>
        public static Image EventEndWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return EventEnd_Half;
                case IconSize.Normal:
                    return EventEnd;
                case IconSize.NormalUnscaled:
                    return EventEnd_Unscaled;
                case IconSize.OneAndAHalf:
                    return EventEnd_OneAndAHalf;
                case IconSize.Double:
                    return EventEnd_Double;
                default:
                    // Sizes without a case throw NotSupportedException. No fallback image is
                    // returned.
                    throw new NotSupportedException(string.Format("EventEndWithSize does not support size {0}", iconSize));
            }
        }


        // Icons with icon code: EventError

        public static Image EventError_Raw
        {
            // Raw EventError image. None of the WithSize cases returns it.
            get
            {
                return lazy_EventError_Raw.Value;
            }
        }

        /// <summary>
        /// Normal-size EventError, returned by EventErrorWithSize(IconSize.Normal).
        /// </summary>
        public static Image EventError
        {
            get
            {
                return lazy_EventError.Value;
            }
        }

        public static Image EventError_Unscaled
        {
            get
            {
                return lazy_EventError_Unscaled.Value;
            }
        }
        public static Image EventError_Half
        {
            get
            {
                return lazy_EventError_Half.Value;
            }
        }
        public static Image EventError_OneAndAHalf
        {
            get
            {
                return lazy_EventError_OneAndAHalf.Value;
            }
        }
        /// <summary>
        /// Double-size EventError, the Double case's target.
        /// </summary>
        public static Image EventError_Double
        {
            get
            {
                return lazy_EventError_Double.Value;
            }
        }

        /// <summary>
        /// Maps iconSize to an EventError property. For example, NormalUnscaled returns
        /// EventError_Unscaled, which reads its own field instead of the Normal one.
        /// </summary>
        public static Image EventErrorWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return EventError_Half;
                case IconSize.Normal:
                    return EventError;
                case IconSize.NormalUnscaled:
                    return EventError_Unscaled;
                case IconSize.OneAndAHalf:
                    return EventError_OneAndAHalf;
                case IconSize.Double:
                    return EventError_Double;
                default:
                    // Reached for any IconSize without a case. The message carries the method name
                    // and the size.
                    throw new NotSupportedException(string.Format("EventErrorWithSize does not support size {0}", iconSize));
            }
        }


        // Icons with icon code: EventsActive

        public static Image EventsActive_Raw
        {
            // Raw EventsActive image, outside the WithSize mapping.
            get
            {
                return lazy_EventsActive_Raw.Value;
            }
        }

        public static Image EventsActive
        {
            get
            {
                return lazy_EventsActive.Value;
            }
        }

        /// <summary>
        /// Unscaled EventsActive, returned for IconSize.NormalUnscaled.
        /// </summary>
        public static Image EventsActive_Unscaled
        {
            get
            {
                return lazy_EventsActive_Unscaled.Value;
            }
        }
        /// <summary>
        /// Half-size EventsActive, selected by the Half case.
        /// </summary>
        public static Image EventsActive_Half
        {
            get
            {
                return lazy_EventsActive_Half.Value;
            }
        }
        public static Image EventsActive_OneAndAHalf
        {
            get
            {
                return lazy_EventsActive_OneAndAHalf.Value;
            }
        }
        public static Image EventsActive_Double
        {
            get
            {
                return lazy_EventsActive_Double.Value;
            }
        }

        /// <summary>
        /// Resolves an IconSize to an EventsActive property. For example, OneAndAHalf returns
        /// EventsActive_OneAndAHalf, which reads lazy_EventsActive_OneAndAHalf.Value.
        /// </summary>
        public static Image EventsActiveWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return EventsActive_Half;
                case IconSize.Normal:
                    return EventsActive;
                case IconSize.NormalUnscaled:
                    return EventsActive_Unscaled;
                case IconSize.OneAndAHalf:
                    return EventsActive_OneAndAHalf;
                case IconSize.Double:
                    return EventsActive_Double;
                default:
                    // Unlisted sizes throw instead of returning a default image.
                    throw new NotSupportedException(string.Format("EventsActiveWithSize does not support size {0}", iconSize));
            }
        }


        // Icons with icon code: EventScheduled

        public static Image EventScheduled_Raw
        {
            // Raw EventScheduled image, available only through this name.
            get
            {
                return lazy_EventScheduled_Raw.Value;
            }
        }

        /// <summary>
        /// Normal EventScheduled, the target of EventScheduledWithSize(IconSize.Normal).
        /// </summary>
        public static Image EventScheduled
        {
            get
            {
                return lazy_EventScheduled.Value;
            }
        }

        public static Image EventScheduled_Unscaled
        {
            get
            {
                return lazy_EventScheduled_Unscaled.Value;
            }
        }
        public static Image EventScheduled_Half
        {
            get
            {
                return lazy_EventScheduled_Half.Value;
            }
        }
        public static Image EventScheduled_OneAndAHalf
        {
            get
            {
                return lazy_EventScheduled_OneAndAHalf.Value;
            }
        }
        /// <summary>
        /// Double-size EventScheduled, chosen by the Double case.
        /// </summary>
        public static Image EventScheduled_Double
        {
            get
            {
                return lazy_EventScheduled_Double.Value;
            }
        }

        /// <summary>
        /// Switch from IconSize to an EventScheduled property. For example, Half returns
        /// EventScheduled_Half, and a cast integer that matches no case throws.
        /// </summary>
        public static Image EventScheduledWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return EventScheduled_Half;
                case IconSize.Normal:
                    return EventScheduled;
                case IconSize.NormalUnscaled:
                    return EventScheduled_Unscaled;
                case IconSize.OneAndAHalf:
                    return EventScheduled_OneAndAHalf;
                case IconSize.Double:
                    return EventScheduled_Double;
                default:
                    // The message shows the requested size. For an undefined numeric value,
                    // string.Format prints the number.
                    throw new NotSupportedException(string.Format("EventScheduledWithSize does not support size {0}", iconSize));
            }
        }


        // Icons with icon code: EventsNone

        public static Image EventsNone_Raw
        {
            // Raw EventsNone image. No size case maps to it.
            get
            {
                return lazy_EventsNone_Raw.Value;
            }
        }

        public static Image EventsNone
        {
            get
            {
                return lazy_EventsNone.Value;
            }
        }

        /// <summary>
        /// Unscaled EventsNone, returned for NormalUnscaled and kept separate from the Normal
        /// result.
        /// </summary>
        public static Image EventsNone_Unscaled
        {
            get
            {
                return lazy_EventsNone_Unscaled.Value;
            }
        }
        public static Image EventsNone_Half
        {
            get
            {
                return lazy_EventsNone_Half.Value;
            }
        }
        /// <summary>
        /// One-and-a-half-size EventsNone, backed by lazy_EventsNone_OneAndAHalf.
        /// </summary>
        public static Image EventsNone_OneAndAHalf
        {
            get
            {
                return lazy_EventsNone_OneAndAHalf.Value;
            }
        }
        public static Image EventsNone_Double
        {
            get
            {
                return lazy_EventsNone_Double.Value;
            }
        }

        /// <summary>
        /// Returns the EventsNone property that matches the given size. For example, Double returns
        /// EventsNone_Double, and Normal returns EventsNone.
        /// </summary>
        public static Image EventsNoneWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return EventsNone_Half;
                case IconSize.Normal:
                    return EventsNone;
                case IconSize.NormalUnscaled:
                    return EventsNone_Unscaled;
                case IconSize.OneAndAHalf:
                    return EventsNone_OneAndAHalf;
                case IconSize.Double:
                    return EventsNone_Double;
                default:
                    // Any other size throws NotSupportedException with a message naming
                    // EventsNoneWithSize.
                    throw new NotSupportedException(string.Format("EventsNoneWithSize does not support size {0}", iconSize));
            }
        }


        // Icons with icon code: EventStart

        public static Image EventStart_Raw
        {
            // Raw EventStart image, excluded from the WithSize switch.
            get
            {
                return lazy_EventStart_Raw.Value;
            }
        }

        /// <summary>
        /// Normal EventStart, which EventStartWithSize returns for IconSize.Normal.
        /// </summary>
        public static Image EventStart
        {
            get
            {
                return lazy_EventStart.Value;
            }
        }

        public static Image EventStart_Unscaled
        {
            get
            {
                return lazy_EventStart_Unscaled.Value;
            }
        }
        /// <summary>
        /// Half-size EventStart, selected by the Half case.
        /// </summary>
        public static Image EventStart_Half
        {
            get
            {
                return lazy_EventStart_Half.Value;
            }
        }
        public static Image EventStart_OneAndAHalf
        {
            get
            {
                return lazy_EventStart_OneAndAHalf.Value;
            }
        }
        public static Image EventStart_Double
        {
            get
            {
                return lazy_EventStart_Double.Value;
            }
        }

        /// <summary>
        /// Maps an IconSize to one of five EventStart properties. For example, NormalUnscaled
        /// returns EventStart_Unscaled.
        /// </summary>
        public static Image EventStartWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return EventStart_Half;
                case IconSize.Normal:
                    return EventStart;
                case IconSize.NormalUnscaled:
                    return EventStart_Unscaled;
                case IconSize.OneAndAHalf:
                    return EventStart_OneAndAHalf;
                case IconSize.Double:
                    return EventStart_Double;
                default:
                    // An unhandled size throws here, so a caller passing a new enum member gets an
                    // exception rather than an image.
                    throw new NotSupportedException(string.Format("EventStartWithSize does not support size {0}", iconSize));
            }
        }


        // Icons with icon code: ExitFullScreen

        public static Image ExitFullScreen_Raw
        {
            // Raw ExitFullScreen image, reachable only by this property.
            get
            {
                return lazy_ExitFullScreen_Raw.Value;
            }
        }

        public static Image ExitFullScreen
        {
            get
            {
                return lazy_ExitFullScreen.Value;
            }
        }

        /// <summary>
        /// Unscaled ExitFullScreen, returned for IconSize.NormalUnscaled.
        /// </summary>
        public static Image ExitFullScreen_Unscaled
        {
            get
            {
                return lazy_ExitFullScreen_Unscaled.Value;
            }
        }
        public static Image ExitFullScreen_Half
        {
            get
            {
                return lazy_ExitFullScreen_Half.Value;
            }
        }
        public static Image ExitFullScreen_OneAndAHalf
        {
            get
            {
                return lazy_ExitFullScreen_OneAndAHalf.Value;
            }
        }
        /// <summary>
        /// Double-size ExitFullScreen, the result of the Double case.
        /// </summary>
        public static Image ExitFullScreen_Double
        {
            get
            {
                return lazy_ExitFullScreen_Double.Value;
            }
        }

        /// <summary>
        /// Size dispatcher for ExitFullScreen. For example, OneAndAHalf returns
        /// ExitFullScreen_OneAndAHalf, which reads its own field.
        /// </summary>
        public static Image ExitFullScreenWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ExitFullScreen_Half;
                case IconSize.Normal:
                    return ExitFullScreen;
                case IconSize.NormalUnscaled:
                    return ExitFullScreen_Unscaled;
                case IconSize.OneAndAHalf:
                    return ExitFullScreen_OneAndAHalf;
                case IconSize.Double:
                    return ExitFullScreen_Double;
                default:
                    // Throws for any size with no case. The message includes the method name and
                    // the size.
                    throw new NotSupportedException(string.Format("ExitFullScreenWithSize does not support size {0}", iconSize));
            }
        }


        // Icons with icon code: Expand

        public static Image Expand_Raw
        {
            // Raw Expand image. The size switch never returns it.
            get
            {
                return lazy_Expand_Raw.Value;
            }
        }

        /// <summary>
        /// Normal Expand image, returned by ExpandWithSize(IconSize.Normal).
        /// </summary>
        public static Image Expand
        {
            get
            {
                return lazy_Expand.Value;
            }
        }

        public static Image Expand_Unscaled
        {
            get
            {
                return lazy_Expand_Unscaled.Value;
            }
        }
        /// <summary>
        /// Half-size Expand, chosen by the Half case.
        /// </summary>
        public static Image Expand_Half
        {
            get
            {
                return lazy_Expand_Half.Value;
            }
        }
        public static Image Expand_OneAndAHalf
        {
            get
            {
                return lazy_Expand_OneAndAHalf.Value;
            }
        }
        public static Image Expand_Double
        {
            get
            {
                return lazy_Expand_Double.Value;
            }
        }

        /// <summary>
        /// Picks an Expand property for the given IconSize. For example, Double returns
        /// Expand_Double, and any other unlisted value throws.
        /// </summary>
        public static Image ExpandWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Expand_Half;
                case IconSize.Normal:
                    return Expand;
                case IconSize.NormalUnscaled:
                    return Expand_Unscaled;
                case IconSize.OneAndAHalf:
                    return Expand_OneAndAHalf;
                case IconSize.Double:
                    return Expand_Double;
                default:
                    // Unhandled sizes raise NotSupportedException rather than returning null.
                    throw new NotSupportedException(string.Format("ExpandWithSize does not support size {0}", iconSize));
            }
        }


        // Icons with icon code: ExpandAll

        public static Image ExpandAll_Raw
        {
            // Raw ExpandAll image, reachable only by name.
            get
            {
                return lazy_ExpandAll_Raw.Value;
            }
        }

        public static Image ExpandAll
        {
            get
            {
                return lazy_ExpandAll.Value;
            }
        }

        /// <summary>
        /// Unscaled ExpandAll, the NormalUnscaled result.
        /// </summary>
        public static Image ExpandAll_Unscaled
        {
            get
            {
                return lazy_ExpandAll_Unscaled.Value;
            }
        }
        public static Image ExpandAll_Half
        {
            get
            {
                return lazy_ExpandAll_Half.Value;
            }
        }
        /// <summary>
        /// One-and-a-half-size ExpandAll, read from lazy_ExpandAll_OneAndAHalf.
        /// </summary>
        public static Image ExpandAll_OneAndAHalf
        {
            get
            {
                return lazy_ExpandAll_OneAndAHalf.Value;
            }
        }
        public static Image ExpandAll_Double
        {
            get
            {
                return lazy_ExpandAll_Double.Value;
            }
        }

        /// <summary>
        /// Converts an IconSize to an ExpandAll property. For example, Half returns ExpandAll_Half
        /// and Normal returns ExpandAll.
        /// </summary>
        public static Image ExpandAllWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ExpandAll_Half;
                case IconSize.Normal:
                    return ExpandAll;
                case IconSize.NormalUnscaled:
                    return ExpandAll_Unscaled;
                case IconSize.OneAndAHalf:
                    return ExpandAll_OneAndAHalf;
                case IconSize.Double:
                    return ExpandAll_Double;
                default:
                    // Any size outside the five cases throws, with ExpandAllWithSize and the size
                    // in the message.
                    throw new NotSupportedException(string.Format("ExpandAllWithSize does not support size {0}", iconSize));
            }
        }


        // Icons with icon code: Expanded

        public static Image Expanded_Raw
        {
            // Raw Expanded image. No WithSize case returns it.
            get
            {
                return lazy_Expanded_Raw.Value;
            }
        }

        /// <summary>
        /// Normal Expanded image, returned for IconSize.Normal.
        /// </summary>
        public static Image Expanded
        {
            get
            {
                return lazy_Expanded.Value;
            }
        }

        public static Image Expanded_Unscaled
        {
            get
            {
                return lazy_Expanded_Unscaled.Value;
            }
        }
        public static Image Expanded_Half
        {
            get
            {
                return lazy_Expanded_Half.Value;
            }
        }
        public static Image Expanded_OneAndAHalf
        {
            get
            {
                return lazy_Expanded_OneAndAHalf.Value;
            }
        }
        /// <summary>
        /// Double-size Expanded, selected by the Double case.
        /// </summary>
        public static Image Expanded_Double
        {
            get
            {
                return lazy_Expanded_Double.Value;
            }
        }

        /// <summary>
        /// Maps iconSize to an Expanded property. For example, NormalUnscaled returns
        /// Expanded_Unscaled, which comes from a different field than the Normal case uses.
        /// </summary>
        public static Image ExpandedWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Expanded_Half;
                case IconSize.Normal:
                    return Expanded;
                case IconSize.NormalUnscaled:
                    return Expanded_Unscaled;
                case IconSize.OneAndAHalf:
                    return Expanded_OneAndAHalf;
                case IconSize.Double:
                    return Expanded_Double;
                default:
                    // Unlisted sizes throw NotSupportedException instead of falling back to
                    // Normal.
                    throw new NotSupportedException(string.Format("ExpandedWithSize does not support size {0}", iconSize));
            }
        }


        // Icons with icon code: ExpandedDropDown

        public static Image ExpandedDropDown_Raw
        {
            // Raw ExpandedDropDown image, outside the size mapping.
            get
            {
                return lazy_ExpandedDropDown_Raw.Value;
            }
        }

        public static Image ExpandedDropDown
        {
            get
            {
                return lazy_ExpandedDropDown.Value;
            }
        }

        /// <summary>
        /// Unscaled ExpandedDropDown, returned for NormalUnscaled.
        /// </summary>
        public static Image ExpandedDropDown_Unscaled
        {
            get
            {
                return lazy_ExpandedDropDown_Unscaled.Value;
            }
        }
        /// <summary>
        /// Half-size ExpandedDropDown, the Half case's target.
        /// </summary>
        public static Image ExpandedDropDown_Half
        {
            get
            {
                return lazy_ExpandedDropDown_Half.Value;
            }
        }
        public static Image ExpandedDropDown_OneAndAHalf
        {
            get
            {
                return lazy_ExpandedDropDown_OneAndAHalf.Value;
            }
        }
        public static Image ExpandedDropDown_Double
        {
            get
            {
                return lazy_ExpandedDropDown_Double.Value;
            }
        }

        /// <summary>
        /// Resolves a size to an ExpandedDropDown property. For example, OneAndAHalf returns
        /// ExpandedDropDown_OneAndAHalf.
        /// </summary>
        public static Image ExpandedDropDownWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ExpandedDropDown_Half;
                case IconSize.Normal:
                    return ExpandedDropDown;
                case IconSize.NormalUnscaled:
                    return ExpandedDropDown_Unscaled;
                case IconSize.OneAndAHalf:
                    return ExpandedDropDown_OneAndAHalf;
                case IconSize.Double:
                    return ExpandedDropDown_Double;
                default:
                    // Throws for any unhandled IconSize. The message identifies
                    // ExpandedDropDownWithSize and the size.
                    throw new NotSupportedException(string.Format("ExpandedDropDownWithSize does not support size {0}", iconSize));
            }
        }


        // Icons with icon code: ExpandedSplitButton

        public static Image ExpandedSplitButton_Raw
        {
            // Raw ExpandedSplitButton image, available only under this name.
            get
            {
                return lazy_ExpandedSplitButton_Raw.Value;
            }
        }

        /// <summary>
        /// Normal ExpandedSplitButton, which the Normal case returns.
        /// </summary>
        public static Image ExpandedSplitButton
        {
            get
            {
                return lazy_ExpandedSplitButton.Value;
            }
        }

        public static Image ExpandedSplitButton_Unscaled
        {
            get
            {
                return lazy_ExpandedSplitButton_Unscaled.Value;
            }
        }
        public static Image ExpandedSplitButton_Half
        {
            get
            {
                return lazy_ExpandedSplitButton_Half.Value;
            }
        }
        public static Image ExpandedSplitButton_OneAndAHalf
        {
            get
            {
                return lazy_ExpandedSplitButton_OneAndAHalf.Value;
            }
        }
        /// <summary>
        /// Double-size ExpandedSplitButton, chosen for IconSize.Double.
        /// </summary>
        public static Image ExpandedSplitButton_Double
        {
            get
            {
                return lazy_ExpandedSplitButton_Double.Value;
            }
        }

        /// <summary>
        /// Size switch for ExpandedSplitButton. For example, Half returns ExpandedSplitButton_Half,
        /// which reads lazy_ExpandedSplitButton_Half.Value.
        /// </summary>
        public static Image ExpandedSplitButtonWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ExpandedSplitButton_Half;
                case IconSize.Normal:
                    return ExpandedSplitButton;
                case IconSize.NormalUnscaled:
                    return ExpandedSplitButton_Unscaled;
                case IconSize.OneAndAHalf:
                    return ExpandedSplitButton_OneAndAHalf;
                case IconSize.Double:
                    return ExpandedSplitButton_Double;
                default:
                    // Any size with no case throws rather than returning an image.
                    throw new NotSupportedException(string.Format("ExpandedSplitButtonWithSize does not support size {0}", iconSize));
            }
        }


        // Icons with icon code: ExpandTab

        public static Image ExpandTab_Raw
        {
            // Raw ExpandTab image. No size case returns it.
            get
            {
                return lazy_ExpandTab_Raw.Value;
            }
        }

        public static Image ExpandTab
        {
            get
            {
                return lazy_ExpandTab.Value;
            }
        }

        /// <summary>
        /// Unscaled ExpandTab, returned for IconSize.NormalUnscaled.
        /// </summary>
        public static Image ExpandTab_Unscaled
        {
            get
            {
                return lazy_ExpandTab_Unscaled.Value;
            }
        }
        public static Image ExpandTab_Half
        {
            get
            {
                return lazy_ExpandTab_Half.Value;
            }
        }
        /// <summary>
        /// One-and-a-half-size ExpandTab, backed by its own field.
        /// </summary>
        public static Image ExpandTab_OneAndAHalf
        {
            get
            {
                return lazy_ExpandTab_OneAndAHalf.Value;
            }
        }
        public static Image ExpandTab_Double
        {
            get
            {
                return lazy_ExpandTab_Double.Value;
            }
        }

        /// <summary>
        /// Maps an IconSize to an ExpandTab property. For example, Double returns ExpandTab_Double
        /// and Normal returns ExpandTab.
        /// </summary>
        public static Image ExpandTabWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ExpandTab_Half;
                case IconSize.Normal:
                    return ExpandTab;
                case IconSize.NormalUnscaled:
                    return ExpandTab_Unscaled;
                case IconSize.OneAndAHalf:
                    return ExpandTab_OneAndAHalf;
                case IconSize.Double:
                    return ExpandTab_Double;
                default:
                    // Sizes outside the five cases throw NotSupportedException naming
                    // ExpandTabWithSize.
                    throw new NotSupportedException(string.Format("ExpandTabWithSize does not support size {0}", iconSize));
            }
        }


        // Icons with icon code: Export

        public static Image Export_Raw
        {
            // Raw Export image, reachable only by name because the switch below has no case for
            // it.
            get
            {
                return lazy_Export_Raw.Value;
            }
        }

        /// <summary>
        /// Normal Export image, returned by ExportWithSize(IconSize.Normal).
        /// </summary>
        public static Image Export
        {
            get
            {
                return lazy_Export.Value;
            }
        }

        public static Image Export_Unscaled
        {
            get
            {
                return lazy_Export_Unscaled.Value;
            }
        }
        /// <summary>
        /// Half-size Export, selected by the Half case.
        /// </summary>
        public static Image Export_Half
        {
            get
            {
                return lazy_Export_Half.Value;
            }
        }
        public static Image Export_OneAndAHalf
        {
            get
            {
                return lazy_Export_OneAndAHalf.Value;
            }
        }
        /// <summary>
        /// Double-size Export, the target of the Double case.
        /// </summary>
        public static Image Export_Double
        {
            get
            {
                return lazy_Export_Double.Value;
            }
        }

        /// <summary>
        /// Returns the Export property that matches iconSize. For example, OneAndAHalf returns
        /// Export_OneAndAHalf, which returns lazy_Export_OneAndAHalf.Value, while NormalUnscaled
        /// returns Export_Unscaled.
        /// </summary>
        public static Image ExportWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Export_Half;
                case IconSize.Normal:
                    return Export;
                case IconSize.NormalUnscaled:
                    return Export_Unscaled;
                case IconSize.OneAndAHalf:
                    return Export_OneAndAHalf;
                case IconSize.Double:
                    return Export_Double;
                default:
                    // Reached for any size not matched above. For example, (IconSize)7 gives the
                    // message "ExportWithSize does not support size 7".
                    throw new NotSupportedException(string.Format("ExportWithSize does not support size {0}", iconSize));
            }
        }
    }
}

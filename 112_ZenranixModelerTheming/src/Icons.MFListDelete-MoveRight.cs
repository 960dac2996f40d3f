/*
 * Exposes icon images as static read-only properties of the partial Icons class, and each getter
 * simply returns the Value of a matching lazy_ field. Most icons form a family that shares a base
 * name: a _Raw property, a plain property, and _Unscaled, _Half, _OneAndAHalf and _Double
 * properties. Each family's WithSize method takes an IconSize value and picks one of those
 * properties through a switch. Control runs from the caller to WithSize, then to the property,
 * then to the lazy_ field. These members keep no other state, and none depends on an earlier call.
 */
using System;
using System.Drawing;
using System.Resources;

namespace Zenranix.Modeler.Theming
{
    public partial class Icons
    {
        /// <summary>
        /// Returns the image for IconSize.Normal by reading Value from lazy_MFListDelete. The
        /// getter has no null check, no try block and no caching of its own. Whatever Value yields,
        /// including null, is returned unchanged, and any exception thrown while Value is produced
        /// reaches the caller directly.
        /// </summary>
        public static System.Drawing.Image MFListDelete
        {
            get
            {
                return lazy_MFListDelete.Value;
            }
        }

        /// <summary>
        /// MFListDeleteWithSize pairs this property with IconSize.NormalUnscaled, so the property
        /// suffix and the enum member name differ. Nothing checks that pairing, so anyone who adds
        /// a family must keep it by hand.
        /// </summary>
        public static System.Drawing.Image MFListDelete_Unscaled
        {
            get
            {
                return lazy_MFListDelete_Unscaled.Value;
            }
        }

        /// <summary>
        /// Returned for IconSize.Half. It reads lazy_MFListDelete_Half, a field distinct from those
        /// behind the other sizes, so asking for Half reads no other field of this family.
        /// </summary>
        public static System.Drawing.Image MFListDelete_Half
        {
            get
            {
                return lazy_MFListDelete_Half.Value;
            }
        }

        /// <summary>
        /// Returned for IconSize.OneAndAHalf. The property suffix spells out the enum member
        /// exactly, so each case in the switch below can be checked by eye against the property it
        /// returns.
        /// </summary>
        public static System.Drawing.Image MFListDelete_OneAndAHalf
        {
            get
            {
                return lazy_MFListDelete_OneAndAHalf.Value;
            }
        }

        /// <summary>
        /// Returned for IconSize.Double. Like every size property, it can be read directly when the
        /// size is fixed in code, which skips the switch in MFListDeleteWithSize and its exception
        /// path.
        /// </summary>
        public static System.Drawing.Image MFListDelete_Double
        {
            get
            {
                return lazy_MFListDelete_Double.Value;
            }
        }

        /// <summary>
        /// Picks one of the five MFListDelete size properties from an IconSize value. It does no
        /// scaling or drawing itself, so the result is exactly what the chosen property returns.
        /// For example, MFListDeleteWithSize(IconSize.Double) matches the Double case and returns
        /// MFListDelete_Double, whose getter returns lazy_MFListDelete_Double.Value. A value
        /// outside the five cases throws NotSupportedException rather than returning a fallback
        /// image.
        /// </summary>
        public static System.Drawing.Image MFListDeleteWithSize(IconSize iconSize)
        {
            // The cases are distinct constants, so their order does not change the result. Every
            // case returns at once, so none falls through into the next.
            switch (iconSize)
            {
                case IconSize.Half:
                    return MFListDelete_Half;
                // Normal maps to the property whose name has no suffix.
                case IconSize.Normal:
                    return MFListDelete;
                // NormalUnscaled maps to the _Unscaled property, not to the plain one. Swapping
                // these two lines would still compile but would hand back the other image.
                case IconSize.NormalUnscaled:
                    return MFListDelete_Unscaled;
                case IconSize.OneAndAHalf:
                    return MFListDelete_OneAndAHalf;
                case IconSize.Double:
                    return MFListDelete_Double;
                // Reached for any IconSize value not listed above, for example an integer cast to
                // IconSize or an enum member this switch does not cover. String.Format builds the
                // message from a literal that repeats the method name, so renaming the method
                // without editing the string leaves a misleading message.
                default:
                    throw new NotSupportedException(String.Format("MFListDeleteWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// Returns the _Raw image of the MFListRetrieve family from lazy_MFListRetrieve_Raw.Value.
        /// No case in MFListRetrieveWithSize returns a _Raw property, so this image can only be
        /// reached by reading the property directly.
        /// </summary>
        public static System.Drawing.Image MFListRetrieve_Raw
        {
            get
            {
                return lazy_MFListRetrieve_Raw.Value;
            }
        }

        /// <summary>
        /// Both this property and MFListRetrieveWithSize(IconSize.Normal) read
        /// lazy_MFListRetrieve.Value, so the two paths give the same result.
        /// </summary>
        public static System.Drawing.Image MFListRetrieve
        {
            get
            {
                return lazy_MFListRetrieve.Value;
            }
        }

        public static System.Drawing.Image MFListRetrieve_Unscaled
        {
            get
            {
                return lazy_MFListRetrieve_Unscaled.Value;
            }
        }

        public static System.Drawing.Image MFListRetrieve_Half
        {
            get
            {
                return lazy_MFListRetrieve_Half.Value;
            }
        }

        public static System.Drawing.Image MFListRetrieve_OneAndAHalf
        {
            get
            {
                return lazy_MFListRetrieve_OneAndAHalf.Value;
            }
        }

        public static System.Drawing.Image MFListRetrieve_Double
        {
            get
            {
                return lazy_MFListRetrieve_Double.Value;
            }
        }

        /// <summary>
        /// Works like MFListDeleteWithSize, but over the MFListRetrieve properties. IconSize.Half
        /// yields MFListRetrieve_Half, which reads lazy_MFListRetrieve_Half.Value. Each case must
        /// name a property of this family; pointing a case at another family would compile without
        /// complaint and return the wrong icon.
        /// </summary>
        public static System.Drawing.Image MFListRetrieveWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return MFListRetrieve_Half;
                case IconSize.Normal:
                    return MFListRetrieve;
                case IconSize.NormalUnscaled:
                    return MFListRetrieve_Unscaled;
                case IconSize.OneAndAHalf:
                    return MFListRetrieve_OneAndAHalf;
                case IconSize.Double:
                    return MFListRetrieve_Double;
                default:
                    throw new NotSupportedException(String.Format("MFListRetrieveWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The _Raw image for the MFListRollback family, read from lazy_MFListRollback_Raw.Value.
        /// It sits outside the size switch, so callers who need it must name it explicitly.
        /// </summary>
        public static System.Drawing.Image MFListRollback_Raw
        {
            get
            {
                return lazy_MFListRollback_Raw.Value;
            }
        }

        public static System.Drawing.Image MFListRollback
        {
            get
            {
                return lazy_MFListRollback.Value;
            }
        }

        public static System.Drawing.Image MFListRollback_Unscaled
        {
            get
            {
                return lazy_MFListRollback_Unscaled.Value;
            }
        }

        public static System.Drawing.Image MFListRollback_Half
        {
            get
            {
                return lazy_MFListRollback_Half.Value;
            }
        }

        public static System.Drawing.Image MFListRollback_OneAndAHalf
        {
            get
            {
                return lazy_MFListRollback_OneAndAHalf.Value;
            }
        }

        public static System.Drawing.Image MFListRollback_Double
        {
            get
            {
                return lazy_MFListRollback_Double.Value;
            }
        }

        /// <summary>
        /// Maps IconSize to the MFListRollback properties. For example, IconSize.NormalUnscaled
        /// hits the third case and returns MFListRollback_Unscaled. Any value other than the five
        /// handled members throws NotSupportedException, whose text gives the method name followed
        /// by the formatted value.
        /// </summary>
        public static System.Drawing.Image MFListRollbackWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return MFListRollback_Half;
                case IconSize.Normal:
                    return MFListRollback;
                case IconSize.NormalUnscaled:
                    return MFListRollback_Unscaled;
                case IconSize.OneAndAHalf:
                    return MFListRollback_OneAndAHalf;
                case IconSize.Double:
                    return MFListRollback_Double;
                default:
                    throw new NotSupportedException(String.Format("MFListRollbackWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The _Raw image of the MFLogMessage family. Like the other getters, it does nothing but
        /// read Value from its own lazy_ field.
        /// </summary>
        public static System.Drawing.Image MFLogMessage_Raw
        {
            get
            {
                return lazy_MFLogMessage_Raw.Value;
            }
        }

        public static System.Drawing.Image MFLogMessage
        {
            get
            {
                return lazy_MFLogMessage.Value;
            }
        }

        public static System.Drawing.Image MFLogMessage_Unscaled
        {
            get
            {
                return lazy_MFLogMessage_Unscaled.Value;
            }
        }

        public static System.Drawing.Image MFLogMessage_Half
        {
            get
            {
                return lazy_MFLogMessage_Half.Value;
            }
        }

        public static System.Drawing.Image MFLogMessage_OneAndAHalf
        {
            get
            {
                return lazy_MFLogMessage_OneAndAHalf.Value;
            }
        }

        public static System.Drawing.Image MFLogMessage_Double
        {
            get
            {
                return lazy_MFLogMessage_Double.Value;
            }
        }

        /// <summary>
        /// Chooses among the MFLogMessage size properties. IconSize.OneAndAHalf returns
        /// MFLogMessage_OneAndAHalf, which reads lazy_MFLogMessage_OneAndAHalf.Value. The switch
        /// has no case for _Raw, so MFLogMessage_Raw is never returned from here.
        /// </summary>
        public static System.Drawing.Image MFLogMessageWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return MFLogMessage_Half;
                case IconSize.Normal:
                    return MFLogMessage;
                case IconSize.NormalUnscaled:
                    return MFLogMessage_Unscaled;
                case IconSize.OneAndAHalf:
                    return MFLogMessage_OneAndAHalf;
                case IconSize.Double:
                    return MFLogMessage_Double;
                default:
                    throw new NotSupportedException(String.Format("MFLogMessageWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The _Raw image for MFMicroflowCall, served from lazy_MFMicroflowCall_Raw. A caller that
        /// wants a specific size should use the sized properties or MFMicroflowCallWithSize
        /// instead.
        /// </summary>
        public static System.Drawing.Image MFMicroflowCall_Raw
        {
            get
            {
                return lazy_MFMicroflowCall_Raw.Value;
            }
        }

        public static System.Drawing.Image MFMicroflowCall
        {
            get
            {
                return lazy_MFMicroflowCall.Value;
            }
        }

        public static System.Drawing.Image MFMicroflowCall_Unscaled
        {
            get
            {
                return lazy_MFMicroflowCall_Unscaled.Value;
            }
        }

        public static System.Drawing.Image MFMicroflowCall_Half
        {
            get
            {
                return lazy_MFMicroflowCall_Half.Value;
            }
        }

        public static System.Drawing.Image MFMicroflowCall_OneAndAHalf
        {
            get
            {
                return lazy_MFMicroflowCall_OneAndAHalf.Value;
            }
        }

        public static System.Drawing.Image MFMicroflowCall_Double
        {
            get
            {
                return lazy_MFMicroflowCall_Double.Value;
            }
        }

        /// <summary>
        /// Size dispatch for the MFMicroflowCall family. Callers holding an IconSize at runtime go
        /// through here rather than writing their own switch, which keeps the size-to-property
        /// mapping in one place for this family. Unhandled sizes throw NotSupportedException rather
        /// than defaulting to Normal.
        /// </summary>
        public static System.Drawing.Image MFMicroflowCallWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return MFMicroflowCall_Half;
                case IconSize.Normal:
                    return MFMicroflowCall;
                case IconSize.NormalUnscaled:
                    return MFMicroflowCall_Unscaled;
                case IconSize.OneAndAHalf:
                    return MFMicroflowCall_OneAndAHalf;
                case IconSize.Double:
                    return MFMicroflowCall_Double;
                default:
                    throw new NotSupportedException(String.Format("MFMicroflowCallWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The _Raw image of the MFPushToDevice family, taken straight from
        /// lazy_MFPushToDevice_Raw.Value with no check on the result.
        /// </summary>
        public static System.Drawing.Image MFPushToDevice_Raw
        {
            get
            {
                return lazy_MFPushToDevice_Raw.Value;
            }
        }

        public static System.Drawing.Image MFPushToDevice
        {
            get
            {
                return lazy_MFPushToDevice.Value;
            }
        }

        public static System.Drawing.Image MFPushToDevice_Unscaled
        {
            get
            {
                return lazy_MFPushToDevice_Unscaled.Value;
            }
        }

        public static System.Drawing.Image MFPushToDevice_Half
        {
            get
            {
                return lazy_MFPushToDevice_Half.Value;
            }
        }

        public static System.Drawing.Image MFPushToDevice_OneAndAHalf
        {
            get
            {
                return lazy_MFPushToDevice_OneAndAHalf.Value;
            }
        }

        public static System.Drawing.Image MFPushToDevice_Double
        {
            get
            {
                return lazy_MFPushToDevice_Double.Value;
            }
        }

        /// <summary>
        /// Returns the MFPushToDevice property that matches iconSize. For example, IconSize.Half
        /// gives MFPushToDevice_Half and IconSize.Double gives MFPushToDevice_Double. Each call
        /// reads the lazy_ field behind the chosen property, and only that one.
        /// </summary>
        public static System.Drawing.Image MFPushToDeviceWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return MFPushToDevice_Half;
                case IconSize.Normal:
                    return MFPushToDevice;
                case IconSize.NormalUnscaled:
                    return MFPushToDevice_Unscaled;
                case IconSize.OneAndAHalf:
                    return MFPushToDevice_OneAndAHalf;
                case IconSize.Double:
                    return MFPushToDevice_Double;
                default:
                    throw new NotSupportedException(String.Format("MFPushToDeviceWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The _Raw image of the MFShowErrorMessage family. As in every family shown, the _Raw
        /// property comes first, and the switch below never returns it.
        /// </summary>
        public static System.Drawing.Image MFShowErrorMessage_Raw
        {
            get
            {
                return lazy_MFShowErrorMessage_Raw.Value;
            }
        }

        public static System.Drawing.Image MFShowErrorMessage
        {
            get
            {
                return lazy_MFShowErrorMessage.Value;
            }
        }

        public static System.Drawing.Image MFShowErrorMessage_Unscaled
        {
            get
            {
                return lazy_MFShowErrorMessage_Unscaled.Value;
            }
        }

        public static System.Drawing.Image MFShowErrorMessage_Half
        {
            get
            {
                return lazy_MFShowErrorMessage_Half.Value;
            }
        }

        public static System.Drawing.Image MFShowErrorMessage_OneAndAHalf
        {
            get
            {
                return lazy_MFShowErrorMessage_OneAndAHalf.Value;
            }
        }

        public static System.Drawing.Image MFShowErrorMessage_Double
        {
            get
            {
                return lazy_MFShowErrorMessage_Double.Value;
            }
        }

        /// <summary>
        /// Translates IconSize into one of the MFShowErrorMessage properties. The error text names
        /// MFShowErrorMessageWithSize explicitly. If this block is copied to create a new family,
        /// that literal must be changed along with the property names.
        /// </summary>
        public static System.Drawing.Image MFShowErrorMessageWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return MFShowErrorMessage_Half;
                case IconSize.Normal:
                    return MFShowErrorMessage;
                case IconSize.NormalUnscaled:
                    return MFShowErrorMessage_Unscaled;
                case IconSize.OneAndAHalf:
                    return MFShowErrorMessage_OneAndAHalf;
                case IconSize.Double:
                    return MFShowErrorMessage_Double;
                default:
                    throw new NotSupportedException(String.Format("MFShowErrorMessageWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The _Raw image of the MFShowHomePage family, read from lazy_MFShowHomePage_Raw.Value.
        /// </summary>
        public static System.Drawing.Image MFShowHomePage_Raw
        {
            get
            {
                return lazy_MFShowHomePage_Raw.Value;
            }
        }

        public static System.Drawing.Image MFShowHomePage
        {
            get
            {
                return lazy_MFShowHomePage.Value;
            }
        }

        public static System.Drawing.Image MFShowHomePage_Unscaled
        {
            get
            {
                return lazy_MFShowHomePage_Unscaled.Value;
            }
        }

        public static System.Drawing.Image MFShowHomePage_Half
        {
            get
            {
                return lazy_MFShowHomePage_Half.Value;
            }
        }

        public static System.Drawing.Image MFShowHomePage_OneAndAHalf
        {
            get
            {
                return lazy_MFShowHomePage_OneAndAHalf.Value;
            }
        }

        public static System.Drawing.Image MFShowHomePage_Double
        {
            get
            {
                return lazy_MFShowHomePage_Double.Value;
            }
        }

        /// <summary>
        /// The switch pairs IconSize.Normal with MFShowHomePage and IconSize.NormalUnscaled with
        /// MFShowHomePage_Unscaled. The other three cases return the property whose suffix matches
        /// the enum member's name. Any other value throws.
        /// </summary>
        public static System.Drawing.Image MFShowHomePageWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return MFShowHomePage_Half;
                case IconSize.Normal:
                    return MFShowHomePage;
                case IconSize.NormalUnscaled:
                    return MFShowHomePage_Unscaled;
                case IconSize.OneAndAHalf:
                    return MFShowHomePage_OneAndAHalf;
                case IconSize.Double:
                    return MFShowHomePage_Double;
                default:
                    throw new NotSupportedException(String.Format("MFShowHomePageWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The _Raw image for MFShowInfoMessage. The getter passes Value through unchanged, so
        /// whatever lazy_MFShowInfoMessage_Raw yields, null included, is what callers see.
        /// </summary>
        public static System.Drawing.Image MFShowInfoMessage_Raw
        {
            get
            {
                return lazy_MFShowInfoMessage_Raw.Value;
            }
        }

        public static System.Drawing.Image MFShowInfoMessage
        {
            get
            {
                return lazy_MFShowInfoMessage.Value;
            }
        }

        public static System.Drawing.Image MFShowInfoMessage_Unscaled
        {
            get
            {
                return lazy_MFShowInfoMessage_Unscaled.Value;
            }
        }

        public static System.Drawing.Image MFShowInfoMessage_Half
        {
            get
            {
                return lazy_MFShowInfoMessage_Half.Value;
            }
        }

        public static System.Drawing.Image MFShowInfoMessage_OneAndAHalf
        {
            get
            {
                return lazy_MFShowInfoMessage_OneAndAHalf.Value;
            }
        }

        public static System.Drawing.Image MFShowInfoMessage_Double
        {
            get
            {
                return lazy_MFShowInfoMessage_Double.Value;
            }
        }

        /// <summary>
        /// IconSize-to-property dispatch for MFShowInfoMessage. For example, IconSize.OneAndAHalf
        /// returns MFShowInfoMessage_OneAndAHalf. The default branch formats the rejected value
        /// into the NotSupportedException message, so the message shows which size was asked for.
        /// </summary>
        public static System.Drawing.Image MFShowInfoMessageWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return MFShowInfoMessage_Half;
                case IconSize.Normal:
                    return MFShowInfoMessage;
                case IconSize.NormalUnscaled:
                    return MFShowInfoMessage_Unscaled;
                case IconSize.OneAndAHalf:
                    return MFShowInfoMessage_OneAndAHalf;
                case IconSize.Double:
                    return MFShowInfoMessage_Double;
                default:
                    throw new NotSupportedException(String.Format("MFShowInfoMessageWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The _Raw image of the MFShowPage family, one of the six properties in this family, each
        /// backed by its own lazy_MFShowPage field.
        /// </summary>
        public static System.Drawing.Image MFShowPage_Raw
        {
            get
            {
                return lazy_MFShowPage_Raw.Value;
            }
        }

        public static System.Drawing.Image MFShowPage
        {
            get
            {
                return lazy_MFShowPage.Value;
            }
        }

        public static System.Drawing.Image MFShowPage_Unscaled
        {
            get
            {
                return lazy_MFShowPage_Unscaled.Value;
            }
        }

        public static System.Drawing.Image MFShowPage_Half
        {
            get
            {
                return lazy_MFShowPage_Half.Value;
            }
        }

        public static System.Drawing.Image MFShowPage_OneAndAHalf
        {
            get
            {
                return lazy_MFShowPage_OneAndAHalf.Value;
            }
        }

        public static System.Drawing.Image MFShowPage_Double
        {
            get
            {
                return lazy_MFShowPage_Double.Value;
            }
        }

        /// <summary>
        /// Picks an MFShowPage property by size. Like every WithSize method here, it returns only
        /// through one of the five named cases or throws, so it never returns a value it did not
        /// get from a property of this family.
        /// </summary>
        public static System.Drawing.Image MFShowPageWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return MFShowPage_Half;
                case IconSize.Normal:
                    return MFShowPage;
                case IconSize.NormalUnscaled:
                    return MFShowPage_Unscaled;
                case IconSize.OneAndAHalf:
                    return MFShowPage_OneAndAHalf;
                case IconSize.Double:
                    return MFShowPage_Double;
                default:
                    throw new NotSupportedException(String.Format("MFShowPageWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The _Raw image of the MFShowValidationFeedback family, read directly from
        /// lazy_MFShowValidationFeedback_Raw.
        /// </summary>
        public static System.Drawing.Image MFShowValidationFeedback_Raw
        {
            get
            {
                return lazy_MFShowValidationFeedback_Raw.Value;
            }
        }

        public static System.Drawing.Image MFShowValidationFeedback
        {
            get
            {
                return lazy_MFShowValidationFeedback.Value;
            }
        }

        public static System.Drawing.Image MFShowValidationFeedback_Unscaled
        {
            get
            {
                return lazy_MFShowValidationFeedback_Unscaled.Value;
            }
        }

        public static System.Drawing.Image MFShowValidationFeedback_Half
        {
            get
            {
                return lazy_MFShowValidationFeedback_Half.Value;
            }
        }

        public static System.Drawing.Image MFShowValidationFeedback_OneAndAHalf
        {
            get
            {
                return lazy_MFShowValidationFeedback_OneAndAHalf.Value;
            }
        }

        public static System.Drawing.Image MFShowValidationFeedback_Double
        {
            get
            {
                return lazy_MFShowValidationFeedback_Double.Value;
            }
        }

        /// <summary>
        /// Chooses among the MFShowValidationFeedback size properties. IconSize.Double reaches
        /// MFShowValidationFeedback_Double, which reads lazy_MFShowValidationFeedback_Double.Value.
        /// Sizes outside the five cases raise NotSupportedException.
        /// </summary>
        public static System.Drawing.Image MFShowValidationFeedbackWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return MFShowValidationFeedback_Half;
                case IconSize.Normal:
                    return MFShowValidationFeedback;
                case IconSize.NormalUnscaled:
                    return MFShowValidationFeedback_Unscaled;
                case IconSize.OneAndAHalf:
                    return MFShowValidationFeedback_OneAndAHalf;
                case IconSize.Double:
                    return MFShowValidationFeedback_Double;
                default:
                    throw new NotSupportedException(String.Format("MFShowValidationFeedbackWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The _Raw image of the MFShowWarningMessage family. Its getter has the same shape as
        /// every other getter in the file: a single return of a lazy_ field's Value.
        /// </summary>
        public static System.Drawing.Image MFShowWarningMessage_Raw
        {
            get
            {
                return lazy_MFShowWarningMessage_Raw.Value;
            }
        }

        public static System.Drawing.Image MFShowWarningMessage
        {
            get
            {
                return lazy_MFShowWarningMessage.Value;
            }
        }

        public static System.Drawing.Image MFShowWarningMessage_Unscaled
        {
            get
            {
                return lazy_MFShowWarningMessage_Unscaled.Value;
            }
        }

        public static System.Drawing.Image MFShowWarningMessage_Half
        {
            get
            {
                return lazy_MFShowWarningMessage_Half.Value;
            }
        }

        public static System.Drawing.Image MFShowWarningMessage_OneAndAHalf
        {
            get
            {
                return lazy_MFShowWarningMessage_OneAndAHalf.Value;
            }
        }

        public static System.Drawing.Image MFShowWarningMessage_Double
        {
            get
            {
                return lazy_MFShowWarningMessage_Double.Value;
            }
        }

        /// <summary>
        /// Maps IconSize onto the MFShowWarningMessage properties. Because the cases are listed in
        /// the same order in every WithSize method, a difference between families stands out when
        /// the methods are compared side by side.
        /// </summary>
        public static System.Drawing.Image MFShowWarningMessageWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return MFShowWarningMessage_Half;
                case IconSize.Normal:
                    return MFShowWarningMessage;
                case IconSize.NormalUnscaled:
                    return MFShowWarningMessage_Unscaled;
                case IconSize.OneAndAHalf:
                    return MFShowWarningMessage_OneAndAHalf;
                case IconSize.Double:
                    return MFShowWarningMessage_Double;
                default:
                    throw new NotSupportedException(String.Format("MFShowWarningMessageWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The _Raw image of the MFUnifyList family, taken from lazy_MFUnifyList_Raw.Value.
        /// </summary>
        public static System.Drawing.Image MFUnifyList_Raw
        {
            get
            {
                return lazy_MFUnifyList_Raw.Value;
            }
        }

        public static System.Drawing.Image MFUnifyList
        {
            get
            {
                return lazy_MFUnifyList.Value;
            }
        }

        public static System.Drawing.Image MFUnifyList_Unscaled
        {
            get
            {
                return lazy_MFUnifyList_Unscaled.Value;
            }
        }

        public static System.Drawing.Image MFUnifyList_Half
        {
            get
            {
                return lazy_MFUnifyList_Half.Value;
            }
        }

        public static System.Drawing.Image MFUnifyList_OneAndAHalf
        {
            get
            {
                return lazy_MFUnifyList_OneAndAHalf.Value;
            }
        }

        public static System.Drawing.Image MFUnifyList_Double
        {
            get
            {
                return lazy_MFUnifyList_Double.Value;
            }
        }

        /// <summary>
        /// Size dispatch for MFUnifyList. IconSize.Normal returns MFUnifyList, the property without
        /// a suffix. The default branch rejects anything else with a NotSupportedException naming
        /// MFUnifyListWithSize.
        /// </summary>
        public static System.Drawing.Image MFUnifyListWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return MFUnifyList_Half;
                case IconSize.Normal:
                    return MFUnifyList;
                case IconSize.NormalUnscaled:
                    return MFUnifyList_Unscaled;
                case IconSize.OneAndAHalf:
                    return MFUnifyList_OneAndAHalf;
                case IconSize.Double:
                    return MFUnifyList_Double;
                default:
                    throw new NotSupportedException(String.Format("MFUnifyListWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The _Raw image of the Microflow family. Microflow, MicroflowSolid and
        /// MicroflowSolidSmall are separate families, each backed by its own lazy_ fields, so
        /// reading one never reads the others.
        /// </summary>
        public static System.Drawing.Image Microflow_Raw
        {
            get
            {
                return lazy_Microflow_Raw.Value;
            }
        }

        public static System.Drawing.Image Microflow
        {
            get
            {
                return lazy_Microflow.Value;
            }
        }

        public static System.Drawing.Image Microflow_Unscaled
        {
            get
            {
                return lazy_Microflow_Unscaled.Value;
            }
        }

        public static System.Drawing.Image Microflow_Half
        {
            get
            {
                return lazy_Microflow_Half.Value;
            }
        }

        public static System.Drawing.Image Microflow_OneAndAHalf
        {
            get
            {
                return lazy_Microflow_OneAndAHalf.Value;
            }
        }

        public static System.Drawing.Image Microflow_Double
        {
            get
            {
                return lazy_Microflow_Double.Value;
            }
        }

        /// <summary>
        /// Returns the Microflow property for the given size. For example,
        /// MicroflowWithSize(IconSize.Half) returns Microflow_Half and so
        /// lazy_Microflow_Half.Value. Unlisted sizes throw rather than falling back to the Normal
        /// image.
        /// </summary>
        public static System.Drawing.Image MicroflowWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Microflow_Half;
                case IconSize.Normal:
                    return Microflow;
                case IconSize.NormalUnscaled:
                    return Microflow_Unscaled;
                case IconSize.OneAndAHalf:
                    return Microflow_OneAndAHalf;
                case IconSize.Double:
                    return Microflow_Double;
                default:
                    throw new NotSupportedException(String.Format("MicroflowWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The _Raw image of the MicroflowActionHasCommit family, read from
        /// lazy_MicroflowActionHasCommit_Raw.Value with no transformation.
        /// </summary>
        public static System.Drawing.Image MicroflowActionHasCommit_Raw
        {
            get
            {
                return lazy_MicroflowActionHasCommit_Raw.Value;
            }
        }

        public static System.Drawing.Image MicroflowActionHasCommit
        {
            get
            {
                return lazy_MicroflowActionHasCommit.Value;
            }
        }

        public static System.Drawing.Image MicroflowActionHasCommit_Unscaled
        {
            get
            {
                return lazy_MicroflowActionHasCommit_Unscaled.Value;
            }
        }

        public static System.Drawing.Image MicroflowActionHasCommit_Half
        {
            get
            {
                return lazy_MicroflowActionHasCommit_Half.Value;
            }
        }

        public static System.Drawing.Image MicroflowActionHasCommit_OneAndAHalf
        {
            get
            {
                return lazy_MicroflowActionHasCommit_OneAndAHalf.Value;
            }
        }

        public static System.Drawing.Image MicroflowActionHasCommit_Double
        {
            get
            {
                return lazy_MicroflowActionHasCommit_Double.Value;
            }
        }

        /// <summary>
        /// Dispatches IconSize across the MicroflowActionHasCommit properties. Like the other
        /// families, it offers Half, Normal, NormalUnscaled, OneAndAHalf and Double, and it throws
        /// NotSupportedException for anything else.
        /// </summary>
        public static System.Drawing.Image MicroflowActionHasCommitWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return MicroflowActionHasCommit_Half;
                case IconSize.Normal:
                    return MicroflowActionHasCommit;
                case IconSize.NormalUnscaled:
                    return MicroflowActionHasCommit_Unscaled;
                case IconSize.OneAndAHalf:
                    return MicroflowActionHasCommit_OneAndAHalf;
                case IconSize.Double:
                    return MicroflowActionHasCommit_Double;
                default:
                    throw new NotSupportedException(String.Format("MicroflowActionHasCommitWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The _Raw image of the MicroflowSolid family. It is distinct from Microflow_Raw because
        /// it reads a different field, lazy_MicroflowSolid_Raw.
        /// </summary>
        public static System.Drawing.Image MicroflowSolid_Raw
        {
            get
            {
                return lazy_MicroflowSolid_Raw.Value;
            }
        }

        /// <summary>
        /// Normal-size MicroflowSolid image. MicroflowSolidWithSize(IconSize.Normal) also resolves
        /// to this property.
        /// </summary>
        public static System.Drawing.Image MicroflowSolid
        {
            get
            {
                return lazy_MicroflowSolid.Value;
            }
        }

        public static System.Drawing.Image MicroflowSolid_Unscaled
        {
            get
            {
                return lazy_MicroflowSolid_Unscaled.Value;
            }
        }

        public static System.Drawing.Image MicroflowSolid_Half
        {
            get
            {
                return lazy_MicroflowSolid_Half.Value;
            }
        }

        public static System.Drawing.Image MicroflowSolid_OneAndAHalf
        {
            get
            {
                return lazy_MicroflowSolid_OneAndAHalf.Value;
            }
        }

        public static System.Drawing.Image MicroflowSolid_Double
        {
            get
            {
                return lazy_MicroflowSolid_Double.Value;
            }
        }

        /// <summary>
        /// Maps IconSize to the MicroflowSolid properties, one case per handled size. The method
        /// name in the exception text matches this method, so a failure names the family that
        /// rejected the size.
        /// </summary>
        public static System.Drawing.Image MicroflowSolidWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return MicroflowSolid_Half;
                case IconSize.Normal:
                    return MicroflowSolid;
                case IconSize.NormalUnscaled:
                    return MicroflowSolid_Unscaled;
                case IconSize.OneAndAHalf:
                    return MicroflowSolid_OneAndAHalf;
                case IconSize.Double:
                    return MicroflowSolid_Double;
                default:
                    throw new NotSupportedException(String.Format("MicroflowSolidWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The _Raw image of the MicroflowSolidSmall family. The word Small in the name does not
        /// change the pattern: this family also has all five sized properties and a WithSize
        /// method.
        /// </summary>
        public static System.Drawing.Image MicroflowSolidSmall_Raw
        {
            get
            {
                return lazy_MicroflowSolidSmall_Raw.Value;
            }
        }

        public static System.Drawing.Image MicroflowSolidSmall
        {
            get
            {
                return lazy_MicroflowSolidSmall.Value;
            }
        }

        public static System.Drawing.Image MicroflowSolidSmall_Unscaled
        {
            get
            {
                return lazy_MicroflowSolidSmall_Unscaled.Value;
            }
        }

        public static System.Drawing.Image MicroflowSolidSmall_Half
        {
            get
            {
                return lazy_MicroflowSolidSmall_Half.Value;
            }
        }

        public static System.Drawing.Image MicroflowSolidSmall_OneAndAHalf
        {
            get
            {
                return lazy_MicroflowSolidSmall_OneAndAHalf.Value;
            }
        }

        public static System.Drawing.Image MicroflowSolidSmall_Double
        {
            get
            {
                return lazy_MicroflowSolidSmall_Double.Value;
            }
        }

        /// <summary>
        /// Chooses the MicroflowSolidSmall property for iconSize. For example, IconSize.OneAndAHalf
        /// returns MicroflowSolidSmall_OneAndAHalf. Any size the switch does not list throws
        /// NotSupportedException.
        /// </summary>
        public static System.Drawing.Image MicroflowSolidSmallWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return MicroflowSolidSmall_Half;
                case IconSize.Normal:
                    return MicroflowSolidSmall;
                case IconSize.NormalUnscaled:
                    return MicroflowSolidSmall_Unscaled;
                case IconSize.OneAndAHalf:
                    return MicroflowSolidSmall_OneAndAHalf;
                case IconSize.Double:
                    return MicroflowSolidSmall_Double;
                default:
                    throw new NotSupportedException(String.Format("MicroflowSolidSmallWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The _Raw image of the Module family, read from lazy_Module_Raw.Value.
        /// </summary>
        public static System.Drawing.Image Module_Raw
        {
            get
            {
                return lazy_Module_Raw.Value;
            }
        }

        public static System.Drawing.Image Module
        {
            get
            {
                return lazy_Module.Value;
            }
        }

        public static System.Drawing.Image Module_Unscaled
        {
            get
            {
                return lazy_Module_Unscaled.Value;
            }
        }

        public static System.Drawing.Image Module_Half
        {
            get
            {
                return lazy_Module_Half.Value;
            }
        }

        public static System.Drawing.Image Module_OneAndAHalf
        {
            get
            {
                return lazy_Module_OneAndAHalf.Value;
            }
        }

        public static System.Drawing.Image Module_Double
        {
            get
            {
                return lazy_Module_Double.Value;
            }
        }

        /// <summary>
        /// Size dispatch for Module. IconSize.NormalUnscaled returns Module_Unscaled rather than
        /// Module, following the same pairing as every other family shown.
        /// </summary>
        public static System.Drawing.Image ModuleWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Module_Half;
                case IconSize.Normal:
                    return Module;
                case IconSize.NormalUnscaled:
                    return Module_Unscaled;
                case IconSize.OneAndAHalf:
                    return Module_OneAndAHalf;
                case IconSize.Double:
                    return Module_Double;
                default:
                    throw new NotSupportedException(String.Format("ModuleWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The _Raw image of the ModuleImported family. Like the sized properties, the getter
        /// returns Value without copying or checking it.
        /// </summary>
        public static System.Drawing.Image ModuleImported_Raw
        {
            get
            {
                return lazy_ModuleImported_Raw.Value;
            }
        }

        public static System.Drawing.Image ModuleImported
        {
            get
            {
                return lazy_ModuleImported.Value;
            }
        }

        public static System.Drawing.Image ModuleImported_Unscaled
        {
            get
            {
                return lazy_ModuleImported_Unscaled.Value;
            }
        }

        public static System.Drawing.Image ModuleImported_Half
        {
            get
            {
                return lazy_ModuleImported_Half.Value;
            }
        }

        public static System.Drawing.Image ModuleImported_OneAndAHalf
        {
            get
            {
                return lazy_ModuleImported_OneAndAHalf.Value;
            }
        }

        public static System.Drawing.Image ModuleImported_Double
        {
            get
            {
                return lazy_ModuleImported_Double.Value;
            }
        }

        /// <summary>
        /// Returns the ModuleImported property matching iconSize. For example, IconSize.Double
        /// yields ModuleImported_Double. Unmatched sizes produce a NotSupportedException whose
        /// message names ModuleImportedWithSize.
        /// </summary>
        public static System.Drawing.Image ModuleImportedWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ModuleImported_Half;
                case IconSize.Normal:
                    return ModuleImported;
                case IconSize.NormalUnscaled:
                    return ModuleImported_Unscaled;
                case IconSize.OneAndAHalf:
                    return ModuleImported_OneAndAHalf;
                case IconSize.Double:
                    return ModuleImported_Double;
                default:
                    throw new NotSupportedException(String.Format("ModuleImportedWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The _Raw image of the ModuleSystem family, read from lazy_ModuleSystem_Raw.Value.
        /// </summary>
        public static System.Drawing.Image ModuleSystem_Raw
        {
            get
            {
                return lazy_ModuleSystem_Raw.Value;
            }
        }

        public static System.Drawing.Image ModuleSystem
        {
            get
            {
                return lazy_ModuleSystem.Value;
            }
        }

        public static System.Drawing.Image ModuleSystem_Unscaled
        {
            get
            {
                return lazy_ModuleSystem_Unscaled.Value;
            }
        }

        public static System.Drawing.Image ModuleSystem_Half
        {
            get
            {
                return lazy_ModuleSystem_Half.Value;
            }
        }

        public static System.Drawing.Image ModuleSystem_OneAndAHalf
        {
            get
            {
                return lazy_ModuleSystem_OneAndAHalf.Value;
            }
        }

        public static System.Drawing.Image ModuleSystem_Double
        {
            get
            {
                return lazy_ModuleSystem_Double.Value;
            }
        }

        /// <summary>
        /// Chooses among the ModuleSystem size properties. Each case returns at once, and the
        /// default throws, so every path out of the method either returns one of this family's five
        /// sized images or raises an exception.
        /// </summary>
        public static System.Drawing.Image ModuleSystemWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ModuleSystem_Half;
                case IconSize.Normal:
                    return ModuleSystem;
                case IconSize.NormalUnscaled:
                    return ModuleSystem_Unscaled;
                case IconSize.OneAndAHalf:
                    return ModuleSystem_OneAndAHalf;
                case IconSize.Double:
                    return ModuleSystem_Double;
                default:
                    throw new NotSupportedException(String.Format("ModuleSystemWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The _Raw image of the MoveDown family. MoveDown and MoveLeft each have their own lazy_
        /// fields.
        /// </summary>
        public static System.Drawing.Image MoveDown_Raw
        {
            get
            {
                return lazy_MoveDown_Raw.Value;
            }
        }

        public static System.Drawing.Image MoveDown
        {
            get
            {
                return lazy_MoveDown.Value;
            }
        }

        public static System.Drawing.Image MoveDown_Unscaled
        {
            get
            {
                return lazy_MoveDown_Unscaled.Value;
            }
        }

        public static System.Drawing.Image MoveDown_Half
        {
            get
            {
                return lazy_MoveDown_Half.Value;
            }
        }

        public static System.Drawing.Image MoveDown_OneAndAHalf
        {
            get
            {
                return lazy_MoveDown_OneAndAHalf.Value;
            }
        }

        public static System.Drawing.Image MoveDown_Double
        {
            get
            {
                return lazy_MoveDown_Double.Value;
            }
        }

        /// <summary>
        /// Maps IconSize to the MoveDown properties. For example, IconSize.Half gives
        /// MoveDown_Half, which reads lazy_MoveDown_Half.Value. Other values throw
        /// NotSupportedException.
        /// </summary>
        public static System.Drawing.Image MoveDownWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return MoveDown_Half;
                case IconSize.Normal:
                    return MoveDown;
                case IconSize.NormalUnscaled:
                    return MoveDown_Unscaled;
                case IconSize.OneAndAHalf:
                    return MoveDown_OneAndAHalf;
                case IconSize.Double:
                    return MoveDown_Double;
                default:
                    throw new NotSupportedException(String.Format("MoveDownWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The _Raw image of the MoveLeft family, served from lazy_MoveLeft_Raw.Value.
        /// </summary>
        public static System.Drawing.Image MoveLeft_Raw
        {
            get
            {
                return lazy_MoveLeft_Raw.Value;
            }
        }

        public static System.Drawing.Image MoveLeft
        {
            get
            {
                return lazy_MoveLeft.Value;
            }
        }

        public static System.Drawing.Image MoveLeft_Unscaled
        {
            get
            {
                return lazy_MoveLeft_Unscaled.Value;
            }
        }

        public static System.Drawing.Image MoveLeft_Half
        {
            get
            {
                return lazy_MoveLeft_Half.Value;
            }
        }

        public static System.Drawing.Image MoveLeft_OneAndAHalf
        {
            get
            {
                return lazy_MoveLeft_OneAndAHalf.Value;
            }
        }

        public static System.Drawing.Image MoveLeft_Double
        {
            get
            {
                return lazy_MoveLeft_Double.Value;
            }
        }

        /// <summary>
        /// Size dispatch for MoveLeft. It follows the same five-case shape as the other WithSize
        /// methods, so a new size would need a case added in each method; otherwise that size falls
        /// into the default branch and throws.
        /// </summary>
        public static System.Drawing.Image MoveLeftWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return MoveLeft_Half;
                case IconSize.Normal:
                    return MoveLeft;
                case IconSize.NormalUnscaled:
                    return MoveLeft_Unscaled;
                case IconSize.OneAndAHalf:
                    return MoveLeft_OneAndAHalf;
                case IconSize.Double:
                    return MoveLeft_Double;
                default:
                    throw new NotSupportedException(String.Format("MoveLeftWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The _Raw image of the MoveRight family, read from lazy_MoveRight_Raw.Value. Like the
        /// other _Raw getters, it applies no size selection and passes Value through unchanged.
        /// </summary>
        public static System.Drawing.Image MoveRight_Raw
        {
            get
            {
                return lazy_MoveRight_Raw.Value;
            }
        }
    }
}

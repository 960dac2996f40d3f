/*
 * Exposes named images as static read-only properties of the partial Icons class, grouped by icon,
 * and lets callers pick a variant from an IconSize value. Most groups have six properties, a _Raw
 * image, an unsuffixed image, and _Unscaled, _Half, _OneAndAHalf and _Double variants, each
 * returning the Value of a matching lazy_ field. Next to each group sits a WithSize method whose
 * switch turns Half, Normal, NormalUnscaled, OneAndAHalf or Double into one of those properties.
 * No WithSize method returns the _Raw image, and any other size value throws
 * NotSupportedException. Nothing here holds state of its own; whatever is shared lives in the
 * lazy_ fields.
 */
using System;
using System.Drawing;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Theming
{
    public partial class Icons
    {
        /// <summary>
        /// Resolves a size to an Unlock image with a plain switch: IconSize.Double returns
        /// Unlock_Double, IconSize.Half returns Unlock_Half, and so on. The method stores nothing,
        /// so each call simply reads the chosen property again.
        /// </summary>
        public static System.Drawing.Image UnlockWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                // Case order does not matter, since each label is a distinct enum constant and
                // every branch returns at once.
                case IconSize.Half:
                    return Unlock_Half;
                case IconSize.Normal:
                    return Unlock;
                // Normal and NormalUnscaled are kept apart on purpose: Normal goes to the
                // unsuffixed image, NormalUnscaled to the _Unscaled one, so the two normal-sized
                // requests can yield different images.
                case IconSize.NormalUnscaled:
                    return Unlock_Unscaled;
                case IconSize.OneAndAHalf:
                    return Unlock_OneAndAHalf;
                case IconSize.Double:
                    return Unlock_Double;
                default:
                    // Any value not listed above lands here, including an integer cast to IconSize
                    // that names no member. string.Format then writes the enum name, or the bare
                    // number when the value has no name, so (IconSize)42 gives "UnlockWithSize
                    // does not support size 42".
                    throw new NotSupportedException(string.Format("UnlockWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// _Raw has no matching IconSize case in UnMergeWithSize, so code that needs this variant
        /// must read the property directly.
        /// </summary>
        public static System.Drawing.Image UnMerge_Raw => lazy_UnMerge_Raw.Value;
        /// <summary>
        /// Every getter in this group is expression-bodied: each read evaluates the lazy_ field's
        /// Value again, so whether two reads share one image depends on that field, not on this
        /// property.
        /// </summary>
        public static System.Drawing.Image UnMerge => lazy_UnMerge.Value;
        public static System.Drawing.Image UnMerge_Unscaled => lazy_UnMerge_Unscaled.Value;
        public static System.Drawing.Image UnMerge_Half => lazy_UnMerge_Half.Value;
        public static System.Drawing.Image UnMerge_OneAndAHalf => lazy_UnMerge_OneAndAHalf.Value;
        public static System.Drawing.Image UnMerge_Double => lazy_UnMerge_Double.Value;
        /// <summary>
        /// Same five-way mapping as UnlockWithSize, applied to the UnMerge properties; for example
        /// IconSize.OneAndAHalf returns UnMerge_OneAndAHalf.
        /// </summary>
        public static System.Drawing.Image UnMergeWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return UnMerge_Half;
                case IconSize.Normal:
                    return UnMerge;
                case IconSize.NormalUnscaled:
                    return UnMerge_Unscaled;
                case IconSize.OneAndAHalf:
                    return UnMerge_OneAndAHalf;
                case IconSize.Double:
                    return UnMerge_Double;
                default:
                    // Throwing instead of falling back to the unsuffixed image means an
                    // unsupported size shows up as an exception rather than as an icon of the
                    // wrong size.
                    throw new NotSupportedException(string.Format("UnMergeWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// Six variants of the Up image; only five of them can be reached through UpWithSize, the
        /// _Raw one being left to direct callers.
        /// </summary>
        public static System.Drawing.Image Up_Raw => lazy_Up_Raw.Value;
        public static System.Drawing.Image Up => lazy_Up.Value;
        public static System.Drawing.Image Up_Unscaled => lazy_Up_Unscaled.Value;
        public static System.Drawing.Image Up_Half => lazy_Up_Half.Value;
        public static System.Drawing.Image Up_OneAndAHalf => lazy_Up_OneAndAHalf.Value;
        public static System.Drawing.Image Up_Double => lazy_Up_Double.Value;
        /// <summary>
        /// Maps a size to an Up variant. IconSize.NormalUnscaled returns Up_Unscaled, not Up, which
        /// is what IconSize.Normal returns.
        /// </summary>
        public static System.Drawing.Image UpWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Up_Half;
                case IconSize.Normal:
                    return Up;
                case IconSize.NormalUnscaled:
                    return Up_Unscaled;
                case IconSize.OneAndAHalf:
                    return Up_OneAndAHalf;
                case IconSize.Double:
                    return Up_Double;
                default:
                    // The message text is a string literal, so it keeps saying "UpWithSize" even
                    // if the method is renamed; only the size part is filled in at run time.
                    throw new NotSupportedException(string.Format("UpWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The UpdateAvailableBlue getters just forward to their lazy_ fields, so reading one costs
        /// no more than reading that field's Value.
        /// </summary>
        public static System.Drawing.Image UpdateAvailableBlue_Raw => lazy_UpdateAvailableBlue_Raw.Value;
        public static System.Drawing.Image UpdateAvailableBlue => lazy_UpdateAvailableBlue.Value;
        public static System.Drawing.Image UpdateAvailableBlue_Unscaled => lazy_UpdateAvailableBlue_Unscaled.Value;
        public static System.Drawing.Image UpdateAvailableBlue_Half => lazy_UpdateAvailableBlue_Half.Value;
        public static System.Drawing.Image UpdateAvailableBlue_OneAndAHalf => lazy_UpdateAvailableBlue_OneAndAHalf.Value;
        public static System.Drawing.Image UpdateAvailableBlue_Double => lazy_UpdateAvailableBlue_Double.Value;
        /// <summary>
        /// Chooses an UpdateAvailableBlue variant by size; for IconSize.Half the result is the same
        /// object UpdateAvailableBlue_Half returns.
        /// </summary>
        public static System.Drawing.Image UpdateAvailableBlueWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return UpdateAvailableBlue_Half;
                case IconSize.Normal:
                    return UpdateAvailableBlue;
                case IconSize.NormalUnscaled:
                    return UpdateAvailableBlue_Unscaled;
                case IconSize.OneAndAHalf:
                    return UpdateAvailableBlue_OneAndAHalf;
                case IconSize.Double:
                    return UpdateAvailableBlue_Double;
                default:
                    // Reached for every size outside the five cases; callers who pass a size from
                    // settings or user input should be ready for NotSupportedException here.
                    throw new NotSupportedException(string.Format("UpdateAvailableBlueWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The UpdateSecurity group follows the same six-name pattern, which is what lets
        /// UpdateSecurityWithSize build each case from the base name plus a suffix.
        /// </summary>
        public static System.Drawing.Image UpdateSecurity_Raw => lazy_UpdateSecurity_Raw.Value;
        public static System.Drawing.Image UpdateSecurity => lazy_UpdateSecurity.Value;
        public static System.Drawing.Image UpdateSecurity_Unscaled => lazy_UpdateSecurity_Unscaled.Value;
        public static System.Drawing.Image UpdateSecurity_Half => lazy_UpdateSecurity_Half.Value;
        public static System.Drawing.Image UpdateSecurity_OneAndAHalf => lazy_UpdateSecurity_OneAndAHalf.Value;
        public static System.Drawing.Image UpdateSecurity_Double => lazy_UpdateSecurity_Double.Value;
        /// <summary>
        /// Five cases, five properties: Half, Normal, NormalUnscaled, OneAndAHalf and Double each
        /// map to exactly one UpdateSecurity variant, and no two sizes share a variant.
        /// </summary>
        public static System.Drawing.Image UpdateSecurityWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return UpdateSecurity_Half;
                case IconSize.Normal:
                    return UpdateSecurity;
                case IconSize.NormalUnscaled:
                    return UpdateSecurity_Unscaled;
                case IconSize.OneAndAHalf:
                    return UpdateSecurity_OneAndAHalf;
                case IconSize.Double:
                    return UpdateSecurity_Double;
                default:
                    // If IconSize gains a member, it needs a case here and in every other WithSize
                    // method in this class; until then requests for it end in this throw.
                    throw new NotSupportedException(string.Format("UpdateSecurityWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// Properties for the UsedSmall icon; UsedSmall_Raw is the only one of them that
        /// UsedSmallWithSize leaves out.
        /// </summary>
        public static System.Drawing.Image UsedSmall_Raw => lazy_UsedSmall_Raw.Value;
        public static System.Drawing.Image UsedSmall => lazy_UsedSmall.Value;
        public static System.Drawing.Image UsedSmall_Unscaled => lazy_UsedSmall_Unscaled.Value;
        public static System.Drawing.Image UsedSmall_Half => lazy_UsedSmall_Half.Value;
        public static System.Drawing.Image UsedSmall_OneAndAHalf => lazy_UsedSmall_OneAndAHalf.Value;
        public static System.Drawing.Image UsedSmall_Double => lazy_UsedSmall_Double.Value;
        /// <summary>
        /// Looks up a UsedSmall variant by size; IconSize.Double, for instance, returns
        /// UsedSmall_Double.
        /// </summary>
        public static System.Drawing.Image UsedSmallWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return UsedSmall_Half;
                case IconSize.Normal:
                    return UsedSmall;
                case IconSize.NormalUnscaled:
                    return UsedSmall_Unscaled;
                case IconSize.OneAndAHalf:
                    return UsedSmall_OneAndAHalf;
                case IconSize.Double:
                    return UsedSmall_Double;
                default:
                    // As in the other WithSize methods, there is no fallback image; the exception
                    // names both the method and the rejected size.
                    throw new NotSupportedException(string.Format("UsedSmallWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The User group: the getters hold no logic beyond reading Value, so every rule about when
        /// images are created sits with the lazy_User fields.
        /// </summary>
        public static System.Drawing.Image User_Raw => lazy_User_Raw.Value;
        public static System.Drawing.Image User => lazy_User.Value;
        public static System.Drawing.Image User_Unscaled => lazy_User_Unscaled.Value;
        public static System.Drawing.Image User_Half => lazy_User_Half.Value;
        public static System.Drawing.Image User_OneAndAHalf => lazy_User_OneAndAHalf.Value;
        public static System.Drawing.Image User_Double => lazy_User_Double.Value;
        /// <summary>
        /// Size-to-image switch for User. The result is whatever the matching property yields at
        /// the moment of the call; the method keeps no copy of its own.
        /// </summary>
        public static System.Drawing.Image UserWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return User_Half;
                case IconSize.Normal:
                    return User;
                case IconSize.NormalUnscaled:
                    return User_Unscaled;
                case IconSize.OneAndAHalf:
                    return User_OneAndAHalf;
                case IconSize.Double:
                    return User_Double;
                default:
                    // An IconSize outside the five handled values, whether a defined member or a
                    // cast integer, ends here.
                    throw new NotSupportedException(string.Format("UserWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// Users has its own six variants, separate from the User group above; the two names are
        /// not aliases of each other.
        /// </summary>
        public static System.Drawing.Image Users_Raw => lazy_Users_Raw.Value;
        public static System.Drawing.Image Users => lazy_Users.Value;
        public static System.Drawing.Image Users_Unscaled => lazy_Users_Unscaled.Value;
        public static System.Drawing.Image Users_Half => lazy_Users_Half.Value;
        public static System.Drawing.Image Users_OneAndAHalf => lazy_Users_OneAndAHalf.Value;
        public static System.Drawing.Image Users_Double => lazy_Users_Double.Value;
        /// <summary>
        /// Picks a Users variant: Normal gives Users, NormalUnscaled gives Users_Unscaled, and the
        /// three scale sizes give their suffixed properties.
        /// </summary>
        public static System.Drawing.Image UsersWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Users_Half;
                case IconSize.Normal:
                    return Users;
                case IconSize.NormalUnscaled:
                    return Users_Unscaled;
                case IconSize.OneAndAHalf:
                    return Users_OneAndAHalf;
                case IconSize.Double:
                    return Users_Double;
                default:
                    // Because the switch returns in every listed case, only values outside those
                    // cases can reach this throw.
                    throw new NotSupportedException(string.Format("UsersWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// ValidationFeedbackAction variants; each getter forwards to a field of the same name with
        /// a lazy_ prefix, and the two must be kept in step when renaming.
        /// </summary>
        public static System.Drawing.Image ValidationFeedbackAction_Raw => lazy_ValidationFeedbackAction_Raw.Value;
        public static System.Drawing.Image ValidationFeedbackAction => lazy_ValidationFeedbackAction.Value;
        public static System.Drawing.Image ValidationFeedbackAction_Unscaled => lazy_ValidationFeedbackAction_Unscaled.Value;
        public static System.Drawing.Image ValidationFeedbackAction_Half => lazy_ValidationFeedbackAction_Half.Value;
        public static System.Drawing.Image ValidationFeedbackAction_OneAndAHalf => lazy_ValidationFeedbackAction_OneAndAHalf.Value;
        public static System.Drawing.Image ValidationFeedbackAction_Double => lazy_ValidationFeedbackAction_Double.Value;
        /// <summary>
        /// Maps a size to a ValidationFeedbackAction image; IconSize.OneAndAHalf, for example,
        /// returns ValidationFeedbackAction_OneAndAHalf.
        /// </summary>
        public static System.Drawing.Image ValidationFeedbackActionWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ValidationFeedbackAction_Half;
                case IconSize.Normal:
                    return ValidationFeedbackAction;
                case IconSize.NormalUnscaled:
                    return ValidationFeedbackAction_Unscaled;
                case IconSize.OneAndAHalf:
                    return ValidationFeedbackAction_OneAndAHalf;
                case IconSize.Double:
                    return ValidationFeedbackAction_Double;
                default:
                    // The message is built with string.Format only when this branch runs, so
                    // supported sizes pay no formatting cost.
                    throw new NotSupportedException(string.Format("ValidationFeedbackActionWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// ValidationMessageWidget variants, following the same suffix scheme as every other group
        /// in this class.
        /// </summary>
        public static System.Drawing.Image ValidationMessageWidget_Raw => lazy_ValidationMessageWidget_Raw.Value;
        public static System.Drawing.Image ValidationMessageWidget => lazy_ValidationMessageWidget.Value;
        public static System.Drawing.Image ValidationMessageWidget_Unscaled => lazy_ValidationMessageWidget_Unscaled.Value;
        public static System.Drawing.Image ValidationMessageWidget_Half => lazy_ValidationMessageWidget_Half.Value;
        public static System.Drawing.Image ValidationMessageWidget_OneAndAHalf => lazy_ValidationMessageWidget_OneAndAHalf.Value;
        public static System.Drawing.Image ValidationMessageWidget_Double => lazy_ValidationMessageWidget_Double.Value;
        /// <summary>
        /// Returns one ValidationMessageWidget variant per supported size; the _Raw property is
        /// never among the results.
        /// </summary>
        public static System.Drawing.Image ValidationMessageWidgetWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ValidationMessageWidget_Half;
                case IconSize.Normal:
                    return ValidationMessageWidget;
                case IconSize.NormalUnscaled:
                    return ValidationMessageWidget_Unscaled;
                case IconSize.OneAndAHalf:
                    return ValidationMessageWidget_OneAndAHalf;
                case IconSize.Double:
                    return ValidationMessageWidget_Double;
                default:
                    // Unsupported sizes throw instead of returning null, so callers never get a
                    // null image from this method for an unhandled size.
                    throw new NotSupportedException(string.Format("ValidationMessageWidgetWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The VariableChange group; as elsewhere, the unsuffixed property is the one
        /// IconSize.Normal resolves to.
        /// </summary>
        public static System.Drawing.Image VariableChange_Raw => lazy_VariableChange_Raw.Value;
        public static System.Drawing.Image VariableChange => lazy_VariableChange.Value;
        public static System.Drawing.Image VariableChange_Unscaled => lazy_VariableChange_Unscaled.Value;
        public static System.Drawing.Image VariableChange_Half => lazy_VariableChange_Half.Value;
        public static System.Drawing.Image VariableChange_OneAndAHalf => lazy_VariableChange_OneAndAHalf.Value;
        public static System.Drawing.Image VariableChange_Double => lazy_VariableChange_Double.Value;
        /// <summary>
        /// Selects a VariableChange variant by size, one property read per call and no caching
        /// inside the method.
        /// </summary>
        public static System.Drawing.Image VariableChangeWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return VariableChange_Half;
                case IconSize.Normal:
                    return VariableChange;
                case IconSize.NormalUnscaled:
                    return VariableChange_Unscaled;
                case IconSize.OneAndAHalf:
                    return VariableChange_OneAndAHalf;
                case IconSize.Double:
                    return VariableChange_Double;
                default:
                    // The thrown NotSupportedException carries the size's name in its message,
                    // which identifies which IconSize value had no case.
                    throw new NotSupportedException(string.Format("VariableChangeWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// Properties for VariableCreate; reading any of them runs only the matching lazy_ field's
        /// Value and nothing else.
        /// </summary>
        public static System.Drawing.Image VariableCreate_Raw => lazy_VariableCreate_Raw.Value;
        public static System.Drawing.Image VariableCreate => lazy_VariableCreate.Value;
        public static System.Drawing.Image VariableCreate_Unscaled => lazy_VariableCreate_Unscaled.Value;
        public static System.Drawing.Image VariableCreate_Half => lazy_VariableCreate_Half.Value;
        public static System.Drawing.Image VariableCreate_OneAndAHalf => lazy_VariableCreate_OneAndAHalf.Value;
        public static System.Drawing.Image VariableCreate_Double => lazy_VariableCreate_Double.Value;
        /// <summary>
        /// Maps a size to a VariableCreate image; IconSize.Half gives VariableCreate_Half,
        /// IconSize.Double gives VariableCreate_Double.
        /// </summary>
        public static System.Drawing.Image VariableCreateWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return VariableCreate_Half;
                case IconSize.Normal:
                    return VariableCreate;
                case IconSize.NormalUnscaled:
                    return VariableCreate_Unscaled;
                case IconSize.OneAndAHalf:
                    return VariableCreate_OneAndAHalf;
                case IconSize.Double:
                    return VariableCreate_Double;
                default:
                    // Sizes without a case fail here; adding a new variant property alone is not
                    // enough, the switch must also gain a case for it.
                    throw new NotSupportedException(string.Format("VariableCreateWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// VerticalFlow variants, read through their lazy_ fields on every access.
        /// </summary>
        public static System.Drawing.Image VerticalFlow_Raw => lazy_VerticalFlow_Raw.Value;
        public static System.Drawing.Image VerticalFlow => lazy_VerticalFlow.Value;
        public static System.Drawing.Image VerticalFlow_Unscaled => lazy_VerticalFlow_Unscaled.Value;
        public static System.Drawing.Image VerticalFlow_Half => lazy_VerticalFlow_Half.Value;
        public static System.Drawing.Image VerticalFlow_OneAndAHalf => lazy_VerticalFlow_OneAndAHalf.Value;
        public static System.Drawing.Image VerticalFlow_Double => lazy_VerticalFlow_Double.Value;
        /// <summary>
        /// Chooses a VerticalFlow variant; NormalUnscaled and Normal lead to different properties
        /// even though both name the normal size.
        /// </summary>
        public static System.Drawing.Image VerticalFlowWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return VerticalFlow_Half;
                case IconSize.Normal:
                    return VerticalFlow;
                case IconSize.NormalUnscaled:
                    return VerticalFlow_Unscaled;
                case IconSize.OneAndAHalf:
                    return VerticalFlow_OneAndAHalf;
                case IconSize.Double:
                    return VerticalFlow_Double;
                default:
                    // Undefined or unsupported size values end here with a message naming
                    // VerticalFlowWithSize.
                    throw new NotSupportedException(string.Format("VerticalFlowWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The Warning group; Warning_Raw is reachable only through this property, not through
        /// WarningWithSize.
        /// </summary>
        public static System.Drawing.Image Warning_Raw => lazy_Warning_Raw.Value;
        public static System.Drawing.Image Warning => lazy_Warning.Value;
        public static System.Drawing.Image Warning_Unscaled => lazy_Warning_Unscaled.Value;
        public static System.Drawing.Image Warning_Half => lazy_Warning_Half.Value;
        public static System.Drawing.Image Warning_OneAndAHalf => lazy_Warning_OneAndAHalf.Value;
        public static System.Drawing.Image Warning_Double => lazy_Warning_Double.Value;
        /// <summary>
        /// Size switch for Warning images; for IconSize.Normal it returns Warning, the unsuffixed
        /// property.
        /// </summary>
        public static System.Drawing.Image WarningWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Warning_Half;
                case IconSize.Normal:
                    return Warning;
                case IconSize.NormalUnscaled:
                    return Warning_Unscaled;
                case IconSize.OneAndAHalf:
                    return Warning_OneAndAHalf;
                case IconSize.Double:
                    return Warning_Double;
                default:
                    // No default image is substituted, so a caller cannot mistake an unsupported
                    // size for a supported one.
                    throw new NotSupportedException(string.Format("WarningWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// WarningSuppression variants, a separate group from Warning with its own six lazy_
        /// fields.
        /// </summary>
        public static System.Drawing.Image WarningSuppression_Raw => lazy_WarningSuppression_Raw.Value;
        public static System.Drawing.Image WarningSuppression => lazy_WarningSuppression.Value;
        public static System.Drawing.Image WarningSuppression_Unscaled => lazy_WarningSuppression_Unscaled.Value;
        public static System.Drawing.Image WarningSuppression_Half => lazy_WarningSuppression_Half.Value;
        public static System.Drawing.Image WarningSuppression_OneAndAHalf => lazy_WarningSuppression_OneAndAHalf.Value;
        public static System.Drawing.Image WarningSuppression_Double => lazy_WarningSuppression_Double.Value;
        /// <summary>
        /// Picks a WarningSuppression image by size; the five cases mirror those of WarningWithSize
        /// one for one.
        /// </summary>
        public static System.Drawing.Image WarningSuppressionWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return WarningSuppression_Half;
                case IconSize.Normal:
                    return WarningSuppression;
                case IconSize.NormalUnscaled:
                    return WarningSuppression_Unscaled;
                case IconSize.OneAndAHalf:
                    return WarningSuppression_OneAndAHalf;
                case IconSize.Double:
                    return WarningSuppression_Double;
                default:
                    // Reached only by sizes outside the five cases; the message text names
                    // WarningSuppressionWithSize.
                    throw new NotSupportedException(string.Format("WarningSuppressionWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The Web group: six getters, each forwarding to its own lazy_Web field.
        /// </summary>
        public static System.Drawing.Image Web_Raw => lazy_Web_Raw.Value;
        public static System.Drawing.Image Web => lazy_Web.Value;
        public static System.Drawing.Image Web_Unscaled => lazy_Web_Unscaled.Value;
        public static System.Drawing.Image Web_Half => lazy_Web_Half.Value;
        public static System.Drawing.Image Web_OneAndAHalf => lazy_Web_OneAndAHalf.Value;
        public static System.Drawing.Image Web_Double => lazy_Web_Double.Value;
        /// <summary>
        /// Maps a size to a Web variant; IconSize.OneAndAHalf returns Web_OneAndAHalf.
        /// </summary>
        public static System.Drawing.Image WebWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Web_Half;
                case IconSize.Normal:
                    return Web;
                case IconSize.NormalUnscaled:
                    return Web_Unscaled;
                case IconSize.OneAndAHalf:
                    return Web_OneAndAHalf;
                case IconSize.Double:
                    return Web_Double;
                default:
                    // As in every WithSize method here, an unhandled size is an error, not a
                    // silent fallback.
                    throw new NotSupportedException(string.Format("WebWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// WebModeler variants; the base name is not derived from Web, each group is independent.
        /// </summary>
        public static System.Drawing.Image WebModeler_Raw => lazy_WebModeler_Raw.Value;
        public static System.Drawing.Image WebModeler => lazy_WebModeler.Value;
        public static System.Drawing.Image WebModeler_Unscaled => lazy_WebModeler_Unscaled.Value;
        public static System.Drawing.Image WebModeler_Half => lazy_WebModeler_Half.Value;
        public static System.Drawing.Image WebModeler_OneAndAHalf => lazy_WebModeler_OneAndAHalf.Value;
        public static System.Drawing.Image WebModeler_Double => lazy_WebModeler_Double.Value;
        /// <summary>
        /// Resolves a size to a WebModeler image through the same five cases used throughout this
        /// class.
        /// </summary>
        public static System.Drawing.Image WebModelerWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return WebModeler_Half;
                case IconSize.Normal:
                    return WebModeler;
                case IconSize.NormalUnscaled:
                    return WebModeler_Unscaled;
                case IconSize.OneAndAHalf:
                    return WebModeler_OneAndAHalf;
                case IconSize.Double:
                    return WebModeler_Double;
                default:
                    // The exception message includes the rejected value, formatted by name or by
                    // number when the value has no name.
                    throw new NotSupportedException(string.Format("WebModelerWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// WebReady variants, each read straight from its lazy_ field.
        /// </summary>
        public static System.Drawing.Image WebReady_Raw => lazy_WebReady_Raw.Value;
        public static System.Drawing.Image WebReady => lazy_WebReady.Value;
        public static System.Drawing.Image WebReady_Unscaled => lazy_WebReady_Unscaled.Value;
        public static System.Drawing.Image WebReady_Half => lazy_WebReady_Half.Value;
        public static System.Drawing.Image WebReady_OneAndAHalf => lazy_WebReady_OneAndAHalf.Value;
        public static System.Drawing.Image WebReady_Double => lazy_WebReady_Double.Value;
        /// <summary>
        /// Returns the WebReady variant for the given size; NormalUnscaled maps to
        /// WebReady_Unscaled.
        /// </summary>
        public static System.Drawing.Image WebReadyWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return WebReady_Half;
                case IconSize.Normal:
                    return WebReady;
                case IconSize.NormalUnscaled:
                    return WebReady_Unscaled;
                case IconSize.OneAndAHalf:
                    return WebReady_OneAndAHalf;
                case IconSize.Double:
                    return WebReady_Double;
                default:
                    // Any size outside the switch's cases throws here.
                    throw new NotSupportedException(string.Format("WebReadyWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// WebServiceOneWay variants, following the common six-suffix pattern.
        /// </summary>
        public static System.Drawing.Image WebServiceOneWay_Raw => lazy_WebServiceOneWay_Raw.Value;
        public static System.Drawing.Image WebServiceOneWay => lazy_WebServiceOneWay.Value;
        public static System.Drawing.Image WebServiceOneWay_Unscaled => lazy_WebServiceOneWay_Unscaled.Value;
        public static System.Drawing.Image WebServiceOneWay_Half => lazy_WebServiceOneWay_Half.Value;
        public static System.Drawing.Image WebServiceOneWay_OneAndAHalf => lazy_WebServiceOneWay_OneAndAHalf.Value;
        public static System.Drawing.Image WebServiceOneWay_Double => lazy_WebServiceOneWay_Double.Value;
        /// <summary>
        /// Selects a WebServiceOneWay image by size; for IconSize.Double the result is
        /// WebServiceOneWay_Double.
        /// </summary>
        public static System.Drawing.Image WebServiceOneWayWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return WebServiceOneWay_Half;
                case IconSize.Normal:
                    return WebServiceOneWay;
                case IconSize.NormalUnscaled:
                    return WebServiceOneWay_Unscaled;
                case IconSize.OneAndAHalf:
                    return WebServiceOneWay_OneAndAHalf;
                case IconSize.Double:
                    return WebServiceOneWay_Double;
                default:
                    // Unsupported sizes raise NotSupportedException with this method's name in the
                    // message.
                    throw new NotSupportedException(string.Format("WebServiceOneWayWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// WebServices variants; the getters add nothing beyond reading Value.
        /// </summary>
        public static System.Drawing.Image WebServices_Raw => lazy_WebServices_Raw.Value;
        public static System.Drawing.Image WebServices => lazy_WebServices.Value;
        public static System.Drawing.Image WebServices_Unscaled => lazy_WebServices_Unscaled.Value;
        public static System.Drawing.Image WebServices_Half => lazy_WebServices_Half.Value;
        public static System.Drawing.Image WebServices_OneAndAHalf => lazy_WebServices_OneAndAHalf.Value;
        public static System.Drawing.Image WebServices_Double => lazy_WebServices_Double.Value;
        /// <summary>
        /// Maps a size to a WebServices image; the _Raw variant is never returned.
        /// </summary>
        public static System.Drawing.Image WebServicesWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return WebServices_Half;
                case IconSize.Normal:
                    return WebServices;
                case IconSize.NormalUnscaled:
                    return WebServices_Unscaled;
                case IconSize.OneAndAHalf:
                    return WebServices_OneAndAHalf;
                case IconSize.Double:
                    return WebServices_Double;
                default:
                    // A size with no case ends here rather than returning an image of some other
                    // size.
                    throw new NotSupportedException(string.Format("WebServicesWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// WebServiceTwoWay variants, separate from the WebServiceOneWay group above.
        /// </summary>
        public static System.Drawing.Image WebServiceTwoWay_Raw => lazy_WebServiceTwoWay_Raw.Value;
        public static System.Drawing.Image WebServiceTwoWay => lazy_WebServiceTwoWay.Value;
        public static System.Drawing.Image WebServiceTwoWay_Unscaled => lazy_WebServiceTwoWay_Unscaled.Value;
        public static System.Drawing.Image WebServiceTwoWay_Half => lazy_WebServiceTwoWay_Half.Value;
        public static System.Drawing.Image WebServiceTwoWay_OneAndAHalf => lazy_WebServiceTwoWay_OneAndAHalf.Value;
        public static System.Drawing.Image WebServiceTwoWay_Double => lazy_WebServiceTwoWay_Double.Value;
        /// <summary>
        /// Picks a WebServiceTwoWay variant per size through five fixed cases.
        /// </summary>
        public static System.Drawing.Image WebServiceTwoWayWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return WebServiceTwoWay_Half;
                case IconSize.Normal:
                    return WebServiceTwoWay;
                case IconSize.NormalUnscaled:
                    return WebServiceTwoWay_Unscaled;
                case IconSize.OneAndAHalf:
                    return WebServiceTwoWay_OneAndAHalf;
                case IconSize.Double:
                    return WebServiceTwoWay_Double;
                default:
                    // Values outside the handled sizes throw, with the size shown in the message.
                    throw new NotSupportedException(string.Format("WebServiceTwoWayWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// WebX variants, named as they stand, each backed by its own lazy_WebX field.
        /// </summary>
        public static System.Drawing.Image WebX_Raw => lazy_WebX_Raw.Value;
        public static System.Drawing.Image WebX => lazy_WebX.Value;
        public static System.Drawing.Image WebX_Unscaled => lazy_WebX_Unscaled.Value;
        public static System.Drawing.Image WebX_Half => lazy_WebX_Half.Value;
        public static System.Drawing.Image WebX_OneAndAHalf => lazy_WebX_OneAndAHalf.Value;
        public static System.Drawing.Image WebX_Double => lazy_WebX_Double.Value;
        /// <summary>
        /// Maps a size to a WebX image; IconSize.Half returns WebX_Half.
        /// </summary>
        public static System.Drawing.Image WebXWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return WebX_Half;
                case IconSize.Normal:
                    return WebX;
                case IconSize.NormalUnscaled:
                    return WebX_Unscaled;
                case IconSize.OneAndAHalf:
                    return WebX_OneAndAHalf;
                case IconSize.Double:
                    return WebX_Double;
                default:
                    // Unhandled sizes throw NotSupportedException naming WebXWithSize.
                    throw new NotSupportedException(string.Format("WebXWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// WebXP variants, a group distinct from WebX despite the shared prefix.
        /// </summary>
        public static System.Drawing.Image WebXP_Raw => lazy_WebXP_Raw.Value;
        public static System.Drawing.Image WebXP => lazy_WebXP.Value;
        public static System.Drawing.Image WebXP_Unscaled => lazy_WebXP_Unscaled.Value;
        public static System.Drawing.Image WebXP_Half => lazy_WebXP_Half.Value;
        public static System.Drawing.Image WebXP_OneAndAHalf => lazy_WebXP_OneAndAHalf.Value;
        public static System.Drawing.Image WebXP_Double => lazy_WebXP_Double.Value;
        /// <summary>
        /// Resolves a size to a WebXP image; Normal gives WebXP and NormalUnscaled gives
        /// WebXP_Unscaled.
        /// </summary>
        public static System.Drawing.Image WebXPWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return WebXP_Half;
                case IconSize.Normal:
                    return WebXP;
                case IconSize.NormalUnscaled:
                    return WebXP_Unscaled;
                case IconSize.OneAndAHalf:
                    return WebXP_OneAndAHalf;
                case IconSize.Double:
                    return WebXP_Double;
                default:
                    // Sizes without a case end in this throw.
                    throw new NotSupportedException(string.Format("WebXPWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// Workflow variants; like the other groups, each getter reads its lazy_ field's Value on
        /// every access.
        /// </summary>
        public static System.Drawing.Image Workflow_Raw => lazy_Workflow_Raw.Value;
        public static System.Drawing.Image Workflow => lazy_Workflow.Value;
        public static System.Drawing.Image Workflow_Unscaled => lazy_Workflow_Unscaled.Value;
        public static System.Drawing.Image Workflow_Half => lazy_Workflow_Half.Value;
        public static System.Drawing.Image Workflow_OneAndAHalf => lazy_Workflow_OneAndAHalf.Value;
        public static System.Drawing.Image Workflow_Double => lazy_Workflow_Double.Value;
        /// <summary>
        /// Last size switch in this part of the class; it maps the same five sizes to the Workflow
        /// variants, e.g. IconSize.OneAndAHalf to Workflow_OneAndAHalf.
        /// </summary>
        public static System.Drawing.Image WorkflowWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Workflow_Half;
                case IconSize.Normal:
                    return Workflow;
                case IconSize.NormalUnscaled:
                    return Workflow_Unscaled;
                case IconSize.OneAndAHalf:
                    return Workflow_OneAndAHalf;
                case IconSize.Double:
                    return Workflow_Double;
                default:
                    // An unsupported size stops here with an exception naming WorkflowWithSize and
                    // the value passed.
                    throw new NotSupportedException(string.Format("WorkflowWithSize does not support size {0}", iconSize));
            }
        }
    }
}

/*
 * Exposes icon images as static Image properties on the partial Icons class, with each icon in
 * several size variants, and adds per-icon WithSize methods that pick a variant from an IconSize
 * value. Each property getter only reads the Value of its same-named lazy_ field, so when and how
 * an image is produced is decided by those fields, not by the getters. A WithSize method only
 * switches on its argument and returns one of its icon's properties. Half, Normal, NormalUnscaled,
 * OneAndAHalf and Double map to the _Half, unsuffixed, _Unscaled, _OneAndAHalf and _Double
 * properties, and any other value throws NotSupportedException. No method here reads the _Raw
 * properties.
 */
namespace Zenranix.Modeler.Theming
{
	using System;
	using System.Drawing;
	using System.Resources;
	using Zenranix.Modeler.Utility;

    public partial class Icons
    {
        /// <summary>
        /// Each getter reads lazy_ButtonBack_Unscaled.Value again on every access and keeps nothing
        /// itself, so whether repeated reads give the same Image depends on the field, not on the
        /// property.
        /// </summary>
        public static Image ButtonBack_Unscaled { get { return lazy_ButtonBack_Unscaled.Value; } }
        public static Image ButtonBack_Half { get { return lazy_ButtonBack_Half.Value; } }
        public static Image ButtonBack_OneAndAHalf { get { return lazy_ButtonBack_OneAndAHalf.Value; } }
        public static Image ButtonBack_Double { get { return lazy_ButtonBack_Double.Value; } }
        /// <summary>
        /// Maps a size request to one of the ButtonBack properties. For example,
        /// ButtonBackWithSize(IconSize.OneAndAHalf) returns ButtonBack_OneAndAHalf, which in turn
        /// returns lazy_ButtonBack_OneAndAHalf.Value.
        /// </summary>
        public static Image ButtonBackWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ButtonBack_Half;
                // Normal goes to the unsuffixed ButtonBack property, not to ButtonBack_Unscaled,
                // so Normal and NormalUnscaled are two separate lookups.
                case IconSize.Normal:
                    return ButtonBack;
                case IconSize.NormalUnscaled:
                    return ButtonBack_Unscaled;
                case IconSize.OneAndAHalf:
                    return ButtonBack_OneAndAHalf;
                case IconSize.Double:
                    return ButtonBack_Double;
                default:
                    // Any IconSize value outside the five cases above lands here, including a
                    // member added to IconSize later. It throws rather than returning a fallback
                    // image, so callers get an exception, never null, from this path.
                    throw new NotSupportedException(string.Format("ButtonBackWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// The _Raw variant has its own property but no IconSize case leads to it, so callers reach
        /// it only by naming ButtonCallMicroflow_Raw directly.
        /// </summary>
        public static Image ButtonCallMicroflow_Raw { get { return lazy_ButtonCallMicroflow_Raw.Value; } }
        public static Image ButtonCallMicroflow { get { return lazy_ButtonCallMicroflow.Value; } }
        public static Image ButtonCallMicroflow_Unscaled { get { return lazy_ButtonCallMicroflow_Unscaled.Value; } }
        public static Image ButtonCallMicroflow_Half { get { return lazy_ButtonCallMicroflow_Half.Value; } }
        public static Image ButtonCallMicroflow_OneAndAHalf { get { return lazy_ButtonCallMicroflow_OneAndAHalf.Value; } }
        public static Image ButtonCallMicroflow_Double { get { return lazy_ButtonCallMicroflow_Double.Value; } }
        /// <summary>
        /// Every case returns at once, so there is no fall-through and the order of the cases does
        /// not change the result. ButtonCallMicroflowWithSize(IconSize.Half) returns
        /// ButtonCallMicroflow_Half.
        /// </summary>
        public static Image ButtonCallMicroflowWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ButtonCallMicroflow_Half;
                case IconSize.Normal:
                    return ButtonCallMicroflow;
                case IconSize.NormalUnscaled:
                    return ButtonCallMicroflow_Unscaled;
                case IconSize.OneAndAHalf:
                    return ButtonCallMicroflow_OneAndAHalf;
                case IconSize.Double:
                    return ButtonCallMicroflow_Double;
                default:
                    // The method name in this message is a literal string, so renaming the method
                    // leaves the old name in the exception text unless the string is edited too.
                    throw new NotSupportedException(string.Format("ButtonCallMicroflowWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// The six ButtonCancelChanges getters follow the same pattern: each one forwards to the
        /// Value of the lazy_ field with the same suffix, and none of them checks or transforms the
        /// result.
        /// </summary>
        public static Image ButtonCancelChanges_Raw { get { return lazy_ButtonCancelChanges_Raw.Value; } }
        public static Image ButtonCancelChanges { get { return lazy_ButtonCancelChanges.Value; } }
        public static Image ButtonCancelChanges_Unscaled { get { return lazy_ButtonCancelChanges_Unscaled.Value; } }
        public static Image ButtonCancelChanges_Half { get { return lazy_ButtonCancelChanges_Half.Value; } }
        public static Image ButtonCancelChanges_OneAndAHalf { get { return lazy_ButtonCancelChanges_OneAndAHalf.Value; } }
        public static Image ButtonCancelChanges_Double { get { return lazy_ButtonCancelChanges_Double.Value; } }
        /// <summary>
        /// The method returns the public properties, not the lazy_ fields, so any change made
        /// inside a property getter also affects what this method returns. IconSize.Double yields
        /// ButtonCancelChanges_Double.
        /// </summary>
        public static Image ButtonCancelChangesWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ButtonCancelChanges_Half;
                case IconSize.Normal:
                    return ButtonCancelChanges;
                case IconSize.NormalUnscaled:
                    return ButtonCancelChanges_Unscaled;
                case IconSize.OneAndAHalf:
                    return ButtonCancelChanges_OneAndAHalf;
                case IconSize.Double:
                    return ButtonCancelChanges_Double;
                default:
                    throw new NotSupportedException(string.Format("ButtonCancelChangesWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// ButtonClosePage_Raw is not one of the results of ButtonClosePageWithSize, and it is the
        /// only one of these six properties that this is true of.
        /// </summary>
        public static Image ButtonClosePage_Raw { get { return lazy_ButtonClosePage_Raw.Value; } }
        public static Image ButtonClosePage { get { return lazy_ButtonClosePage.Value; } }
        public static Image ButtonClosePage_Unscaled { get { return lazy_ButtonClosePage_Unscaled.Value; } }
        public static Image ButtonClosePage_Half { get { return lazy_ButtonClosePage_Half.Value; } }
        public static Image ButtonClosePage_OneAndAHalf { get { return lazy_ButtonClosePage_OneAndAHalf.Value; } }
        public static Image ButtonClosePage_Double { get { return lazy_ButtonClosePage_Double.Value; } }
        /// <summary>
        /// Selects one of five ButtonClosePage variants. A call with IconSize.NormalUnscaled
        /// returns ButtonClosePage_Unscaled, and a call with IconSize.Normal returns
        /// ButtonClosePage.
        /// </summary>
        public static Image ButtonClosePageWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ButtonClosePage_Half;
                case IconSize.Normal:
                    return ButtonClosePage;
                case IconSize.NormalUnscaled:
                    return ButtonClosePage_Unscaled;
                case IconSize.OneAndAHalf:
                    return ButtonClosePage_OneAndAHalf;
                case IconSize.Double:
                    return ButtonClosePage_Double;
                default:
                    // string.Format puts the text form of iconSize into the message, so the
                    // exception shows which value was rejected.
                    throw new NotSupportedException(string.Format("ButtonClosePageWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// Reading ButtonCreateObject runs only the getter of the unsuffixed property. The sized
        /// variants are read only when their own properties are touched, directly or through
        /// ButtonCreateObjectWithSize.
        /// </summary>
        public static Image ButtonCreateObject_Raw { get { return lazy_ButtonCreateObject_Raw.Value; } }
        public static Image ButtonCreateObject { get { return lazy_ButtonCreateObject.Value; } }
        public static Image ButtonCreateObject_Unscaled { get { return lazy_ButtonCreateObject_Unscaled.Value; } }
        public static Image ButtonCreateObject_Half { get { return lazy_ButtonCreateObject_Half.Value; } }
        public static Image ButtonCreateObject_OneAndAHalf { get { return lazy_ButtonCreateObject_OneAndAHalf.Value; } }
        public static Image ButtonCreateObject_Double { get { return lazy_ButtonCreateObject_Double.Value; } }
        /// <summary>
        /// The switch is the only logic here, and it does no scaling of its own. The size factor is
        /// chosen purely by which property is returned, for example IconSize.OneAndAHalf gives
        /// ButtonCreateObject_OneAndAHalf.
        /// </summary>
        public static Image ButtonCreateObjectWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ButtonCreateObject_Half;
                case IconSize.Normal:
                    return ButtonCreateObject;
                case IconSize.NormalUnscaled:
                    return ButtonCreateObject_Unscaled;
                case IconSize.OneAndAHalf:
                    return ButtonCreateObject_OneAndAHalf;
                case IconSize.Double:
                    return ButtonCreateObject_Double;
                default:
                    throw new NotSupportedException(string.Format("ButtonCreateObjectWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// These ButtonDelete properties have getters only, so the set of variants is fixed by the
        /// lazy_ fields they read.
        /// </summary>
        public static Image ButtonDelete_Raw { get { return lazy_ButtonDelete_Raw.Value; } }
        public static Image ButtonDelete { get { return lazy_ButtonDelete.Value; } }
        public static Image ButtonDelete_Unscaled { get { return lazy_ButtonDelete_Unscaled.Value; } }
        public static Image ButtonDelete_Half { get { return lazy_ButtonDelete_Half.Value; } }
        public static Image ButtonDelete_OneAndAHalf { get { return lazy_ButtonDelete_OneAndAHalf.Value; } }
        public static Image ButtonDelete_Double { get { return lazy_ButtonDelete_Double.Value; } }
        /// <summary>
        /// Same five-way mapping as the other WithSize methods. Trace: IconSize.Half reaches the
        /// first case and returns ButtonDelete_Half, whose getter returns
        /// lazy_ButtonDelete_Half.Value.
        /// </summary>
        public static Image ButtonDeleteWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ButtonDelete_Half;
                case IconSize.Normal:
                    return ButtonDelete;
                case IconSize.NormalUnscaled:
                    return ButtonDelete_Unscaled;
                case IconSize.OneAndAHalf:
                    return ButtonDelete_OneAndAHalf;
                case IconSize.Double:
                    return ButtonDelete_Double;
                default:
                    // If a new IconSize member is added, this line throws for it until a matching
                    // case is added here and in every other WithSize method.
                    throw new NotSupportedException(string.Format("ButtonDeleteWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// Each ButtonLink getter is one expression with no null check, so whatever the lazy_
        /// field's Value yields, null included, is passed straight to the caller.
        /// </summary>
        public static Image ButtonLink_Raw { get { return lazy_ButtonLink_Raw.Value; } }
        public static Image ButtonLink { get { return lazy_ButtonLink.Value; } }
        public static Image ButtonLink_Unscaled { get { return lazy_ButtonLink_Unscaled.Value; } }
        public static Image ButtonLink_Half { get { return lazy_ButtonLink_Half.Value; } }
        public static Image ButtonLink_OneAndAHalf { get { return lazy_ButtonLink_OneAndAHalf.Value; } }
        public static Image ButtonLink_Double { get { return lazy_ButtonLink_Double.Value; } }
        /// <summary>
        /// Returns one of the ButtonLink properties by size. IconSize.Double gives
        /// ButtonLink_Double, and IconSize.Normal gives ButtonLink.
        /// </summary>
        public static Image ButtonLinkWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ButtonLink_Half;
                case IconSize.Normal:
                    return ButtonLink;
                case IconSize.NormalUnscaled:
                    return ButtonLink_Unscaled;
                case IconSize.OneAndAHalf:
                    return ButtonLink_OneAndAHalf;
                case IconSize.Double:
                    return ButtonLink_Double;
                default:
                    throw new NotSupportedException(string.Format("ButtonLinkWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// ButtonNanoflow_Raw through ButtonNanoflow_Double each read a separate lazy_ field, so
        /// reading one variant does not touch the others.
        /// </summary>
        public static Image ButtonNanoflow_Raw { get { return lazy_ButtonNanoflow_Raw.Value; } }
        public static Image ButtonNanoflow { get { return lazy_ButtonNanoflow.Value; } }
        public static Image ButtonNanoflow_Unscaled { get { return lazy_ButtonNanoflow_Unscaled.Value; } }
        public static Image ButtonNanoflow_Half { get { return lazy_ButtonNanoflow_Half.Value; } }
        public static Image ButtonNanoflow_OneAndAHalf { get { return lazy_ButtonNanoflow_OneAndAHalf.Value; } }
        public static Image ButtonNanoflow_Double { get { return lazy_ButtonNanoflow_Double.Value; } }
        /// <summary>
        /// Selects the ButtonNanoflow variant for the requested size. IconSize.NormalUnscaled maps
        /// to ButtonNanoflow_Unscaled, following the same name pairing as every other WithSize
        /// method here.
        /// </summary>
        public static Image ButtonNanoflowWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ButtonNanoflow_Half;
                case IconSize.Normal:
                    return ButtonNanoflow;
                case IconSize.NormalUnscaled:
                    return ButtonNanoflow_Unscaled;
                case IconSize.OneAndAHalf:
                    return ButtonNanoflow_OneAndAHalf;
                case IconSize.Double:
                    return ButtonNanoflow_Double;
                default:
                    throw new NotSupportedException(string.Format("ButtonNanoflowWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// The six ButtonSaveChanges getters forward to their lazy_ fields. Only five of them can
        /// be reached from ButtonSaveChangesWithSize, because no case returns _Raw.
        /// </summary>
        public static Image ButtonSaveChanges_Raw { get { return lazy_ButtonSaveChanges_Raw.Value; } }
        public static Image ButtonSaveChanges { get { return lazy_ButtonSaveChanges.Value; } }
        public static Image ButtonSaveChanges_Unscaled { get { return lazy_ButtonSaveChanges_Unscaled.Value; } }
        public static Image ButtonSaveChanges_Half { get { return lazy_ButtonSaveChanges_Half.Value; } }
        public static Image ButtonSaveChanges_OneAndAHalf { get { return lazy_ButtonSaveChanges_OneAndAHalf.Value; } }
        public static Image ButtonSaveChanges_Double { get { return lazy_ButtonSaveChanges_Double.Value; } }
        /// <summary>
        /// Maps IconSize to a ButtonSaveChanges property. For example, IconSize.OneAndAHalf returns
        /// ButtonSaveChanges_OneAndAHalf, and an unhandled value throws NotSupportedException.
        /// </summary>
        public static Image ButtonSaveChangesWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ButtonSaveChanges_Half;
                case IconSize.Normal:
                    return ButtonSaveChanges;
                case IconSize.NormalUnscaled:
                    return ButtonSaveChanges_Unscaled;
                case IconSize.OneAndAHalf:
                    return ButtonSaveChanges_OneAndAHalf;
                case IconSize.Double:
                    return ButtonSaveChanges_Double;
                default:
                    throw new NotSupportedException(string.Format("ButtonSaveChangesWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// Each ButtonShowPage property is static, so every caller in the process reads the same
        /// lazy_ field for a given variant.
        /// </summary>
        public static Image ButtonShowPage_Raw { get { return lazy_ButtonShowPage_Raw.Value; } }
        public static Image ButtonShowPage { get { return lazy_ButtonShowPage.Value; } }
        public static Image ButtonShowPage_Unscaled { get { return lazy_ButtonShowPage_Unscaled.Value; } }
        public static Image ButtonShowPage_Half { get { return lazy_ButtonShowPage_Half.Value; } }
        public static Image ButtonShowPage_OneAndAHalf { get { return lazy_ButtonShowPage_OneAndAHalf.Value; } }
        public static Image ButtonShowPage_Double { get { return lazy_ButtonShowPage_Double.Value; } }
        /// <summary>
        /// Picks a ButtonShowPage variant. IconSize.Half returns ButtonShowPage_Half, and
        /// IconSize.Double returns ButtonShowPage_Double.
        /// </summary>
        public static Image ButtonShowPageWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ButtonShowPage_Half;
                case IconSize.Normal:
                    return ButtonShowPage;
                case IconSize.NormalUnscaled:
                    return ButtonShowPage_Unscaled;
                case IconSize.OneAndAHalf:
                    return ButtonShowPage_OneAndAHalf;
                case IconSize.Double:
                    return ButtonShowPage_Double;
                default:
                    throw new NotSupportedException(string.Format("ButtonShowPageWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// The ButtonSynchronizeChanges getters add no logic, so any cost of reading one is
        /// whatever evaluating its lazy_ field's Value costs.
        /// </summary>
        public static Image ButtonSynchronizeChanges_Raw { get { return lazy_ButtonSynchronizeChanges_Raw.Value; } }
        public static Image ButtonSynchronizeChanges { get { return lazy_ButtonSynchronizeChanges.Value; } }
        public static Image ButtonSynchronizeChanges_Unscaled { get { return lazy_ButtonSynchronizeChanges_Unscaled.Value; } }
        public static Image ButtonSynchronizeChanges_Half { get { return lazy_ButtonSynchronizeChanges_Half.Value; } }
        public static Image ButtonSynchronizeChanges_OneAndAHalf { get { return lazy_ButtonSynchronizeChanges_OneAndAHalf.Value; } }
        public static Image ButtonSynchronizeChanges_Double { get { return lazy_ButtonSynchronizeChanges_Double.Value; } }
        /// <summary>
        /// Returns a ButtonSynchronizeChanges variant by size. IconSize.Normal gives the unsuffixed
        /// ButtonSynchronizeChanges, not the _Unscaled one.
        /// </summary>
        public static Image ButtonSynchronizeChangesWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ButtonSynchronizeChanges_Half;
                case IconSize.Normal:
                    return ButtonSynchronizeChanges;
                case IconSize.NormalUnscaled:
                    return ButtonSynchronizeChanges_Unscaled;
                case IconSize.OneAndAHalf:
                    return ButtonSynchronizeChanges_OneAndAHalf;
                case IconSize.Double:
                    return ButtonSynchronizeChanges_Double;
                default:
                    throw new NotSupportedException(string.Format("ButtonSynchronizeChangesWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// ButtonWorkflow_Raw has no IconSize case and is reachable only through this property.
        /// </summary>
        public static Image ButtonWorkflow_Raw { get { return lazy_ButtonWorkflow_Raw.Value; } }
        public static Image ButtonWorkflow { get { return lazy_ButtonWorkflow.Value; } }
        public static Image ButtonWorkflow_Unscaled { get { return lazy_ButtonWorkflow_Unscaled.Value; } }
        public static Image ButtonWorkflow_Half { get { return lazy_ButtonWorkflow_Half.Value; } }
        public static Image ButtonWorkflow_OneAndAHalf { get { return lazy_ButtonWorkflow_OneAndAHalf.Value; } }
        public static Image ButtonWorkflow_Double { get { return lazy_ButtonWorkflow_Double.Value; } }
        /// <summary>
        /// Same switch shape as the others. IconSize.NormalUnscaled returns
        /// ButtonWorkflow_Unscaled, whose getter reads lazy_ButtonWorkflow_Unscaled.Value.
        /// </summary>
        public static Image ButtonWorkflowWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ButtonWorkflow_Half;
                case IconSize.Normal:
                    return ButtonWorkflow;
                case IconSize.NormalUnscaled:
                    return ButtonWorkflow_Unscaled;
                case IconSize.OneAndAHalf:
                    return ButtonWorkflow_OneAndAHalf;
                case IconSize.Double:
                    return ButtonWorkflow_Double;
                default:
                    throw new NotSupportedException(string.Format("ButtonWorkflowWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// Each Buzz getter is a direct pass-through to the Value of the matching lazy_ field.
        /// </summary>
        public static Image Buzz_Raw { get { return lazy_Buzz_Raw.Value; } }
        public static Image Buzz { get { return lazy_Buzz.Value; } }
        public static Image Buzz_Unscaled { get { return lazy_Buzz_Unscaled.Value; } }
        public static Image Buzz_Half { get { return lazy_Buzz_Half.Value; } }
        public static Image Buzz_OneAndAHalf { get { return lazy_Buzz_OneAndAHalf.Value; } }
        public static Image Buzz_Double { get { return lazy_Buzz_Double.Value; } }
        /// <summary>
        /// Selects one of the Buzz variants. IconSize.OneAndAHalf returns Buzz_OneAndAHalf, and any
        /// value outside the five cases throws.
        /// </summary>
        public static Image BuzzWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Buzz_Half;
                case IconSize.Normal:
                    return Buzz;
                case IconSize.NormalUnscaled:
                    return Buzz_Unscaled;
                case IconSize.OneAndAHalf:
                    return Buzz_OneAndAHalf;
                case IconSize.Double:
                    return Buzz_Double;
                default:
                    throw new NotSupportedException(string.Format("BuzzWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// The BuzzXP properties are separate from the Buzz ones above and read their own
        /// lazy_BuzzXP fields, so the two sets do not share results.
        /// </summary>
        public static Image BuzzXP_Raw { get { return lazy_BuzzXP_Raw.Value; } }
        public static Image BuzzXP { get { return lazy_BuzzXP.Value; } }
        public static Image BuzzXP_Unscaled { get { return lazy_BuzzXP_Unscaled.Value; } }
        public static Image BuzzXP_Half { get { return lazy_BuzzXP_Half.Value; } }
        public static Image BuzzXP_OneAndAHalf { get { return lazy_BuzzXP_OneAndAHalf.Value; } }
        public static Image BuzzXP_Double { get { return lazy_BuzzXP_Double.Value; } }
        /// <summary>
        /// Maps a size to a BuzzXP property. For example, IconSize.Half returns BuzzXP_Half rather
        /// than Buzz_Half.
        /// </summary>
        public static Image BuzzXPWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return BuzzXP_Half;
                case IconSize.Normal:
                    return BuzzXP;
                case IconSize.NormalUnscaled:
                    return BuzzXP_Unscaled;
                case IconSize.OneAndAHalf:
                    return BuzzXP_OneAndAHalf;
                case IconSize.Double:
                    return BuzzXP_Double;
                default:
                    throw new NotSupportedException(string.Format("BuzzXPWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// CallRestService_Raw is read only by direct callers, because CallRestServiceWithSize has
        /// no case that returns it.
        /// </summary>
        public static Image CallRestService_Raw { get { return lazy_CallRestService_Raw.Value; } }
        public static Image CallRestService { get { return lazy_CallRestService.Value; } }
        public static Image CallRestService_Unscaled { get { return lazy_CallRestService_Unscaled.Value; } }
        public static Image CallRestService_Half { get { return lazy_CallRestService_Half.Value; } }
        public static Image CallRestService_OneAndAHalf { get { return lazy_CallRestService_OneAndAHalf.Value; } }
        public static Image CallRestService_Double { get { return lazy_CallRestService_Double.Value; } }
        /// <summary>
        /// Returns the CallRestService variant for the given size. IconSize.Double yields
        /// CallRestService_Double.
        /// </summary>
        public static Image CallRestServiceWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return CallRestService_Half;
                case IconSize.Normal:
                    return CallRestService;
                case IconSize.NormalUnscaled:
                    return CallRestService_Unscaled;
                case IconSize.OneAndAHalf:
                    return CallRestService_OneAndAHalf;
                case IconSize.Double:
                    return CallRestService_Double;
                default:
                    throw new NotSupportedException(string.Format("CallRestServiceWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// Each Cart getter reads its lazy_ field every time and stores nothing, so it holds no
        /// state of its own.
        /// </summary>
        public static Image Cart_Raw { get { return lazy_Cart_Raw.Value; } }
        public static Image Cart { get { return lazy_Cart.Value; } }
        public static Image Cart_Unscaled { get { return lazy_Cart_Unscaled.Value; } }
        public static Image Cart_Half { get { return lazy_Cart_Half.Value; } }
        public static Image Cart_OneAndAHalf { get { return lazy_Cart_OneAndAHalf.Value; } }
        public static Image Cart_Double { get { return lazy_Cart_Double.Value; } }
        /// <summary>
        /// Chooses among the Cart variants. IconSize.Normal returns Cart, and
        /// IconSize.NormalUnscaled returns Cart_Unscaled.
        /// </summary>
        public static Image CartWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Cart_Half;
                case IconSize.Normal:
                    return Cart;
                case IconSize.NormalUnscaled:
                    return Cart_Unscaled;
                case IconSize.OneAndAHalf:
                    return Cart_OneAndAHalf;
                case IconSize.Double:
                    return Cart_Double;
                default:
                    throw new NotSupportedException(string.Format("CartWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// The Cause properties follow the same six-suffix layout as the other icons: _Raw,
        /// unsuffixed, _Unscaled, _Half, _OneAndAHalf and _Double.
        /// </summary>
        public static Image Cause_Raw { get { return lazy_Cause_Raw.Value; } }
        public static Image Cause { get { return lazy_Cause.Value; } }
        public static Image Cause_Unscaled { get { return lazy_Cause_Unscaled.Value; } }
        public static Image Cause_Half { get { return lazy_Cause_Half.Value; } }
        public static Image Cause_OneAndAHalf { get { return lazy_Cause_OneAndAHalf.Value; } }
        public static Image Cause_Double { get { return lazy_Cause_Double.Value; } }
        /// <summary>
        /// Returns a Cause variant by size. Trace for IconSize.OneAndAHalf: the fourth case matches
        /// and Cause_OneAndAHalf is returned.
        /// </summary>
        public static Image CauseWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Cause_Half;
                case IconSize.Normal:
                    return Cause;
                case IconSize.NormalUnscaled:
                    return Cause_Unscaled;
                case IconSize.OneAndAHalf:
                    return Cause_OneAndAHalf;
                case IconSize.Double:
                    return Cause_Double;
                default:
                    throw new NotSupportedException(string.Format("CauseWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// The ChangeOverlay getters read the lazy_ChangeOverlay fields, with one field behind each
        /// variant.
        /// </summary>
        public static Image ChangeOverlay_Raw { get { return lazy_ChangeOverlay_Raw.Value; } }
        public static Image ChangeOverlay { get { return lazy_ChangeOverlay.Value; } }
        public static Image ChangeOverlay_Unscaled { get { return lazy_ChangeOverlay_Unscaled.Value; } }
        public static Image ChangeOverlay_Half { get { return lazy_ChangeOverlay_Half.Value; } }
        public static Image ChangeOverlay_OneAndAHalf { get { return lazy_ChangeOverlay_OneAndAHalf.Value; } }
        public static Image ChangeOverlay_Double { get { return lazy_ChangeOverlay_Double.Value; } }
        /// <summary>
        /// Selects a ChangeOverlay variant. IconSize.Half gives ChangeOverlay_Half, and an
        /// unsupported value gives NotSupportedException whose message names ChangeOverlayWithSize.
        /// </summary>
        public static Image ChangeOverlayWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ChangeOverlay_Half;
                case IconSize.Normal:
                    return ChangeOverlay;
                case IconSize.NormalUnscaled:
                    return ChangeOverlay_Unscaled;
                case IconSize.OneAndAHalf:
                    return ChangeOverlay_OneAndAHalf;
                case IconSize.Double:
                    return ChangeOverlay_Double;
                default:
                    throw new NotSupportedException(string.Format("ChangeOverlayWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// The Check properties read lazy_Check fields. CheckAll below reads its own separate
        /// lazy_CheckAll fields.
        /// </summary>
        public static Image Check_Raw { get { return lazy_Check_Raw.Value; } }
        public static Image Check { get { return lazy_Check.Value; } }
        public static Image Check_Unscaled { get { return lazy_Check_Unscaled.Value; } }
        public static Image Check_Half { get { return lazy_Check_Half.Value; } }
        public static Image Check_OneAndAHalf { get { return lazy_Check_OneAndAHalf.Value; } }
        public static Image Check_Double { get { return lazy_Check_Double.Value; } }
        /// <summary>
        /// Maps a size to a Check property. IconSize.Double returns Check_Double.
        /// </summary>
        public static Image CheckWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Check_Half;
                case IconSize.Normal:
                    return Check;
                case IconSize.NormalUnscaled:
                    return Check_Unscaled;
                case IconSize.OneAndAHalf:
                    return Check_OneAndAHalf;
                case IconSize.Double:
                    return Check_Double;
                default:
                    throw new NotSupportedException(string.Format("CheckWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// CheckAll_Raw, like the other _Raw properties, has no IconSize case pointing to it.
        /// </summary>
        public static Image CheckAll_Raw { get { return lazy_CheckAll_Raw.Value; } }
        public static Image CheckAll { get { return lazy_CheckAll.Value; } }
        public static Image CheckAll_Unscaled { get { return lazy_CheckAll_Unscaled.Value; } }
        public static Image CheckAll_Half { get { return lazy_CheckAll_Half.Value; } }
        public static Image CheckAll_OneAndAHalf { get { return lazy_CheckAll_OneAndAHalf.Value; } }
        public static Image CheckAll_Double { get { return lazy_CheckAll_Double.Value; } }
        /// <summary>
        /// Returns a CheckAll variant. IconSize.NormalUnscaled gives CheckAll_Unscaled, and
        /// IconSize.Normal gives CheckAll.
        /// </summary>
        public static Image CheckAllWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return CheckAll_Half;
                case IconSize.Normal:
                    return CheckAll;
                case IconSize.NormalUnscaled:
                    return CheckAll_Unscaled;
                case IconSize.OneAndAHalf:
                    return CheckAll_OneAndAHalf;
                case IconSize.Double:
                    return CheckAll_Double;
                default:
                    throw new NotSupportedException(string.Format("CheckAllWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// The CheckBox getters forward to lazy_CheckBox fields. CheckBoxEmpty and CheckBoxUnknown
        /// below each read their own fields.
        /// </summary>
        public static Image CheckBox_Raw { get { return lazy_CheckBox_Raw.Value; } }
        public static Image CheckBox { get { return lazy_CheckBox.Value; } }
        public static Image CheckBox_Unscaled { get { return lazy_CheckBox_Unscaled.Value; } }
        public static Image CheckBox_Half { get { return lazy_CheckBox_Half.Value; } }
        public static Image CheckBox_OneAndAHalf { get { return lazy_CheckBox_OneAndAHalf.Value; } }
        public static Image CheckBox_Double { get { return lazy_CheckBox_Double.Value; } }
        /// <summary>
        /// Chooses among the CheckBox variants. For example, IconSize.OneAndAHalf returns
        /// CheckBox_OneAndAHalf.
        /// </summary>
        public static Image CheckBoxWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return CheckBox_Half;
                case IconSize.Normal:
                    return CheckBox;
                case IconSize.NormalUnscaled:
                    return CheckBox_Unscaled;
                case IconSize.OneAndAHalf:
                    return CheckBox_OneAndAHalf;
                case IconSize.Double:
                    return CheckBox_Double;
                default:
                    throw new NotSupportedException(string.Format("CheckBoxWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// Each CheckBoxEmpty getter returns the Value of the lazy_ field with the same suffix and
        /// does nothing else.
        /// </summary>
        public static Image CheckBoxEmpty_Raw { get { return lazy_CheckBoxEmpty_Raw.Value; } }
        public static Image CheckBoxEmpty { get { return lazy_CheckBoxEmpty.Value; } }
        public static Image CheckBoxEmpty_Unscaled { get { return lazy_CheckBoxEmpty_Unscaled.Value; } }
        public static Image CheckBoxEmpty_Half { get { return lazy_CheckBoxEmpty_Half.Value; } }
        public static Image CheckBoxEmpty_OneAndAHalf { get { return lazy_CheckBoxEmpty_OneAndAHalf.Value; } }
        public static Image CheckBoxEmpty_Double { get { return lazy_CheckBoxEmpty_Double.Value; } }
        /// <summary>
        /// Maps IconSize to a CheckBoxEmpty property. IconSize.Half returns CheckBoxEmpty_Half, and
        /// any value outside the five cases throws.
        /// </summary>
        public static Image CheckBoxEmptyWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return CheckBoxEmpty_Half;
                case IconSize.Normal:
                    return CheckBoxEmpty;
                case IconSize.NormalUnscaled:
                    return CheckBoxEmpty_Unscaled;
                case IconSize.OneAndAHalf:
                    return CheckBoxEmpty_OneAndAHalf;
                case IconSize.Double:
                    return CheckBoxEmpty_Double;
                default:
                    throw new NotSupportedException(string.Format("CheckBoxEmptyWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// The CheckBoxUnknown getters use the same pass-through pattern, each one reading the
        /// Value of its own lazy_CheckBoxUnknown field.
        /// </summary>
        public static Image CheckBoxUnknown_Raw { get { return lazy_CheckBoxUnknown_Raw.Value; } }
        public static Image CheckBoxUnknown { get { return lazy_CheckBoxUnknown.Value; } }
        public static Image CheckBoxUnknown_Unscaled { get { return lazy_CheckBoxUnknown_Unscaled.Value; } }
        /// <summary>
        /// CheckBoxUnknown_Half reads lazy_CheckBoxUnknown_Half.Value, the field for the half-size
        /// variant of this icon.
        /// </summary>
        public static Image CheckBoxUnknown_Half { get { return lazy_CheckBoxUnknown_Half.Value; } }
    }
}

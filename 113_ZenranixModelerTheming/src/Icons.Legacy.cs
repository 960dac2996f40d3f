/*
 * Publishes icon images as static read-only Image properties, grouped into families such as
 * DataGrid, Decision and Delete. No property does work of its own: each returns the Value of a
 * matching lazy_-prefixed field of the same partial class, and that field decides when and how the
 * image is built. A WithSize method in each family uses a switch to turn an IconSize into one of
 * five sized properties, so callers can pick a size at run time instead of naming a property. No
 * state is held here besides those fields, and the properties may be read in any order.
 */
using System;
using System.Drawing;

namespace Zenranix.Modeler.Theming {
    public partial class Icons {
        /// <summary>
        /// Normal-size DatabaseQuery image. DatabaseQueryWithSize returns this property for
        /// IconSize.Normal, so code that picks a size at run time and code that names the property
        /// both get whatever the same field yields.
        /// </summary>
        public static Image DatabaseQuery { get { return lazy_DatabaseQuery.Value; } }
        /// <summary>
        /// Unscaled is its own case, separate from Normal, in every WithSize switch. This property
        /// and DatabaseQuery therefore read different fields and need not give the same image.
        /// </summary>
        public static Image DatabaseQuery_Unscaled { get => lazy_DatabaseQuery_Unscaled.Value; }
        public static Image DatabaseQuery_Half { get => lazy_DatabaseQuery_Half.Value; }
        public static Image DatabaseQuery_OneAndAHalf { get => lazy_DatabaseQuery_OneAndAHalf.Value; }
        public static Image DatabaseQuery_Double { get => lazy_DatabaseQuery_Double.Value; }
        /// <summary>
        /// Maps an IconSize to one of the five sized DatabaseQuery properties. For example,
        /// IconSize.Half returns DatabaseQuery_Half, which reads lazy_DatabaseQuery_Half.Value. The
        /// switch adds no checks, so its result is exactly what that property returns, null
        /// included.
        /// </summary>
        public static Image DatabaseQueryWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return DatabaseQuery_Half;
                case IconSize.Normal: return DatabaseQuery;
                case IconSize.Unscaled: return DatabaseQuery_Unscaled;
                case IconSize.OneAndAHalf: return DatabaseQuery_OneAndAHalf;
                case IconSize.Double: return DatabaseQuery_Double;

                // Any IconSize value outside the five cases ends up here, such as an enum member
                // not listed above or an integer cast to IconSize. The message carries the method
                // name and the value, so a log shows which icon family rejected which size.
                default: throw new System.NotSupportedException($"DatabaseQueryWithSize does not support size {iconSize}");
            }
        }
        /// <summary>
        /// DatabaseQueryWithSize never reaches this dark-mode-aware variant, because its switch
        /// only returns the five sized properties, so callers must read this property by name.
        /// </summary>
        public static Image DatabaseQuery_DarkModeAware { get { return lazy_DatabaseQuery_DarkModeAware.Value; } }
        /// <summary>
        /// The raw DatabaseStart image reads its own field. Like the dark-mode-aware form it has no
        /// IconSize case, so DatabaseStartWithSize never returns it.
        /// </summary>
        public static Image DatabaseStart_Raw { get { return lazy_DatabaseStart_Raw.Value; } }
        public static Image DatabaseStart { get { return lazy_DatabaseStart.Value; } }
        public static Image DatabaseStart_Unscaled { get => lazy_DatabaseStart_Unscaled.Value; }
        public static Image DatabaseStart_Half { get => lazy_DatabaseStart_Half.Value; }
        public static Image DatabaseStart_OneAndAHalf { get => lazy_DatabaseStart_OneAndAHalf.Value; }
        public static Image DatabaseStart_Double { get => lazy_DatabaseStart_Double.Value; }
        /// <summary>
        /// Uses the same five-way mapping as its sibling methods; IconSize.OneAndAHalf, for
        /// instance, yields DatabaseStart_OneAndAHalf. Adding an IconSize member makes this method
        /// and every other WithSize method throw for that value until each switch gets a case for
        /// it.
        /// </summary>
        public static Image DatabaseStartWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return DatabaseStart_Half;
                case IconSize.Normal: return DatabaseStart;
                case IconSize.Unscaled: return DatabaseStart_Unscaled;
                case IconSize.OneAndAHalf: return DatabaseStart_OneAndAHalf;
                case IconSize.Double: return DatabaseStart_Double;

                default: throw new System.NotSupportedException($"DatabaseStartWithSize does not support size {iconSize}");
            }
        }
        /// <summary>
        /// The property is static, so every caller in the process gets what
        /// lazy_DatabaseStart_DarkModeAware.Value returns. If that field hands back one instance
        /// each time, changing or disposing the image affects every other reader.
        /// </summary>
        public static Image DatabaseStart_DarkModeAware { get { return lazy_DatabaseStart_DarkModeAware.Value; } }
        /// <summary>
        /// DatabaseSync_Raw sits outside the IconSize mapping below. To change the image it serves,
        /// change lazy_DatabaseSync_Raw, not this getter.
        /// </summary>
        public static Image DatabaseSync_Raw { get { return lazy_DatabaseSync_Raw.Value; } }
        public static Image DatabaseSync { get { return lazy_DatabaseSync.Value; } }
        public static Image DatabaseSync_Unscaled { get => lazy_DatabaseSync_Unscaled.Value; }
        public static Image DatabaseSync_Half { get => lazy_DatabaseSync_Half.Value; }
        public static Image DatabaseSync_OneAndAHalf { get => lazy_DatabaseSync_OneAndAHalf.Value; }
        public static Image DatabaseSync_Double { get => lazy_DatabaseSync_Double.Value; }
        /// <summary>
        /// Cases run Half, Normal, Unscaled, OneAndAHalf, Double. Their order has no effect on the
        /// result, since each label is a distinct enum constant and every branch returns at once.
        /// </summary>
        public static Image DatabaseSyncWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return DatabaseSync_Half;
                case IconSize.Normal: return DatabaseSync;
                case IconSize.Unscaled: return DatabaseSync_Unscaled;
                case IconSize.OneAndAHalf: return DatabaseSync_OneAndAHalf;
                case IconSize.Double: return DatabaseSync_Double;

                // Throwing here, rather than falling back to the normal size, makes an unsupported
                // value fail at the call instead of drawing a wrongly sized DatabaseSync icon.
                default: throw new System.NotSupportedException($"DatabaseSyncWithSize does not support size {iconSize}");
            }
        }
        /// <summary>
        /// This getter is separate from the sized ones, so the DatabaseSync size chosen through
        /// DatabaseSyncWithSize has no bearing on the image returned here.
        /// </summary>
        public static Image DatabaseSync_DarkModeAware { get { return lazy_DatabaseSync_DarkModeAware.Value; } }
        /// <summary>
        /// None of these getters checks for null, so if lazy_DataGrid_Raw.Value is null the caller
        /// receives null.
        /// </summary>
        public static Image DataGrid_Raw { get { return lazy_DataGrid_Raw.Value; } }
        public static Image DataGrid { get { return lazy_DataGrid.Value; } }
        public static Image DataGrid_Unscaled { get => lazy_DataGrid_Unscaled.Value; }
        public static Image DataGrid_Half { get => lazy_DataGrid_Half.Value; }
        public static Image DataGrid_OneAndAHalf { get => lazy_DataGrid_OneAndAHalf.Value; }
        public static Image DataGrid_Double { get => lazy_DataGrid_Double.Value; }
        /// <summary>
        /// Trace: IconSize.Unscaled matches the third case and returns DataGrid_Unscaled, which
        /// reads lazy_DataGrid_Unscaled.Value. IconSize.Normal instead returns DataGrid, which
        /// reads lazy_DataGrid.
        /// </summary>
        public static Image DataGridWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return DataGrid_Half;
                case IconSize.Normal: return DataGrid;
                case IconSize.Unscaled: return DataGrid_Unscaled;
                case IconSize.OneAndAHalf: return DataGrid_OneAndAHalf;
                case IconSize.Double: return DataGrid_Double;

                // The interpolated message formats iconSize by name for a defined member, and as
                // its number for an undefined value cast to IconSize.
                default: throw new System.NotSupportedException($"DataGridWithSize does not support size {iconSize}");
            }
        }
        public static Image DataGrid_DarkModeAware { get { return lazy_DataGrid_DarkModeAware.Value; } }
        /// <summary>
        /// Reading a DataView property does nothing in this class beyond reading the field's Value,
        /// so it can be read often, such as on every repaint, without extra work here.
        /// </summary>
        public static Image DataView_Raw { get { return lazy_DataView_Raw.Value; } }
        public static Image DataView { get { return lazy_DataView.Value; } }
        public static Image DataView_Unscaled { get => lazy_DataView_Unscaled.Value; }
        public static Image DataView_Half { get => lazy_DataView_Half.Value; }
        public static Image DataView_OneAndAHalf { get => lazy_DataView_OneAndAHalf.Value; }
        public static Image DataView_Double { get => lazy_DataView_Double.Value; }
        /// <summary>
        /// One stored IconSize setting can fetch the matching DataView image here, so the caller
        /// needs no branch of its own over sizes.
        /// </summary>
        public static Image DataViewWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return DataView_Half;
                case IconSize.Normal: return DataView;
                case IconSize.Unscaled: return DataView_Unscaled;
                case IconSize.OneAndAHalf: return DataView_OneAndAHalf;
                case IconSize.Double: return DataView_Double;

                default: throw new System.NotSupportedException($"DataViewWithSize does not support size {iconSize}");
            }
        }
        public static Image DataView_DarkModeAware { get { return lazy_DataView_DarkModeAware.Value; } }
        /// <summary>
        /// Each DataViewListen property reads exactly one field, so a property and its WithSize
        /// case cannot disagree: both reach lazy_DataViewListen_Double.Value for IconSize.Double.
        /// </summary>
        public static Image DataViewListen_Raw { get { return lazy_DataViewListen_Raw.Value; } }
        public static Image DataViewListen { get { return lazy_DataViewListen.Value; } }
        public static Image DataViewListen_Unscaled { get => lazy_DataViewListen_Unscaled.Value; }
        public static Image DataViewListen_Half { get => lazy_DataViewListen_Half.Value; }
        public static Image DataViewListen_OneAndAHalf { get => lazy_DataViewListen_OneAndAHalf.Value; }
        public static Image DataViewListen_Double { get => lazy_DataViewListen_Double.Value; }
        /// <summary>
        /// Every defined size leads to a distinct property, so two different IconSize values never
        /// return the same DataViewListen property.
        /// </summary>
        public static Image DataViewListenWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return DataViewListen_Half;
                case IconSize.Normal: return DataViewListen;
                case IconSize.Unscaled: return DataViewListen_Unscaled;
                case IconSize.OneAndAHalf: return DataViewListen_OneAndAHalf;
                case IconSize.Double: return DataViewListen_Double;

                default: throw new System.NotSupportedException($"DataViewListenWithSize does not support size {iconSize}");
            }
        }
        /// <summary>
        /// Reading this getter has no effect on any other DataViewListen property, so a caller can
        /// show both the dark-mode-aware and the sized forms at once.
        /// </summary>
        public static Image DataViewListen_DarkModeAware { get { return lazy_DataViewListen_DarkModeAware.Value; } }
        /// <summary>
        /// DataViewListenTarget names its own fields, so changing one of its images leaves
        /// DataViewListen and DataViewNoListen untouched.
        /// </summary>
        public static Image DataViewListenTarget_Raw { get { return lazy_DataViewListenTarget_Raw.Value; } }
        public static Image DataViewListenTarget { get { return lazy_DataViewListenTarget.Value; } }
        public static Image DataViewListenTarget_Unscaled { get => lazy_DataViewListenTarget_Unscaled.Value; }
        public static Image DataViewListenTarget_Half { get => lazy_DataViewListenTarget_Half.Value; }
        public static Image DataViewListenTarget_OneAndAHalf { get => lazy_DataViewListenTarget_OneAndAHalf.Value; }
        public static Image DataViewListenTarget_Double { get => lazy_DataViewListenTarget_Double.Value; }
        /// <summary>
        /// Example: IconSize.OneAndAHalf selects the fourth case and returns
        /// DataViewListenTarget_OneAndAHalf, which reads
        /// lazy_DataViewListenTarget_OneAndAHalf.Value.
        /// </summary>
        public static Image DataViewListenTargetWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return DataViewListenTarget_Half;
                case IconSize.Normal: return DataViewListenTarget;
                case IconSize.Unscaled: return DataViewListenTarget_Unscaled;
                case IconSize.OneAndAHalf: return DataViewListenTarget_OneAndAHalf;
                case IconSize.Double: return DataViewListenTarget_Double;

                // This exception is the only failure raised in the method itself. Any other error
                // comes from reading the chosen property's field.
                default: throw new System.NotSupportedException($"DataViewListenTargetWithSize does not support size {iconSize}");
            }
        }
        public static Image DataViewListenTarget_DarkModeAware { get { return lazy_DataViewListenTarget_DarkModeAware.Value; } }
        /// <summary>
        /// The property is static and needs no instance of Icons, so any code that can reach the
        /// class can read it.
        /// </summary>
        public static Image DataViewNoListen_Raw { get { return lazy_DataViewNoListen_Raw.Value; } }
        public static Image DataViewNoListen { get { return lazy_DataViewNoListen.Value; } }
        public static Image DataViewNoListen_Unscaled { get => lazy_DataViewNoListen_Unscaled.Value; }
        public static Image DataViewNoListen_Half { get => lazy_DataViewNoListen_Half.Value; }
        public static Image DataViewNoListen_OneAndAHalf { get => lazy_DataViewNoListen_OneAndAHalf.Value; }
        public static Image DataViewNoListen_Double { get => lazy_DataViewNoListen_Double.Value; }
        /// <summary>
        /// A caller that already knows the size at compile time can read DataViewNoListen_Half and
        /// the like directly. This method only matters when the size is held in a variable.
        /// </summary>
        public static Image DataViewNoListenWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return DataViewNoListen_Half;
                case IconSize.Normal: return DataViewNoListen;
                case IconSize.Unscaled: return DataViewNoListen_Unscaled;
                case IconSize.OneAndAHalf: return DataViewNoListen_OneAndAHalf;
                case IconSize.Double: return DataViewNoListen_Double;

                // The message names DataViewNoListenWithSize, so a log separates this failure from
                // the same failure in the other WithSize methods.
                default: throw new System.NotSupportedException($"DataViewNoListenWithSize does not support size {iconSize}");
            }
        }
        public static Image DataViewNoListen_DarkModeAware { get { return lazy_DataViewNoListen_DarkModeAware.Value; } }
        /// <summary>
        /// The raw DatePicker image reads its own field, so it is not the normal-size DatePicker
        /// below.
        /// </summary>
        public static Image DatePicker_Raw { get { return lazy_DatePicker_Raw.Value; } }
        public static Image DatePicker { get { return lazy_DatePicker.Value; } }
        public static Image DatePicker_Unscaled { get => lazy_DatePicker_Unscaled.Value; }
        public static Image DatePicker_Half { get => lazy_DatePicker_Half.Value; }
        public static Image DatePicker_OneAndAHalf { get => lazy_DatePicker_OneAndAHalf.Value; }
        public static Image DatePicker_Double { get => lazy_DatePicker_Double.Value; }
        /// <summary>
        /// Trace: IconSize.Double reaches the last case and returns DatePicker_Double. Any value
        /// not in the five cases goes to the default branch and throws.
        /// </summary>
        public static Image DatePickerWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return DatePicker_Half;
                case IconSize.Normal: return DatePicker;
                case IconSize.Unscaled: return DatePicker_Unscaled;
                case IconSize.OneAndAHalf: return DatePicker_OneAndAHalf;
                case IconSize.Double: return DatePicker_Double;

                default: throw new System.NotSupportedException($"DatePickerWithSize does not support size {iconSize}");
            }
        }
        public static Image DatePicker_DarkModeAware { get { return lazy_DatePicker_DarkModeAware.Value; } }
        /// <summary>
        /// The DebuggerAttribute properties depend only on their own fields, not on the
        /// DebuggerContinue ones that follow.
        /// </summary>
        public static Image DebuggerAttribute_Raw { get { return lazy_DebuggerAttribute_Raw.Value; } }
        public static Image DebuggerAttribute { get { return lazy_DebuggerAttribute.Value; } }
        public static Image DebuggerAttribute_Unscaled { get => lazy_DebuggerAttribute_Unscaled.Value; }
        public static Image DebuggerAttribute_Half { get => lazy_DebuggerAttribute_Half.Value; }
        public static Image DebuggerAttribute_OneAndAHalf { get => lazy_DebuggerAttribute_OneAndAHalf.Value; }
        public static Image DebuggerAttribute_Double { get => lazy_DebuggerAttribute_Double.Value; }
        /// <summary>
        /// Same contract as the other WithSize methods: one of five properties per defined size, an
        /// exception for everything else, and no caching in the method itself.
        /// </summary>
        public static Image DebuggerAttributeWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return DebuggerAttribute_Half;
                case IconSize.Normal: return DebuggerAttribute;
                case IconSize.Unscaled: return DebuggerAttribute_Unscaled;
                case IconSize.OneAndAHalf: return DebuggerAttribute_OneAndAHalf;
                case IconSize.Double: return DebuggerAttribute_Double;

                // NotSupportedException here means the caller passed a size this family lacks. It
                // is not an error from loading an image.
                default: throw new System.NotSupportedException($"DebuggerAttributeWithSize does not support size {iconSize}");
            }
        }
        public static Image DebuggerAttribute_DarkModeAware { get { return lazy_DebuggerAttribute_DarkModeAware.Value; } }
        /// <summary>
        /// DebuggerContinue and DebuggerContinueAll read separate fields, so changing one family's
        /// images does not change the other's.
        /// </summary>
        public static Image DebuggerContinue_Raw { get { return lazy_DebuggerContinue_Raw.Value; } }
        public static Image DebuggerContinue { get { return lazy_DebuggerContinue.Value; } }
        public static Image DebuggerContinue_Unscaled { get => lazy_DebuggerContinue_Unscaled.Value; }
        public static Image DebuggerContinue_Half { get => lazy_DebuggerContinue_Half.Value; }
        public static Image DebuggerContinue_OneAndAHalf { get => lazy_DebuggerContinue_OneAndAHalf.Value; }
        public static Image DebuggerContinue_Double { get => lazy_DebuggerContinue_Double.Value; }
        /// <summary>
        /// IconSize.Normal returns DebuggerContinue itself, the property without a size suffix, not
        /// a property named with Normal.
        /// </summary>
        public static Image DebuggerContinueWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return DebuggerContinue_Half;
                case IconSize.Normal: return DebuggerContinue;
                case IconSize.Unscaled: return DebuggerContinue_Unscaled;
                case IconSize.OneAndAHalf: return DebuggerContinue_OneAndAHalf;
                case IconSize.Double: return DebuggerContinue_Double;

                default: throw new System.NotSupportedException($"DebuggerContinueWithSize does not support size {iconSize}");
            }
        }
        public static Image DebuggerContinue_DarkModeAware { get { return lazy_DebuggerContinue_DarkModeAware.Value; } }
        /// <summary>
        /// Reading this raw image does not trigger the sized DebuggerContinueAll fields, since the
        /// getter touches only lazy_DebuggerContinueAll_Raw.
        /// </summary>
        public static Image DebuggerContinueAll_Raw { get { return lazy_DebuggerContinueAll_Raw.Value; } }
        public static Image DebuggerContinueAll { get { return lazy_DebuggerContinueAll.Value; } }
        public static Image DebuggerContinueAll_Unscaled { get => lazy_DebuggerContinueAll_Unscaled.Value; }
        public static Image DebuggerContinueAll_Half { get => lazy_DebuggerContinueAll_Half.Value; }
        public static Image DebuggerContinueAll_OneAndAHalf { get => lazy_DebuggerContinueAll_OneAndAHalf.Value; }
        public static Image DebuggerContinueAll_Double { get => lazy_DebuggerContinueAll_Double.Value; }
        /// <summary>
        /// IconSize.Half maps to DebuggerContinueAll_Half, and IconSize.Unscaled to
        /// DebuggerContinueAll_Unscaled. Neither falls back to the other.
        /// </summary>
        public static Image DebuggerContinueAllWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return DebuggerContinueAll_Half;
                case IconSize.Normal: return DebuggerContinueAll;
                case IconSize.Unscaled: return DebuggerContinueAll_Unscaled;
                case IconSize.OneAndAHalf: return DebuggerContinueAll_OneAndAHalf;
                case IconSize.Double: return DebuggerContinueAll_Double;

                default: throw new System.NotSupportedException($"DebuggerContinueAllWithSize does not support size {iconSize}");
            }
        }
        public static Image DebuggerContinueAll_DarkModeAware { get { return lazy_DebuggerContinueAll_DarkModeAware.Value; } }
        /// <summary>
        /// Decision starts a group of three families (Decision, DecisionMerge, DecisionObjectType).
        /// Each reads only its own lazy_ fields.
        /// </summary>
        public static Image Decision_Raw { get { return lazy_Decision_Raw.Value; } }
        public static Image Decision { get { return lazy_Decision.Value; } }
        public static Image Decision_Unscaled { get => lazy_Decision_Unscaled.Value; }
        public static Image Decision_Half { get => lazy_Decision_Half.Value; }
        public static Image Decision_OneAndAHalf { get => lazy_Decision_OneAndAHalf.Value; }
        public static Image Decision_Double { get => lazy_Decision_Double.Value; }
        /// <summary>
        /// A value from any defined IconSize member except the five cased here would still reach
        /// the default branch and throw.
        /// </summary>
        public static Image DecisionWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return Decision_Half;
                case IconSize.Normal: return Decision;
                case IconSize.Unscaled: return Decision_Unscaled;
                case IconSize.OneAndAHalf: return Decision_OneAndAHalf;
                case IconSize.Double: return Decision_Double;

                default: throw new System.NotSupportedException($"DecisionWithSize does not support size {iconSize}");
            }
        }
        public static Image Decision_DarkModeAware { get { return lazy_Decision_DarkModeAware.Value; } }
        /// <summary>
        /// Like every getter here, this one returns the field's Value unchanged, so the caller gets
        /// that Image object, not a new one made here.
        /// </summary>
        public static Image DecisionMerge_Raw { get { return lazy_DecisionMerge_Raw.Value; } }
        public static Image DecisionMerge { get { return lazy_DecisionMerge.Value; } }
        public static Image DecisionMerge_Unscaled { get => lazy_DecisionMerge_Unscaled.Value; }
        public static Image DecisionMerge_Half { get => lazy_DecisionMerge_Half.Value; }
        public static Image DecisionMerge_OneAndAHalf { get => lazy_DecisionMerge_OneAndAHalf.Value; }
        public static Image DecisionMerge_Double { get => lazy_DecisionMerge_Double.Value; }
        /// <summary>
        /// Example: IconSize.Half returns DecisionMerge_Half, and IconSize.Double returns
        /// DecisionMerge_Double. Each reads its own lazy_DecisionMerge_ field.
        /// </summary>
        public static Image DecisionMergeWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return DecisionMerge_Half;
                case IconSize.Normal: return DecisionMerge;
                case IconSize.Unscaled: return DecisionMerge_Unscaled;
                case IconSize.OneAndAHalf: return DecisionMerge_OneAndAHalf;
                case IconSize.Double: return DecisionMerge_Double;

                default: throw new System.NotSupportedException($"DecisionMergeWithSize does not support size {iconSize}");
            }
        }
        public static Image DecisionMerge_DarkModeAware { get { return lazy_DecisionMerge_DarkModeAware.Value; } }
        /// <summary>
        /// Callers that need a particular form, such as raw or dark-mode-aware, must read that
        /// property by name, because DecisionObjectTypeWithSize returns only the sized ones.
        /// </summary>
        public static Image DecisionObjectType_Raw { get { return lazy_DecisionObjectType_Raw.Value; } }
        public static Image DecisionObjectType { get { return lazy_DecisionObjectType.Value; } }
        public static Image DecisionObjectType_Unscaled { get => lazy_DecisionObjectType_Unscaled.Value; }
        public static Image DecisionObjectType_Half { get => lazy_DecisionObjectType_Half.Value; }
        public static Image DecisionObjectType_OneAndAHalf { get => lazy_DecisionObjectType_OneAndAHalf.Value; }
        public static Image DecisionObjectType_Double { get => lazy_DecisionObjectType_Double.Value; }
        /// <summary>
        /// The method name shows up in the exception message text, so renaming the method also
        /// changes what that message reads unless the string is updated too.
        /// </summary>
        public static Image DecisionObjectTypeWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return DecisionObjectType_Half;
                case IconSize.Normal: return DecisionObjectType;
                case IconSize.Unscaled: return DecisionObjectType_Unscaled;
                case IconSize.OneAndAHalf: return DecisionObjectType_OneAndAHalf;
                case IconSize.Double: return DecisionObjectType_Double;

                default: throw new System.NotSupportedException($"DecisionObjectTypeWithSize does not support size {iconSize}");
            }
        }
        public static Image DecisionObjectType_DarkModeAware { get { return lazy_DecisionObjectType_DarkModeAware.Value; } }
        /// <summary>
        /// DefaultAppIcon follows the same raw, normal, sized and dark-mode-aware pattern. Each
        /// form's image comes from its own field.
        /// </summary>
        public static Image DefaultAppIcon_Raw { get { return lazy_DefaultAppIcon_Raw.Value; } }
        public static Image DefaultAppIcon { get { return lazy_DefaultAppIcon.Value; } }
        public static Image DefaultAppIcon_Unscaled { get => lazy_DefaultAppIcon_Unscaled.Value; }
        public static Image DefaultAppIcon_Half { get => lazy_DefaultAppIcon_Half.Value; }
        public static Image DefaultAppIcon_OneAndAHalf { get => lazy_DefaultAppIcon_OneAndAHalf.Value; }
        public static Image DefaultAppIcon_Double { get => lazy_DefaultAppIcon_Double.Value; }
        /// <summary>
        /// IconSize.Unscaled returns DefaultAppIcon_Unscaled, which reads
        /// lazy_DefaultAppIcon_Unscaled.Value, not the normal DefaultAppIcon.
        /// </summary>
        public static Image DefaultAppIconWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return DefaultAppIcon_Half;
                case IconSize.Normal: return DefaultAppIcon;
                case IconSize.Unscaled: return DefaultAppIcon_Unscaled;
                case IconSize.OneAndAHalf: return DefaultAppIcon_OneAndAHalf;
                case IconSize.Double: return DefaultAppIcon_Double;

                default: throw new System.NotSupportedException($"DefaultAppIconWithSize does not support size {iconSize}");
            }
        }
        public static Image DefaultAppIcon_DarkModeAware { get { return lazy_DefaultAppIcon_DarkModeAware.Value; } }
        /// <summary>
        /// The getter holds no lock and adds no logic, so it is only as safe to call from several
        /// threads as lazy_DefaultUserAvatar_Raw.Value is.
        /// </summary>
        public static Image DefaultUserAvatar_Raw { get { return lazy_DefaultUserAvatar_Raw.Value; } }
        public static Image DefaultUserAvatar { get { return lazy_DefaultUserAvatar.Value; } }
        public static Image DefaultUserAvatar_Unscaled { get => lazy_DefaultUserAvatar_Unscaled.Value; }
        public static Image DefaultUserAvatar_Half { get => lazy_DefaultUserAvatar_Half.Value; }
        public static Image DefaultUserAvatar_OneAndAHalf { get => lazy_DefaultUserAvatar_OneAndAHalf.Value; }
        public static Image DefaultUserAvatar_Double { get => lazy_DefaultUserAvatar_Double.Value; }
        /// <summary>
        /// The switch depends only on its argument, so the same IconSize always picks the same
        /// DefaultUserAvatar property.
        /// </summary>
        public static Image DefaultUserAvatarWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return DefaultUserAvatar_Half;
                case IconSize.Normal: return DefaultUserAvatar;
                case IconSize.Unscaled: return DefaultUserAvatar_Unscaled;
                case IconSize.OneAndAHalf: return DefaultUserAvatar_OneAndAHalf;
                case IconSize.Double: return DefaultUserAvatar_Double;

                default: throw new System.NotSupportedException($"DefaultUserAvatarWithSize does not support size {iconSize}");
            }
        }
        public static Image DefaultUserAvatar_DarkModeAware { get { return lazy_DefaultUserAvatar_DarkModeAware.Value; } }
        /// <summary>
        /// Delete, DeletedSmall, DeleteRed and DeleteRight are four separate families, each with
        /// its own fields and its own WithSize method.
        /// </summary>
        public static Image Delete_Raw { get { return lazy_Delete_Raw.Value; } }
        public static Image Delete { get { return lazy_Delete.Value; } }
        public static Image Delete_Unscaled { get => lazy_Delete_Unscaled.Value; }
        public static Image Delete_Half { get => lazy_Delete_Half.Value; }
        public static Image Delete_OneAndAHalf { get => lazy_Delete_OneAndAHalf.Value; }
        public static Image Delete_Double { get => lazy_Delete_Double.Value; }
        /// <summary>
        /// Trace: IconSize.OneAndAHalf goes to Delete_OneAndAHalf; IconSize.Normal goes to Delete.
        /// </summary>
        public static Image DeleteWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return Delete_Half;
                case IconSize.Normal: return Delete;
                case IconSize.Unscaled: return Delete_Unscaled;
                case IconSize.OneAndAHalf: return Delete_OneAndAHalf;
                case IconSize.Double: return Delete_Double;

                default: throw new System.NotSupportedException($"DeleteWithSize does not support size {iconSize}");
            }
        }
        public static Image Delete_DarkModeAware { get { return lazy_Delete_DarkModeAware.Value; } }
        /// <summary>
        /// The DeletedSmall properties read separate fields from Delete, so they can serve a
        /// different image at each size.
        /// </summary>
        public static Image DeletedSmall_Raw { get { return lazy_DeletedSmall_Raw.Value; } }
        public static Image DeletedSmall { get { return lazy_DeletedSmall.Value; } }
        public static Image DeletedSmall_Unscaled { get => lazy_DeletedSmall_Unscaled.Value; }
        public static Image DeletedSmall_Half { get => lazy_DeletedSmall_Half.Value; }
        public static Image DeletedSmall_OneAndAHalf { get => lazy_DeletedSmall_OneAndAHalf.Value; }
        public static Image DeletedSmall_Double { get => lazy_DeletedSmall_Double.Value; }
        /// <summary>
        /// For IconSize.Double this returns DeletedSmall_Double. It does not scale DeletedSmall up,
        /// because each size is read from its own field.
        /// </summary>
        public static Image DeletedSmallWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return DeletedSmall_Half;
                case IconSize.Normal: return DeletedSmall;
                case IconSize.Unscaled: return DeletedSmall_Unscaled;
                case IconSize.OneAndAHalf: return DeletedSmall_OneAndAHalf;
                case IconSize.Double: return DeletedSmall_Double;

                default: throw new System.NotSupportedException($"DeletedSmallWithSize does not support size {iconSize}");
            }
        }
        public static Image DeletedSmall_DarkModeAware { get { return lazy_DeletedSmall_DarkModeAware.Value; } }
        /// <summary>
        /// DeleteRed_Raw is reachable only by name, since DeleteRedWithSize does not cover it.
        /// </summary>
        public static Image DeleteRed_Raw { get { return lazy_DeleteRed_Raw.Value; } }
        public static Image DeleteRed { get { return lazy_DeleteRed.Value; } }
        public static Image DeleteRed_Unscaled { get => lazy_DeleteRed_Unscaled.Value; }
        public static Image DeleteRed_Half { get => lazy_DeleteRed_Half.Value; }
        public static Image DeleteRed_OneAndAHalf { get => lazy_DeleteRed_OneAndAHalf.Value; }
        public static Image DeleteRed_Double { get => lazy_DeleteRed_Double.Value; }
        /// <summary>
        /// Each defined case returns at once, so no DeleteRed size falls through to the next label
        /// or to the default branch.
        /// </summary>
        public static Image DeleteRedWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return DeleteRed_Half;
                case IconSize.Normal: return DeleteRed;
                case IconSize.Unscaled: return DeleteRed_Unscaled;
                case IconSize.OneAndAHalf: return DeleteRed_OneAndAHalf;
                case IconSize.Double: return DeleteRed_Double;

                default: throw new System.NotSupportedException($"DeleteRedWithSize does not support size {iconSize}");
            }
        }
        public static Image DeleteRed_DarkModeAware { get { return lazy_DeleteRed_DarkModeAware.Value; } }
        /// <summary>
        /// The DeleteRight forms read the fields named lazy_DeleteRight_*. Changing how one is
        /// built means changing its field, not this getter.
        /// </summary>
        public static Image DeleteRight_Raw { get { return lazy_DeleteRight_Raw.Value; } }
        public static Image DeleteRight { get { return lazy_DeleteRight.Value; } }
        public static Image DeleteRight_Unscaled { get => lazy_DeleteRight_Unscaled.Value; }
        public static Image DeleteRight_Half { get => lazy_DeleteRight_Half.Value; }
        public static Image DeleteRight_OneAndAHalf { get => lazy_DeleteRight_OneAndAHalf.Value; }
        public static Image DeleteRight_Double { get => lazy_DeleteRight_Double.Value; }
        /// <summary>
        /// Example: IconSize.Half returns DeleteRight_Half, which reads
        /// lazy_DeleteRight_Half.Value. An IconSize with no case here throws below.
        /// </summary>
        public static Image DeleteRightWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return DeleteRight_Half;
                case IconSize.Normal: return DeleteRight;
                case IconSize.Unscaled: return DeleteRight_Unscaled;
                case IconSize.OneAndAHalf: return DeleteRight_OneAndAHalf;
                case IconSize.Double: return DeleteRight_Double;

                // As in every sibling method, the caller must catch this exception or pass only
                // the five cased sizes. No default image is returned.
                default: throw new System.NotSupportedException($"DeleteRightWithSize does not support size {iconSize}");
            }
        }
        /// <summary>
        /// Reading this getter does not call DeleteRightWithSize, so an unsupported IconSize
        /// elsewhere has no effect on it.
        /// </summary>
        public static Image DeleteRight_DarkModeAware { get { return lazy_DeleteRight_DarkModeAware.Value; } }
    }
}

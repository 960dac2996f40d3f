#pragma warning disable 1591

using System.Drawing;

namespace Zenranix.Modeler.Theming
{
    public partial class Icons
    {
        #region CheckBoxUnknown
        /// <summary>
        /// Returns whatever lazy_CheckBoxUnknown_OneAndAHalf.Value yields, with no check of its
        /// own, so a null value or an exception thrown while producing it reaches the caller
        /// unchanged.
        /// </summary>
        public static System.Drawing.Image CheckBoxUnknown_OneAndAHalf { get { return lazy_CheckBoxUnknown_OneAndAHalf.Value; } }

        /// <summary>
        /// This is the image CheckBoxUnknownWithSize hands back for IconSize.Double. Like every
        /// property here it has no setter, so the image can only change through the lazy_ field
        /// behind it.
        /// </summary>
        public static System.Drawing.Image CheckBoxUnknown_Double { get { return lazy_CheckBoxUnknown_Double.Value; } }

        /// <summary>
        /// Chooses one of five CheckBoxUnknown images by size. For example, IconSize.OneAndAHalf
        /// returns CheckBoxUnknown_OneAndAHalf, and IconSize.Normal returns the plain
        /// CheckBoxUnknown property rather than a suffixed one. The _Raw image is never chosen, and
        /// there is no fallback for other sizes.
        /// </summary>
        public static System.Drawing.Image CheckBoxUnknownWithSize (IconSize iconSize) {
            switch (iconSize) {
            case IconSize.Half: return CheckBoxUnknown_Half;
            case IconSize.Normal: return CheckBoxUnknown;
            case IconSize.NormalUnscaled: return CheckBoxUnknown_Unscaled;
            case IconSize.OneAndAHalf: return CheckBoxUnknown_OneAndAHalf;
            case IconSize.Double: return CheckBoxUnknown_Double;
            // Any IconSize value not matched above ends here. The {0} placeholder puts that value
            // into the message, so an unknown size shows up by enum name or number in the
            // NotSupportedException text.
            default: throw new System.NotSupportedException(string.Format("CheckBoxUnknownWithSize does not support size {0}", iconSize));
            }
        }
        #endregion
        #region CheckmarkFill
        /// <summary>
        /// No WithSize case returns a _Raw image, so callers get this variant only by reading the
        /// property directly.
        /// </summary>
        public static System.Drawing.Image CheckmarkFill_Raw { get { return lazy_CheckmarkFill_Raw.Value; } }

        /// <summary>
        /// Default-size image, returned by CheckmarkFillWithSize for IconSize.Normal. It stays a
        /// separate image from CheckmarkFill_Unscaled, because each reads its own lazy_ field.
        /// </summary>
        public static System.Drawing.Image CheckmarkFill { get { return lazy_CheckmarkFill.Value; } }

        public static System.Drawing.Image CheckmarkFill_Unscaled { get { return lazy_CheckmarkFill_Unscaled.Value; } }

        public static System.Drawing.Image CheckmarkFill_Half { get { return lazy_CheckmarkFill_Half.Value; } }

        public static System.Drawing.Image CheckmarkFill_OneAndAHalf { get { return lazy_CheckmarkFill_OneAndAHalf.Value; } }

        public static System.Drawing.Image CheckmarkFill_Double { get { return lazy_CheckmarkFill_Double.Value; } }

        /// <summary>
        /// Uses the same five-way dispatch as every WithSize method in this class. Each call reads
        /// the chosen property again, so the result is whatever that property's lazy_ field yields
        /// at that moment; the method itself stores nothing.
        /// </summary>
        public static System.Drawing.Image CheckmarkFillWithSize (IconSize iconSize) {
            switch (iconSize) {
            case IconSize.Half: return CheckmarkFill_Half;
            case IconSize.Normal: return CheckmarkFill;
            case IconSize.NormalUnscaled: return CheckmarkFill_Unscaled;
            case IconSize.OneAndAHalf: return CheckmarkFill_OneAndAHalf;
            case IconSize.Double: return CheckmarkFill_Double;
            // The message names this method, so a caller who sees the exception can tell which
            // icon family rejected the size.
            default: throw new System.NotSupportedException(string.Format("CheckmarkFillWithSize does not support size {0}", iconSize));
            }
        }
        #endregion
        #region CheckMedium
        /// <summary>
        /// Unprocessed CheckMedium image. Since it is public, code outside the WithSize path can
        /// use it directly.
        /// </summary>
        public static System.Drawing.Image CheckMedium_Raw { get { return lazy_CheckMedium_Raw.Value; } }

        public static System.Drawing.Image CheckMedium { get { return lazy_CheckMedium.Value; } }

        /// <summary>
        /// IconSize.NormalUnscaled maps to this property and not to CheckMedium, so Normal and
        /// NormalUnscaled can yield different images.
        /// </summary>
        public static System.Drawing.Image CheckMedium_Unscaled { get { return lazy_CheckMedium_Unscaled.Value; } }

        public static System.Drawing.Image CheckMedium_Half { get { return lazy_CheckMedium_Half.Value; } }

        public static System.Drawing.Image CheckMedium_OneAndAHalf { get { return lazy_CheckMedium_OneAndAHalf.Value; } }

        public static System.Drawing.Image CheckMedium_Double { get { return lazy_CheckMedium_Double.Value; } }

        /// <summary>
        /// IconSize.Half, for example, resolves through CheckMedium_Half to
        /// lazy_CheckMedium_Half.Value. Adding a new IconSize member means adding a case here and
        /// in every sibling method; otherwise that size throws.
        /// </summary>
        public static System.Drawing.Image CheckMediumWithSize (IconSize iconSize) {
            switch (iconSize) {
            case IconSize.Half: return CheckMedium_Half;
            case IconSize.Normal: return CheckMedium;
            case IconSize.NormalUnscaled: return CheckMedium_Unscaled;
            case IconSize.OneAndAHalf: return CheckMedium_OneAndAHalf;
            case IconSize.Double: return CheckMedium_Double;
            // A size without a case always throws rather than falling back to the Normal image, so
            // a caller must handle NotSupportedException or pass only the five listed sizes.
            default: throw new System.NotSupportedException(string.Format("CheckMediumWithSize does not support size {0}", iconSize));
            }
        }
        #endregion
        #region CheckOpenSmall
        /// <summary>
        /// Read-only static accessor shared by all callers, because it belongs to the class and not
        /// to an instance.
        /// </summary>
        public static System.Drawing.Image CheckOpenSmall_Raw { get { return lazy_CheckOpenSmall_Raw.Value; } }

        public static System.Drawing.Image CheckOpenSmall { get { return lazy_CheckOpenSmall.Value; } }

        public static System.Drawing.Image CheckOpenSmall_Unscaled { get { return lazy_CheckOpenSmall_Unscaled.Value; } }

        /// <summary>
        /// Half-size variant, reached through CheckOpenSmallWithSize when the argument is
        /// IconSize.Half.
        /// </summary>
        public static System.Drawing.Image CheckOpenSmall_Half { get { return lazy_CheckOpenSmall_Half.Value; } }

        public static System.Drawing.Image CheckOpenSmall_OneAndAHalf { get { return lazy_CheckOpenSmall_OneAndAHalf.Value; } }

        public static System.Drawing.Image CheckOpenSmall_Double { get { return lazy_CheckOpenSmall_Double.Value; } }

        /// <summary>
        /// Maps sizes to CheckOpenSmall variants. As a trace,
        /// CheckOpenSmallWithSize(IconSize.Double) goes through the Double case to
        /// CheckOpenSmall_Double, which returns lazy_CheckOpenSmall_Double.Value.
        /// </summary>
        public static System.Drawing.Image CheckOpenSmallWithSize (IconSize iconSize) {
            switch (iconSize) {
            case IconSize.Half: return CheckOpenSmall_Half;
            case IconSize.Normal: return CheckOpenSmall;
            case IconSize.NormalUnscaled: return CheckOpenSmall_Unscaled;
            case IconSize.OneAndAHalf: return CheckOpenSmall_OneAndAHalf;
            case IconSize.Double: return CheckOpenSmall_Double;
            // Reached for every size outside the five cases; the switch has no other exit, so
            // nothing falls through to a default image.
            default: throw new System.NotSupportedException(string.Format("CheckOpenSmallWithSize does not support size {0}", iconSize));
            }
        }
        #endregion

        #region CheckSmall
        /// <summary>
        /// Raw CheckSmall image. Reading it touches only lazy_CheckSmall_Raw and leaves the other
        /// CheckSmall fields alone.
        /// </summary>
        public static System.Drawing.Image CheckSmall_Raw { get { return lazy_CheckSmall_Raw.Value; } }

        public static System.Drawing.Image CheckSmall { get { return lazy_CheckSmall.Value; } }

        public static System.Drawing.Image CheckSmall_Unscaled { get { return lazy_CheckSmall_Unscaled.Value; } }

        public static System.Drawing.Image CheckSmall_Half { get { return lazy_CheckSmall_Half.Value; } }

        /// <summary>
        /// One-and-a-half variant, selected by CheckSmallWithSize for IconSize.OneAndAHalf.
        /// </summary>
        public static System.Drawing.Image CheckSmall_OneAndAHalf { get { return lazy_CheckSmall_OneAndAHalf.Value; } }

        public static System.Drawing.Image CheckSmall_Double { get { return lazy_CheckSmall_Double.Value; } }

        /// <summary>
        /// Each case returns at once, so the switch has no breaks. A case added later must also
        /// return or throw, or the C# compiler rejects the fall-through.
        /// </summary>
        public static System.Drawing.Image CheckSmallWithSize (IconSize iconSize) {
            switch (iconSize) {
            case IconSize.Half: return CheckSmall_Half;
            case IconSize.Normal: return CheckSmall;
            case IconSize.NormalUnscaled: return CheckSmall_Unscaled;
            case IconSize.OneAndAHalf: return CheckSmall_OneAndAHalf;
            case IconSize.Double: return CheckSmall_Double;
            // The exception text uses string.Format with the size as its only argument, so only
            // the method name and the offending value appear in it.
            default: throw new System.NotSupportedException(string.Format("CheckSmallWithSize does not support size {0}", iconSize));
            }
        }
        #endregion
        #region Clear
        /// <summary>
        /// Unprocessed Clear image, outside ClearWithSize; every other Clear property is reachable
        /// through that method.
        /// </summary>
        public static System.Drawing.Image Clear_Raw { get { return lazy_Clear_Raw.Value; } }

        /// <summary>
        /// Default Clear image and the Normal target of ClearWithSize. The getter adds nothing
        /// beyond reading lazy_Clear.Value.
        /// </summary>
        public static System.Drawing.Image Clear { get { return lazy_Clear.Value; } }

        public static System.Drawing.Image Clear_Unscaled { get { return lazy_Clear_Unscaled.Value; } }

        public static System.Drawing.Image Clear_Half { get { return lazy_Clear_Half.Value; } }

        public static System.Drawing.Image Clear_OneAndAHalf { get { return lazy_Clear_OneAndAHalf.Value; } }

        public static System.Drawing.Image Clear_Double { get { return lazy_Clear_Double.Value; } }

        /// <summary>
        /// Returns the Clear variant for the given size. For example, IconSize.Normal goes to Clear
        /// and IconSize.NormalUnscaled goes to Clear_Unscaled, so the two requests can yield
        /// different images.
        /// </summary>
        public static System.Drawing.Image ClearWithSize (IconSize iconSize) {
            switch (iconSize) {
            case IconSize.Half: return Clear_Half;
            case IconSize.Normal: return Clear;
            case IconSize.NormalUnscaled: return Clear_Unscaled;
            case IconSize.OneAndAHalf: return Clear_OneAndAHalf;
            case IconSize.Double: return Clear_Double;
            // Throws NotSupportedException for any size outside the five cases, so every caller
            // that passes a computed size needs to keep it within those cases.
            default: throw new System.NotSupportedException(string.Format("ClearWithSize does not support size {0}", iconSize));
            }
        }
        #endregion
        #region Close
        /// <summary>
        /// Raw Close image, not selectable by CloseWithSize.
        /// </summary>
        public static System.Drawing.Image Close_Raw { get { return lazy_Close_Raw.Value; } }

        /// <summary>
        /// Normal-size Close image. Close, CloseDisabled, CloseHover and CloseSelected are separate
        /// regions with separate fields, so a caller that wants a state-specific image must pick
        /// the matching family.
        /// </summary>
        public static System.Drawing.Image Close { get { return lazy_Close.Value; } }

        public static System.Drawing.Image Close_Unscaled { get { return lazy_Close_Unscaled.Value; } }

        public static System.Drawing.Image Close_Half { get { return lazy_Close_Half.Value; } }

        public static System.Drawing.Image Close_OneAndAHalf { get { return lazy_Close_OneAndAHalf.Value; } }

        public static System.Drawing.Image Close_Double { get { return lazy_Close_Double.Value; } }

        /// <summary>
        /// Picks among the five sized Close images. CloseWithSize(IconSize.Half) returns
        /// Close_Half, which in turn returns lazy_Close_Half.Value.
        /// </summary>
        public static System.Drawing.Image CloseWithSize (IconSize iconSize) {
            switch (iconSize) {
            case IconSize.Half: return Close_Half;
            case IconSize.Normal: return Close;
            case IconSize.NormalUnscaled: return Close_Unscaled;
            case IconSize.OneAndAHalf: return Close_OneAndAHalf;
            case IconSize.Double: return Close_Double;
            // Unknown sizes stop here; the message starts with CloseWithSize, which tells this
            // method apart from its Disabled, Hover and Selected siblings.
            default: throw new System.NotSupportedException(string.Format("CloseWithSize does not support size {0}", iconSize));
            }
        }
        #endregion
        #region CloseDisabled
        /// <summary>
        /// Raw variant of the disabled Close icon. It reads lazy_CloseDisabled_Raw and nothing from
        /// the Close region.
        /// </summary>
        public static System.Drawing.Image CloseDisabled_Raw { get { return lazy_CloseDisabled_Raw.Value; } }

        public static System.Drawing.Image CloseDisabled { get { return lazy_CloseDisabled.Value; } }

        public static System.Drawing.Image CloseDisabled_Unscaled { get { return lazy_CloseDisabled_Unscaled.Value; } }

        public static System.Drawing.Image CloseDisabled_Half { get { return lazy_CloseDisabled_Half.Value; } }

        public static System.Drawing.Image CloseDisabled_OneAndAHalf { get { return lazy_CloseDisabled_OneAndAHalf.Value; } }

        public static System.Drawing.Image CloseDisabled_Double { get { return lazy_CloseDisabled_Double.Value; } }

        /// <summary>
        /// Chooses the CloseDisabled image for a size. It never falls back to a plain Close image:
        /// IconSize.Double yields CloseDisabled_Double or, through the switch's default, an
        /// exception.
        /// </summary>
        public static System.Drawing.Image CloseDisabledWithSize (IconSize iconSize) {
            switch (iconSize) {
            case IconSize.Half: return CloseDisabled_Half;
            case IconSize.Normal: return CloseDisabled;
            case IconSize.NormalUnscaled: return CloseDisabled_Unscaled;
            case IconSize.OneAndAHalf: return CloseDisabled_OneAndAHalf;
            case IconSize.Double: return CloseDisabled_Double;
            // The same size rule holds here as in every WithSize method: only the five listed
            // values return an image.
            default: throw new System.NotSupportedException(string.Format("CloseDisabledWithSize does not support size {0}", iconSize));
            }
        }
        #endregion
        #region CloseFormAction
        /// <summary>
        /// Raw image for the CloseFormAction icon, available only by direct access.
        /// </summary>
        public static System.Drawing.Image CloseFormAction_Raw { get { return lazy_CloseFormAction_Raw.Value; } }

        /// <summary>
        /// Default-size CloseFormAction image, returned for IconSize.Normal.
        /// </summary>
        public static System.Drawing.Image CloseFormAction { get { return lazy_CloseFormAction.Value; } }

        public static System.Drawing.Image CloseFormAction_Unscaled { get { return lazy_CloseFormAction_Unscaled.Value; } }

        public static System.Drawing.Image CloseFormAction_Half { get { return lazy_CloseFormAction_Half.Value; } }

        public static System.Drawing.Image CloseFormAction_OneAndAHalf { get { return lazy_CloseFormAction_OneAndAHalf.Value; } }

        public static System.Drawing.Image CloseFormAction_Double { get { return lazy_CloseFormAction_Double.Value; } }

        /// <summary>
        /// Maps IconSize onto CloseFormAction variants. IconSize.OneAndAHalf, for example, returns
        /// CloseFormAction_OneAndAHalf.
        /// </summary>
        public static System.Drawing.Image CloseFormActionWithSize (IconSize iconSize) {
            switch (iconSize) {
            case IconSize.Half: return CloseFormAction_Half;
            case IconSize.Normal: return CloseFormAction;
            case IconSize.NormalUnscaled: return CloseFormAction_Unscaled;
            case IconSize.OneAndAHalf: return CloseFormAction_OneAndAHalf;
            case IconSize.Double: return CloseFormAction_Double;
            // Sizes outside the switch raise NotSupportedException with this method's name in the
            // text.
            default: throw new System.NotSupportedException(string.Format("CloseFormActionWithSize does not support size {0}", iconSize));
            }
        }
        #endregion
        #region CloseHover
        /// <summary>
        /// Raw CloseHover image. It is independent of the Close and CloseSelected fields, since
        /// each getter reads only its own field.
        /// </summary>
        public static System.Drawing.Image CloseHover_Raw { get { return lazy_CloseHover_Raw.Value; } }

        public static System.Drawing.Image CloseHover { get { return lazy_CloseHover.Value; } }

        public static System.Drawing.Image CloseHover_Unscaled { get { return lazy_CloseHover_Unscaled.Value; } }

        public static System.Drawing.Image CloseHover_Half { get { return lazy_CloseHover_Half.Value; } }

        public static System.Drawing.Image CloseHover_OneAndAHalf { get { return lazy_CloseHover_OneAndAHalf.Value; } }

        public static System.Drawing.Image CloseHover_Double { get { return lazy_CloseHover_Double.Value; } }

        /// <summary>
        /// Returns the CloseHover variant for a size. Each case is a direct property read, so the
        /// cost of a call is that of the chosen lazy_ field's Value.
        /// </summary>
        public static System.Drawing.Image CloseHoverWithSize (IconSize iconSize) {
            switch (iconSize) {
            case IconSize.Half: return CloseHover_Half;
            case IconSize.Normal: return CloseHover;
            case IconSize.NormalUnscaled: return CloseHover_Unscaled;
            case IconSize.OneAndAHalf: return CloseHover_OneAndAHalf;
            case IconSize.Double: return CloseHover_Double;
            // No hover image is returned for an unsupported size; the call throws instead.
            default: throw new System.NotSupportedException(string.Format("CloseHoverWithSize does not support size {0}", iconSize));
            }
        }
        #endregion
        #region CloseSelected
        /// <summary>
        /// Raw CloseSelected image, outside the reach of CloseSelectedWithSize.
        /// </summary>
        public static System.Drawing.Image CloseSelected_Raw { get { return lazy_CloseSelected_Raw.Value; } }

        public static System.Drawing.Image CloseSelected { get { return lazy_CloseSelected.Value; } }

        public static System.Drawing.Image CloseSelected_Unscaled { get { return lazy_CloseSelected_Unscaled.Value; } }

        public static System.Drawing.Image CloseSelected_Half { get { return lazy_CloseSelected_Half.Value; } }

        public static System.Drawing.Image CloseSelected_OneAndAHalf { get { return lazy_CloseSelected_OneAndAHalf.Value; } }

        public static System.Drawing.Image CloseSelected_Double { get { return lazy_CloseSelected_Double.Value; } }

        /// <summary>
        /// Dispatch for the selected Close icon. IconSize.NormalUnscaled, for example, returns
        /// CloseSelected_Unscaled.
        /// </summary>
        public static System.Drawing.Image CloseSelectedWithSize (IconSize iconSize) {
            switch (iconSize) {
            case IconSize.Half: return CloseSelected_Half;
            case IconSize.Normal: return CloseSelected;
            case IconSize.NormalUnscaled: return CloseSelected_Unscaled;
            case IconSize.OneAndAHalf: return CloseSelected_OneAndAHalf;
            case IconSize.Double: return CloseSelected_Double;
            // Sizes without a case end here with an exception that names CloseSelectedWithSize.
            default: throw new System.NotSupportedException(string.Format("CloseSelectedWithSize does not support size {0}", iconSize));
            }
        }
        #endregion
        #region CloudRunSolid
        /// <summary>
        /// Raw CloudRunSolid image, read from lazy_CloudRunSolid_Raw.
        /// </summary>
        public static System.Drawing.Image CloudRunSolid_Raw { get { return lazy_CloudRunSolid_Raw.Value; } }

        /// <summary>
        /// Default CloudRunSolid image, the Normal target of CloudRunSolidWithSize.
        /// </summary>
        public static System.Drawing.Image CloudRunSolid { get { return lazy_CloudRunSolid.Value; } }

        public static System.Drawing.Image CloudRunSolid_Unscaled { get { return lazy_CloudRunSolid_Unscaled.Value; } }

        public static System.Drawing.Image CloudRunSolid_Half { get { return lazy_CloudRunSolid_Half.Value; } }

        public static System.Drawing.Image CloudRunSolid_OneAndAHalf { get { return lazy_CloudRunSolid_OneAndAHalf.Value; } }

        public static System.Drawing.Image CloudRunSolid_Double { get { return lazy_CloudRunSolid_Double.Value; } }

        /// <summary>
        /// Same mapping as the other icon families. CloudRunSolidWithSize(IconSize.Double) returns
        /// CloudRunSolid_Double.
        /// </summary>
        public static System.Drawing.Image CloudRunSolidWithSize (IconSize iconSize) {
            switch (iconSize) {
            case IconSize.Half: return CloudRunSolid_Half;
            case IconSize.Normal: return CloudRunSolid;
            case IconSize.NormalUnscaled: return CloudRunSolid_Unscaled;
            case IconSize.OneAndAHalf: return CloudRunSolid_OneAndAHalf;
            case IconSize.Double: return CloudRunSolid_Double;
            // An unmatched size throws, so no image is returned for it.
            default: throw new System.NotSupportedException(string.Format("CloudRunSolidWithSize does not support size {0}", iconSize));
            }
        }
        #endregion
        #region Collapse
        /// <summary>
        /// Raw Collapse image. Collapse, CollapseAll and Collapsed each have their own fields and
        /// accessors, so changing one family leaves the others untouched.
        /// </summary>
        public static System.Drawing.Image Collapse_Raw { get { return lazy_Collapse_Raw.Value; } }

        public static System.Drawing.Image Collapse { get { return lazy_Collapse.Value; } }

        public static System.Drawing.Image Collapse_Unscaled { get { return lazy_Collapse_Unscaled.Value; } }

        public static System.Drawing.Image Collapse_Half { get { return lazy_Collapse_Half.Value; } }

        public static System.Drawing.Image Collapse_OneAndAHalf { get { return lazy_Collapse_OneAndAHalf.Value; } }

        public static System.Drawing.Image Collapse_Double { get { return lazy_Collapse_Double.Value; } }

        /// <summary>
        /// Returns the Collapse variant for a size; IconSize.Half returns Collapse_Half.
        /// </summary>
        public static System.Drawing.Image CollapseWithSize (IconSize iconSize) {
            switch (iconSize) {
            case IconSize.Half: return Collapse_Half;
            case IconSize.Normal: return Collapse;
            case IconSize.NormalUnscaled: return Collapse_Unscaled;
            case IconSize.OneAndAHalf: return Collapse_OneAndAHalf;
            case IconSize.Double: return Collapse_Double;
            // Every path through the switch either returns or ends here, so the method never
            // returns null on its own account; a null can only come from a property's lazy_ field.
            default: throw new System.NotSupportedException(string.Format("CollapseWithSize does not support size {0}", iconSize));
            }
        }
        #endregion
        #region CollapseAll
        /// <summary>
        /// Raw CollapseAll image, reachable only through this property.
        /// </summary>
        public static System.Drawing.Image CollapseAll_Raw { get { return lazy_CollapseAll_Raw.Value; } }

        public static System.Drawing.Image CollapseAll { get { return lazy_CollapseAll.Value; } }

        public static System.Drawing.Image CollapseAll_Unscaled { get { return lazy_CollapseAll_Unscaled.Value; } }

        public static System.Drawing.Image CollapseAll_Half { get { return lazy_CollapseAll_Half.Value; } }

        public static System.Drawing.Image CollapseAll_OneAndAHalf { get { return lazy_CollapseAll_OneAndAHalf.Value; } }

        public static System.Drawing.Image CollapseAll_Double { get { return lazy_CollapseAll_Double.Value; } }

        /// <summary>
        /// Picks the CollapseAll variant. IconSize.Normal maps to CollapseAll itself, not to
        /// CollapseAll_Unscaled.
        /// </summary>
        public static System.Drawing.Image CollapseAllWithSize (IconSize iconSize) {
            switch (iconSize) {
            case IconSize.Half: return CollapseAll_Half;
            case IconSize.Normal: return CollapseAll;
            case IconSize.NormalUnscaled: return CollapseAll_Unscaled;
            case IconSize.OneAndAHalf: return CollapseAll_OneAndAHalf;
            case IconSize.Double: return CollapseAll_Double;
            // Throws for sizes outside the five handled cases.
            default: throw new System.NotSupportedException(string.Format("CollapseAllWithSize does not support size {0}", iconSize));
            }
        }
        #endregion
        #region Collapsed
        /// <summary>
        /// Raw Collapsed image, separate from the Collapse region's lazy_Collapse_Raw.
        /// </summary>
        public static System.Drawing.Image Collapsed_Raw { get { return lazy_Collapsed_Raw.Value; } }

        public static System.Drawing.Image Collapsed { get { return lazy_Collapsed.Value; } }

        public static System.Drawing.Image Collapsed_Unscaled { get { return lazy_Collapsed_Unscaled.Value; } }

        public static System.Drawing.Image Collapsed_Half { get { return lazy_Collapsed_Half.Value; } }

        public static System.Drawing.Image Collapsed_OneAndAHalf { get { return lazy_Collapsed_OneAndAHalf.Value; } }

        public static System.Drawing.Image Collapsed_Double { get { return lazy_Collapsed_Double.Value; } }

        /// <summary>
        /// Dispatch for the Collapsed icon. For example, IconSize.OneAndAHalf returns
        /// Collapsed_OneAndAHalf.
        /// </summary>
        public static System.Drawing.Image CollapsedWithSize (IconSize iconSize) {
            switch (iconSize) {
            case IconSize.Half: return Collapsed_Half;
            case IconSize.Normal: return Collapsed;
            case IconSize.NormalUnscaled: return Collapsed_Unscaled;
            case IconSize.OneAndAHalf: return Collapsed_OneAndAHalf;
            case IconSize.Double: return Collapsed_Double;
            // An unsupported size raises NotSupportedException whose message names
            // CollapsedWithSize.
            default: throw new System.NotSupportedException(string.Format("CollapsedWithSize does not support size {0}", iconSize));
            }
        }
        #endregion
        #region Column
        /// <summary>
        /// Raw Column image. Column and Columns are distinct regions, so Column_Raw and Columns_Raw
        /// read different fields.
        /// </summary>
        public static System.Drawing.Image Column_Raw { get { return lazy_Column_Raw.Value; } }

        public static System.Drawing.Image Column { get { return lazy_Column.Value; } }

        public static System.Drawing.Image Column_Unscaled { get { return lazy_Column_Unscaled.Value; } }

        public static System.Drawing.Image Column_Half { get { return lazy_Column_Half.Value; } }

        public static System.Drawing.Image Column_OneAndAHalf { get { return lazy_Column_OneAndAHalf.Value; } }

        public static System.Drawing.Image Column_Double { get { return lazy_Column_Double.Value; } }

        /// <summary>
        /// Maps sizes to Column variants; IconSize.Double returns Column_Double.
        /// </summary>
        public static System.Drawing.Image ColumnWithSize (IconSize iconSize) {
            switch (iconSize) {
            case IconSize.Half: return Column_Half;
            case IconSize.Normal: return Column;
            case IconSize.NormalUnscaled: return Column_Unscaled;
            case IconSize.OneAndAHalf: return Column_OneAndAHalf;
            case IconSize.Double: return Column_Double;
            // Sizes with no matching case throw here.
            default: throw new System.NotSupportedException(string.Format("ColumnWithSize does not support size {0}", iconSize));
            }
        }
        #endregion
        #region Columns
        /// <summary>
        /// Raw Columns image, not selectable by size.
        /// </summary>
        public static System.Drawing.Image Columns_Raw { get { return lazy_Columns_Raw.Value; } }

        public static System.Drawing.Image Columns { get { return lazy_Columns.Value; } }

        public static System.Drawing.Image Columns_Unscaled { get { return lazy_Columns_Unscaled.Value; } }

        public static System.Drawing.Image Columns_Half { get { return lazy_Columns_Half.Value; } }

        public static System.Drawing.Image Columns_OneAndAHalf { get { return lazy_Columns_OneAndAHalf.Value; } }

        public static System.Drawing.Image Columns_Double { get { return lazy_Columns_Double.Value; } }

        /// <summary>
        /// Returns the Columns variant for a size. IconSize.NormalUnscaled gives Columns_Unscaled.
        /// </summary>
        public static System.Drawing.Image ColumnsWithSize (IconSize iconSize) {
            switch (iconSize) {
            case IconSize.Half: return Columns_Half;
            case IconSize.Normal: return Columns;
            case IconSize.NormalUnscaled: return Columns_Unscaled;
            case IconSize.OneAndAHalf: return Columns_OneAndAHalf;
            case IconSize.Double: return Columns_Double;
            // No fallback: an unmatched size ends the call with an exception.
            default: throw new System.NotSupportedException(string.Format("ColumnsWithSize does not support size {0}", iconSize));
            }
        }
        #endregion
        #region ConditionalBreakpoint
        /// <summary>
        /// Raw ConditionalBreakpoint image, read directly from its lazy_ field.
        /// </summary>
        public static System.Drawing.Image ConditionalBreakpoint_Raw { get { return lazy_ConditionalBreakpoint_Raw.Value; } }

        public static System.Drawing.Image ConditionalBreakpoint { get { return lazy_ConditionalBreakpoint.Value; } }

        public static System.Drawing.Image ConditionalBreakpoint_Unscaled { get { return lazy_ConditionalBreakpoint_Unscaled.Value; } }

        public static System.Drawing.Image ConditionalBreakpoint_Half { get { return lazy_ConditionalBreakpoint_Half.Value; } }

        public static System.Drawing.Image ConditionalBreakpoint_OneAndAHalf { get { return lazy_ConditionalBreakpoint_OneAndAHalf.Value; } }

        public static System.Drawing.Image ConditionalBreakpoint_Double { get { return lazy_ConditionalBreakpoint_Double.Value; } }

        /// <summary>
        /// Chooses among the five sized ConditionalBreakpoint images. For example, IconSize.Half
        /// returns ConditionalBreakpoint_Half.
        /// </summary>
        public static System.Drawing.Image ConditionalBreakpointWithSize (IconSize iconSize) {
            switch (iconSize) {
            case IconSize.Half: return ConditionalBreakpoint_Half;
            case IconSize.Normal: return ConditionalBreakpoint;
            case IconSize.NormalUnscaled: return ConditionalBreakpoint_Unscaled;
            case IconSize.OneAndAHalf: return ConditionalBreakpoint_OneAndAHalf;
            case IconSize.Double: return ConditionalBreakpoint_Double;
            // The exception message embeds both the method name and the rejected size.
            default: throw new System.NotSupportedException(string.Format("ConditionalBreakpointWithSize does not support size {0}", iconSize));
            }
        }
        #endregion
        #region ConditionalFormatting
        /// <summary>
        /// Raw ConditionalFormatting image, outside ConditionalFormattingWithSize.
        /// </summary>
        public static System.Drawing.Image ConditionalFormatting_Raw { get { return lazy_ConditionalFormatting_Raw.Value; } }

        public static System.Drawing.Image ConditionalFormatting { get { return lazy_ConditionalFormatting.Value; } }

        public static System.Drawing.Image ConditionalFormatting_Unscaled { get { return lazy_ConditionalFormatting_Unscaled.Value; } }

        public static System.Drawing.Image ConditionalFormatting_Half { get { return lazy_ConditionalFormatting_Half.Value; } }

        public static System.Drawing.Image ConditionalFormatting_OneAndAHalf { get { return lazy_ConditionalFormatting_OneAndAHalf.Value; } }

        public static System.Drawing.Image ConditionalFormatting_Double { get { return lazy_ConditionalFormatting_Double.Value; } }

        /// <summary>
        /// Dispatch for the ConditionalFormatting icon; IconSize.Normal returns
        /// ConditionalFormatting.
        /// </summary>
        public static System.Drawing.Image ConditionalFormattingWithSize (IconSize iconSize) {
            switch (iconSize) {
            case IconSize.Half: return ConditionalFormatting_Half;
            case IconSize.Normal: return ConditionalFormatting;
            case IconSize.NormalUnscaled: return ConditionalFormatting_Unscaled;
            case IconSize.OneAndAHalf: return ConditionalFormatting_OneAndAHalf;
            case IconSize.Double: return ConditionalFormatting_Double;
            // Throws NotSupportedException for any size outside the five cases.
            default: throw new System.NotSupportedException(string.Format("ConditionalFormattingWithSize does not support size {0}", iconSize));
            }
        }
        #endregion
        #region ConditionalVisibility
        /// <summary>
        /// Raw ConditionalVisibility image.
        /// </summary>
        public static System.Drawing.Image ConditionalVisibility_Raw { get { return lazy_ConditionalVisibility_Raw.Value; } }

        public static System.Drawing.Image ConditionalVisibility { get { return lazy_ConditionalVisibility.Value; } }

        public static System.Drawing.Image ConditionalVisibility_Unscaled { get { return lazy_ConditionalVisibility_Unscaled.Value; } }

        public static System.Drawing.Image ConditionalVisibility_Half { get { return lazy_ConditionalVisibility_Half.Value; } }

        public static System.Drawing.Image ConditionalVisibility_OneAndAHalf { get { return lazy_ConditionalVisibility_OneAndAHalf.Value; } }

        public static System.Drawing.Image ConditionalVisibility_Double { get { return lazy_ConditionalVisibility_Double.Value; } }

        /// <summary>
        /// Returns a ConditionalVisibility variant by size. IconSize.OneAndAHalf maps to
        /// ConditionalVisibility_OneAndAHalf.
        /// </summary>
        public static System.Drawing.Image ConditionalVisibilityWithSize (IconSize iconSize) {
            switch (iconSize) {
            case IconSize.Half: return ConditionalVisibility_Half;
            case IconSize.Normal: return ConditionalVisibility;
            case IconSize.NormalUnscaled: return ConditionalVisibility_Unscaled;
            case IconSize.OneAndAHalf: return ConditionalVisibility_OneAndAHalf;
            case IconSize.Double: return ConditionalVisibility_Double;
            // An unsupported size ends here instead of returning an image.
            default: throw new System.NotSupportedException(string.Format("ConditionalVisibilityWithSize does not support size {0}", iconSize));
            }
        }
        #endregion
        #region ConflictedSmall
        /// <summary>
        /// Raw ConflictedSmall image, separate from the ConflictOverlay region's fields.
        /// </summary>
        public static System.Drawing.Image ConflictedSmall_Raw { get { return lazy_ConflictedSmall_Raw.Value; } }

        public static System.Drawing.Image ConflictedSmall { get { return lazy_ConflictedSmall.Value; } }

        public static System.Drawing.Image ConflictedSmall_Unscaled { get { return lazy_ConflictedSmall_Unscaled.Value; } }

        public static System.Drawing.Image ConflictedSmall_Half { get { return lazy_ConflictedSmall_Half.Value; } }

        public static System.Drawing.Image ConflictedSmall_OneAndAHalf { get { return lazy_ConflictedSmall_OneAndAHalf.Value; } }

        public static System.Drawing.Image ConflictedSmall_Double { get { return lazy_ConflictedSmall_Double.Value; } }

        /// <summary>
        /// Maps sizes to ConflictedSmall variants; IconSize.Double yields ConflictedSmall_Double.
        /// </summary>
        public static System.Drawing.Image ConflictedSmallWithSize (IconSize iconSize) {
            switch (iconSize) {
            case IconSize.Half: return ConflictedSmall_Half;
            case IconSize.Normal: return ConflictedSmall;
            case IconSize.NormalUnscaled: return ConflictedSmall_Unscaled;
            case IconSize.OneAndAHalf: return ConflictedSmall_OneAndAHalf;
            case IconSize.Double: return ConflictedSmall_Double;
            // Unmatched sizes throw with ConflictedSmallWithSize named in the text.
            default: throw new System.NotSupportedException(string.Format("ConflictedSmallWithSize does not support size {0}", iconSize));
            }
        }
        #endregion
        #region ConflictOverlay
        /// <summary>
        /// Raw ConflictOverlay image, available only by direct read.
        /// </summary>
        public static System.Drawing.Image ConflictOverlay_Raw { get { return lazy_ConflictOverlay_Raw.Value; } }

        public static System.Drawing.Image ConflictOverlay { get { return lazy_ConflictOverlay.Value; } }

        public static System.Drawing.Image ConflictOverlay_Unscaled { get { return lazy_ConflictOverlay_Unscaled.Value; } }

        public static System.Drawing.Image ConflictOverlay_Half { get { return lazy_ConflictOverlay_Half.Value; } }

        public static System.Drawing.Image ConflictOverlay_OneAndAHalf { get { return lazy_ConflictOverlay_OneAndAHalf.Value; } }

        public static System.Drawing.Image ConflictOverlay_Double { get { return lazy_ConflictOverlay_Double.Value; } }

        /// <summary>
        /// Chooses the ConflictOverlay variant. IconSize.NormalUnscaled returns
        /// ConflictOverlay_Unscaled.
        /// </summary>
        public static System.Drawing.Image ConflictOverlayWithSize (IconSize iconSize) {
            switch (iconSize) {
            case IconSize.Half: return ConflictOverlay_Half;
            case IconSize.Normal: return ConflictOverlay;
            case IconSize.NormalUnscaled: return ConflictOverlay_Unscaled;
            case IconSize.OneAndAHalf: return ConflictOverlay_OneAndAHalf;
            case IconSize.Double: return ConflictOverlay_Double;
            // Any size outside the five cases throws here.
            default: throw new System.NotSupportedException(string.Format("ConflictOverlayWithSize does not support size {0}", iconSize));
            }
        }
        #endregion
        #region Connect
        /// <summary>
        /// Raw Connect image, read from lazy_Connect_Raw.
        /// </summary>
        public static System.Drawing.Image Connect_Raw { get { return lazy_Connect_Raw.Value; } }

        public static System.Drawing.Image Connect { get { return lazy_Connect.Value; } }

        public static System.Drawing.Image Connect_Unscaled { get { return lazy_Connect_Unscaled.Value; } }

        public static System.Drawing.Image Connect_Half { get { return lazy_Connect_Half.Value; } }

        public static System.Drawing.Image Connect_OneAndAHalf { get { return lazy_Connect_OneAndAHalf.Value; } }

        public static System.Drawing.Image Connect_Double { get { return lazy_Connect_Double.Value; } }

        /// <summary>
        /// Returns the Connect variant for a size; IconSize.Half gives Connect_Half.
        /// </summary>
        public static System.Drawing.Image ConnectWithSize (IconSize iconSize) {
            switch (iconSize) {
            case IconSize.Half: return Connect_Half;
            case IconSize.Normal: return Connect;
            case IconSize.NormalUnscaled: return Connect_Unscaled;
            case IconSize.OneAndAHalf: return Connect_OneAndAHalf;
            case IconSize.Double: return Connect_Double;
            // Sizes without a case raise NotSupportedException naming ConnectWithSize.
            default: throw new System.NotSupportedException(string.Format("ConnectWithSize does not support size {0}", iconSize));
            }
        }
        #endregion
        #region Constant
        /// <summary>
        /// Raw Constant image. As with the other _Raw properties, it returns its lazy_ field's
        /// Value without any check.
        /// </summary>
        public static System.Drawing.Image Constant_Raw { get { return lazy_Constant_Raw.Value; } }

        /// <summary>
        /// Default Constant image, read from lazy_Constant.Value.
        /// </summary>
        public static System.Drawing.Image Constant { get { return lazy_Constant.Value; } }

        /// <summary>
        /// Unscaled Constant image. It reads its own field, so it can differ from the default
        /// Constant image.
        /// </summary>
        public static System.Drawing.Image Constant_Unscaled { get { return lazy_Constant_Unscaled.Value; } }

        /// <summary>
        /// Half-size Constant image. Like the other accessors, it has no setter and exists once for
        /// the whole class.
        /// </summary>
        public static System.Drawing.Image Constant_Half { get { return lazy_Constant_Half.Value; } }
        #endregion
    }
}
#pragma warning restore 1591

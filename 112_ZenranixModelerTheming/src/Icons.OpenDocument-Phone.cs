/*
 * Serves the icon images for a run of icons, OpenDocument through Phone, in several size variants
 * each. Each variant is a static read-only property whose getter only returns the Value of a
 * matching lazy_ field, so any creation or caching of an image happens behind that field. For each
 * icon, a ...WithSize method turns an IconSize value into one of five variants: Half, Normal,
 * NormalUnscaled, OneAndAHalf or Double. The _Raw variants are never chosen by any ...WithSize
 * method and must be read by name. No call order is required, and the properties keep no state of
 * their own. Any IconSize outside the five mapped values throws NotSupportedException.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Zenranix.Modeler.Theming {
    public partial class Icons {
        /// <summary>
        /// Picks an OpenDocument variant by IconSize using the same five-way mapping as every other
        /// ...WithSize method in the class. It only returns what the chosen property yields, so
        /// only that one variant's backing value is touched by this call.
        /// </summary>
        public static Image OpenDocumentWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return OpenDocument_Half;
                // Normal maps to the unsuffixed property, not to the _Unscaled one. A caller who
                // wants OpenDocument_Unscaled must pass NormalUnscaled explicitly.
                case IconSize.Normal: return OpenDocument;
                case IconSize.NormalUnscaled: return OpenDocument_Unscaled;
                case IconSize.OneAndAHalf: return OpenDocument_OneAndAHalf;
                case IconSize.Double: return OpenDocument_Double;
                // Any IconSize value not listed above ends here. For example, (IconSize)99 throws
                // NotSupportedException with the message "OpenDocumentWithSize does not support
                // size 99", because string.Format writes an undefined enum value as its number.
                // The message is built only on this failing path.
                default: throw new NotSupportedException(string.Format("OpenDocumentWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// The _Raw variant of Page. No IconSize value leads here through PageWithSize, so code
        /// that needs this image has to name this property directly.
        /// </summary>
        public static Image Page_Raw {
            get {
                // The getter adds no logic. It evaluates lazy_Page_Raw.Value on every call, so
                // whether the same Image comes back each time depends entirely on that field.
                return lazy_Page_Raw.Value;
            }
        }
        /// <summary>
        /// This is the variant PageWithSize returns for IconSize.Normal.
        /// </summary>
        public static Image Page {
            get {
                return lazy_Page.Value;
            }
        }
        /// <summary>
        /// Read from its own field, lazy_Page_Unscaled, rather than derived from Page here.
        /// Changing one of these backing fields leaves the other variant as it was.
        /// </summary>
        public static Image Page_Unscaled {
            get {
                return lazy_Page_Unscaled.Value;
            }
        }
        /// <summary>
        /// Returned by PageWithSize for IconSize.Half.
        /// </summary>
        public static Image Page_Half {
            get {
                return lazy_Page_Half.Value;
            }
        }
        /// <summary>
        /// Returned by PageWithSize for IconSize.OneAndAHalf.
        /// </summary>
        public static Image Page_OneAndAHalf {
            get {
                return lazy_Page_OneAndAHalf.Value;
            }
        }
        /// <summary>
        /// Returned by PageWithSize for IconSize.Double.
        /// </summary>
        public static Image Page_Double {
            get {
                return lazy_Page_Double.Value;
            }
        }
        /// <summary>
        /// Maps each of the five supported IconSize values to one Page property. For example,
        /// PageWithSize(IconSize.Double) returns Page_Double, and PageWithSize(IconSize.Normal)
        /// returns Page. The order of the cases does not affect the result.
        /// </summary>
        public static Image PageWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return Page_Half;
                case IconSize.Normal: return Page;
                case IconSize.NormalUnscaled: return Page_Unscaled;
                case IconSize.OneAndAHalf: return Page_OneAndAHalf;
                case IconSize.Double: return Page_Double;
                // For an IconSize member that has no case above, including one added to the enum
                // later, the call throws until a matching case is written in this switch.
                default: throw new NotSupportedException(string.Format("PageWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// PageAdd_Raw has no IconSize mapping and cannot be reached through PageAddWithSize.
        /// </summary>
        public static Image PageAdd_Raw {
            get {
                return lazy_PageAdd_Raw.Value;
            }
        }
        /// <summary>
        /// Reached through PageAddWithSize for IconSize.Normal only.
        /// </summary>
        public static Image PageAdd {
            get {
                return lazy_PageAdd.Value;
            }
        }
        public static Image PageAdd_Unscaled {
            get {
                return lazy_PageAdd_Unscaled.Value;
            }
        }
        public static Image PageAdd_Half {
            get {
                return lazy_PageAdd_Half.Value;
            }
        }
        public static Image PageAdd_OneAndAHalf {
            get {
                return lazy_PageAdd_OneAndAHalf.Value;
            }
        }
        public static Image PageAdd_Double {
            get {
                return lazy_PageAdd_Double.Value;
            }
        }
        /// <summary>
        /// Same mapping as PageWithSize, applied to the PageAdd variants. For example,
        /// IconSize.Half yields PageAdd_Half, and NormalUnscaled yields PageAdd_Unscaled.
        /// </summary>
        public static Image PageAddWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PageAdd_Half;
                case IconSize.Normal: return PageAdd;
                case IconSize.NormalUnscaled: return PageAdd_Unscaled;
                case IconSize.OneAndAHalf: return PageAdd_OneAndAHalf;
                case IconSize.Double: return PageAdd_Double;
                // The message names PageAddWithSize and the offending value, so a failure can be
                // traced to this icon's selector.
                default: throw new NotSupportedException(string.Format("PageAddWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// Like every _Raw property in this class, PageBreak_Raw sits outside the IconSize mapping.
        /// </summary>
        public static Image PageBreak_Raw {
            get {
                return lazy_PageBreak_Raw.Value;
            }
        }
        public static Image PageBreak {
            get {
                return lazy_PageBreak.Value;
            }
        }
        public static Image PageBreak_Unscaled {
            get {
                return lazy_PageBreak_Unscaled.Value;
            }
        }
        public static Image PageBreak_Half {
            get {
                return lazy_PageBreak_Half.Value;
            }
        }
        public static Image PageBreak_OneAndAHalf {
            get {
                return lazy_PageBreak_OneAndAHalf.Value;
            }
        }
        public static Image PageBreak_Double {
            get {
                return lazy_PageBreak_Double.Value;
            }
        }
        /// <summary>
        /// Chooses among the five PageBreak variants. A call with IconSize.OneAndAHalf reads only
        /// PageBreak_OneAndAHalf, so the other variants' backing values are not touched.
        /// </summary>
        public static Image PageBreakWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PageBreak_Half;
                case IconSize.Normal: return PageBreak;
                case IconSize.NormalUnscaled: return PageBreak_Unscaled;
                case IconSize.OneAndAHalf: return PageBreak_OneAndAHalf;
                case IconSize.Double: return PageBreak_Double;
                // Unsupported sizes are not clamped or defaulted to Normal. They throw
                // NotSupportedException.
                default: throw new NotSupportedException(string.Format("PageBreakWithSize does not support size {0}", iconSize));
            }
        }
        public static Image PageCheckmark_Raw {
            get {
                return lazy_PageCheckmark_Raw.Value;
            }
        }
        /// <summary>
        /// The Normal-size PageCheckmark, and the one PageCheckmarkWithSize returns for
        /// IconSize.Normal.
        /// </summary>
        public static Image PageCheckmark {
            get {
                return lazy_PageCheckmark.Value;
            }
        }
        public static Image PageCheckmark_Unscaled {
            get {
                return lazy_PageCheckmark_Unscaled.Value;
            }
        }
        public static Image PageCheckmark_Half {
            get {
                return lazy_PageCheckmark_Half.Value;
            }
        }
        public static Image PageCheckmark_OneAndAHalf {
            get {
                return lazy_PageCheckmark_OneAndAHalf.Value;
            }
        }
        public static Image PageCheckmark_Double {
            get {
                return lazy_PageCheckmark_Double.Value;
            }
        }
        /// <summary>
        /// Same five-way switch as the other selectors. Adding a size to IconSize means adding a
        /// case to this method and to each sibling ...WithSize method, or that size throws for this
        /// icon.
        /// </summary>
        public static Image PageCheckmarkWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PageCheckmark_Half;
                case IconSize.Normal: return PageCheckmark;
                case IconSize.NormalUnscaled: return PageCheckmark_Unscaled;
                case IconSize.OneAndAHalf: return PageCheckmark_OneAndAHalf;
                case IconSize.Double: return PageCheckmark_Double;
                // Reached for any IconSize value without a case, for example (IconSize)(-1), which
                // produces the message "PageCheckmarkWithSize does not support size -1".
                default: throw new NotSupportedException(string.Format("PageCheckmarkWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// PageDownload_Raw is not selectable by size and has to be read by name.
        /// </summary>
        public static Image PageDownload_Raw {
            get {
                return lazy_PageDownload_Raw.Value;
            }
        }
        public static Image PageDownload {
            get {
                return lazy_PageDownload.Value;
            }
        }
        public static Image PageDownload_Unscaled {
            get {
                return lazy_PageDownload_Unscaled.Value;
            }
        }
        public static Image PageDownload_Half {
            get {
                return lazy_PageDownload_Half.Value;
            }
        }
        public static Image PageDownload_OneAndAHalf {
            get {
                return lazy_PageDownload_OneAndAHalf.Value;
            }
        }
        public static Image PageDownload_Double {
            get {
                return lazy_PageDownload_Double.Value;
            }
        }
        /// <summary>
        /// Returns the PageDownload variant that matches the requested size. For example,
        /// IconSize.Double gives PageDownload_Double, and IconSize.Half gives PageDownload_Half.
        /// </summary>
        public static Image PageDownloadWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PageDownload_Half;
                case IconSize.Normal: return PageDownload;
                case IconSize.NormalUnscaled: return PageDownload_Unscaled;
                case IconSize.OneAndAHalf: return PageDownload_OneAndAHalf;
                case IconSize.Double: return PageDownload_Double;
                // The format string embeds the method name as a literal. If the method is renamed,
                // the message text changes only when this literal is edited too.
                default: throw new NotSupportedException(string.Format("PageDownloadWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// Unlike the five sized PageExcel properties, this _Raw one has no path from
        /// PageExcelWithSize.
        /// </summary>
        public static Image PageExcel_Raw {
            get {
                return lazy_PageExcel_Raw.Value;
            }
        }
        public static Image PageExcel {
            get {
                return lazy_PageExcel.Value;
            }
        }
        public static Image PageExcel_Unscaled {
            get {
                return lazy_PageExcel_Unscaled.Value;
            }
        }
        public static Image PageExcel_Half {
            get {
                return lazy_PageExcel_Half.Value;
            }
        }
        public static Image PageExcel_OneAndAHalf {
            get {
                return lazy_PageExcel_OneAndAHalf.Value;
            }
        }
        public static Image PageExcel_Double {
            get {
                return lazy_PageExcel_Double.Value;
            }
        }
        /// <summary>
        /// Maps IconSize to the PageExcel variants. Normal goes to the unsuffixed PageExcel and
        /// NormalUnscaled goes to PageExcel_Unscaled, so these two cases must not be swapped.
        /// </summary>
        public static Image PageExcelWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PageExcel_Half;
                case IconSize.Normal: return PageExcel;
                case IconSize.NormalUnscaled: return PageExcel_Unscaled;
                case IconSize.OneAndAHalf: return PageExcel_OneAndAHalf;
                case IconSize.Double: return PageExcel_Double;
                // Throws for every value outside the five cases. No fallback image is returned.
                default: throw new NotSupportedException(string.Format("PageExcelWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// PageNumber_Raw is reachable only by name.
        /// </summary>
        public static Image PageNumber_Raw {
            get {
                return lazy_PageNumber_Raw.Value;
            }
        }
        public static Image PageNumber {
            get {
                return lazy_PageNumber.Value;
            }
        }
        public static Image PageNumber_Unscaled {
            get {
                return lazy_PageNumber_Unscaled.Value;
            }
        }
        public static Image PageNumber_Half {
            get {
                return lazy_PageNumber_Half.Value;
            }
        }
        public static Image PageNumber_OneAndAHalf {
            get {
                return lazy_PageNumber_OneAndAHalf.Value;
            }
        }
        public static Image PageNumber_Double {
            get {
                return lazy_PageNumber_Double.Value;
            }
        }
        /// <summary>
        /// Selector for the PageNumber variants. It performs one property read and no image work of
        /// its own.
        /// </summary>
        public static Image PageNumberWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PageNumber_Half;
                case IconSize.Normal: return PageNumber;
                case IconSize.NormalUnscaled: return PageNumber_Unscaled;
                case IconSize.OneAndAHalf: return PageNumber_OneAndAHalf;
                case IconSize.Double: return PageNumber_Double;
                // The exception carries the unsupported value, for example "PageNumberWithSize
                // does not support size 7" for (IconSize)7.
                default: throw new NotSupportedException(string.Format("PageNumberWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// PageOpen_Raw is not among the variants that PageOpenWithSize can return.
        /// </summary>
        public static Image PageOpen_Raw {
            get {
                return lazy_PageOpen_Raw.Value;
            }
        }
        public static Image PageOpen {
            get {
                return lazy_PageOpen.Value;
            }
        }
        public static Image PageOpen_Unscaled {
            get {
                return lazy_PageOpen_Unscaled.Value;
            }
        }
        public static Image PageOpen_Half {
            get {
                return lazy_PageOpen_Half.Value;
            }
        }
        public static Image PageOpen_OneAndAHalf {
            get {
                return lazy_PageOpen_OneAndAHalf.Value;
            }
        }
        public static Image PageOpen_Double {
            get {
                return lazy_PageOpen_Double.Value;
            }
        }
        /// <summary>
        /// Same size mapping as the other selectors. IconSize.OneAndAHalf yields
        /// PageOpen_OneAndAHalf.
        /// </summary>
        public static Image PageOpenWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PageOpen_Half;
                case IconSize.Normal: return PageOpen;
                case IconSize.NormalUnscaled: return PageOpen_Unscaled;
                case IconSize.OneAndAHalf: return PageOpen_OneAndAHalf;
                case IconSize.Double: return PageOpen_Double;
                default: throw new NotSupportedException(string.Format("PageOpenWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// PageStyling_Raw is not reachable through the size selector.
        /// </summary>
        public static Image PageStyling_Raw {
            get {
                return lazy_PageStyling_Raw.Value;
            }
        }
        public static Image PageStyling {
            get {
                return lazy_PageStyling.Value;
            }
        }
        public static Image PageStyling_Unscaled {
            get {
                return lazy_PageStyling_Unscaled.Value;
            }
        }
        public static Image PageStyling_Half {
            get {
                return lazy_PageStyling_Half.Value;
            }
        }
        public static Image PageStyling_OneAndAHalf {
            get {
                return lazy_PageStyling_OneAndAHalf.Value;
            }
        }
        public static Image PageStyling_Double {
            get {
                return lazy_PageStyling_Double.Value;
            }
        }
        /// <summary>
        /// Selects a PageStyling variant by IconSize, touching only the chosen variant's backing
        /// value.
        /// </summary>
        public static Image PageStylingWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PageStyling_Half;
                case IconSize.Normal: return PageStyling;
                case IconSize.NormalUnscaled: return PageStyling_Unscaled;
                case IconSize.OneAndAHalf: return PageStyling_OneAndAHalf;
                case IconSize.Double: return PageStyling_Double;
                // The default case is the only place this method throws.
                default: throw new NotSupportedException(string.Format("PageStylingWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// PageTemplate_Raw has no IconSize mapping.
        /// </summary>
        public static Image PageTemplate_Raw {
            get {
                return lazy_PageTemplate_Raw.Value;
            }
        }
        public static Image PageTemplate {
            get {
                return lazy_PageTemplate.Value;
            }
        }
        public static Image PageTemplate_Unscaled {
            get {
                return lazy_PageTemplate_Unscaled.Value;
            }
        }
        public static Image PageTemplate_Half {
            get {
                return lazy_PageTemplate_Half.Value;
            }
        }
        public static Image PageTemplate_OneAndAHalf {
            get {
                return lazy_PageTemplate_OneAndAHalf.Value;
            }
        }
        public static Image PageTemplate_Double {
            get {
                return lazy_PageTemplate_Double.Value;
            }
        }
        /// <summary>
        /// Maps the five sizes to the PageTemplate properties. For example, IconSize.Normal returns
        /// PageTemplate itself.
        /// </summary>
        public static Image PageTemplateWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PageTemplate_Half;
                case IconSize.Normal: return PageTemplate;
                case IconSize.NormalUnscaled: return PageTemplate_Unscaled;
                case IconSize.OneAndAHalf: return PageTemplate_OneAndAHalf;
                case IconSize.Double: return PageTemplate_Double;
                default: throw new NotSupportedException(string.Format("PageTemplateWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// PageTitle_Raw is read only by name.
        /// </summary>
        public static Image PageTitle_Raw {
            get {
                return lazy_PageTitle_Raw.Value;
            }
        }
        public static Image PageTitle {
            get {
                return lazy_PageTitle.Value;
            }
        }
        public static Image PageTitle_Unscaled {
            get {
                return lazy_PageTitle_Unscaled.Value;
            }
        }
        public static Image PageTitle_Half {
            get {
                return lazy_PageTitle_Half.Value;
            }
        }
        public static Image PageTitle_OneAndAHalf {
            get {
                return lazy_PageTitle_OneAndAHalf.Value;
            }
        }
        public static Image PageTitle_Double {
            get {
                return lazy_PageTitle_Double.Value;
            }
        }
        /// <summary>
        /// Five-way selector for PageTitle. Any value not listed falls through to the exception.
        /// </summary>
        public static Image PageTitleWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PageTitle_Half;
                case IconSize.Normal: return PageTitle;
                case IconSize.NormalUnscaled: return PageTitle_Unscaled;
                case IconSize.OneAndAHalf: return PageTitle_OneAndAHalf;
                case IconSize.Double: return PageTitle_Double;
                default: throw new NotSupportedException(string.Format("PageTitleWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// PageView_Raw is not selectable by size.
        /// </summary>
        public static Image PageView_Raw {
            get {
                return lazy_PageView_Raw.Value;
            }
        }
        public static Image PageView {
            get {
                return lazy_PageView.Value;
            }
        }
        public static Image PageView_Unscaled {
            get {
                return lazy_PageView_Unscaled.Value;
            }
        }
        public static Image PageView_Half {
            get {
                return lazy_PageView_Half.Value;
            }
        }
        public static Image PageView_OneAndAHalf {
            get {
                return lazy_PageView_OneAndAHalf.Value;
            }
        }
        public static Image PageView_Double {
            get {
                return lazy_PageView_Double.Value;
            }
        }
        /// <summary>
        /// Chooses a PageView variant. IconSize.Half gives PageView_Half, and IconSize.Double gives
        /// PageView_Double.
        /// </summary>
        public static Image PageViewWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PageView_Half;
                case IconSize.Normal: return PageView;
                case IconSize.NormalUnscaled: return PageView_Unscaled;
                case IconSize.OneAndAHalf: return PageView_OneAndAHalf;
                case IconSize.Double: return PageView_Double;
                default: throw new NotSupportedException(string.Format("PageViewWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// PagingFirst_Raw sits outside the size mapping.
        /// </summary>
        public static Image PagingFirst_Raw {
            get {
                return lazy_PagingFirst_Raw.Value;
            }
        }
        public static Image PagingFirst {
            get {
                return lazy_PagingFirst.Value;
            }
        }
        public static Image PagingFirst_Unscaled {
            get {
                return lazy_PagingFirst_Unscaled.Value;
            }
        }
        public static Image PagingFirst_Half {
            get {
                return lazy_PagingFirst_Half.Value;
            }
        }
        public static Image PagingFirst_OneAndAHalf {
            get {
                return lazy_PagingFirst_OneAndAHalf.Value;
            }
        }
        public static Image PagingFirst_Double {
            get {
                return lazy_PagingFirst_Double.Value;
            }
        }
        /// <summary>
        /// Size selector for PagingFirst, following the same case-to-suffix pattern as its
        /// siblings.
        /// </summary>
        public static Image PagingFirstWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PagingFirst_Half;
                case IconSize.Normal: return PagingFirst;
                case IconSize.NormalUnscaled: return PagingFirst_Unscaled;
                case IconSize.OneAndAHalf: return PagingFirst_OneAndAHalf;
                case IconSize.Double: return PagingFirst_Double;
                default: throw new NotSupportedException(string.Format("PagingFirstWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// PagingLast_Raw is reachable only by name.
        /// </summary>
        public static Image PagingLast_Raw {
            get {
                return lazy_PagingLast_Raw.Value;
            }
        }
        public static Image PagingLast {
            get {
                return lazy_PagingLast.Value;
            }
        }
        public static Image PagingLast_Unscaled {
            get {
                return lazy_PagingLast_Unscaled.Value;
            }
        }
        public static Image PagingLast_Half {
            get {
                return lazy_PagingLast_Half.Value;
            }
        }
        public static Image PagingLast_OneAndAHalf {
            get {
                return lazy_PagingLast_OneAndAHalf.Value;
            }
        }
        public static Image PagingLast_Double {
            get {
                return lazy_PagingLast_Double.Value;
            }
        }
        /// <summary>
        /// Selects a PagingLast variant by IconSize. NormalUnscaled yields PagingLast_Unscaled.
        /// </summary>
        public static Image PagingLastWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PagingLast_Half;
                case IconSize.Normal: return PagingLast;
                case IconSize.NormalUnscaled: return PagingLast_Unscaled;
                case IconSize.OneAndAHalf: return PagingLast_OneAndAHalf;
                case IconSize.Double: return PagingLast_Double;
                default: throw new NotSupportedException(string.Format("PagingLastWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// PagingNext_Raw is not returned by PagingNextWithSize.
        /// </summary>
        public static Image PagingNext_Raw {
            get {
                return lazy_PagingNext_Raw.Value;
            }
        }
        public static Image PagingNext {
            get {
                return lazy_PagingNext.Value;
            }
        }
        public static Image PagingNext_Unscaled {
            get {
                return lazy_PagingNext_Unscaled.Value;
            }
        }
        public static Image PagingNext_Half {
            get {
                return lazy_PagingNext_Half.Value;
            }
        }
        public static Image PagingNext_OneAndAHalf {
            get {
                return lazy_PagingNext_OneAndAHalf.Value;
            }
        }
        public static Image PagingNext_Double {
            get {
                return lazy_PagingNext_Double.Value;
            }
        }
        /// <summary>
        /// Five-way selector for PagingNext. Unsupported values throw rather than return null.
        /// </summary>
        public static Image PagingNextWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PagingNext_Half;
                case IconSize.Normal: return PagingNext;
                case IconSize.NormalUnscaled: return PagingNext_Unscaled;
                case IconSize.OneAndAHalf: return PagingNext_OneAndAHalf;
                case IconSize.Double: return PagingNext_Double;
                default: throw new NotSupportedException(string.Format("PagingNextWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// PagingPrevious_Raw has no IconSize mapping.
        /// </summary>
        public static Image PagingPrevious_Raw {
            get {
                return lazy_PagingPrevious_Raw.Value;
            }
        }
        public static Image PagingPrevious {
            get {
                return lazy_PagingPrevious.Value;
            }
        }
        public static Image PagingPrevious_Unscaled {
            get {
                return lazy_PagingPrevious_Unscaled.Value;
            }
        }
        public static Image PagingPrevious_Half {
            get {
                return lazy_PagingPrevious_Half.Value;
            }
        }
        public static Image PagingPrevious_OneAndAHalf {
            get {
                return lazy_PagingPrevious_OneAndAHalf.Value;
            }
        }
        public static Image PagingPrevious_Double {
            get {
                return lazy_PagingPrevious_Double.Value;
            }
        }
        /// <summary>
        /// Maps the five sizes to the PagingPrevious variants.
        /// </summary>
        public static Image PagingPreviousWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PagingPrevious_Half;
                case IconSize.Normal: return PagingPrevious;
                case IconSize.NormalUnscaled: return PagingPrevious_Unscaled;
                case IconSize.OneAndAHalf: return PagingPrevious_OneAndAHalf;
                case IconSize.Double: return PagingPrevious_Double;
                default: throw new NotSupportedException(string.Format("PagingPreviousWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// Parameter_Raw is read only by name.
        /// </summary>
        public static Image Parameter_Raw {
            get {
                return lazy_Parameter_Raw.Value;
            }
        }
        public static Image Parameter {
            get {
                return lazy_Parameter.Value;
            }
        }
        public static Image Parameter_Unscaled {
            get {
                return lazy_Parameter_Unscaled.Value;
            }
        }
        public static Image Parameter_Half {
            get {
                return lazy_Parameter_Half.Value;
            }
        }
        public static Image Parameter_OneAndAHalf {
            get {
                return lazy_Parameter_OneAndAHalf.Value;
            }
        }
        public static Image Parameter_Double {
            get {
                return lazy_Parameter_Double.Value;
            }
        }
        /// <summary>
        /// Selector for the Parameter variants. It is independent of ParameterSolidWithSize, and
        /// the two read separate fields.
        /// </summary>
        public static Image ParameterWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return Parameter_Half;
                case IconSize.Normal: return Parameter;
                case IconSize.NormalUnscaled: return Parameter_Unscaled;
                case IconSize.OneAndAHalf: return Parameter_OneAndAHalf;
                case IconSize.Double: return Parameter_Double;
                default: throw new NotSupportedException(string.Format("ParameterWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// ParameterSolid_Raw is not reachable through the size selector.
        /// </summary>
        public static Image ParameterSolid_Raw {
            get {
                return lazy_ParameterSolid_Raw.Value;
            }
        }
        public static Image ParameterSolid {
            get {
                return lazy_ParameterSolid.Value;
            }
        }
        public static Image ParameterSolid_Unscaled {
            get {
                return lazy_ParameterSolid_Unscaled.Value;
            }
        }
        public static Image ParameterSolid_Half {
            get {
                return lazy_ParameterSolid_Half.Value;
            }
        }
        public static Image ParameterSolid_OneAndAHalf {
            get {
                return lazy_ParameterSolid_OneAndAHalf.Value;
            }
        }
        public static Image ParameterSolid_Double {
            get {
                return lazy_ParameterSolid_Double.Value;
            }
        }
        /// <summary>
        /// Chooses a ParameterSolid variant. IconSize.OneAndAHalf yields
        /// ParameterSolid_OneAndAHalf.
        /// </summary>
        public static Image ParameterSolidWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return ParameterSolid_Half;
                case IconSize.Normal: return ParameterSolid;
                case IconSize.NormalUnscaled: return ParameterSolid_Unscaled;
                case IconSize.OneAndAHalf: return ParameterSolid_OneAndAHalf;
                case IconSize.Double: return ParameterSolid_Double;
                default: throw new NotSupportedException(string.Format("ParameterSolidWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// Password_Raw sits outside the size mapping.
        /// </summary>
        public static Image Password_Raw {
            get {
                return lazy_Password_Raw.Value;
            }
        }
        public static Image Password {
            get {
                return lazy_Password.Value;
            }
        }
        public static Image Password_Unscaled {
            get {
                return lazy_Password_Unscaled.Value;
            }
        }
        public static Image Password_Half {
            get {
                return lazy_Password_Half.Value;
            }
        }
        public static Image Password_OneAndAHalf {
            get {
                return lazy_Password_OneAndAHalf.Value;
            }
        }
        public static Image Password_Double {
            get {
                return lazy_Password_Double.Value;
            }
        }
        /// <summary>
        /// Five-way selector for Password, with the same mapping as its siblings.
        /// </summary>
        public static Image PasswordWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return Password_Half;
                case IconSize.Normal: return Password;
                case IconSize.NormalUnscaled: return Password_Unscaled;
                case IconSize.OneAndAHalf: return Password_OneAndAHalf;
                case IconSize.Double: return Password_Double;
                default: throw new NotSupportedException(string.Format("PasswordWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// Paste_Raw is reachable only by name.
        /// </summary>
        public static Image Paste_Raw {
            get {
                return lazy_Paste_Raw.Value;
            }
        }
        public static Image Paste {
            get {
                return lazy_Paste.Value;
            }
        }
        public static Image Paste_Unscaled {
            get {
                return lazy_Paste_Unscaled.Value;
            }
        }
        public static Image Paste_Half {
            get {
                return lazy_Paste_Half.Value;
            }
        }
        public static Image Paste_OneAndAHalf {
            get {
                return lazy_Paste_OneAndAHalf.Value;
            }
        }
        public static Image Paste_Double {
            get {
                return lazy_Paste_Double.Value;
            }
        }
        /// <summary>
        /// Selects a Paste variant by IconSize. IconSize.Double returns Paste_Double.
        /// </summary>
        public static Image PasteWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return Paste_Half;
                case IconSize.Normal: return Paste;
                case IconSize.NormalUnscaled: return Paste_Unscaled;
                case IconSize.OneAndAHalf: return Paste_OneAndAHalf;
                case IconSize.Double: return Paste_Double;
                default: throw new NotSupportedException(string.Format("PasteWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// PerformanceBotPrepareFix_Raw has no path from its ...WithSize method.
        /// </summary>
        public static Image PerformanceBotPrepareFix_Raw {
            get {
                return lazy_PerformanceBotPrepareFix_Raw.Value;
            }
        }
        public static Image PerformanceBotPrepareFix {
            get {
                return lazy_PerformanceBotPrepareFix.Value;
            }
        }
        public static Image PerformanceBotPrepareFix_Unscaled {
            get {
                return lazy_PerformanceBotPrepareFix_Unscaled.Value;
            }
        }
        public static Image PerformanceBotPrepareFix_Half {
            get {
                return lazy_PerformanceBotPrepareFix_Half.Value;
            }
        }
        public static Image PerformanceBotPrepareFix_OneAndAHalf {
            get {
                return lazy_PerformanceBotPrepareFix_OneAndAHalf.Value;
            }
        }
        public static Image PerformanceBotPrepareFix_Double {
            get {
                return lazy_PerformanceBotPrepareFix_Double.Value;
            }
        }
        /// <summary>
        /// Maps the five sizes to the PerformanceBotPrepareFix variants.
        /// </summary>
        public static Image PerformanceBotPrepareFixWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PerformanceBotPrepareFix_Half;
                case IconSize.Normal: return PerformanceBotPrepareFix;
                case IconSize.NormalUnscaled: return PerformanceBotPrepareFix_Unscaled;
                case IconSize.OneAndAHalf: return PerformanceBotPrepareFix_OneAndAHalf;
                case IconSize.Double: return PerformanceBotPrepareFix_Double;
                // The message repeats the full method name, for example
                // "PerformanceBotPrepareFixWithSize does not support size 5" for (IconSize)5.
                default: throw new NotSupportedException(string.Format("PerformanceBotPrepareFixWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// PerformanceBotSuppressedRecommendation_Raw is read only by name.
        /// </summary>
        public static Image PerformanceBotSuppressedRecommendation_Raw {
            get {
                return lazy_PerformanceBotSuppressedRecommendation_Raw.Value;
            }
        }
        public static Image PerformanceBotSuppressedRecommendation {
            get {
                return lazy_PerformanceBotSuppressedRecommendation.Value;
            }
        }
        public static Image PerformanceBotSuppressedRecommendation_Unscaled {
            get {
                return lazy_PerformanceBotSuppressedRecommendation_Unscaled.Value;
            }
        }
        public static Image PerformanceBotSuppressedRecommendation_Half {
            get {
                return lazy_PerformanceBotSuppressedRecommendation_Half.Value;
            }
        }
        public static Image PerformanceBotSuppressedRecommendation_OneAndAHalf {
            get {
                return lazy_PerformanceBotSuppressedRecommendation_OneAndAHalf.Value;
            }
        }
        public static Image PerformanceBotSuppressedRecommendation_Double {
            get {
                return lazy_PerformanceBotSuppressedRecommendation_Double.Value;
            }
        }
        /// <summary>
        /// Selector for the PerformanceBotSuppressedRecommendation variants, using the same five
        /// cases.
        /// </summary>
        public static Image PerformanceBotSuppressedRecommendationWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PerformanceBotSuppressedRecommendation_Half;
                case IconSize.Normal: return PerformanceBotSuppressedRecommendation;
                case IconSize.NormalUnscaled: return PerformanceBotSuppressedRecommendation_Unscaled;
                case IconSize.OneAndAHalf: return PerformanceBotSuppressedRecommendation_OneAndAHalf;
                case IconSize.Double: return PerformanceBotSuppressedRecommendation_Double;
                default: throw new NotSupportedException(string.Format("PerformanceBotSuppressedRecommendationWithSize does not support size {0}", iconSize));
            }
        }
        /// <summary>
        /// Phone_Raw is not selectable by size.
        /// </summary>
        public static Image Phone_Raw {
            get {
                return lazy_Phone_Raw.Value;
            }
        }
        public static Image Phone {
            get {
                return lazy_Phone.Value;
            }
        }
        public static Image Phone_Unscaled {
            get {
                return lazy_Phone_Unscaled.Value;
            }
        }
        public static Image Phone_Half {
            get {
                return lazy_Phone_Half.Value;
            }
        }
        public static Image Phone_OneAndAHalf {
            get {
                return lazy_Phone_OneAndAHalf.Value;
            }
        }
        public static Image Phone_Double {
            get {
                return lazy_Phone_Double.Value;
            }
        }
        /// <summary>
        /// Last selector of the run. It maps Half, Normal, NormalUnscaled, OneAndAHalf and Double
        /// to the Phone variants and throws for anything else.
        /// </summary>
        public static Image PhoneWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return Phone_Half;
                case IconSize.Normal: return Phone;
                case IconSize.NormalUnscaled: return Phone_Unscaled;
                case IconSize.OneAndAHalf: return Phone_OneAndAHalf;
                case IconSize.Double: return Phone_Double;
                // As in every selector here, the exception is the only outcome for a size without
                // a case.
                default: throw new NotSupportedException(string.Format("PhoneWithSize does not support size {0}", iconSize));
            }
        }
    }
}

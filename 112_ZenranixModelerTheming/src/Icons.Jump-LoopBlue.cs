/*
 * Exposes named icons as static Image properties, each in several variants: raw, normal, unscaled
 * normal, and half, one-and-a-half and double sizes. Every variant getter only returns the Value
 * of a matching lazy_ member, so any loading or caching happens behind that member and not in
 * these getters. A per-icon WithSize method, such as LockWithSize, maps an IconSize value through
 * a switch onto one of the sized variant properties, so callers holding a size setting can pick an
 * image without naming a property. The raw variant is read only through its own property; no
 * switch case returns it.
 */
using System;
using Image = System.Drawing.Image;
namespace Zenranix.Modeler.Theming
{
	public partial class Icons
	{
		/// <summary>
		/// Double-size Jump image. JumpWithSize returns this property for IconSize.Double, so both
		/// routes give whatever lazy_Jump_Double.Value yields.
		/// </summary>
		public static Image Jump_Double
		{
			get { return lazy_Jump_Double.Value; }
		}
		
		/// <summary>
		/// Gets the Jump icon with the specified icon size
		/// </summary>
		/// <param name="iconSize">Size of the icon.</param>
		public static Image JumpWithSize (IconSize iconSize)
		{
			// Maps the five supported sizes onto five properties. Normal goes to the unsuffixed
			// Jump and NormalUnscaled to Jump_Unscaled, and each reads a separate lazy_ member.
			// Each case returns at once, so there is no fall-through between cases.
			switch (iconSize) {
				case IconSize.Half:
					return Jump_Half;
				case IconSize.Normal:
					return Jump;
				case IconSize.NormalUnscaled:
					return Jump_Unscaled;
				case IconSize.OneAndAHalf:
					return Jump_OneAndAHalf;
				case IconSize.Double:
					return Jump_Double;
				default:
					// Reached by any IconSize value not matched above. For example, if
					// (IconSize)99 is not a named value, the message reads "JumpWithSize does not
					// support size 99". The method name is a string literal, so renaming the
					// method means editing this text as well.
					throw new NotSupportedException(string.Format("{0} does not support size {1}", "JumpWithSize", iconSize));
			}
		}
		/// <summary>
		/// Raw KafkaService variant. It has no case in KafkaServiceWithSize, so code that needs it
		/// must read this property directly.
		/// </summary>
		public static Image KafkaService_Raw
		{
			get { return lazy_KafkaService_Raw.Value; }
		}
		/// <summary>
		/// Normal-size KafkaService image. KafkaServiceWithSize returns it for IconSize.Normal.
		/// </summary>
		public static Image KafkaService
		{
			get { return lazy_KafkaService.Value; }
		}
		public static Image KafkaService_Unscaled
		{
			get { return lazy_KafkaService_Unscaled.Value; }
		}
		public static Image KafkaService_Half
		{
			get { return lazy_KafkaService_Half.Value; }
		}
		public static Image KafkaService_OneAndAHalf
		{
			get { return lazy_KafkaService_OneAndAHalf.Value; }
		}
		public static Image KafkaService_Double
		{
			get { return lazy_KafkaService_Double.Value; }
		}
		
		/// <summary>
		/// Gets the KafkaService icon with the specified icon size
		/// </summary>
		/// <param name="iconSize">Size of the icon.</param>
		public static Image KafkaServiceWithSize (IconSize iconSize)
		{
			// Adding a size value means adding a case here and in every sibling WithSize method.
			// Until then, that size throws from the default branch instead of returning an image.
			switch (iconSize) {
				case IconSize.Half:
					return KafkaService_Half;
				case IconSize.Normal:
					return KafkaService;
				case IconSize.NormalUnscaled:
					return KafkaService_Unscaled;
				case IconSize.OneAndAHalf:
					return KafkaService_OneAndAHalf;
				case IconSize.Double:
					return KafkaService_Double;
				default:
					// The thrown message names KafkaServiceWithSize and the requested size, so a
					// failure shows which icon lookup rejected it.
					throw new NotSupportedException(string.Format("{0} does not support size {1}", "KafkaServiceWithSize", iconSize));
			}
		}
		/// <summary>
		/// Raw Key variant, read through lazy_Key_Raw.Value. No case in KeyWithSize selects it.
		/// </summary>
		public static Image Key_Raw
		{
			get { return lazy_Key_Raw.Value; }
		}
		public static Image Key
		{
			get { return lazy_Key.Value; }
		}
		public static Image Key_Unscaled
		{
			get { return lazy_Key_Unscaled.Value; }
		}
		public static Image Key_Half
		{
			get { return lazy_Key_Half.Value; }
		}
		public static Image Key_OneAndAHalf
		{
			get { return lazy_Key_OneAndAHalf.Value; }
		}
		public static Image Key_Double
		{
			get { return lazy_Key_Double.Value; }
		}
		
		/// <summary>
		/// Gets the Key icon with the specified icon size
		/// </summary>
		/// <param name="iconSize">Size of the icon.</param>
		public static Image KeyWithSize (IconSize iconSize)
		{
			// Chooses one Key variant per size. For example, IconSize.OneAndAHalf returns
			// Key_OneAndAHalf, which in turn returns lazy_Key_OneAndAHalf.Value.
			switch (iconSize) {
				case IconSize.Half:
					return Key_Half;
				case IconSize.Normal:
					return Key;
				case IconSize.NormalUnscaled:
					return Key_Unscaled;
				case IconSize.OneAndAHalf:
					return Key_OneAndAHalf;
				case IconSize.Double:
					return Key_Double;
				default:
					// Values outside the five cases throw NotSupportedException rather than
					// falling back to the normal image. A caller passing an unknown size gets an
					// exception, never null from this method.
					throw new NotSupportedException(string.Format("{0} does not support size {1}", "KeyWithSize", iconSize));
			}
		}
		/// <summary>
		/// Raw KeySolid variant. It is separate from the Key group above, and each variant reads
		/// its own lazy_KeySolid member.
		/// </summary>
		public static Image KeySolid_Raw
		{
			get { return lazy_KeySolid_Raw.Value; }
		}
		public static Image KeySolid
		{
			get { return lazy_KeySolid.Value; }
		}
		public static Image KeySolid_Unscaled
		{
			get { return lazy_KeySolid_Unscaled.Value; }
		}
		public static Image KeySolid_Half
		{
			get { return lazy_KeySolid_Half.Value; }
		}
		public static Image KeySolid_OneAndAHalf
		{
			get { return lazy_KeySolid_OneAndAHalf.Value; }
		}
		public static Image KeySolid_Double
		{
			get { return lazy_KeySolid_Double.Value; }
		}
		
		/// <summary>
		/// Gets the KeySolid icon with the specified icon size
		/// </summary>
		/// <param name="iconSize">Size of the icon.</param>
		public static Image KeySolidWithSize (IconSize iconSize)
		{
			// IconSize.NormalUnscaled returns KeySolid_Unscaled, while IconSize.Normal returns the
			// unsuffixed KeySolid. These are two different properties backed by two different
			// lazy_ members.
			switch (iconSize) {
				case IconSize.Half:
					return KeySolid_Half;
				case IconSize.Normal:
					return KeySolid;
				case IconSize.NormalUnscaled:
					return KeySolid_Unscaled;
				case IconSize.OneAndAHalf:
					return KeySolid_OneAndAHalf;
				case IconSize.Double:
					return KeySolid_Double;
				default:
					// The literal "KeySolidWithSize" has to stay in step with the method name for
					// the message to stay accurate.
					throw new NotSupportedException(string.Format("{0} does not support size {1}", "KeySolidWithSize", iconSize));
			}
		}
		/// <summary>
		/// Raw Label variant. It is reachable only through this property.
		/// </summary>
		public static Image Label_Raw
		{
			get { return lazy_Label_Raw.Value; }
		}
		public static Image Label
		{
			get { return lazy_Label.Value; }
		}
		public static Image Label_Unscaled
		{
			get { return lazy_Label_Unscaled.Value; }
		}
		public static Image Label_Half
		{
			get { return lazy_Label_Half.Value; }
		}
		public static Image Label_OneAndAHalf
		{
			get { return lazy_Label_OneAndAHalf.Value; }
		}
		public static Image Label_Double
		{
			get { return lazy_Label_Double.Value; }
		}
		
		/// <summary>
		/// Gets the Label icon with the specified icon size
		/// </summary>
		/// <param name="iconSize">Size of the icon.</param>
		public static Image LabelWithSize (IconSize iconSize)
		{
			// Switches on iconSize alone. The result does not depend on any other state in this
			// code, so the same size always selects the same property.
			switch (iconSize) {
				case IconSize.Half:
					return Label_Half;
				case IconSize.Normal:
					return Label;
				case IconSize.NormalUnscaled:
					return Label_Unscaled;
				case IconSize.OneAndAHalf:
					return Label_OneAndAHalf;
				case IconSize.Double:
					return Label_Double;
				default:
					// Any unmatched size throws, with LabelWithSize named in the message.
					throw new NotSupportedException(string.Format("{0} does not support size {1}", "LabelWithSize", iconSize));
			}
		}
		/// <summary>
		/// Raw LayoutAddFooter variant. It is not selectable through LayoutAddFooterWithSize.
		/// </summary>
		public static Image LayoutAddFooter_Raw
		{
			get { return lazy_LayoutAddFooter_Raw.Value; }
		}
		public static Image LayoutAddFooter
		{
			get { return lazy_LayoutAddFooter.Value; }
		}
		public static Image LayoutAddFooter_Unscaled
		{
			get { return lazy_LayoutAddFooter_Unscaled.Value; }
		}
		public static Image LayoutAddFooter_Half
		{
			get { return lazy_LayoutAddFooter_Half.Value; }
		}
		public static Image LayoutAddFooter_OneAndAHalf
		{
			get { return lazy_LayoutAddFooter_OneAndAHalf.Value; }
		}
		public static Image LayoutAddFooter_Double
		{
			get { return lazy_LayoutAddFooter_Double.Value; }
		}
		
		/// <summary>
		/// Gets the LayoutAddFooter icon with the specified icon size
		/// </summary>
		/// <param name="iconSize">Size of the icon.</param>
		public static Image LayoutAddFooterWithSize (IconSize iconSize)
		{
			// IconSize.Half returns LayoutAddFooter_Half and IconSize.Double returns
			// LayoutAddFooter_Double. The three remaining cases follow the same pattern as the
			// other WithSize methods.
			switch (iconSize) {
				case IconSize.Half:
					return LayoutAddFooter_Half;
				case IconSize.Normal:
					return LayoutAddFooter;
				case IconSize.NormalUnscaled:
					return LayoutAddFooter_Unscaled;
				case IconSize.OneAndAHalf:
					return LayoutAddFooter_OneAndAHalf;
				case IconSize.Double:
					return LayoutAddFooter_Double;
				default:
					// Throws for sizes without a case. The exception text is built with
					// string.Format, so the size appears as its formatted value.
					throw new NotSupportedException(string.Format("{0} does not support size {1}", "LayoutAddFooterWithSize", iconSize));
			}
		}
		/// <summary>
		/// Raw LayoutAddHeader variant, backed by lazy_LayoutAddHeader_Raw.
		/// </summary>
		public static Image LayoutAddHeader_Raw
		{
			get { return lazy_LayoutAddHeader_Raw.Value; }
		}
		public static Image LayoutAddHeader
		{
			get { return lazy_LayoutAddHeader.Value; }
		}
		public static Image LayoutAddHeader_Unscaled
		{
			get { return lazy_LayoutAddHeader_Unscaled.Value; }
		}
		public static Image LayoutAddHeader_Half
		{
			get { return lazy_LayoutAddHeader_Half.Value; }
		}
		public static Image LayoutAddHeader_OneAndAHalf
		{
			get { return lazy_LayoutAddHeader_OneAndAHalf.Value; }
		}
		public static Image LayoutAddHeader_Double
		{
			get { return lazy_LayoutAddHeader_Double.Value; }
		}
		
		/// <summary>
		/// Gets the LayoutAddHeader icon with the specified icon size
		/// </summary>
		/// <param name="iconSize">Size of the icon.</param>
		public static Image LayoutAddHeaderWithSize (IconSize iconSize)
		{
			// Returns the LayoutAddHeader property matching iconSize. Changing a case here changes
			// only this icon's lookup, not its siblings'.
			switch (iconSize) {
				case IconSize.Half:
					return LayoutAddHeader_Half;
				case IconSize.Normal:
					return LayoutAddHeader;
				case IconSize.NormalUnscaled:
					return LayoutAddHeader_Unscaled;
				case IconSize.OneAndAHalf:
					return LayoutAddHeader_OneAndAHalf;
				case IconSize.Double:
					return LayoutAddHeader_Double;
				default:
					// Rejects unsupported sizes with a message naming LayoutAddHeaderWithSize.
					throw new NotSupportedException(string.Format("{0} does not support size {1}", "LayoutAddHeaderWithSize", iconSize));
			}
		}
		/// <summary>
		/// Raw LayoutAddLeftSidebar variant. No WithSize case leads here.
		/// </summary>
		public static Image LayoutAddLeftSidebar_Raw
		{
			get { return lazy_LayoutAddLeftSidebar_Raw.Value; }
		}
		public static Image LayoutAddLeftSidebar
		{
			get { return lazy_LayoutAddLeftSidebar.Value; }
		}
		public static Image LayoutAddLeftSidebar_Unscaled
		{
			get { return lazy_LayoutAddLeftSidebar_Unscaled.Value; }
		}
		public static Image LayoutAddLeftSidebar_Half
		{
			get { return lazy_LayoutAddLeftSidebar_Half.Value; }
		}
		public static Image LayoutAddLeftSidebar_OneAndAHalf
		{
			get { return lazy_LayoutAddLeftSidebar_OneAndAHalf.Value; }
		}
		public static Image LayoutAddLeftSidebar_Double
		{
			get { return lazy_LayoutAddLeftSidebar_Double.Value; }
		}
		
		/// <summary>
		/// Gets the LayoutAddLeftSidebar icon with the specified icon size
		/// </summary>
		/// <param name="iconSize">Size of the icon.</param>
		public static Image LayoutAddLeftSidebarWithSize (IconSize iconSize)
		{
			// Picks among the five sized LayoutAddLeftSidebar properties. Each property only
			// forwards to its own lazy_ member's Value.
			switch (iconSize) {
				case IconSize.Half:
					return LayoutAddLeftSidebar_Half;
				case IconSize.Normal:
					return LayoutAddLeftSidebar;
				case IconSize.NormalUnscaled:
					return LayoutAddLeftSidebar_Unscaled;
				case IconSize.OneAndAHalf:
					return LayoutAddLeftSidebar_OneAndAHalf;
				case IconSize.Double:
					return LayoutAddLeftSidebar_Double;
				default:
					// An unmatched size ends here and throws, so no image is returned for it.
					throw new NotSupportedException(string.Format("{0} does not support size {1}", "LayoutAddLeftSidebarWithSize", iconSize));
			}
		}
		/// <summary>
		/// Raw LayoutAddRightSidebar variant, read directly from
		/// lazy_LayoutAddRightSidebar_Raw.Value.
		/// </summary>
		public static Image LayoutAddRightSidebar_Raw
		{
			get { return lazy_LayoutAddRightSidebar_Raw.Value; }
		}
		public static Image LayoutAddRightSidebar
		{
			get { return lazy_LayoutAddRightSidebar.Value; }
		}
		public static Image LayoutAddRightSidebar_Unscaled
		{
			get { return lazy_LayoutAddRightSidebar_Unscaled.Value; }
		}
		public static Image LayoutAddRightSidebar_Half
		{
			get { return lazy_LayoutAddRightSidebar_Half.Value; }
		}
		public static Image LayoutAddRightSidebar_OneAndAHalf
		{
			get { return lazy_LayoutAddRightSidebar_OneAndAHalf.Value; }
		}
		public static Image LayoutAddRightSidebar_Double
		{
			get { return lazy_LayoutAddRightSidebar_Double.Value; }
		}
		
		/// <summary>
		/// Gets the LayoutAddRightSidebar icon with the specified icon size
		/// </summary>
		/// <param name="iconSize">Size of the icon.</param>
		public static Image LayoutAddRightSidebarWithSize (IconSize iconSize)
		{
			// The same five-way mapping as LayoutAddLeftSidebarWithSize, but every case reads the
			// right-sidebar properties.
			switch (iconSize) {
				case IconSize.Half:
					return LayoutAddRightSidebar_Half;
				case IconSize.Normal:
					return LayoutAddRightSidebar;
				case IconSize.NormalUnscaled:
					return LayoutAddRightSidebar_Unscaled;
				case IconSize.OneAndAHalf:
					return LayoutAddRightSidebar_OneAndAHalf;
				case IconSize.Double:
					return LayoutAddRightSidebar_Double;
				default:
					// Message text names LayoutAddRightSidebarWithSize; keep it matched to the
					// method name.
					throw new NotSupportedException(string.Format("{0} does not support size {1}", "LayoutAddRightSidebarWithSize", iconSize));
			}
		}
		/// <summary>
		/// Raw LayoutGrid variant. It stays separate from the LayoutGridTopLeftCorner group that
		/// follows.
		/// </summary>
		public static Image LayoutGrid_Raw
		{
			get { return lazy_LayoutGrid_Raw.Value; }
		}
		public static Image LayoutGrid
		{
			get { return lazy_LayoutGrid.Value; }
		}
		public static Image LayoutGrid_Unscaled
		{
			get { return lazy_LayoutGrid_Unscaled.Value; }
		}
		public static Image LayoutGrid_Half
		{
			get { return lazy_LayoutGrid_Half.Value; }
		}
		public static Image LayoutGrid_OneAndAHalf
		{
			get { return lazy_LayoutGrid_OneAndAHalf.Value; }
		}
		public static Image LayoutGrid_Double
		{
			get { return lazy_LayoutGrid_Double.Value; }
		}
		
		/// <summary>
		/// Gets the LayoutGrid icon with the specified icon size
		/// </summary>
		/// <param name="iconSize">Size of the icon.</param>
		public static Image LayoutGridWithSize (IconSize iconSize)
		{
			// For example, IconSize.Normal returns LayoutGrid, which yields lazy_LayoutGrid.Value.
			switch (iconSize) {
				case IconSize.Half:
					return LayoutGrid_Half;
				case IconSize.Normal:
					return LayoutGrid;
				case IconSize.NormalUnscaled:
					return LayoutGrid_Unscaled;
				case IconSize.OneAndAHalf:
					return LayoutGrid_OneAndAHalf;
				case IconSize.Double:
					return LayoutGrid_Double;
				default:
					// Unsupported sizes throw NotSupportedException instead of returning a default
					// image.
					throw new NotSupportedException(string.Format("{0} does not support size {1}", "LayoutGridWithSize", iconSize));
			}
		}
		/// <summary>
		/// Raw LayoutGridTopLeftCorner variant. Only this property exposes it.
		/// </summary>
		public static Image LayoutGridTopLeftCorner_Raw
		{
			get { return lazy_LayoutGridTopLeftCorner_Raw.Value; }
		}
		public static Image LayoutGridTopLeftCorner
		{
			get { return lazy_LayoutGridTopLeftCorner.Value; }
		}
		public static Image LayoutGridTopLeftCorner_Unscaled
		{
			get { return lazy_LayoutGridTopLeftCorner_Unscaled.Value; }
		}
		public static Image LayoutGridTopLeftCorner_Half
		{
			get { return lazy_LayoutGridTopLeftCorner_Half.Value; }
		}
		public static Image LayoutGridTopLeftCorner_OneAndAHalf
		{
			get { return lazy_LayoutGridTopLeftCorner_OneAndAHalf.Value; }
		}
		public static Image LayoutGridTopLeftCorner_Double
		{
			get { return lazy_LayoutGridTopLeftCorner_Double.Value; }
		}
		
		/// <summary>
		/// Gets the LayoutGridTopLeftCorner icon with the specified icon size
		/// </summary>
		/// <param name="iconSize">Size of the icon.</param>
		public static Image LayoutGridTopLeftCornerWithSize (IconSize iconSize)
		{
			// Maps iconSize to a LayoutGridTopLeftCorner property. Each case reads its own lazy_
			// member, so no variant is derived from another here.
			switch (iconSize) {
				case IconSize.Half:
					return LayoutGridTopLeftCorner_Half;
				case IconSize.Normal:
					return LayoutGridTopLeftCorner;
				case IconSize.NormalUnscaled:
					return LayoutGridTopLeftCorner_Unscaled;
				case IconSize.OneAndAHalf:
					return LayoutGridTopLeftCorner_OneAndAHalf;
				case IconSize.Double:
					return LayoutGridTopLeftCorner_Double;
				default:
					// Reached for sizes outside the five cases. The message names
					// LayoutGridTopLeftCornerWithSize.
					throw new NotSupportedException(string.Format("{0} does not support size {1}", "LayoutGridTopLeftCornerWithSize", iconSize));
			}
		}
		/// <summary>
		/// Raw LayoutRemoveFooter variant. It pairs by name with LayoutAddFooter but reads its own
		/// lazy_ member.
		/// </summary>
		public static Image LayoutRemoveFooter_Raw
		{
			get { return lazy_LayoutRemoveFooter_Raw.Value; }
		}
		public static Image LayoutRemoveFooter
		{
			get { return lazy_LayoutRemoveFooter.Value; }
		}
		public static Image LayoutRemoveFooter_Unscaled
		{
			get { return lazy_LayoutRemoveFooter_Unscaled.Value; }
		}
		public static Image LayoutRemoveFooter_Half
		{
			get { return lazy_LayoutRemoveFooter_Half.Value; }
		}
		public static Image LayoutRemoveFooter_OneAndAHalf
		{
			get { return lazy_LayoutRemoveFooter_OneAndAHalf.Value; }
		}
		public static Image LayoutRemoveFooter_Double
		{
			get { return lazy_LayoutRemoveFooter_Double.Value; }
		}
		
		/// <summary>
		/// Gets the LayoutRemoveFooter icon with the specified icon size
		/// </summary>
		/// <param name="iconSize">Size of the icon.</param>
		public static Image LayoutRemoveFooterWithSize (IconSize iconSize)
		{
			// Selects the LayoutRemoveFooter variant for iconSize. For example, IconSize.Half
			// returns LayoutRemoveFooter_Half.
			switch (iconSize) {
				case IconSize.Half:
					return LayoutRemoveFooter_Half;
				case IconSize.Normal:
					return LayoutRemoveFooter;
				case IconSize.NormalUnscaled:
					return LayoutRemoveFooter_Unscaled;
				case IconSize.OneAndAHalf:
					return LayoutRemoveFooter_OneAndAHalf;
				case IconSize.Double:
					return LayoutRemoveFooter_Double;
				default:
					// Throws for any size not listed above.
					throw new NotSupportedException(string.Format("{0} does not support size {1}", "LayoutRemoveFooterWithSize", iconSize));
			}
		}
		/// <summary>
		/// Raw LayoutRemoveHeader variant, separate from the LayoutAddHeader images.
		/// </summary>
		public static Image LayoutRemoveHeader_Raw
		{
			get { return lazy_LayoutRemoveHeader_Raw.Value; }
		}
		public static Image LayoutRemoveHeader
		{
			get { return lazy_LayoutRemoveHeader.Value; }
		}
		public static Image LayoutRemoveHeader_Unscaled
		{
			get { return lazy_LayoutRemoveHeader_Unscaled.Value; }
		}
		public static Image LayoutRemoveHeader_Half
		{
			get { return lazy_LayoutRemoveHeader_Half.Value; }
		}
		public static Image LayoutRemoveHeader_OneAndAHalf
		{
			get { return lazy_LayoutRemoveHeader_OneAndAHalf.Value; }
		}
		public static Image LayoutRemoveHeader_Double
		{
			get { return lazy_LayoutRemoveHeader_Double.Value; }
		}
		
		/// <summary>
		/// Gets the LayoutRemoveHeader icon with the specified icon size
		/// </summary>
		/// <param name="iconSize">Size of the icon.</param>
		public static Image LayoutRemoveHeaderWithSize (IconSize iconSize)
		{
			// Five cases, each returning a LayoutRemoveHeader property. There is no shared
			// fallback between cases.
			switch (iconSize) {
				case IconSize.Half:
					return LayoutRemoveHeader_Half;
				case IconSize.Normal:
					return LayoutRemoveHeader;
				case IconSize.NormalUnscaled:
					return LayoutRemoveHeader_Unscaled;
				case IconSize.OneAndAHalf:
					return LayoutRemoveHeader_OneAndAHalf;
				case IconSize.Double:
					return LayoutRemoveHeader_Double;
				default:
					// The message uses the literal "LayoutRemoveHeaderWithSize" together with the
					// rejected size.
					throw new NotSupportedException(string.Format("{0} does not support size {1}", "LayoutRemoveHeaderWithSize", iconSize));
			}
		}
		/// <summary>
		/// Raw LayoutRemoveLeftSidebar variant. It is only accessible here.
		/// </summary>
		public static Image LayoutRemoveLeftSidebar_Raw
		{
			get { return lazy_LayoutRemoveLeftSidebar_Raw.Value; }
		}
		public static Image LayoutRemoveLeftSidebar
		{
			get { return lazy_LayoutRemoveLeftSidebar.Value; }
		}
		public static Image LayoutRemoveLeftSidebar_Unscaled
		{
			get { return lazy_LayoutRemoveLeftSidebar_Unscaled.Value; }
		}
		public static Image LayoutRemoveLeftSidebar_Half
		{
			get { return lazy_LayoutRemoveLeftSidebar_Half.Value; }
		}
		public static Image LayoutRemoveLeftSidebar_OneAndAHalf
		{
			get { return lazy_LayoutRemoveLeftSidebar_OneAndAHalf.Value; }
		}
		public static Image LayoutRemoveLeftSidebar_Double
		{
			get { return lazy_LayoutRemoveLeftSidebar_Double.Value; }
		}
		
		/// <summary>
		/// Gets the LayoutRemoveLeftSidebar icon with the specified icon size
		/// </summary>
		/// <param name="iconSize">Size of the icon.</param>
		public static Image LayoutRemoveLeftSidebarWithSize (IconSize iconSize)
		{
			// Returns the LayoutRemoveLeftSidebar image for iconSize. Every branch ends in a
			// return, so control never leaves the switch normally.
			switch (iconSize) {
				case IconSize.Half:
					return LayoutRemoveLeftSidebar_Half;
				case IconSize.Normal:
					return LayoutRemoveLeftSidebar;
				case IconSize.NormalUnscaled:
					return LayoutRemoveLeftSidebar_Unscaled;
				case IconSize.OneAndAHalf:
					return LayoutRemoveLeftSidebar_OneAndAHalf;
				case IconSize.Double:
					return LayoutRemoveLeftSidebar_Double;
				default:
					// An unmatched size throws NotSupportedException with this method's name.
					throw new NotSupportedException(string.Format("{0} does not support size {1}", "LayoutRemoveLeftSidebarWithSize", iconSize));
			}
		}
		/// <summary>
		/// Raw LayoutRemoveRightSidebar variant, backed by lazy_LayoutRemoveRightSidebar_Raw.
		/// </summary>
		public static Image LayoutRemoveRightSidebar_Raw
		{
			get { return lazy_LayoutRemoveRightSidebar_Raw.Value; }
		}
		public static Image LayoutRemoveRightSidebar
		{
			get { return lazy_LayoutRemoveRightSidebar.Value; }
		}
		public static Image LayoutRemoveRightSidebar_Unscaled
		{
			get { return lazy_LayoutRemoveRightSidebar_Unscaled.Value; }
		}
		public static Image LayoutRemoveRightSidebar_Half
		{
			get { return lazy_LayoutRemoveRightSidebar_Half.Value; }
		}
		public static Image LayoutRemoveRightSidebar_OneAndAHalf
		{
			get { return lazy_LayoutRemoveRightSidebar_OneAndAHalf.Value; }
		}
		public static Image LayoutRemoveRightSidebar_Double
		{
			get { return lazy_LayoutRemoveRightSidebar_Double.Value; }
		}
		
		/// <summary>
		/// Gets the LayoutRemoveRightSidebar icon with the specified icon size
		/// </summary>
		/// <param name="iconSize">Size of the icon.</param>
		public static Image LayoutRemoveRightSidebarWithSize (IconSize iconSize)
		{
			// The same size-to-property mapping as the other remove-layout lookups, applied to the
			// right-sidebar images.
			switch (iconSize) {
				case IconSize.Half:
					return LayoutRemoveRightSidebar_Half;
				case IconSize.Normal:
					return LayoutRemoveRightSidebar;
				case IconSize.NormalUnscaled:
					return LayoutRemoveRightSidebar_Unscaled;
				case IconSize.OneAndAHalf:
					return LayoutRemoveRightSidebar_OneAndAHalf;
				case IconSize.Double:
					return LayoutRemoveRightSidebar_Double;
				default:
					// Throws on sizes without a case rather than substituting another size.
					throw new NotSupportedException(string.Format("{0} does not support size {1}", "LayoutRemoveRightSidebarWithSize", iconSize));
			}
		}
		/// <summary>
		/// Raw LayoutSwitchMode variant. No WithSize branch selects it.
		/// </summary>
		public static Image LayoutSwitchMode_Raw
		{
			get { return lazy_LayoutSwitchMode_Raw.Value; }
		}
		public static Image LayoutSwitchMode
		{
			get { return lazy_LayoutSwitchMode.Value; }
		}
		public static Image LayoutSwitchMode_Unscaled
		{
			get { return lazy_LayoutSwitchMode_Unscaled.Value; }
		}
		public static Image LayoutSwitchMode_Half
		{
			get { return lazy_LayoutSwitchMode_Half.Value; }
		}
		public static Image LayoutSwitchMode_OneAndAHalf
		{
			get { return lazy_LayoutSwitchMode_OneAndAHalf.Value; }
		}
		public static Image LayoutSwitchMode_Double
		{
			get { return lazy_LayoutSwitchMode_Double.Value; }
		}
		
		/// <summary>
		/// Gets the LayoutSwitchMode icon with the specified icon size
		/// </summary>
		/// <param name="iconSize">Size of the icon.</param>
		public static Image LayoutSwitchModeWithSize (IconSize iconSize)
		{
			// For example, IconSize.NormalUnscaled returns LayoutSwitchMode_Unscaled, which reads
			// lazy_LayoutSwitchMode_Unscaled.Value.
			switch (iconSize) {
				case IconSize.Half:
					return LayoutSwitchMode_Half;
				case IconSize.Normal:
					return LayoutSwitchMode;
				case IconSize.NormalUnscaled:
					return LayoutSwitchMode_Unscaled;
				case IconSize.OneAndAHalf:
					return LayoutSwitchMode_OneAndAHalf;
				case IconSize.Double:
					return LayoutSwitchMode_Double;
				default:
					// Any other size ends here with an exception naming LayoutSwitchModeWithSize.
					throw new NotSupportedException(string.Format("{0} does not support size {1}", "LayoutSwitchModeWithSize", iconSize));
			}
		}
		/// <summary>
		/// Raw Left variant. The getter adds no logic beyond reading Value.
		/// </summary>
		public static Image Left_Raw
		{
			get { return lazy_Left_Raw.Value; }
		}
		public static Image Left
		{
			get { return lazy_Left.Value; }
		}
		public static Image Left_Unscaled
		{
			get { return lazy_Left_Unscaled.Value; }
		}
		public static Image Left_Half
		{
			get { return lazy_Left_Half.Value; }
		}
		public static Image Left_OneAndAHalf
		{
			get { return lazy_Left_OneAndAHalf.Value; }
		}
		public static Image Left_Double
		{
			get { return lazy_Left_Double.Value; }
		}
		
		/// <summary>
		/// Gets the Left icon with the specified icon size
		/// </summary>
		/// <param name="iconSize">Size of the icon.</param>
		public static Image LeftWithSize (IconSize iconSize)
		{
			// Maps iconSize to one of the five sized Left properties.
			switch (iconSize) {
				case IconSize.Half:
					return Left_Half;
				case IconSize.Normal:
					return Left;
				case IconSize.NormalUnscaled:
					return Left_Unscaled;
				case IconSize.OneAndAHalf:
					return Left_OneAndAHalf;
				case IconSize.Double:
					return Left_Double;
				default:
					// Unsupported sizes throw; the literal "LeftWithSize" identifies this lookup
					// in the message.
					throw new NotSupportedException(string.Format("{0} does not support size {1}", "LeftWithSize", iconSize));
			}
		}
		/// <summary>
		/// Raw LineBreak variant, read only through this property.
		/// </summary>
		public static Image LineBreak_Raw
		{
			get { return lazy_LineBreak_Raw.Value; }
		}
		public static Image LineBreak
		{
			get { return lazy_LineBreak.Value; }
		}
		public static Image LineBreak_Unscaled
		{
			get { return lazy_LineBreak_Unscaled.Value; }
		}
		public static Image LineBreak_Half
		{
			get { return lazy_LineBreak_Half.Value; }
		}
		public static Image LineBreak_OneAndAHalf
		{
			get { return lazy_LineBreak_OneAndAHalf.Value; }
		}
		public static Image LineBreak_Double
		{
			get { return lazy_LineBreak_Double.Value; }
		}
		
		/// <summary>
		/// Gets the LineBreak icon with the specified icon size
		/// </summary>
		/// <param name="iconSize">Size of the icon.</param>
		public static Image LineBreakWithSize (IconSize iconSize)
		{
			// Selects the LineBreak variant for iconSize. For example, IconSize.Double returns
			// LineBreak_Double.
			switch (iconSize) {
				case IconSize.Half:
					return LineBreak_Half;
				case IconSize.Normal:
					return LineBreak;
				case IconSize.NormalUnscaled:
					return LineBreak_Unscaled;
				case IconSize.OneAndAHalf:
					return LineBreak_OneAndAHalf;
				case IconSize.Double:
					return LineBreak_Double;
				default:
					// Throws NotSupportedException for any unmatched size.
					throw new NotSupportedException(string.Format("{0} does not support size {1}", "LineBreakWithSize", iconSize));
			}
		}
		/// <summary>
		/// Raw ListView variant, backed by lazy_ListView_Raw.
		/// </summary>
		public static Image ListView_Raw
		{
			get { return lazy_ListView_Raw.Value; }
		}
		public static Image ListView
		{
			get { return lazy_ListView.Value; }
		}
		public static Image ListView_Unscaled
		{
			get { return lazy_ListView_Unscaled.Value; }
		}
		public static Image ListView_Half
		{
			get { return lazy_ListView_Half.Value; }
		}
		public static Image ListView_OneAndAHalf
		{
			get { return lazy_ListView_OneAndAHalf.Value; }
		}
		public static Image ListView_Double
		{
			get { return lazy_ListView_Double.Value; }
		}
		
		/// <summary>
		/// Gets the ListView icon with the specified icon size
		/// </summary>
		/// <param name="iconSize">Size of the icon.</param>
		public static Image ListViewWithSize (IconSize iconSize)
		{
			// Returns one ListView property per supported size, with no fall-through between
			// cases.
			switch (iconSize) {
				case IconSize.Half:
					return ListView_Half;
				case IconSize.Normal:
					return ListView;
				case IconSize.NormalUnscaled:
					return ListView_Unscaled;
				case IconSize.OneAndAHalf:
					return ListView_OneAndAHalf;
				case IconSize.Double:
					return ListView_Double;
				default:
					// The message names ListViewWithSize and the rejected size.
					throw new NotSupportedException(string.Format("{0} does not support size {1}", "ListViewWithSize", iconSize));
			}
		}
		/// <summary>
		/// Raw Lock variant. It is not part of LockWithSize's mapping.
		/// </summary>
		public static Image Lock_Raw
		{
			get { return lazy_Lock_Raw.Value; }
		}
		public static Image Lock
		{
			get { return lazy_Lock.Value; }
		}
		public static Image Lock_Unscaled
		{
			get { return lazy_Lock_Unscaled.Value; }
		}
		public static Image Lock_Half
		{
			get { return lazy_Lock_Half.Value; }
		}
		public static Image Lock_OneAndAHalf
		{
			get { return lazy_Lock_OneAndAHalf.Value; }
		}
		public static Image Lock_Double
		{
			get { return lazy_Lock_Double.Value; }
		}
		
		/// <summary>
		/// Gets the Lock icon with the specified icon size
		/// </summary>
		/// <param name="iconSize">Size of the icon.</param>
		public static Image LockWithSize (IconSize iconSize)
		{
			// IconSize.Normal returns Lock and IconSize.NormalUnscaled returns Lock_Unscaled, each
			// from its own lazy_ member.
			switch (iconSize) {
				case IconSize.Half:
					return Lock_Half;
				case IconSize.Normal:
					return Lock;
				case IconSize.NormalUnscaled:
					return Lock_Unscaled;
				case IconSize.OneAndAHalf:
					return Lock_OneAndAHalf;
				case IconSize.Double:
					return Lock_Double;
				default:
					// Throws for sizes not handled above.
					throw new NotSupportedException(string.Format("{0} does not support size {1}", "LockWithSize", iconSize));
			}
		}
		/// <summary>
		/// Raw LogAction variant, read through lazy_LogAction_Raw.Value.
		/// </summary>
		public static Image LogAction_Raw
		{
			get { return lazy_LogAction_Raw.Value; }
		}
		public static Image LogAction
		{
			get { return lazy_LogAction.Value; }
		}
		public static Image LogAction_Unscaled
		{
			get { return lazy_LogAction_Unscaled.Value; }
		}
		public static Image LogAction_Half
		{
			get { return lazy_LogAction_Half.Value; }
		}
		public static Image LogAction_OneAndAHalf
		{
			get { return lazy_LogAction_OneAndAHalf.Value; }
		}
		public static Image LogAction_Double
		{
			get { return lazy_LogAction_Double.Value; }
		}
		
		/// <summary>
		/// Gets the LogAction icon with the specified icon size
		/// </summary>
		/// <param name="iconSize">Size of the icon.</param>
		public static Image LogActionWithSize (IconSize iconSize)
		{
			// Chooses the LogAction property that matches iconSize.
			switch (iconSize) {
				case IconSize.Half:
					return LogAction_Half;
				case IconSize.Normal:
					return LogAction;
				case IconSize.NormalUnscaled:
					return LogAction_Unscaled;
				case IconSize.OneAndAHalf:
					return LogAction_OneAndAHalf;
				case IconSize.Double:
					return LogAction_Double;
				default:
					// Unmatched sizes throw, with LogActionWithSize in the text.
					throw new NotSupportedException(string.Format("{0} does not support size {1}", "LogActionWithSize", iconSize));
			}
		}
		/// <summary>
		/// Raw LoginID variant, exposed only by this property.
		/// </summary>
		public static Image LoginID_Raw
		{
			get { return lazy_LoginID_Raw.Value; }
		}
		public static Image LoginID
		{
			get { return lazy_LoginID.Value; }
		}
		public static Image LoginID_Unscaled
		{
			get { return lazy_LoginID_Unscaled.Value; }
		}
		public static Image LoginID_Half
		{
			get { return lazy_LoginID_Half.Value; }
		}
		public static Image LoginID_OneAndAHalf
		{
			get { return lazy_LoginID_OneAndAHalf.Value; }
		}
		public static Image LoginID_Double
		{
			get { return lazy_LoginID_Double.Value; }
		}
		
		/// <summary>
		/// Gets the LoginID icon with the specified icon size
		/// </summary>
		/// <param name="iconSize">Size of the icon.</param>
		public static Image LoginIDWithSize (IconSize iconSize)
		{
			// Maps the five sizes onto the LoginID variant properties. For example, IconSize.Half
			// returns LoginID_Half.
			switch (iconSize) {
				case IconSize.Half:
					return LoginID_Half;
				case IconSize.Normal:
					return LoginID;
				case IconSize.NormalUnscaled:
					return LoginID_Unscaled;
				case IconSize.OneAndAHalf:
					return LoginID_OneAndAHalf;
				case IconSize.Double:
					return LoginID_Double;
				default:
					// Throws NotSupportedException for any other size.
					throw new NotSupportedException(string.Format("{0} does not support size {1}", "LoginIDWithSize", iconSize));
			}
		}
		/// <summary>
		/// Raw LoopBlue variant, backed by lazy_LoopBlue_Raw.
		/// </summary>
		public static Image LoopBlue_Raw
		{
			get { return lazy_LoopBlue_Raw.Value; }
		}
		/// <summary>
		/// Normal-size LoopBlue image, returning lazy_LoopBlue.Value.
		/// </summary>
		public static Image LoopBlue
		{
			get { return lazy_LoopBlue.Value; }
		}
		/// <summary>
		/// Unscaled normal LoopBlue image, read from its own lazy_ member rather than from
		/// LoopBlue.
		/// </summary>
		public static Image LoopBlue_Unscaled
		{
			get { return lazy_LoopBlue_Unscaled.Value; }
		}
		/// <summary>
		/// Half-size LoopBlue image.
		/// </summary>
		public static Image LoopBlue_Half
		{
			get { return lazy_LoopBlue_Half.Value; }
		}
		/// <summary>
		/// One-and-a-half-size LoopBlue image. Like the other getters, it forwards straight to the
		/// matching lazy_ member's Value.
		/// </summary>
		public static Image LoopBlue_OneAndAHalf
		{
			get { return lazy_LoopBlue_OneAndAHalf.Value; }
		}
	}
}

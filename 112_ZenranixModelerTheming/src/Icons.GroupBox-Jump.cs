/*
 * Exposes a set of named icons as static System.Drawing.Image properties, each icon in up to six
 * variants: raw, normal, unscaled, half, one-and-a-half and double. Every property getter only
 * returns the Value of its own lazy_ field, so any loading or scaling work sits behind that field
 * rather than in these getters, and this code keeps no other state. For each icon, a WithSize
 * method maps an IconSize value to one of five sized properties through a switch and throws
 * NotSupportedException for any value without a case. The raw variant is reached only through its
 * own property, never through a WithSize method.
 */
namespace Zenranix.Modeler.Theming
{
	public partial class Icons
	{
		/// <summary>
		/// Normal-size GroupBox icon. GroupBoxWithSize returns this property for IconSize.Normal,
		/// so code that asks by size and code that reads the property directly both go through the
		/// same field.
		/// </summary>
		public static System.Drawing.Image GroupBox
		{
			// No null check, copy or conversion happens here. Whatever lazy_GroupBox.Value yields
			// passes straight to the caller, and so does any exception thrown while that value is
			// produced.
			get {
				return lazy_GroupBox.Value;
			}
		}
		/// <summary>
		/// Unscaled counterpart of GroupBox, chosen by GroupBoxWithSize for
		/// IconSize.NormalUnscaled. It reads a field of its own, so at this level it is never
		/// derived from GroupBox.
		/// </summary>
		public static System.Drawing.Image GroupBox_Unscaled
		{
			get {
				return lazy_GroupBox_Unscaled.Value;
			}
		}
		/// <summary>
		/// Half-size variant, returned for IconSize.Half; like its siblings it depends on nothing
		/// but its own field.
		/// </summary>
		public static System.Drawing.Image GroupBox_Half
		{
			get {
				return lazy_GroupBox_Half.Value;
			}
		}
		/// <summary>
		/// Variant at one and a half times the size, returned for IconSize.OneAndAHalf.
		/// </summary>
		public static System.Drawing.Image GroupBox_OneAndAHalf
		{
			get {
				return lazy_GroupBox_OneAndAHalf.Value;
			}
		}
		/// <summary>
		/// Double-size variant, returned for IconSize.Double.
		/// </summary>
		public static System.Drawing.Image GroupBox_Double
		{
			get {
				return lazy_GroupBox_Double.Value;
			}
		}
		/// <summary>
		/// Picks one GroupBox variant by size. Each case returns a property, not the field, so the
		/// lookup takes the same path to the lazy field as a direct read. Trace:
		/// GroupBoxWithSize(IconSize.Double) matches the last case and returns GroupBox_Double,
		/// which reads lazy_GroupBox_Double.Value. Only five sizes are mapped, and a missing size
		/// never falls back to a nearby one.
		/// </summary>
		public static System.Drawing.Image GroupBoxWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
		{
			switch (iconSize)
			{
				case Zenranix.Modeler.Theming.IconSize.Half:
					return GroupBox_Half;
				case Zenranix.Modeler.Theming.IconSize.Normal:
					return GroupBox;
				case Zenranix.Modeler.Theming.IconSize.NormalUnscaled:
					return GroupBox_Unscaled;
				case Zenranix.Modeler.Theming.IconSize.OneAndAHalf:
					return GroupBox_OneAndAHalf;
				case Zenranix.Modeler.Theming.IconSize.Double:
					return GroupBox_Double;
				// Any other value lands here, such as a new IconSize member or an undefined number
				// cast to the enum. For (IconSize)42 the message reads "GroupBoxWithSize does not
				// support size 42", because formatting an undefined enum value prints its number.
				default:
					throw new System.NotSupportedException(string.Format("GroupBoxWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw Hammer image. No case in HammerWithSize returns it, so a caller that needs it must
		/// name this property directly.
		/// </summary>
		public static System.Drawing.Image Hammer_Raw
		{
			get {
				return lazy_Hammer_Raw.Value;
			}
		}
		/// <summary>
		/// Hammer at normal size; HammerWithSize gives this for IconSize.Normal.
		/// </summary>
		public static System.Drawing.Image Hammer
		{
			get {
				return lazy_Hammer.Value;
			}
		}
		/// <summary>
		/// Kept apart from Hammer: IconSize.NormalUnscaled selects this property, not the normal
		/// one.
		/// </summary>
		public static System.Drawing.Image Hammer_Unscaled
		{
			get {
				return lazy_Hammer_Unscaled.Value;
			}
		}
		public static System.Drawing.Image Hammer_Half
		{
			get {
				return lazy_Hammer_Half.Value;
			}
		}
		public static System.Drawing.Image Hammer_OneAndAHalf
		{
			get {
				return lazy_Hammer_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image Hammer_Double
		{
			get {
				return lazy_Hammer_Double.Value;
			}
		}
		/// <summary>
		/// Same mapping as GroupBoxWithSize, applied to the Hammer fields. A new IconSize member
		/// does not break the build here. The new value reaches the default branch and throws at
		/// run time, so every WithSize method needs a case of its own for it.
		/// </summary>
		public static System.Drawing.Image HammerWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
		{
			switch (iconSize)
			{
				case Zenranix.Modeler.Theming.IconSize.Half:
					return Hammer_Half;
				case Zenranix.Modeler.Theming.IconSize.Normal:
					return Hammer;
				case Zenranix.Modeler.Theming.IconSize.NormalUnscaled:
					return Hammer_Unscaled;
				case Zenranix.Modeler.Theming.IconSize.OneAndAHalf:
					return Hammer_OneAndAHalf;
				case Zenranix.Modeler.Theming.IconSize.Double:
					return Hammer_Double;
				// The method name in this message is a string literal, so renaming HammerWithSize
				// leaves the old name in the text unless the literal is changed as well.
				default:
					throw new System.NotSupportedException(string.Format("HammerWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Header_Raw and the five sized Header properties each read a distinct field. None of
		/// these getters builds the sized images from the raw one.
		/// </summary>
		public static System.Drawing.Image Header_Raw
		{
			get {
				return lazy_Header_Raw.Value;
			}
		}
		public static System.Drawing.Image Header
		{
			get {
				return lazy_Header.Value;
			}
		}
		public static System.Drawing.Image Header_Unscaled
		{
			get {
				return lazy_Header_Unscaled.Value;
			}
		}
		public static System.Drawing.Image Header_Half
		{
			get {
				return lazy_Header_Half.Value;
			}
		}
		public static System.Drawing.Image Header_OneAndAHalf
		{
			get {
				return lazy_Header_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image Header_Double
		{
			get {
				return lazy_Header_Double.Value;
			}
		}
		/// <summary>
		/// Case labels are distinct constants, so their order does not change the result:
		/// IconSize.OneAndAHalf returns Header_OneAndAHalf wherever that case sits. A duplicated
		/// label would be a compile error.
		/// </summary>
		public static System.Drawing.Image HeaderWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
		{
			switch (iconSize)
			{
				case Zenranix.Modeler.Theming.IconSize.Half:
					return Header_Half;
				case Zenranix.Modeler.Theming.IconSize.Normal:
					return Header;
				case Zenranix.Modeler.Theming.IconSize.NormalUnscaled:
					return Header_Unscaled;
				case Zenranix.Modeler.Theming.IconSize.OneAndAHalf:
					return Header_OneAndAHalf;
				case Zenranix.Modeler.Theming.IconSize.Double:
					return Header_Double;
				default:
					throw new System.NotSupportedException(string.Format("HeaderWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw Help image, readable only through this property.
		/// </summary>
		public static System.Drawing.Image Help_Raw
		{
			get {
				return lazy_Help_Raw.Value;
			}
		}
		/// <summary>
		/// Help at normal size. Reading it twice reads lazy_Help.Value twice; the getter stores
		/// nothing itself.
		/// </summary>
		public static System.Drawing.Image Help
		{
			get {
				return lazy_Help.Value;
			}
		}
		public static System.Drawing.Image Help_Unscaled
		{
			get {
				return lazy_Help_Unscaled.Value;
			}
		}
		public static System.Drawing.Image Help_Half
		{
			get {
				return lazy_Help_Half.Value;
			}
		}
		public static System.Drawing.Image Help_OneAndAHalf
		{
			get {
				return lazy_Help_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image Help_Double
		{
			get {
				return lazy_Help_Double.Value;
			}
		}
		/// <summary>
		/// Returns one of five Help variants. IconSize.NormalUnscaled yields Help_Unscaled rather
		/// than Help, so the two normal-size entries stay distinct.
		/// </summary>
		public static System.Drawing.Image HelpWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
		{
			switch (iconSize)
			{
				case Zenranix.Modeler.Theming.IconSize.Half:
					return Help_Half;
				case Zenranix.Modeler.Theming.IconSize.Normal:
					return Help;
				case Zenranix.Modeler.Theming.IconSize.NormalUnscaled:
					return Help_Unscaled;
				case Zenranix.Modeler.Theming.IconSize.OneAndAHalf:
					return Help_OneAndAHalf;
				case Zenranix.Modeler.Theming.IconSize.Double:
					return Help_Double;
				default:
					throw new System.NotSupportedException(string.Format("HelpWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// History follows the same layout as the icons above: a raw property, five sized
		/// properties and a size selector, each backed by its own field.
		/// </summary>
		public static System.Drawing.Image History_Raw
		{
			get {
				return lazy_History_Raw.Value;
			}
		}
		public static System.Drawing.Image History
		{
			get {
				return lazy_History.Value;
			}
		}
		public static System.Drawing.Image History_Unscaled
		{
			get {
				return lazy_History_Unscaled.Value;
			}
		}
		public static System.Drawing.Image History_Half
		{
			get {
				return lazy_History_Half.Value;
			}
		}
		public static System.Drawing.Image History_OneAndAHalf
		{
			get {
				return lazy_History_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image History_Double
		{
			get {
				return lazy_History_Double.Value;
			}
		}
		/// <summary>
		/// Example: HistoryWithSize(IconSize.Half) returns History_Half, whose getter reads
		/// lazy_History_Half.Value. The selector adds no caching or validation beyond the switch
		/// itself.
		/// </summary>
		public static System.Drawing.Image HistoryWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
		{
			switch (iconSize)
			{
				case Zenranix.Modeler.Theming.IconSize.Half:
					return History_Half;
				case Zenranix.Modeler.Theming.IconSize.Normal:
					return History;
				case Zenranix.Modeler.Theming.IconSize.NormalUnscaled:
					return History_Unscaled;
				case Zenranix.Modeler.Theming.IconSize.OneAndAHalf:
					return History_OneAndAHalf;
				case Zenranix.Modeler.Theming.IconSize.Double:
					return History_Double;
				// The failing size appears in the message, which tells a caller which IconSize
				// value has no History variant mapped.
				default:
					throw new System.NotSupportedException(string.Format("HistoryWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw HybridMobile image, outside the set that HybridMobileWithSize can return.
		/// </summary>
		public static System.Drawing.Image HybridMobile_Raw
		{
			get {
				return lazy_HybridMobile_Raw.Value;
			}
		}
		public static System.Drawing.Image HybridMobile
		{
			get {
				return lazy_HybridMobile.Value;
			}
		}
		public static System.Drawing.Image HybridMobile_Unscaled
		{
			get {
				return lazy_HybridMobile_Unscaled.Value;
			}
		}
		public static System.Drawing.Image HybridMobile_Half
		{
			get {
				return lazy_HybridMobile_Half.Value;
			}
		}
		public static System.Drawing.Image HybridMobile_OneAndAHalf
		{
			get {
				return lazy_HybridMobile_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image HybridMobile_Double
		{
			get {
				return lazy_HybridMobile_Double.Value;
			}
		}
		/// <summary>
		/// Maps IconSize to a HybridMobile variant. Its cases mirror the other selectors, so a
		/// change to one size mapping has to be repeated here to keep the families consistent.
		/// </summary>
		public static System.Drawing.Image HybridMobileWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
		{
			switch (iconSize)
			{
				case Zenranix.Modeler.Theming.IconSize.Half:
					return HybridMobile_Half;
				case Zenranix.Modeler.Theming.IconSize.Normal:
					return HybridMobile;
				case Zenranix.Modeler.Theming.IconSize.NormalUnscaled:
					return HybridMobile_Unscaled;
				case Zenranix.Modeler.Theming.IconSize.OneAndAHalf:
					return HybridMobile_OneAndAHalf;
				case Zenranix.Modeler.Theming.IconSize.Double:
					return HybridMobile_Double;
				default:
					throw new System.NotSupportedException(string.Format("HybridMobileWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// HybridMobileWhite has its own full set of fields. Nothing here derives it from
		/// HybridMobile, so a variant added to one family does not appear in the other.
		/// </summary>
		public static System.Drawing.Image HybridMobileWhite_Raw
		{
			get {
				return lazy_HybridMobileWhite_Raw.Value;
			}
		}
		public static System.Drawing.Image HybridMobileWhite
		{
			get {
				return lazy_HybridMobileWhite.Value;
			}
		}
		public static System.Drawing.Image HybridMobileWhite_Unscaled
		{
			get {
				return lazy_HybridMobileWhite_Unscaled.Value;
			}
		}
		public static System.Drawing.Image HybridMobileWhite_Half
		{
			get {
				return lazy_HybridMobileWhite_Half.Value;
			}
		}
		public static System.Drawing.Image HybridMobileWhite_OneAndAHalf
		{
			get {
				return lazy_HybridMobileWhite_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image HybridMobileWhite_Double
		{
			get {
				return lazy_HybridMobileWhite_Double.Value;
			}
		}
		/// <summary>
		/// Selects among the HybridMobileWhite variants only; it never returns a HybridMobile
		/// image, even for sizes the two families share.
		/// </summary>
		public static System.Drawing.Image HybridMobileWhiteWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
		{
			switch (iconSize)
			{
				case Zenranix.Modeler.Theming.IconSize.Half:
					return HybridMobileWhite_Half;
				case Zenranix.Modeler.Theming.IconSize.Normal:
					return HybridMobileWhite;
				case Zenranix.Modeler.Theming.IconSize.NormalUnscaled:
					return HybridMobileWhite_Unscaled;
				case Zenranix.Modeler.Theming.IconSize.OneAndAHalf:
					return HybridMobileWhite_OneAndAHalf;
				case Zenranix.Modeler.Theming.IconSize.Double:
					return HybridMobileWhite_Double;
				default:
					throw new System.NotSupportedException(string.Format("HybridMobileWhiteWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw HybridPhone image, returned only by this property.
		/// </summary>
		public static System.Drawing.Image HybridPhone_Raw
		{
			get {
				return lazy_HybridPhone_Raw.Value;
			}
		}
		public static System.Drawing.Image HybridPhone
		{
			get {
				return lazy_HybridPhone.Value;
			}
		}
		public static System.Drawing.Image HybridPhone_Unscaled
		{
			get {
				return lazy_HybridPhone_Unscaled.Value;
			}
		}
		public static System.Drawing.Image HybridPhone_Half
		{
			get {
				return lazy_HybridPhone_Half.Value;
			}
		}
		public static System.Drawing.Image HybridPhone_OneAndAHalf
		{
			get {
				return lazy_HybridPhone_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image HybridPhone_Double
		{
			get {
				return lazy_HybridPhone_Double.Value;
			}
		}
		/// <summary>
		/// IconSize.Normal yields HybridPhone and IconSize.Double yields HybridPhone_Double. Any
		/// value other than the five listed throws instead of returning null.
		/// </summary>
		public static System.Drawing.Image HybridPhoneWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
		{
			switch (iconSize)
			{
				case Zenranix.Modeler.Theming.IconSize.Half:
					return HybridPhone_Half;
				case Zenranix.Modeler.Theming.IconSize.Normal:
					return HybridPhone;
				case Zenranix.Modeler.Theming.IconSize.NormalUnscaled:
					return HybridPhone_Unscaled;
				case Zenranix.Modeler.Theming.IconSize.OneAndAHalf:
					return HybridPhone_OneAndAHalf;
				case Zenranix.Modeler.Theming.IconSize.Double:
					return HybridPhone_Double;
				default:
					throw new System.NotSupportedException(string.Format("HybridPhoneWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw HybridTablet image; the sized HybridTablet properties below read separate fields.
		/// </summary>
		public static System.Drawing.Image HybridTablet_Raw
		{
			get {
				return lazy_HybridTablet_Raw.Value;
			}
		}
		public static System.Drawing.Image HybridTablet
		{
			get {
				return lazy_HybridTablet.Value;
			}
		}
		public static System.Drawing.Image HybridTablet_Unscaled
		{
			get {
				return lazy_HybridTablet_Unscaled.Value;
			}
		}
		public static System.Drawing.Image HybridTablet_Half
		{
			get {
				return lazy_HybridTablet_Half.Value;
			}
		}
		public static System.Drawing.Image HybridTablet_OneAndAHalf
		{
			get {
				return lazy_HybridTablet_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image HybridTablet_Double
		{
			get {
				return lazy_HybridTablet_Double.Value;
			}
		}
		/// <summary>
		/// Same five-way switch as the other hybrid icons, applied to the HybridTablet fields.
		/// </summary>
		public static System.Drawing.Image HybridTabletWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
		{
			switch (iconSize)
			{
				case Zenranix.Modeler.Theming.IconSize.Half:
					return HybridTablet_Half;
				case Zenranix.Modeler.Theming.IconSize.Normal:
					return HybridTablet;
				case Zenranix.Modeler.Theming.IconSize.NormalUnscaled:
					return HybridTablet_Unscaled;
				case Zenranix.Modeler.Theming.IconSize.OneAndAHalf:
					return HybridTablet_OneAndAHalf;
				case Zenranix.Modeler.Theming.IconSize.Double:
					return HybridTablet_Double;
				default:
					throw new System.NotSupportedException(string.Format("HybridTabletWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Image and Images are separate families with separate fields and selectors. ImageWithSize
		/// and ImagesWithSize differ by one letter and return different icons.
		/// </summary>
		public static System.Drawing.Image Image_Raw
		{
			get {
				return lazy_Image_Raw.Value;
			}
		}
		/// <summary>
		/// Normal-size Image icon. The property shares its simple name with the
		/// System.Drawing.Image type, which every declaration here names in full.
		/// </summary>
		public static System.Drawing.Image Image
		{
			get {
				return lazy_Image.Value;
			}
		}
		public static System.Drawing.Image Image_Unscaled
		{
			get {
				return lazy_Image_Unscaled.Value;
			}
		}
		public static System.Drawing.Image Image_Half
		{
			get {
				return lazy_Image_Half.Value;
			}
		}
		public static System.Drawing.Image Image_OneAndAHalf
		{
			get {
				return lazy_Image_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image Image_Double
		{
			get {
				return lazy_Image_Double.Value;
			}
		}
		/// <summary>
		/// Example: ImageWithSize(IconSize.NormalUnscaled) returns Image_Unscaled, not Image. Only
		/// IconSize.Normal maps to the plain property.
		/// </summary>
		public static System.Drawing.Image ImageWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
		{
			switch (iconSize)
			{
				case Zenranix.Modeler.Theming.IconSize.Half:
					return Image_Half;
				case Zenranix.Modeler.Theming.IconSize.Normal:
					return Image;
				case Zenranix.Modeler.Theming.IconSize.NormalUnscaled:
					return Image_Unscaled;
				case Zenranix.Modeler.Theming.IconSize.OneAndAHalf:
					return Image_OneAndAHalf;
				case Zenranix.Modeler.Theming.IconSize.Double:
					return Image_Double;
				default:
					throw new System.NotSupportedException(string.Format("ImageWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw ImageAdd image, reachable only by this name.
		/// </summary>
		public static System.Drawing.Image ImageAdd_Raw
		{
			get {
				return lazy_ImageAdd_Raw.Value;
			}
		}
		public static System.Drawing.Image ImageAdd
		{
			get {
				return lazy_ImageAdd.Value;
			}
		}
		public static System.Drawing.Image ImageAdd_Unscaled
		{
			get {
				return lazy_ImageAdd_Unscaled.Value;
			}
		}
		public static System.Drawing.Image ImageAdd_Half
		{
			get {
				return lazy_ImageAdd_Half.Value;
			}
		}
		public static System.Drawing.Image ImageAdd_OneAndAHalf
		{
			get {
				return lazy_ImageAdd_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image ImageAdd_Double
		{
			get {
				return lazy_ImageAdd_Double.Value;
			}
		}
		/// <summary>
		/// Switch over the five sizes for ImageAdd. The default branch throws
		/// NotSupportedException, so no input ever returns null from the switch itself.
		/// </summary>
		public static System.Drawing.Image ImageAddWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
		{
			switch (iconSize)
			{
				case Zenranix.Modeler.Theming.IconSize.Half:
					return ImageAdd_Half;
				case Zenranix.Modeler.Theming.IconSize.Normal:
					return ImageAdd;
				case Zenranix.Modeler.Theming.IconSize.NormalUnscaled:
					return ImageAdd_Unscaled;
				case Zenranix.Modeler.Theming.IconSize.OneAndAHalf:
					return ImageAdd_OneAndAHalf;
				case Zenranix.Modeler.Theming.IconSize.Double:
					return ImageAdd_Double;
				default:
					throw new System.NotSupportedException(string.Format("ImageAddWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw ImageCollection image; no selector case refers to it.
		/// </summary>
		public static System.Drawing.Image ImageCollection_Raw
		{
			get {
				return lazy_ImageCollection_Raw.Value;
			}
		}
		public static System.Drawing.Image ImageCollection
		{
			get {
				return lazy_ImageCollection.Value;
			}
		}
		public static System.Drawing.Image ImageCollection_Unscaled
		{
			get {
				return lazy_ImageCollection_Unscaled.Value;
			}
		}
		public static System.Drawing.Image ImageCollection_Half
		{
			get {
				return lazy_ImageCollection_Half.Value;
			}
		}
		public static System.Drawing.Image ImageCollection_OneAndAHalf
		{
			get {
				return lazy_ImageCollection_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image ImageCollection_Double
		{
			get {
				return lazy_ImageCollection_Double.Value;
			}
		}
		/// <summary>
		/// IconSize.Half returns ImageCollection_Half. Each case is a plain property read, so the
		/// cost of a call is that of the chosen field's Value.
		/// </summary>
		public static System.Drawing.Image ImageCollectionWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
		{
			switch (iconSize)
			{
				case Zenranix.Modeler.Theming.IconSize.Half:
					return ImageCollection_Half;
				case Zenranix.Modeler.Theming.IconSize.Normal:
					return ImageCollection;
				case Zenranix.Modeler.Theming.IconSize.NormalUnscaled:
					return ImageCollection_Unscaled;
				case Zenranix.Modeler.Theming.IconSize.OneAndAHalf:
					return ImageCollection_OneAndAHalf;
				case Zenranix.Modeler.Theming.IconSize.Double:
					return ImageCollection_Double;
				default:
					throw new System.NotSupportedException(string.Format("ImageCollectionWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw ImageDelete image.
		/// </summary>
		public static System.Drawing.Image ImageDelete_Raw
		{
			get {
				return lazy_ImageDelete_Raw.Value;
			}
		}
		public static System.Drawing.Image ImageDelete
		{
			get {
				return lazy_ImageDelete.Value;
			}
		}
		public static System.Drawing.Image ImageDelete_Unscaled
		{
			get {
				return lazy_ImageDelete_Unscaled.Value;
			}
		}
		public static System.Drawing.Image ImageDelete_Half
		{
			get {
				return lazy_ImageDelete_Half.Value;
			}
		}
		public static System.Drawing.Image ImageDelete_OneAndAHalf
		{
			get {
				return lazy_ImageDelete_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image ImageDelete_Double
		{
			get {
				return lazy_ImageDelete_Double.Value;
			}
		}
		/// <summary>
		/// Selector for the ImageDelete variants, with the same five cases and the same exception
		/// for anything else.
		/// </summary>
		public static System.Drawing.Image ImageDeleteWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
		{
			switch (iconSize)
			{
				case Zenranix.Modeler.Theming.IconSize.Half:
					return ImageDelete_Half;
				case Zenranix.Modeler.Theming.IconSize.Normal:
					return ImageDelete;
				case Zenranix.Modeler.Theming.IconSize.NormalUnscaled:
					return ImageDelete_Unscaled;
				case Zenranix.Modeler.Theming.IconSize.OneAndAHalf:
					return ImageDelete_OneAndAHalf;
				case Zenranix.Modeler.Theming.IconSize.Double:
					return ImageDelete_Double;
				default:
					throw new System.NotSupportedException(string.Format("ImageDeleteWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Images is a separate icon from Image, with its own fields for every variant.
		/// </summary>
		public static System.Drawing.Image Images_Raw
		{
			get {
				return lazy_Images_Raw.Value;
			}
		}
		public static System.Drawing.Image Images
		{
			get {
				return lazy_Images.Value;
			}
		}
		public static System.Drawing.Image Images_Unscaled
		{
			get {
				return lazy_Images_Unscaled.Value;
			}
		}
		public static System.Drawing.Image Images_Half
		{
			get {
				return lazy_Images_Half.Value;
			}
		}
		public static System.Drawing.Image Images_OneAndAHalf
		{
			get {
				return lazy_Images_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image Images_Double
		{
			get {
				return lazy_Images_Double.Value;
			}
		}
		/// <summary>
		/// Returns an Images variant; passing a size meant for ImageWithSize here still returns an
		/// Images image, because the two selectors share no fields.
		/// </summary>
		public static System.Drawing.Image ImagesWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
		{
			switch (iconSize)
			{
				case Zenranix.Modeler.Theming.IconSize.Half:
					return Images_Half;
				case Zenranix.Modeler.Theming.IconSize.Normal:
					return Images;
				case Zenranix.Modeler.Theming.IconSize.NormalUnscaled:
					return Images_Unscaled;
				case Zenranix.Modeler.Theming.IconSize.OneAndAHalf:
					return Images_OneAndAHalf;
				case Zenranix.Modeler.Theming.IconSize.Double:
					return Images_Double;
				default:
					throw new System.NotSupportedException(string.Format("ImagesWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw ImageUploader image, read only through this property.
		/// </summary>
		public static System.Drawing.Image ImageUploader_Raw
		{
			get {
				return lazy_ImageUploader_Raw.Value;
			}
		}
		public static System.Drawing.Image ImageUploader
		{
			get {
				return lazy_ImageUploader.Value;
			}
		}
		public static System.Drawing.Image ImageUploader_Unscaled
		{
			get {
				return lazy_ImageUploader_Unscaled.Value;
			}
		}
		public static System.Drawing.Image ImageUploader_Half
		{
			get {
				return lazy_ImageUploader_Half.Value;
			}
		}
		public static System.Drawing.Image ImageUploader_OneAndAHalf
		{
			get {
				return lazy_ImageUploader_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image ImageUploader_Double
		{
			get {
				return lazy_ImageUploader_Double.Value;
			}
		}
		/// <summary>
		/// Five-way mapping for ImageUploader. An undefined IconSize value throws and names
		/// ImageUploaderWithSize in the message.
		/// </summary>
		public static System.Drawing.Image ImageUploaderWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
		{
			switch (iconSize)
			{
				case Zenranix.Modeler.Theming.IconSize.Half:
					return ImageUploader_Half;
				case Zenranix.Modeler.Theming.IconSize.Normal:
					return ImageUploader;
				case Zenranix.Modeler.Theming.IconSize.NormalUnscaled:
					return ImageUploader_Unscaled;
				case Zenranix.Modeler.Theming.IconSize.OneAndAHalf:
					return ImageUploader_OneAndAHalf;
				case Zenranix.Modeler.Theming.IconSize.Double:
					return ImageUploader_Double;
				default:
					throw new System.NotSupportedException(string.Format("ImageUploaderWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw Import image.
		/// </summary>
		public static System.Drawing.Image Import_Raw
		{
			get {
				return lazy_Import_Raw.Value;
			}
		}
		public static System.Drawing.Image Import
		{
			get {
				return lazy_Import.Value;
			}
		}
		public static System.Drawing.Image Import_Unscaled
		{
			get {
				return lazy_Import_Unscaled.Value;
			}
		}
		public static System.Drawing.Image Import_Half
		{
			get {
				return lazy_Import_Half.Value;
			}
		}
		public static System.Drawing.Image Import_OneAndAHalf
		{
			get {
				return lazy_Import_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image Import_Double
		{
			get {
				return lazy_Import_Double.Value;
			}
		}
		/// <summary>
		/// IconSize.Double returns Import_Double. Import and ImportMapping are separate families,
		/// and this selector never returns an ImportMapping image.
		/// </summary>
		public static System.Drawing.Image ImportWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
		{
			switch (iconSize)
			{
				case Zenranix.Modeler.Theming.IconSize.Half:
					return Import_Half;
				case Zenranix.Modeler.Theming.IconSize.Normal:
					return Import;
				case Zenranix.Modeler.Theming.IconSize.NormalUnscaled:
					return Import_Unscaled;
				case Zenranix.Modeler.Theming.IconSize.OneAndAHalf:
					return Import_OneAndAHalf;
				case Zenranix.Modeler.Theming.IconSize.Double:
					return Import_Double;
				default:
					throw new System.NotSupportedException(string.Format("ImportWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw ImportMapping image, with separate fields for every sized variant below.
		/// </summary>
		public static System.Drawing.Image ImportMapping_Raw
		{
			get {
				return lazy_ImportMapping_Raw.Value;
			}
		}
		public static System.Drawing.Image ImportMapping
		{
			get {
				return lazy_ImportMapping.Value;
			}
		}
		public static System.Drawing.Image ImportMapping_Unscaled
		{
			get {
				return lazy_ImportMapping_Unscaled.Value;
			}
		}
		public static System.Drawing.Image ImportMapping_Half
		{
			get {
				return lazy_ImportMapping_Half.Value;
			}
		}
		public static System.Drawing.Image ImportMapping_OneAndAHalf
		{
			get {
				return lazy_ImportMapping_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image ImportMapping_Double
		{
			get {
				return lazy_ImportMapping_Double.Value;
			}
		}
		/// <summary>
		/// Selector for ImportMapping; its cases match those of ImportWithSize but read the
		/// ImportMapping properties.
		/// </summary>
		public static System.Drawing.Image ImportMappingWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
		{
			switch (iconSize)
			{
				case Zenranix.Modeler.Theming.IconSize.Half:
					return ImportMapping_Half;
				case Zenranix.Modeler.Theming.IconSize.Normal:
					return ImportMapping;
				case Zenranix.Modeler.Theming.IconSize.NormalUnscaled:
					return ImportMapping_Unscaled;
				case Zenranix.Modeler.Theming.IconSize.OneAndAHalf:
					return ImportMapping_OneAndAHalf;
				case Zenranix.Modeler.Theming.IconSize.Double:
					return ImportMapping_Double;
				default:
					throw new System.NotSupportedException(string.Format("ImportMappingWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw Information image.
		/// </summary>
		public static System.Drawing.Image Information_Raw
		{
			get {
				return lazy_Information_Raw.Value;
			}
		}
		public static System.Drawing.Image Information
		{
			get {
				return lazy_Information.Value;
			}
		}
		public static System.Drawing.Image Information_Unscaled
		{
			get {
				return lazy_Information_Unscaled.Value;
			}
		}
		public static System.Drawing.Image Information_Half
		{
			get {
				return lazy_Information_Half.Value;
			}
		}
		public static System.Drawing.Image Information_OneAndAHalf
		{
			get {
				return lazy_Information_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image Information_Double
		{
			get {
				return lazy_Information_Double.Value;
			}
		}
		/// <summary>
		/// IconSize.OneAndAHalf yields Information_OneAndAHalf. Sizes outside the five cases throw
		/// rather than fall back to the normal image.
		/// </summary>
		public static System.Drawing.Image InformationWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
		{
			switch (iconSize)
			{
				case Zenranix.Modeler.Theming.IconSize.Half:
					return Information_Half;
				case Zenranix.Modeler.Theming.IconSize.Normal:
					return Information;
				case Zenranix.Modeler.Theming.IconSize.NormalUnscaled:
					return Information_Unscaled;
				case Zenranix.Modeler.Theming.IconSize.OneAndAHalf:
					return Information_OneAndAHalf;
				case Zenranix.Modeler.Theming.IconSize.Double:
					return Information_Double;
				default:
					throw new System.NotSupportedException(string.Format("InformationWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// InformationGray has its own fields. No getter here turns an Information image into this
		/// one.
		/// </summary>
		public static System.Drawing.Image InformationGray_Raw
		{
			get {
				return lazy_InformationGray_Raw.Value;
			}
		}
		public static System.Drawing.Image InformationGray
		{
			get {
				return lazy_InformationGray.Value;
			}
		}
		public static System.Drawing.Image InformationGray_Unscaled
		{
			get {
				return lazy_InformationGray_Unscaled.Value;
			}
		}
		public static System.Drawing.Image InformationGray_Half
		{
			get {
				return lazy_InformationGray_Half.Value;
			}
		}
		public static System.Drawing.Image InformationGray_OneAndAHalf
		{
			get {
				return lazy_InformationGray_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image InformationGray_Double
		{
			get {
				return lazy_InformationGray_Double.Value;
			}
		}
		/// <summary>
		/// Picks an InformationGray variant; it never returns an Information image, even for the
		/// same size.
		/// </summary>
		public static System.Drawing.Image InformationGrayWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
		{
			switch (iconSize)
			{
				case Zenranix.Modeler.Theming.IconSize.Half:
					return InformationGray_Half;
				case Zenranix.Modeler.Theming.IconSize.Normal:
					return InformationGray;
				case Zenranix.Modeler.Theming.IconSize.NormalUnscaled:
					return InformationGray_Unscaled;
				case Zenranix.Modeler.Theming.IconSize.OneAndAHalf:
					return InformationGray_OneAndAHalf;
				case Zenranix.Modeler.Theming.IconSize.Double:
					return InformationGray_Double;
				default:
					throw new System.NotSupportedException(string.Format("InformationGrayWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw InputObject image, outside what InputObjectWithSize returns.
		/// </summary>
		public static System.Drawing.Image InputObject_Raw
		{
			get {
				return lazy_InputObject_Raw.Value;
			}
		}
		public static System.Drawing.Image InputObject
		{
			get {
				return lazy_InputObject.Value;
			}
		}
		public static System.Drawing.Image InputObject_Unscaled
		{
			get {
				return lazy_InputObject_Unscaled.Value;
			}
		}
		public static System.Drawing.Image InputObject_Half
		{
			get {
				return lazy_InputObject_Half.Value;
			}
		}
		public static System.Drawing.Image InputObject_OneAndAHalf
		{
			get {
				return lazy_InputObject_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image InputObject_Double
		{
			get {
				return lazy_InputObject_Double.Value;
			}
		}
		/// <summary>
		/// Five-way mapping for InputObject, built the same way as the other selectors.
		/// </summary>
		public static System.Drawing.Image InputObjectWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
		{
			switch (iconSize)
			{
				case Zenranix.Modeler.Theming.IconSize.Half:
					return InputObject_Half;
				case Zenranix.Modeler.Theming.IconSize.Normal:
					return InputObject;
				case Zenranix.Modeler.Theming.IconSize.NormalUnscaled:
					return InputObject_Unscaled;
				case Zenranix.Modeler.Theming.IconSize.OneAndAHalf:
					return InputObject_OneAndAHalf;
				case Zenranix.Modeler.Theming.IconSize.Double:
					return InputObject_Double;
				default:
					throw new System.NotSupportedException(string.Format("InputObjectWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw InputReferenceSetSelector image.
		/// </summary>
		public static System.Drawing.Image InputReferenceSetSelector_Raw
		{
			get {
				return lazy_InputReferenceSetSelector_Raw.Value;
			}
		}
		public static System.Drawing.Image InputReferenceSetSelector
		{
			get {
				return lazy_InputReferenceSetSelector.Value;
			}
		}
		public static System.Drawing.Image InputReferenceSetSelector_Unscaled
		{
			get {
				return lazy_InputReferenceSetSelector_Unscaled.Value;
			}
		}
		public static System.Drawing.Image InputReferenceSetSelector_Half
		{
			get {
				return lazy_InputReferenceSetSelector_Half.Value;
			}
		}
		public static System.Drawing.Image InputReferenceSetSelector_OneAndAHalf
		{
			get {
				return lazy_InputReferenceSetSelector_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image InputReferenceSetSelector_Double
		{
			get {
				return lazy_InputReferenceSetSelector_Double.Value;
			}
		}
		/// <summary>
		/// Example: InputReferenceSetSelectorWithSize(IconSize.Half) returns
		/// InputReferenceSetSelector_Half. The exception text names this method when the size is
		/// unsupported.
		/// </summary>
		public static System.Drawing.Image InputReferenceSetSelectorWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
		{
			switch (iconSize)
			{
				case Zenranix.Modeler.Theming.IconSize.Half:
					return InputReferenceSetSelector_Half;
				case Zenranix.Modeler.Theming.IconSize.Normal:
					return InputReferenceSetSelector;
				case Zenranix.Modeler.Theming.IconSize.NormalUnscaled:
					return InputReferenceSetSelector_Unscaled;
				case Zenranix.Modeler.Theming.IconSize.OneAndAHalf:
					return InputReferenceSetSelector_OneAndAHalf;
				case Zenranix.Modeler.Theming.IconSize.Double:
					return InputReferenceSetSelector_Double;
				default:
					throw new System.NotSupportedException(string.Format("InputReferenceSetSelectorWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw Java image. Java and Javascript are separate families with separate fields.
		/// </summary>
		public static System.Drawing.Image Java_Raw
		{
			get {
				return lazy_Java_Raw.Value;
			}
		}
		public static System.Drawing.Image Java
		{
			get {
				return lazy_Java.Value;
			}
		}
		public static System.Drawing.Image Java_Unscaled
		{
			get {
				return lazy_Java_Unscaled.Value;
			}
		}
		public static System.Drawing.Image Java_Half
		{
			get {
				return lazy_Java_Half.Value;
			}
		}
		public static System.Drawing.Image Java_OneAndAHalf
		{
			get {
				return lazy_Java_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image Java_Double
		{
			get {
				return lazy_Java_Double.Value;
			}
		}
		/// <summary>
		/// Maps the five sizes to Java variants only; no case returns a Javascript image.
		/// </summary>
		public static System.Drawing.Image JavaWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
		{
			switch (iconSize)
			{
				case Zenranix.Modeler.Theming.IconSize.Half:
					return Java_Half;
				case Zenranix.Modeler.Theming.IconSize.Normal:
					return Java;
				case Zenranix.Modeler.Theming.IconSize.NormalUnscaled:
					return Java_Unscaled;
				case Zenranix.Modeler.Theming.IconSize.OneAndAHalf:
					return Java_OneAndAHalf;
				case Zenranix.Modeler.Theming.IconSize.Double:
					return Java_Double;
				default:
					throw new System.NotSupportedException(string.Format("JavaWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw Javascript image, read only through this property.
		/// </summary>
		public static System.Drawing.Image Javascript_Raw
		{
			get {
				return lazy_Javascript_Raw.Value;
			}
		}
		public static System.Drawing.Image Javascript
		{
			get {
				return lazy_Javascript.Value;
			}
		}
		public static System.Drawing.Image Javascript_Unscaled
		{
			get {
				return lazy_Javascript_Unscaled.Value;
			}
		}
		public static System.Drawing.Image Javascript_Half
		{
			get {
				return lazy_Javascript_Half.Value;
			}
		}
		public static System.Drawing.Image Javascript_OneAndAHalf
		{
			get {
				return lazy_Javascript_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image Javascript_Double
		{
			get {
				return lazy_Javascript_Double.Value;
			}
		}
		/// <summary>
		/// IconSize.Normal returns Javascript, and IconSize.NormalUnscaled returns
		/// Javascript_Unscaled.
		/// </summary>
		public static System.Drawing.Image JavascriptWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
		{
			switch (iconSize)
			{
				case Zenranix.Modeler.Theming.IconSize.Half:
					return Javascript_Half;
				case Zenranix.Modeler.Theming.IconSize.Normal:
					return Javascript;
				case Zenranix.Modeler.Theming.IconSize.NormalUnscaled:
					return Javascript_Unscaled;
				case Zenranix.Modeler.Theming.IconSize.OneAndAHalf:
					return Javascript_OneAndAHalf;
				case Zenranix.Modeler.Theming.IconSize.Double:
					return Javascript_Double;
				default:
					throw new System.NotSupportedException(string.Format("JavascriptWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw Json image.
		/// </summary>
		public static System.Drawing.Image Json_Raw
		{
			get {
				return lazy_Json_Raw.Value;
			}
		}
		public static System.Drawing.Image Json
		{
			get {
				return lazy_Json.Value;
			}
		}
		public static System.Drawing.Image Json_Unscaled
		{
			get {
				return lazy_Json_Unscaled.Value;
			}
		}
		public static System.Drawing.Image Json_Half
		{
			get {
				return lazy_Json_Half.Value;
			}
		}
		public static System.Drawing.Image Json_OneAndAHalf
		{
			get {
				return lazy_Json_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image Json_Double
		{
			get {
				return lazy_Json_Double.Value;
			}
		}
		/// <summary>
		/// Selector for Json. A value outside the five cases throws, and the message formats that
		/// value with the method name.
		/// </summary>
		public static System.Drawing.Image JsonWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
		{
			switch (iconSize)
			{
				case Zenranix.Modeler.Theming.IconSize.Half:
					return Json_Half;
				case Zenranix.Modeler.Theming.IconSize.Normal:
					return Json;
				case Zenranix.Modeler.Theming.IconSize.NormalUnscaled:
					return Json_Unscaled;
				case Zenranix.Modeler.Theming.IconSize.OneAndAHalf:
					return Json_OneAndAHalf;
				case Zenranix.Modeler.Theming.IconSize.Double:
					return Json_Double;
				default:
					throw new System.NotSupportedException(string.Format("JsonWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw Jump image. Like the other raw properties it only returns its field's Value.
		/// </summary>
		public static System.Drawing.Image Jump_Raw
		{
			get {
				return lazy_Jump_Raw.Value;
			}
		}
		/// <summary>
		/// Jump at normal size, read from lazy_Jump.
		/// </summary>
		public static System.Drawing.Image Jump
		{
			get {
				return lazy_Jump.Value;
			}
		}
		/// <summary>
		/// Unscaled Jump variant, read from a field separate from the normal one.
		/// </summary>
		public static System.Drawing.Image Jump_Unscaled
		{
			get {
				return lazy_Jump_Unscaled.Value;
			}
		}
		/// <summary>
		/// Half-size Jump variant.
		/// </summary>
		public static System.Drawing.Image Jump_Half
		{
			get {
				return lazy_Jump_Half.Value;
			}
		}
		/// <summary>
		/// Jump at one and a half times the size. Like every getter here, it returns its field's
		/// Value unchanged, and any exception raised while that value is produced reaches the
		/// caller.
		/// </summary>
		public static System.Drawing.Image Jump_OneAndAHalf
		{
			get {
				return lazy_Jump_OneAndAHalf.Value;
			}
		}
	}
}

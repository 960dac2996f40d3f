/*
 * Exposes icons as static System.Drawing.Image properties of the partial Icons class, most icons
 * in a Raw form plus five sized forms (unsuffixed, _Unscaled, _Half, _OneAndAHalf and _Double).
 * Every property getter returns the Value of the lazy_ field with the same name, so producing each
 * image is left to those fields and no getter adds caching, checks or conversion of its own. For
 * most icon families a WithSize method turns an IconSize into one of the five sized properties
 * through a switch, so code holding a size chosen at run time needs only one call. No WithSize
 * method returns a _Raw image, and any IconSize value without a case throws NotSupportedException.
 * Every member here is static and read-only, and no member depends on another having been called
 * first.
 */
namespace Zenranix.Modeler.Theming {
	using System;

	public partial class Icons {
		/// <summary>
		/// Double-size LoopBlue image; like every getter in this class it hands back its lazy_
		/// field's Value as is, so a null Value would reach the caller unchanged.
		/// </summary>
		public static global::System.Drawing.Image LoopBlue_Double { get {
				return lazy_LoopBlue_Double.Value;
			} }
		/// <summary>
		/// Maps an IconSize to one of the five sized LoopBlue properties; the image returned is
		/// whatever that property's getter returns, so this method holds no image of its own.
		/// </summary>
		public static global::System.Drawing.Image LoopBlueWithSize(IconSize iconSize) {
			switch(iconSize) {
				// Half maps to the _Half property and Normal to the unsuffixed one; NormalUnscaled
				// has its own case returning _Unscaled, so Normal and NormalUnscaled never resolve
				// to the same property.
				case IconSize.Half:
					return LoopBlue_Half;
				case IconSize.Normal:
					return LoopBlue;
				case IconSize.NormalUnscaled:
					return LoopBlue_Unscaled;
				case IconSize.OneAndAHalf:
					return LoopBlue_OneAndAHalf;
				case IconSize.Double:
					return LoopBlue_Double;
				// Any IconSize without a case lands here, including a cast number that matches no
				// member: if no member has the value 99, (IconSize)99 gives the message
				// "LoopBlueWithSize does not support size 99", since formatting an enum value with
				// no name prints its number. A member added to IconSize also lands here until a
				// case is written for it.
				default:
					throw new NotSupportedException(String.Format("LoopBlueWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw LoopedActivity image, readable only through this getter because
		/// LoopedActivityWithSize has no case that returns it.
		/// </summary>
		public static global::System.Drawing.Image LoopedActivity_Raw { get {
				return lazy_LoopedActivity_Raw.Value;
			} }
		/// <summary>
		/// This unsuffixed property is what IconSize.Normal resolves to in LoopedActivityWithSize.
		/// </summary>
		public static global::System.Drawing.Image LoopedActivity { get {
				return lazy_LoopedActivity.Value;
			} }
		public static global::System.Drawing.Image LoopedActivity_Unscaled { get {
				return lazy_LoopedActivity_Unscaled.Value;
			} }
		public static global::System.Drawing.Image LoopedActivity_Half { get {
				return lazy_LoopedActivity_Half.Value;
			} }
		public static global::System.Drawing.Image LoopedActivity_OneAndAHalf { get {
				return lazy_LoopedActivity_OneAndAHalf.Value;
			} }
		public static global::System.Drawing.Image LoopedActivity_Double { get {
				return lazy_LoopedActivity_Double.Value;
			} }
		/// <summary>
		/// Same five-way mapping as LoopBlueWithSize, applied to the LoopedActivity properties; for
		/// example IconSize.Double reaches the fifth case, which returns LoopedActivity_Double and
		/// so lazy_LoopedActivity_Double.Value.
		/// </summary>
		public static global::System.Drawing.Image LoopedActivityWithSize(IconSize iconSize) {
			switch(iconSize) {
				case IconSize.Half:
					return LoopedActivity_Half;
				case IconSize.Normal:
					return LoopedActivity;
				case IconSize.NormalUnscaled:
					return LoopedActivity_Unscaled;
				case IconSize.OneAndAHalf:
					return LoopedActivity_OneAndAHalf;
				case IconSize.Double:
					return LoopedActivity_Double;
				// The message names LoopedActivityWithSize and the unsupported value, so a logged
				// message alone shows which icon family and which size failed.
				default:
					throw new NotSupportedException(String.Format("LoopedActivityWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw LoopGrey image sits outside the size mapping below, so code that needs it must call
		/// this getter directly.
		/// </summary>
		public static global::System.Drawing.Image LoopGrey_Raw { get {
				return lazy_LoopGrey_Raw.Value;
			} }
		public static global::System.Drawing.Image LoopGrey { get {
				return lazy_LoopGrey.Value;
			} }
		public static global::System.Drawing.Image LoopGrey_Unscaled { get {
				return lazy_LoopGrey_Unscaled.Value;
			} }
		public static global::System.Drawing.Image LoopGrey_Half { get {
				return lazy_LoopGrey_Half.Value;
			} }
		public static global::System.Drawing.Image LoopGrey_OneAndAHalf { get {
				return lazy_LoopGrey_OneAndAHalf.Value;
			} }
		public static global::System.Drawing.Image LoopGrey_Double { get {
				return lazy_LoopGrey_Double.Value;
			} }
		/// <summary>
		/// Worked case: LoopGreyWithSize(IconSize.OneAndAHalf) passes the Half, Normal and
		/// NormalUnscaled cases, matches the fourth and returns LoopGrey_OneAndAHalf, whose getter
		/// returns lazy_LoopGrey_OneAndAHalf.Value.
		/// </summary>
		public static global::System.Drawing.Image LoopGreyWithSize(IconSize iconSize) {
			switch(iconSize) {
				case IconSize.Half:
					return LoopGrey_Half;
				case IconSize.Normal:
					return LoopGrey;
				case IconSize.NormalUnscaled:
					return LoopGrey_Unscaled;
				case IconSize.OneAndAHalf:
					return LoopGrey_OneAndAHalf;
				case IconSize.Double:
					return LoopGrey_Double;
				// Unlisted sizes throw here rather than falling back to another LoopGrey image.
				default:
					throw new NotSupportedException(String.Format("LoopGreyWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw MarkAsResolved image; each of the six MarkAsResolved getters reads its own lazy_
		/// field, so fetching one size does not read the fields behind the other sizes.
		/// </summary>
		public static global::System.Drawing.Image MarkAsResolved_Raw { get {
				return lazy_MarkAsResolved_Raw.Value;
			} }
		public static global::System.Drawing.Image MarkAsResolved { get {
				return lazy_MarkAsResolved.Value;
			} }
		public static global::System.Drawing.Image MarkAsResolved_Unscaled { get {
				return lazy_MarkAsResolved_Unscaled.Value;
			} }
		public static global::System.Drawing.Image MarkAsResolved_Half { get {
				return lazy_MarkAsResolved_Half.Value;
			} }
		public static global::System.Drawing.Image MarkAsResolved_OneAndAHalf { get {
				return lazy_MarkAsResolved_OneAndAHalf.Value;
			} }
		public static global::System.Drawing.Image MarkAsResolved_Double { get {
				return lazy_MarkAsResolved_Double.Value;
			} }
		/// <summary>
		/// Returns one of the five sized MarkAsResolved images; each case returns at once, so no
		/// case falls through and the order of the cases does not change the result.
		/// </summary>
		public static global::System.Drawing.Image MarkAsResolvedWithSize(IconSize iconSize) {
			switch(iconSize) {
				case IconSize.Half:
					return MarkAsResolved_Half;
				case IconSize.Normal:
					return MarkAsResolved;
				case IconSize.NormalUnscaled:
					return MarkAsResolved_Unscaled;
				case IconSize.OneAndAHalf:
					return MarkAsResolved_OneAndAHalf;
				case IconSize.Double:
					return MarkAsResolved_Double;
				// There is no fallback image: an unsupported size throws instead of returning the
				// Normal icon, so callers that may pass arbitrary IconSize values must catch
				// NotSupportedException or check the value first.
				default:
					throw new NotSupportedException(String.Format("MarkAsResolvedWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw Marketplace image; Marketplace and MarketplaceIcon are separate families with
		/// separate lazy_ fields and separate WithSize methods, so neither family returns the
		/// other's images.
		/// </summary>
		public static global::System.Drawing.Image Marketplace_Raw { get {
				return lazy_Marketplace_Raw.Value;
			} }
		public static global::System.Drawing.Image Marketplace { get {
				return lazy_Marketplace.Value;
			} }
		public static global::System.Drawing.Image Marketplace_Unscaled { get {
				return lazy_Marketplace_Unscaled.Value;
			} }
		public static global::System.Drawing.Image Marketplace_Half { get {
				return lazy_Marketplace_Half.Value;
			} }
		public static global::System.Drawing.Image Marketplace_OneAndAHalf { get {
				return lazy_Marketplace_OneAndAHalf.Value;
			} }
		public static global::System.Drawing.Image Marketplace_Double { get {
				return lazy_Marketplace_Double.Value;
			} }
		/// <summary>
		/// Switch over the Marketplace properties; a new IconSize member needs a matching case here
		/// and in every sibling WithSize method, or this method throws for it.
		/// </summary>
		public static global::System.Drawing.Image MarketplaceWithSize(IconSize iconSize) {
			switch(iconSize) {
				case IconSize.Half:
					return Marketplace_Half;
				case IconSize.Normal:
					return Marketplace;
				case IconSize.NormalUnscaled:
					return Marketplace_Unscaled;
				case IconSize.OneAndAHalf:
					return Marketplace_OneAndAHalf;
				case IconSize.Double:
					return Marketplace_Double;
				default:
					throw new NotSupportedException(String.Format("MarketplaceWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw MarketplaceIcon image, returned only by this getter and never by
		/// MarketplaceIconWithSize.
		/// </summary>
		public static global::System.Drawing.Image MarketplaceIcon_Raw { get {
				return lazy_MarketplaceIcon_Raw.Value;
			} }
		public static global::System.Drawing.Image MarketplaceIcon { get {
				return lazy_MarketplaceIcon.Value;
			} }
		public static global::System.Drawing.Image MarketplaceIcon_Unscaled { get {
				return lazy_MarketplaceIcon_Unscaled.Value;
			} }
		public static global::System.Drawing.Image MarketplaceIcon_Half { get {
				return lazy_MarketplaceIcon_Half.Value;
			} }
		public static global::System.Drawing.Image MarketplaceIcon_OneAndAHalf { get {
				return lazy_MarketplaceIcon_OneAndAHalf.Value;
			} }
		public static global::System.Drawing.Image MarketplaceIcon_Double { get {
				return lazy_MarketplaceIcon_Double.Value;
			} }
		/// <summary>
		/// For IconSize.NormalUnscaled this returns MarketplaceIcon_Unscaled, not the unsuffixed
		/// MarketplaceIcon that IconSize.Normal returns.
		/// </summary>
		public static global::System.Drawing.Image MarketplaceIconWithSize(IconSize iconSize) {
			switch(iconSize) {
				case IconSize.Half:
					return MarketplaceIcon_Half;
				case IconSize.Normal:
					return MarketplaceIcon;
				case IconSize.NormalUnscaled:
					return MarketplaceIcon_Unscaled;
				case IconSize.OneAndAHalf:
					return MarketplaceIcon_OneAndAHalf;
				case IconSize.Double:
					return MarketplaceIcon_Double;
				default:
					throw new NotSupportedException(String.Format("MarketplaceIconWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw ZenranixAssistAutofixable image; the five sized getters below each read a separate
		/// lazy_ field rather than deriving their image from this one.
		/// </summary>
		public static global::System.Drawing.Image ZenranixAssistAutofixable_Raw { get {
				return lazy_ZenranixAssistAutofixable_Raw.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistAutofixable { get {
				return lazy_ZenranixAssistAutofixable.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistAutofixable_Unscaled { get {
				return lazy_ZenranixAssistAutofixable_Unscaled.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistAutofixable_Half { get {
				return lazy_ZenranixAssistAutofixable_Half.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistAutofixable_OneAndAHalf { get {
				return lazy_ZenranixAssistAutofixable_OneAndAHalf.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistAutofixable_Double { get {
				return lazy_ZenranixAssistAutofixable_Double.Value;
			} }
		/// <summary>
		/// Selects a sized ZenranixAssistAutofixable image; IconSize.Half, for example, returns
		/// ZenranixAssistAutofixable_Half and never the Raw image.
		/// </summary>
		public static global::System.Drawing.Image ZenranixAssistAutofixableWithSize(IconSize iconSize) {
			switch(iconSize) {
				case IconSize.Half:
					return ZenranixAssistAutofixable_Half;
				case IconSize.Normal:
					return ZenranixAssistAutofixable;
				case IconSize.NormalUnscaled:
					return ZenranixAssistAutofixable_Unscaled;
				case IconSize.OneAndAHalf:
					return ZenranixAssistAutofixable_OneAndAHalf;
				case IconSize.Double:
					return ZenranixAssistAutofixable_Double;
				default:
					throw new NotSupportedException(String.Format("ZenranixAssistAutofixableWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw is not covered by ZenranixAssistBadgeWithSize.
		/// </summary>
		public static global::System.Drawing.Image ZenranixAssistBadge_Raw { get {
				return lazy_ZenranixAssistBadge_Raw.Value;
			} }
		/// <summary>
		/// The unsuffixed ZenranixAssistBadge getter is the one IconSize.Normal selects in
		/// ZenranixAssistBadgeWithSize.
		/// </summary>
		public static global::System.Drawing.Image ZenranixAssistBadge { get {
				return lazy_ZenranixAssistBadge.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistBadge_Unscaled { get {
				return lazy_ZenranixAssistBadge_Unscaled.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistBadge_Half { get {
				return lazy_ZenranixAssistBadge_Half.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistBadge_OneAndAHalf { get {
				return lazy_ZenranixAssistBadge_OneAndAHalf.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistBadge_Double { get {
				return lazy_ZenranixAssistBadge_Double.Value;
			} }
		/// <summary>
		/// Five cases map to the five sized ZenranixAssistBadge getters one to one; no two cases
		/// return the same property.
		/// </summary>
		public static global::System.Drawing.Image ZenranixAssistBadgeWithSize(IconSize iconSize) {
			switch(iconSize) {
				case IconSize.Half:
					return ZenranixAssistBadge_Half;
				case IconSize.Normal:
					return ZenranixAssistBadge;
				case IconSize.NormalUnscaled:
					return ZenranixAssistBadge_Unscaled;
				case IconSize.OneAndAHalf:
					return ZenranixAssistBadge_OneAndAHalf;
				case IconSize.Double:
					return ZenranixAssistBadge_Double;
				default:
					throw new NotSupportedException(String.Format("ZenranixAssistBadgeWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw ZenranixAssistBlank image, reachable only by naming this property.
		/// </summary>
		public static global::System.Drawing.Image ZenranixAssistBlank_Raw { get {
				return lazy_ZenranixAssistBlank_Raw.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistBlank { get {
				return lazy_ZenranixAssistBlank.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistBlank_Unscaled { get {
				return lazy_ZenranixAssistBlank_Unscaled.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistBlank_Half { get {
				return lazy_ZenranixAssistBlank_Half.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistBlank_OneAndAHalf { get {
				return lazy_ZenranixAssistBlank_OneAndAHalf.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistBlank_Double { get {
				return lazy_ZenranixAssistBlank_Double.Value;
			} }
		/// <summary>
		/// IconSize.NormalUnscaled returns ZenranixAssistBlank_Unscaled here; any value outside the
		/// five cases throws NotSupportedException naming this method.
		/// </summary>
		public static global::System.Drawing.Image ZenranixAssistBlankWithSize(IconSize iconSize) {
			switch(iconSize) {
				case IconSize.Half:
					return ZenranixAssistBlank_Half;
				case IconSize.Normal:
					return ZenranixAssistBlank;
				case IconSize.NormalUnscaled:
					return ZenranixAssistBlank_Unscaled;
				case IconSize.OneAndAHalf:
					return ZenranixAssistBlank_OneAndAHalf;
				case IconSize.Double:
					return ZenranixAssistBlank_Double;
				default:
					throw new NotSupportedException(String.Format("ZenranixAssistBlankWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw is not returned by ZenranixAssistBowtieWithSize.
		/// </summary>
		public static global::System.Drawing.Image ZenranixAssistBowtie_Raw { get {
				return lazy_ZenranixAssistBowtie_Raw.Value;
			} }
		/// <summary>
		/// IconSize.Normal in ZenranixAssistBowtieWithSize returns this unsuffixed getter's image.
		/// </summary>
		public static global::System.Drawing.Image ZenranixAssistBowtie { get {
				return lazy_ZenranixAssistBowtie.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistBowtie_Unscaled { get {
				return lazy_ZenranixAssistBowtie_Unscaled.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistBowtie_Half { get {
				return lazy_ZenranixAssistBowtie_Half.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistBowtie_OneAndAHalf { get {
				return lazy_ZenranixAssistBowtie_OneAndAHalf.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistBowtie_Double { get {
				return lazy_ZenranixAssistBowtie_Double.Value;
			} }
		/// <summary>
		/// Picks a sized ZenranixAssistBowtie image with the same case order as every other
		/// WithSize method here: Half, Normal, NormalUnscaled, OneAndAHalf, Double.
		/// </summary>
		public static global::System.Drawing.Image ZenranixAssistBowtieWithSize(IconSize iconSize) {
			switch(iconSize) {
				case IconSize.Half:
					return ZenranixAssistBowtie_Half;
				case IconSize.Normal:
					return ZenranixAssistBowtie;
				case IconSize.NormalUnscaled:
					return ZenranixAssistBowtie_Unscaled;
				case IconSize.OneAndAHalf:
					return ZenranixAssistBowtie_OneAndAHalf;
				case IconSize.Double:
					return ZenranixAssistBowtie_Double;
				default:
					throw new NotSupportedException(String.Format("ZenranixAssistBowtieWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw ZenranixAssistManualfixable image; ZenranixAssistManualfixableWithSize has no case
		/// for it.
		/// </summary>
		public static global::System.Drawing.Image ZenranixAssistManualfixable_Raw { get {
				return lazy_ZenranixAssistManualfixable_Raw.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistManualfixable { get {
				return lazy_ZenranixAssistManualfixable.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistManualfixable_Unscaled { get {
				return lazy_ZenranixAssistManualfixable_Unscaled.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistManualfixable_Half { get {
				return lazy_ZenranixAssistManualfixable_Half.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistManualfixable_OneAndAHalf { get {
				return lazy_ZenranixAssistManualfixable_OneAndAHalf.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistManualfixable_Double { get {
				return lazy_ZenranixAssistManualfixable_Double.Value;
			} }
		/// <summary>
		/// Maps the five supported sizes to the ZenranixAssistManualfixable properties; the
		/// Autofixable and Manualfixable families use separate lazy_ fields, so one family's images
		/// never come back from the other's method.
		/// </summary>
		public static global::System.Drawing.Image ZenranixAssistManualfixableWithSize(IconSize iconSize) {
			switch(iconSize) {
				case IconSize.Half:
					return ZenranixAssistManualfixable_Half;
				case IconSize.Normal:
					return ZenranixAssistManualfixable;
				case IconSize.NormalUnscaled:
					return ZenranixAssistManualfixable_Unscaled;
				case IconSize.OneAndAHalf:
					return ZenranixAssistManualfixable_OneAndAHalf;
				case IconSize.Double:
					return ZenranixAssistManualfixable_Double;
				default:
					throw new NotSupportedException(String.Format("ZenranixAssistManualfixableWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw ZenranixAssistPopover image, returned directly from
		/// lazy_ZenranixAssistPopover_Raw.Value.
		/// </summary>
		public static global::System.Drawing.Image ZenranixAssistPopover_Raw { get {
				return lazy_ZenranixAssistPopover_Raw.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistPopover { get {
				return lazy_ZenranixAssistPopover.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistPopover_Unscaled { get {
				return lazy_ZenranixAssistPopover_Unscaled.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistPopover_Half { get {
				return lazy_ZenranixAssistPopover_Half.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistPopover_OneAndAHalf { get {
				return lazy_ZenranixAssistPopover_OneAndAHalf.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistPopover_Double { get {
				return lazy_ZenranixAssistPopover_Double.Value;
			} }
		/// <summary>
		/// Worked case: IconSize.Half matches the first case and returns
		/// ZenranixAssistPopover_Half; an unsupported value throws with
		/// "ZenranixAssistPopoverWithSize does not support size" followed by that value.
		/// </summary>
		public static global::System.Drawing.Image ZenranixAssistPopoverWithSize(IconSize iconSize) {
			switch(iconSize) {
				case IconSize.Half:
					return ZenranixAssistPopover_Half;
				case IconSize.Normal:
					return ZenranixAssistPopover;
				case IconSize.NormalUnscaled:
					return ZenranixAssistPopover_Unscaled;
				case IconSize.OneAndAHalf:
					return ZenranixAssistPopover_OneAndAHalf;
				case IconSize.Double:
					return ZenranixAssistPopover_Double;
				default:
					throw new NotSupportedException(String.Format("ZenranixAssistPopoverWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw is not returned by ZenranixAssistRunSolidWithSize.
		/// </summary>
		public static global::System.Drawing.Image ZenranixAssistRunSolid_Raw { get {
				return lazy_ZenranixAssistRunSolid_Raw.Value;
			} }
		/// <summary>
		/// IconSize.Normal resolves to this unsuffixed ZenranixAssistRunSolid getter.
		/// </summary>
		public static global::System.Drawing.Image ZenranixAssistRunSolid { get {
				return lazy_ZenranixAssistRunSolid.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistRunSolid_Unscaled { get {
				return lazy_ZenranixAssistRunSolid_Unscaled.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistRunSolid_Half { get {
				return lazy_ZenranixAssistRunSolid_Half.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistRunSolid_OneAndAHalf { get {
				return lazy_ZenranixAssistRunSolid_OneAndAHalf.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistRunSolid_Double { get {
				return lazy_ZenranixAssistRunSolid_Double.Value;
			} }
		/// <summary>
		/// Selects among the five sized ZenranixAssistRunSolid images only; none of its cases
		/// returns a ZenranixAssistRunSolidDisable property.
		/// </summary>
		public static global::System.Drawing.Image ZenranixAssistRunSolidWithSize(IconSize iconSize) {
			switch(iconSize) {
				case IconSize.Half:
					return ZenranixAssistRunSolid_Half;
				case IconSize.Normal:
					return ZenranixAssistRunSolid;
				case IconSize.NormalUnscaled:
					return ZenranixAssistRunSolid_Unscaled;
				case IconSize.OneAndAHalf:
					return ZenranixAssistRunSolid_OneAndAHalf;
				case IconSize.Double:
					return ZenranixAssistRunSolid_Double;
				default:
					throw new NotSupportedException(String.Format("ZenranixAssistRunSolidWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// ZenranixAssistRunSolidDisable is its own family with its own six lazy_ fields, so the
		/// ZenranixAssistRunSolid getters above never return these images.
		/// </summary>
		public static global::System.Drawing.Image ZenranixAssistRunSolidDisable_Raw { get {
				return lazy_ZenranixAssistRunSolidDisable_Raw.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistRunSolidDisable { get {
				return lazy_ZenranixAssistRunSolidDisable.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistRunSolidDisable_Unscaled { get {
				return lazy_ZenranixAssistRunSolidDisable_Unscaled.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistRunSolidDisable_Half { get {
				return lazy_ZenranixAssistRunSolidDisable_Half.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistRunSolidDisable_OneAndAHalf { get {
				return lazy_ZenranixAssistRunSolidDisable_OneAndAHalf.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistRunSolidDisable_Double { get {
				return lazy_ZenranixAssistRunSolidDisable_Double.Value;
			} }
		/// <summary>
		/// Sized lookup for the ZenranixAssistRunSolidDisable family; IconSize.OneAndAHalf returns
		/// ZenranixAssistRunSolidDisable_OneAndAHalf.
		/// </summary>
		public static global::System.Drawing.Image ZenranixAssistRunSolidDisableWithSize(IconSize iconSize) {
			switch(iconSize) {
				case IconSize.Half:
					return ZenranixAssistRunSolidDisable_Half;
				case IconSize.Normal:
					return ZenranixAssistRunSolidDisable;
				case IconSize.NormalUnscaled:
					return ZenranixAssistRunSolidDisable_Unscaled;
				case IconSize.OneAndAHalf:
					return ZenranixAssistRunSolidDisable_OneAndAHalf;
				case IconSize.Double:
					return ZenranixAssistRunSolidDisable_Double;
				default:
					throw new NotSupportedException(String.Format("ZenranixAssistRunSolidDisableWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw is excluded from ZenranixAssistToReadWithSize.
		/// </summary>
		public static global::System.Drawing.Image ZenranixAssistToRead_Raw { get {
				return lazy_ZenranixAssistToRead_Raw.Value;
			} }
		/// <summary>
		/// This unsuffixed ZenranixAssistToRead getter is what IconSize.Normal returns below.
		/// </summary>
		public static global::System.Drawing.Image ZenranixAssistToRead { get {
				return lazy_ZenranixAssistToRead.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistToRead_Unscaled { get {
				return lazy_ZenranixAssistToRead_Unscaled.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistToRead_Half { get {
				return lazy_ZenranixAssistToRead_Half.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistToRead_OneAndAHalf { get {
				return lazy_ZenranixAssistToRead_OneAndAHalf.Value;
			} }
		public static global::System.Drawing.Image ZenranixAssistToRead_Double { get {
				return lazy_ZenranixAssistToRead_Double.Value;
			} }
		/// <summary>
		/// Maps IconSize to the ZenranixAssistToRead properties; IconSize.Double returns
		/// ZenranixAssistToRead_Double, which reads lazy_ZenranixAssistToRead_Double.Value.
		/// </summary>
		public static global::System.Drawing.Image ZenranixAssistToReadWithSize(IconSize iconSize) {
			switch(iconSize) {
				case IconSize.Half:
					return ZenranixAssistToRead_Half;
				case IconSize.Normal:
					return ZenranixAssistToRead;
				case IconSize.NormalUnscaled:
					return ZenranixAssistToRead_Unscaled;
				case IconSize.OneAndAHalf:
					return ZenranixAssistToRead_OneAndAHalf;
				case IconSize.Double:
					return ZenranixAssistToRead_Double;
				default:
					throw new NotSupportedException(String.Format("ZenranixAssistToReadWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw MenuBar image, outside the sizes that MenuBarWithSize covers.
		/// </summary>
		public static global::System.Drawing.Image MenuBar_Raw { get {
				return lazy_MenuBar_Raw.Value;
			} }
		public static global::System.Drawing.Image MenuBar { get {
				return lazy_MenuBar.Value;
			} }
		public static global::System.Drawing.Image MenuBar_Unscaled { get {
				return lazy_MenuBar_Unscaled.Value;
			} }
		public static global::System.Drawing.Image MenuBar_Half { get {
				return lazy_MenuBar_Half.Value;
			} }
		public static global::System.Drawing.Image MenuBar_OneAndAHalf { get {
				return lazy_MenuBar_OneAndAHalf.Value;
			} }
		public static global::System.Drawing.Image MenuBar_Double { get {
				return lazy_MenuBar_Double.Value;
			} }
		/// <summary>
		/// Returns the MenuBar property for the requested size; only the five listed IconSize
		/// values are accepted, and the others throw.
		/// </summary>
		public static global::System.Drawing.Image MenuBarWithSize(IconSize iconSize) {
			switch(iconSize) {
				case IconSize.Half:
					return MenuBar_Half;
				case IconSize.Normal:
					return MenuBar;
				case IconSize.NormalUnscaled:
					return MenuBar_Unscaled;
				case IconSize.OneAndAHalf:
					return MenuBar_OneAndAHalf;
				case IconSize.Double:
					return MenuBar_Double;
				default:
					throw new NotSupportedException(String.Format("MenuBarWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// The four MergeWith families (Above, Below, Left and Right) each have their own Raw
		/// getter, five sized getters and WithSize method, and none of them reads another family's
		/// lazy_ fields.
		/// </summary>
		public static global::System.Drawing.Image MergeWithAbove_Raw { get {
				return lazy_MergeWithAbove_Raw.Value;
			} }
		public static global::System.Drawing.Image MergeWithAbove { get {
				return lazy_MergeWithAbove.Value;
			} }
		public static global::System.Drawing.Image MergeWithAbove_Unscaled { get {
				return lazy_MergeWithAbove_Unscaled.Value;
			} }
		public static global::System.Drawing.Image MergeWithAbove_Half { get {
				return lazy_MergeWithAbove_Half.Value;
			} }
		public static global::System.Drawing.Image MergeWithAbove_OneAndAHalf { get {
				return lazy_MergeWithAbove_OneAndAHalf.Value;
			} }
		public static global::System.Drawing.Image MergeWithAbove_Double { get {
				return lazy_MergeWithAbove_Double.Value;
			} }
		/// <summary>
		/// Sized MergeWithAbove lookup; IconSize.Half returns MergeWithAbove_Half.
		/// </summary>
		public static global::System.Drawing.Image MergeWithAboveWithSize(IconSize iconSize) {
			switch(iconSize) {
				case IconSize.Half:
					return MergeWithAbove_Half;
				case IconSize.Normal:
					return MergeWithAbove;
				case IconSize.NormalUnscaled:
					return MergeWithAbove_Unscaled;
				case IconSize.OneAndAHalf:
					return MergeWithAbove_OneAndAHalf;
				case IconSize.Double:
					return MergeWithAbove_Double;
				default:
					throw new NotSupportedException(String.Format("MergeWithAboveWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw MergeWithBelow image, readable only through this getter.
		/// </summary>
		public static global::System.Drawing.Image MergeWithBelow_Raw { get {
				return lazy_MergeWithBelow_Raw.Value;
			} }
		public static global::System.Drawing.Image MergeWithBelow { get {
				return lazy_MergeWithBelow.Value;
			} }
		public static global::System.Drawing.Image MergeWithBelow_Unscaled { get {
				return lazy_MergeWithBelow_Unscaled.Value;
			} }
		public static global::System.Drawing.Image MergeWithBelow_Half { get {
				return lazy_MergeWithBelow_Half.Value;
			} }
		public static global::System.Drawing.Image MergeWithBelow_OneAndAHalf { get {
				return lazy_MergeWithBelow_OneAndAHalf.Value;
			} }
		public static global::System.Drawing.Image MergeWithBelow_Double { get {
				return lazy_MergeWithBelow_Double.Value;
			} }
		/// <summary>
		/// Sized MergeWithBelow lookup; the messages from its default case name
		/// MergeWithBelowWithSize, which tells them apart from failures in the other three
		/// MergeWith methods.
		/// </summary>
		public static global::System.Drawing.Image MergeWithBelowWithSize(IconSize iconSize) {
			switch(iconSize) {
				case IconSize.Half:
					return MergeWithBelow_Half;
				case IconSize.Normal:
					return MergeWithBelow;
				case IconSize.NormalUnscaled:
					return MergeWithBelow_Unscaled;
				case IconSize.OneAndAHalf:
					return MergeWithBelow_OneAndAHalf;
				case IconSize.Double:
					return MergeWithBelow_Double;
				default:
					throw new NotSupportedException(String.Format("MergeWithBelowWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw MergeWithLeft image, read from lazy_MergeWithLeft_Raw.Value.
		/// </summary>
		public static global::System.Drawing.Image MergeWithLeft_Raw { get {
				return lazy_MergeWithLeft_Raw.Value;
			} }
		public static global::System.Drawing.Image MergeWithLeft { get {
				return lazy_MergeWithLeft.Value;
			} }
		public static global::System.Drawing.Image MergeWithLeft_Unscaled { get {
				return lazy_MergeWithLeft_Unscaled.Value;
			} }
		public static global::System.Drawing.Image MergeWithLeft_Half { get {
				return lazy_MergeWithLeft_Half.Value;
			} }
		public static global::System.Drawing.Image MergeWithLeft_OneAndAHalf { get {
				return lazy_MergeWithLeft_OneAndAHalf.Value;
			} }
		public static global::System.Drawing.Image MergeWithLeft_Double { get {
				return lazy_MergeWithLeft_Double.Value;
			} }
		/// <summary>
		/// Sized MergeWithLeft lookup; IconSize.NormalUnscaled returns MergeWithLeft_Unscaled
		/// rather than the unsuffixed MergeWithLeft.
		/// </summary>
		public static global::System.Drawing.Image MergeWithLeftWithSize(IconSize iconSize) {
			switch(iconSize) {
				case IconSize.Half:
					return MergeWithLeft_Half;
				case IconSize.Normal:
					return MergeWithLeft;
				case IconSize.NormalUnscaled:
					return MergeWithLeft_Unscaled;
				case IconSize.OneAndAHalf:
					return MergeWithLeft_OneAndAHalf;
				case IconSize.Double:
					return MergeWithLeft_Double;
				default:
					throw new NotSupportedException(String.Format("MergeWithLeftWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw MergeWithRight image; MergeWithRightWithSize never returns it.
		/// </summary>
		public static global::System.Drawing.Image MergeWithRight_Raw { get {
				return lazy_MergeWithRight_Raw.Value;
			} }
		public static global::System.Drawing.Image MergeWithRight { get {
				return lazy_MergeWithRight.Value;
			} }
		public static global::System.Drawing.Image MergeWithRight_Unscaled { get {
				return lazy_MergeWithRight_Unscaled.Value;
			} }
		public static global::System.Drawing.Image MergeWithRight_Half { get {
				return lazy_MergeWithRight_Half.Value;
			} }
		public static global::System.Drawing.Image MergeWithRight_OneAndAHalf { get {
				return lazy_MergeWithRight_OneAndAHalf.Value;
			} }
		public static global::System.Drawing.Image MergeWithRight_Double { get {
				return lazy_MergeWithRight_Double.Value;
			} }
		/// <summary>
		/// Sized MergeWithRight lookup following the same five cases and the same exception as the
		/// other MergeWith methods.
		/// </summary>
		public static global::System.Drawing.Image MergeWithRightWithSize(IconSize iconSize) {
			switch(iconSize) {
				case IconSize.Half:
					return MergeWithRight_Half;
				case IconSize.Normal:
					return MergeWithRight;
				case IconSize.NormalUnscaled:
					return MergeWithRight_Unscaled;
				case IconSize.OneAndAHalf:
					return MergeWithRight_OneAndAHalf;
				case IconSize.Double:
					return MergeWithRight_Double;
				default:
					throw new NotSupportedException(String.Format("MergeWithRightWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Raw MessageDefinition image; MessageDefinition and MessageDefinitionCollection are
		/// separate families, each with its own lazy_ fields.
		/// </summary>
		public static global::System.Drawing.Image MessageDefinition_Raw { get {
				return lazy_MessageDefinition_Raw.Value;
			} }
		public static global::System.Drawing.Image MessageDefinition { get {
				return lazy_MessageDefinition.Value;
			} }
		public static global::System.Drawing.Image MessageDefinition_Unscaled { get {
				return lazy_MessageDefinition_Unscaled.Value;
			} }
		public static global::System.Drawing.Image MessageDefinition_Half { get {
				return lazy_MessageDefinition_Half.Value;
			} }
		public static global::System.Drawing.Image MessageDefinition_OneAndAHalf { get {
				return lazy_MessageDefinition_OneAndAHalf.Value;
			} }
		public static global::System.Drawing.Image MessageDefinition_Double { get {
				return lazy_MessageDefinition_Double.Value;
			} }
		/// <summary>
		/// Maps IconSize to the MessageDefinition properties only; no case returns a
		/// MessageDefinitionCollection image.
		/// </summary>
		public static global::System.Drawing.Image MessageDefinitionWithSize(IconSize iconSize) {
			switch(iconSize) {
				case IconSize.Half:
					return MessageDefinition_Half;
				case IconSize.Normal:
					return MessageDefinition;
				case IconSize.NormalUnscaled:
					return MessageDefinition_Unscaled;
				case IconSize.OneAndAHalf:
					return MessageDefinition_OneAndAHalf;
				case IconSize.Double:
					return MessageDefinition_Double;
				default:
					// The message names MessageDefinitionWithSize together with the unsupported
					// value.
					throw new NotSupportedException(String.Format("MessageDefinitionWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// MessageDefinitionCollection has the same Raw getter and five sized getters as the other
		/// icons, and each size is reached by naming its property, such as
		/// MessageDefinitionCollection_Half for the half-size image.
		/// </summary>
		public static global::System.Drawing.Image MessageDefinitionCollection_Raw { get {
				return lazy_MessageDefinitionCollection_Raw.Value;
			} }
		public static global::System.Drawing.Image MessageDefinitionCollection { get {
				return lazy_MessageDefinitionCollection.Value;
			} }
		public static global::System.Drawing.Image MessageDefinitionCollection_Unscaled { get {
				return lazy_MessageDefinitionCollection_Unscaled.Value;
			} }
		public static global::System.Drawing.Image MessageDefinitionCollection_Half { get {
				return lazy_MessageDefinitionCollection_Half.Value;
			} }
		public static global::System.Drawing.Image MessageDefinitionCollection_OneAndAHalf { get {
				return lazy_MessageDefinitionCollection_OneAndAHalf.Value;
			} }
		public static global::System.Drawing.Image MessageDefinitionCollection_Double { get {
				// Double-size MessageDefinitionCollection image, taken from
				// lazy_MessageDefinitionCollection_Double.Value like the other sized getters.
				return lazy_MessageDefinitionCollection_Double.Value;
			} }
	}
}

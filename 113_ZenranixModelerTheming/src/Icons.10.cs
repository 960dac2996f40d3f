/*
 * Exposes icon images as static read-only properties of the partial Icons class, grouped by icon
 * name with raw, normal, unscaled, half, one-and-a-half, double and dark-mode-aware variants.
 * Every property getter here just returns the Value of the lazy_ field whose name matches it, so
 * the getters do no loading, scaling or caching of their own. Most names also have a WithSize
 * method that turns an IconSize into the matching sized property through a switch, throwing
 * NotSupportedException for any value it does not list. The _Raw and _DarkModeAware variants are
 * never returned by a WithSize method. Return types are spelled System.Drawing.Image in full
 * because Eto.Drawing, also imported, has its own Image type, so the bare name would be ambiguous.
 */
using System;

using System.Drawing;

using Eto.Drawing;

namespace Zenranix.Modeler.Theming
{
	public partial class Icons
	{
		/// <summary>
		/// One-and-a-half-size MergeCommits image. MergeCommitsWithSize returns this property for
		/// IconSize.OneAndAHalf, so whatever lazy_MergeCommits_OneAndAHalf yields is what both
		/// paths hand out.
		/// </summary>
		public static System.Drawing.Image MergeCommits_OneAndAHalf {
			get {
				return lazy_MergeCommits_OneAndAHalf.Value;
			}
		}
		/// <summary>
		/// Double-size variant, returned by MergeCommitsWithSize for IconSize.Double.
		/// </summary>
		public static System.Drawing.Image MergeCommits_Double {
			get {
				return lazy_MergeCommits_Double.Value;
			}
		}
		/// <summary>
		/// Maps an IconSize to one of five sized MergeCommits properties. IconSize.Normal goes to
		/// the unsuffixed MergeCommits, not to a _Normal name. For example,
		/// MergeCommitsWithSize(IconSize.Half) returns MergeCommits_Half. A value outside the five
		/// cases, such as an integer cast to IconSize or a member added to the enum without a new
		/// case here, falls to default and throws NotSupportedException naming this method and the
		/// value.
		/// </summary>
		public static System.Drawing.Image MergeCommitsWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half: return MergeCommits_Half;
				case IconSize.Normal: return MergeCommits;
				case IconSize.Unscaled: return MergeCommits_Unscaled;
				case IconSize.OneAndAHalf: return MergeCommits_OneAndAHalf;
				case IconSize.Double: return MergeCommits_Double;
				default: throw new System.NotSupportedException ($"MergeCommitsWithSize does not support size {iconSize}");
			}
		}
		/// <summary>
		/// No IconSize case selects this variant, so callers who want the dark-mode-aware image
		/// must read this property directly.
		/// </summary>
		public static System.Drawing.Image MergeCommits_DarkModeAware {
			get {
				return lazy_MergeCommits_DarkModeAware.Value;
			}
		}
		/// <summary>
		/// Raw MergeWithAbove image. MergeWithAboveWithSize never returns it, because no IconSize
		/// maps to _Raw.
		/// </summary>
		public static System.Drawing.Image MergeWithAbove_Raw {
			get {
				return lazy_MergeWithAbove_Raw.Value;
			}
		}
		/// <summary>
		/// Normal-size MergeWithAbove, the result of MergeWithAboveWithSize(IconSize.Normal).
		/// </summary>
		public static System.Drawing.Image MergeWithAbove {
			get {
				return lazy_MergeWithAbove.Value;
			}
		}
		/// <summary>
		/// Unscaled variant, chosen by MergeWithAboveWithSize for IconSize.Unscaled, which is a
		/// different case from IconSize.Normal.
		/// </summary>
		public static System.Drawing.Image MergeWithAbove_Unscaled {
			get {
				return lazy_MergeWithAbove_Unscaled.Value;
			}
		}
		public static System.Drawing.Image MergeWithAbove_Half {
			get {
				return lazy_MergeWithAbove_Half.Value;
			}
		}
		public static System.Drawing.Image MergeWithAbove_OneAndAHalf {
			get {
				return lazy_MergeWithAbove_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image MergeWithAbove_Double {
			get {
				return lazy_MergeWithAbove_Double.Value;
			}
		}
		/// <summary>
		/// Uses the same five-way dispatch as MergeCommitsWithSize.
		/// MergeWithAboveWithSize(IconSize.Unscaled) yields MergeWithAbove_Unscaled, while
		/// IconSize.Normal yields plain MergeWithAbove. The method keeps no state and reads the
		/// property again on each call, so each call costs one switch plus one property read.
		/// </summary>
		public static System.Drawing.Image MergeWithAboveWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half: return MergeWithAbove_Half;
				case IconSize.Normal: return MergeWithAbove;
				case IconSize.Unscaled: return MergeWithAbove_Unscaled;
				case IconSize.OneAndAHalf: return MergeWithAbove_OneAndAHalf;
				case IconSize.Double: return MergeWithAbove_Double;
				default: throw new System.NotSupportedException ($"MergeWithAboveWithSize does not support size {iconSize}");
			}
		}
		/// <summary>
		/// Dark-mode-aware MergeWithAbove sits outside the IconSize switch above, so choosing a
		/// size never selects it.
		/// </summary>
		public static System.Drawing.Image MergeWithAbove_DarkModeAware {
			get {
				return lazy_MergeWithAbove_DarkModeAware.Value;
			}
		}
		/// <summary>
		/// Raw MergeWithBelow. Like the other _Raw getters, it only forwards
		/// lazy_MergeWithBelow_Raw.Value.
		/// </summary>
		public static System.Drawing.Image MergeWithBelow_Raw {
			get {
				return lazy_MergeWithBelow_Raw.Value;
			}
		}
		public static System.Drawing.Image MergeWithBelow {
			get {
				return lazy_MergeWithBelow.Value;
			}
		}
		public static System.Drawing.Image MergeWithBelow_Unscaled {
			get {
				return lazy_MergeWithBelow_Unscaled.Value;
			}
		}
		public static System.Drawing.Image MergeWithBelow_Half {
			get {
				return lazy_MergeWithBelow_Half.Value;
			}
		}
		public static System.Drawing.Image MergeWithBelow_OneAndAHalf {
			get {
				return lazy_MergeWithBelow_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image MergeWithBelow_Double {
			get {
				return lazy_MergeWithBelow_Double.Value;
			}
		}
		/// <summary>
		/// Dispatches on IconSize to the MergeWithBelow variants. For example, IconSize.Double
		/// returns MergeWithBelow_Double and IconSize.Half returns MergeWithBelow_Half. Any
		/// IconSize without a case throws NotSupportedException whose message carries the method
		/// name and the value it got.
		/// </summary>
		public static System.Drawing.Image MergeWithBelowWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half: return MergeWithBelow_Half;
				case IconSize.Normal: return MergeWithBelow;
				case IconSize.Unscaled: return MergeWithBelow_Unscaled;
				case IconSize.OneAndAHalf: return MergeWithBelow_OneAndAHalf;
				case IconSize.Double: return MergeWithBelow_Double;
				default: throw new System.NotSupportedException ($"MergeWithBelowWithSize does not support size {iconSize}");
			}
		}
		/// <summary>
		/// Dark-mode-aware MergeWithBelow, read only through this property and not reachable from
		/// MergeWithBelowWithSize.
		/// </summary>
		public static System.Drawing.Image MergeWithBelow_DarkModeAware {
			get {
				return lazy_MergeWithBelow_DarkModeAware.Value;
			}
		}
		/// <summary>
		/// Raw MergeWithLeft image, kept apart from the sized set used by MergeWithLeftWithSize.
		/// </summary>
		public static System.Drawing.Image MergeWithLeft_Raw {
			get {
				return lazy_MergeWithLeft_Raw.Value;
			}
		}
		public static System.Drawing.Image MergeWithLeft {
			get {
				return lazy_MergeWithLeft.Value;
			}
		}
		public static System.Drawing.Image MergeWithLeft_Unscaled {
			get {
				return lazy_MergeWithLeft_Unscaled.Value;
			}
		}
		public static System.Drawing.Image MergeWithLeft_Half {
			get {
				return lazy_MergeWithLeft_Half.Value;
			}
		}
		public static System.Drawing.Image MergeWithLeft_OneAndAHalf {
			get {
				return lazy_MergeWithLeft_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image MergeWithLeft_Double {
			get {
				return lazy_MergeWithLeft_Double.Value;
			}
		}
		/// <summary>
		/// Picks a MergeWithLeft variant by size. IconSize.OneAndAHalf returns
		/// MergeWithLeft_OneAndAHalf and IconSize.Normal returns plain MergeWithLeft. Each return
		/// goes through the property getter, so it yields the same thing a direct read of that
		/// property would.
		/// </summary>
		public static System.Drawing.Image MergeWithLeftWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half: return MergeWithLeft_Half;
				case IconSize.Normal: return MergeWithLeft;
				case IconSize.Unscaled: return MergeWithLeft_Unscaled;
				case IconSize.OneAndAHalf: return MergeWithLeft_OneAndAHalf;
				case IconSize.Double: return MergeWithLeft_Double;
				default: throw new System.NotSupportedException ($"MergeWithLeftWithSize does not support size {iconSize}");
			}
		}
		/// <summary>
		/// Dark-mode-aware MergeWithLeft. No IconSize value leads here.
		/// </summary>
		public static System.Drawing.Image MergeWithLeft_DarkModeAware {
			get {
				return lazy_MergeWithLeft_DarkModeAware.Value;
			}
		}
		/// <summary>
		/// Raw MergeWithRight image. It does not take part in the IconSize switch below.
		/// </summary>
		public static System.Drawing.Image MergeWithRight_Raw {
			get {
				return lazy_MergeWithRight_Raw.Value;
			}
		}
		public static System.Drawing.Image MergeWithRight {
			get {
				return lazy_MergeWithRight.Value;
			}
		}
		public static System.Drawing.Image MergeWithRight_Unscaled {
			get {
				return lazy_MergeWithRight_Unscaled.Value;
			}
		}
		public static System.Drawing.Image MergeWithRight_Half {
			get {
				return lazy_MergeWithRight_Half.Value;
			}
		}
		public static System.Drawing.Image MergeWithRight_OneAndAHalf {
			get {
				return lazy_MergeWithRight_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image MergeWithRight_Double {
			get {
				return lazy_MergeWithRight_Double.Value;
			}
		}
		/// <summary>
		/// Dispatches the MergeWithRight variants. For example, IconSize.Unscaled returns
		/// MergeWithRight_Unscaled. When a new IconSize member is added, this switch throws
		/// NotSupportedException for it until a matching case is written.
		/// </summary>
		public static System.Drawing.Image MergeWithRightWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half: return MergeWithRight_Half;
				case IconSize.Normal: return MergeWithRight;
				case IconSize.Unscaled: return MergeWithRight_Unscaled;
				case IconSize.OneAndAHalf: return MergeWithRight_OneAndAHalf;
				case IconSize.Double: return MergeWithRight_Double;
				default: throw new System.NotSupportedException ($"MergeWithRightWithSize does not support size {iconSize}");
			}
		}
		/// <summary>
		/// Dark-mode-aware MergeWithRight. Callers must read it directly, since the size switch
		/// never returns it.
		/// </summary>
		public static System.Drawing.Image MergeWithRight_DarkModeAware {
			get {
				return lazy_MergeWithRight_DarkModeAware.Value;
			}
		}
		/// <summary>
		/// Raw MessageDefinition image, outside the sized set.
		/// </summary>
		public static System.Drawing.Image MessageDefinition_Raw {
			get {
				return lazy_MessageDefinition_Raw.Value;
			}
		}
		public static System.Drawing.Image MessageDefinition {
			get {
				return lazy_MessageDefinition.Value;
			}
		}
		public static System.Drawing.Image MessageDefinition_Unscaled {
			get {
				return lazy_MessageDefinition_Unscaled.Value;
			}
		}
		public static System.Drawing.Image MessageDefinition_Half {
			get {
				return lazy_MessageDefinition_Half.Value;
			}
		}
		public static System.Drawing.Image MessageDefinition_OneAndAHalf {
			get {
				return lazy_MessageDefinition_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image MessageDefinition_Double {
			get {
				return lazy_MessageDefinition_Double.Value;
			}
		}
		/// <summary>
		/// Maps IconSize to a MessageDefinition variant. IconSize.Half returns
		/// MessageDefinition_Half and IconSize.Normal returns MessageDefinition. Every other listed
		/// size returns its own suffixed property, and unlisted values throw NotSupportedException
		/// instead of falling back to a default size.
		/// </summary>
		public static System.Drawing.Image MessageDefinitionWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half: return MessageDefinition_Half;
				case IconSize.Normal: return MessageDefinition;
				case IconSize.Unscaled: return MessageDefinition_Unscaled;
				case IconSize.OneAndAHalf: return MessageDefinition_OneAndAHalf;
				case IconSize.Double: return MessageDefinition_Double;
				default: throw new System.NotSupportedException ($"MessageDefinitionWithSize does not support size {iconSize}");
			}
		}
		/// <summary>
		/// Dark-mode-aware MessageDefinition, not selectable by IconSize.
		/// </summary>
		public static System.Drawing.Image MessageDefinition_DarkModeAware {
			get {
				return lazy_MessageDefinition_DarkModeAware.Value;
			}
		}
		/// <summary>
		/// Raw MessageDefinitionCollection image. Its name shares a prefix with MessageDefinition,
		/// but it is read through its own field and is a separate image.
		/// </summary>
		public static System.Drawing.Image MessageDefinitionCollection_Raw {
			get {
				return lazy_MessageDefinitionCollection_Raw.Value;
			}
		}
		public static System.Drawing.Image MessageDefinitionCollection {
			get {
				return lazy_MessageDefinitionCollection.Value;
			}
		}
		public static System.Drawing.Image MessageDefinitionCollection_Unscaled {
			get {
				return lazy_MessageDefinitionCollection_Unscaled.Value;
			}
		}
		public static System.Drawing.Image MessageDefinitionCollection_Half {
			get {
				return lazy_MessageDefinitionCollection_Half.Value;
			}
		}
		public static System.Drawing.Image MessageDefinitionCollection_OneAndAHalf {
			get {
				return lazy_MessageDefinitionCollection_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image MessageDefinitionCollection_Double {
			get {
				return lazy_MessageDefinitionCollection_Double.Value;
			}
		}
		/// <summary>
		/// Size dispatch for MessageDefinitionCollection. IconSize.Double returns
		/// MessageDefinitionCollection_Double. The message in the default branch names
		/// MessageDefinitionCollectionWithSize, which tells it apart from a failure in
		/// MessageDefinitionWithSize.
		/// </summary>
		public static System.Drawing.Image MessageDefinitionCollectionWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half: return MessageDefinitionCollection_Half;
				case IconSize.Normal: return MessageDefinitionCollection;
				case IconSize.Unscaled: return MessageDefinitionCollection_Unscaled;
				case IconSize.OneAndAHalf: return MessageDefinitionCollection_OneAndAHalf;
				case IconSize.Double: return MessageDefinitionCollection_Double;
				default: throw new System.NotSupportedException ($"MessageDefinitionCollectionWithSize does not support size {iconSize}");
			}
		}
		/// <summary>
		/// Dark-mode-aware MessageDefinitionCollection, reached only through this getter.
		/// </summary>
		public static System.Drawing.Image MessageDefinitionCollection_DarkModeAware {
			get {
				return lazy_MessageDefinitionCollection_DarkModeAware.Value;
			}
		}
		/// <summary>
		/// Raw MFAggregateList image. No IconSize maps to it.
		/// </summary>
		public static System.Drawing.Image MFAggregateList_Raw {
			get {
				return lazy_MFAggregateList_Raw.Value;
			}
		}
		public static System.Drawing.Image MFAggregateList {
			get {
				return lazy_MFAggregateList.Value;
			}
		}
		public static System.Drawing.Image MFAggregateList_Unscaled {
			get {
				return lazy_MFAggregateList_Unscaled.Value;
			}
		}
		public static System.Drawing.Image MFAggregateList_Half {
			get {
				return lazy_MFAggregateList_Half.Value;
			}
		}
		public static System.Drawing.Image MFAggregateList_OneAndAHalf {
			get {
				return lazy_MFAggregateList_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image MFAggregateList_Double {
			get {
				return lazy_MFAggregateList_Double.Value;
			}
		}
		/// <summary>
		/// Chooses an MFAggregateList variant. IconSize.OneAndAHalf returns
		/// MFAggregateList_OneAndAHalf. Unknown values throw, so a caller passing a size straight
		/// from untyped input has to be ready for NotSupportedException.
		/// </summary>
		public static System.Drawing.Image MFAggregateListWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half: return MFAggregateList_Half;
				case IconSize.Normal: return MFAggregateList;
				case IconSize.Unscaled: return MFAggregateList_Unscaled;
				case IconSize.OneAndAHalf: return MFAggregateList_OneAndAHalf;
				case IconSize.Double: return MFAggregateList_Double;
				default: throw new System.NotSupportedException ($"MFAggregateListWithSize does not support size {iconSize}");
			}
		}
		/// <summary>
		/// Dark-mode-aware MFAggregateList, outside the WithSize switch.
		/// </summary>
		public static System.Drawing.Image MFAggregateList_DarkModeAware {
			get {
				return lazy_MFAggregateList_DarkModeAware.Value;
			}
		}
		/// <summary>
		/// Raw MFCallExternalAction image.
		/// </summary>
		public static System.Drawing.Image MFCallExternalAction_Raw {
			get {
				return lazy_MFCallExternalAction_Raw.Value;
			}
		}
		public static System.Drawing.Image MFCallExternalAction {
			get {
				return lazy_MFCallExternalAction.Value;
			}
		}
		public static System.Drawing.Image MFCallExternalAction_Unscaled {
			get {
				return lazy_MFCallExternalAction_Unscaled.Value;
			}
		}
		public static System.Drawing.Image MFCallExternalAction_Half {
			get {
				return lazy_MFCallExternalAction_Half.Value;
			}
		}
		public static System.Drawing.Image MFCallExternalAction_OneAndAHalf {
			get {
				return lazy_MFCallExternalAction_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image MFCallExternalAction_Double {
			get {
				return lazy_MFCallExternalAction_Double.Value;
			}
		}
		/// <summary>
		/// Dispatch for MFCallExternalAction. IconSize.Half returns MFCallExternalAction_Half and
		/// IconSize.Unscaled returns MFCallExternalAction_Unscaled. The two map to different
		/// properties even though neither name spells out a scale factor.
		/// </summary>
		public static System.Drawing.Image MFCallExternalActionWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half: return MFCallExternalAction_Half;
				case IconSize.Normal: return MFCallExternalAction;
				case IconSize.Unscaled: return MFCallExternalAction_Unscaled;
				case IconSize.OneAndAHalf: return MFCallExternalAction_OneAndAHalf;
				case IconSize.Double: return MFCallExternalAction_Double;
				default: throw new System.NotSupportedException ($"MFCallExternalActionWithSize does not support size {iconSize}");
			}
		}
		/// <summary>
		/// Dark-mode-aware MFCallExternalAction. No IconSize case returns it.
		/// </summary>
		public static System.Drawing.Image MFCallExternalAction_DarkModeAware {
			get {
				return lazy_MFCallExternalAction_DarkModeAware.Value;
			}
		}
		/// <summary>
		/// Raw MFCallRestOperation image, forwarded from its matching lazy_ field.
		/// </summary>
		public static System.Drawing.Image MFCallRestOperation_Raw {
			get {
				return lazy_MFCallRestOperation_Raw.Value;
			}
		}
		public static System.Drawing.Image MFCallRestOperation {
			get {
				return lazy_MFCallRestOperation.Value;
			}
		}
		public static System.Drawing.Image MFCallRestOperation_Unscaled {
			get {
				return lazy_MFCallRestOperation_Unscaled.Value;
			}
		}
		public static System.Drawing.Image MFCallRestOperation_Half {
			get {
				return lazy_MFCallRestOperation_Half.Value;
			}
		}
		public static System.Drawing.Image MFCallRestOperation_OneAndAHalf {
			get {
				return lazy_MFCallRestOperation_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image MFCallRestOperation_Double {
			get {
				return lazy_MFCallRestOperation_Double.Value;
			}
		}
		/// <summary>
		/// Size dispatch for MFCallRestOperation. IconSize.Normal returns the unsuffixed
		/// MFCallRestOperation. The case order in the switch has no effect, because each IconSize
		/// matches exactly one case.
		/// </summary>
		public static System.Drawing.Image MFCallRestOperationWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half: return MFCallRestOperation_Half;
				case IconSize.Normal: return MFCallRestOperation;
				case IconSize.Unscaled: return MFCallRestOperation_Unscaled;
				case IconSize.OneAndAHalf: return MFCallRestOperation_OneAndAHalf;
				case IconSize.Double: return MFCallRestOperation_Double;
				default: throw new System.NotSupportedException ($"MFCallRestOperationWithSize does not support size {iconSize}");
			}
		}
		/// <summary>
		/// Dark-mode-aware MFCallRestOperation, read directly rather than by size.
		/// </summary>
		public static System.Drawing.Image MFCallRestOperation_DarkModeAware {
			get {
				return lazy_MFCallRestOperation_DarkModeAware.Value;
			}
		}
		/// <summary>
		/// Raw MFCallRestService image.
		/// </summary>
		public static System.Drawing.Image MFCallRestService_Raw {
			get {
				return lazy_MFCallRestService_Raw.Value;
			}
		}
		public static System.Drawing.Image MFCallRestService {
			get {
				return lazy_MFCallRestService.Value;
			}
		}
		public static System.Drawing.Image MFCallRestService_Unscaled {
			get {
				return lazy_MFCallRestService_Unscaled.Value;
			}
		}
		public static System.Drawing.Image MFCallRestService_Half {
			get {
				return lazy_MFCallRestService_Half.Value;
			}
		}
		public static System.Drawing.Image MFCallRestService_OneAndAHalf {
			get {
				return lazy_MFCallRestService_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image MFCallRestService_Double {
			get {
				return lazy_MFCallRestService_Double.Value;
			}
		}
		/// <summary>
		/// Maps IconSize to an MFCallRestService variant. IconSize.Double returns
		/// MFCallRestService_Double. Values with no case throw NotSupportedException with this
		/// method's name in the message.
		/// </summary>
		public static System.Drawing.Image MFCallRestServiceWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half: return MFCallRestService_Half;
				case IconSize.Normal: return MFCallRestService;
				case IconSize.Unscaled: return MFCallRestService_Unscaled;
				case IconSize.OneAndAHalf: return MFCallRestService_OneAndAHalf;
				case IconSize.Double: return MFCallRestService_Double;
				default: throw new System.NotSupportedException ($"MFCallRestServiceWithSize does not support size {iconSize}");
			}
		}
		/// <summary>
		/// Dark-mode-aware MFCallRestService. The size switch does not reach it.
		/// </summary>
		public static System.Drawing.Image MFCallRestService_DarkModeAware {
			get {
				return lazy_MFCallRestService_DarkModeAware.Value;
			}
		}
		/// <summary>
		/// Raw MFCallWebService image.
		/// </summary>
		public static System.Drawing.Image MFCallWebService_Raw {
			get {
				return lazy_MFCallWebService_Raw.Value;
			}
		}
		public static System.Drawing.Image MFCallWebService {
			get {
				return lazy_MFCallWebService.Value;
			}
		}
		public static System.Drawing.Image MFCallWebService_Unscaled {
			get {
				return lazy_MFCallWebService_Unscaled.Value;
			}
		}
		public static System.Drawing.Image MFCallWebService_Half {
			get {
				return lazy_MFCallWebService_Half.Value;
			}
		}
		public static System.Drawing.Image MFCallWebService_OneAndAHalf {
			get {
				return lazy_MFCallWebService_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image MFCallWebService_Double {
			get {
				return lazy_MFCallWebService_Double.Value;
			}
		}
		/// <summary>
		/// Size dispatch for MFCallWebService. For example, IconSize.OneAndAHalf returns
		/// MFCallWebService_OneAndAHalf. Like the other WithSize methods, it never returns the _Raw
		/// or _DarkModeAware variant.
		/// </summary>
		public static System.Drawing.Image MFCallWebServiceWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half: return MFCallWebService_Half;
				case IconSize.Normal: return MFCallWebService;
				case IconSize.Unscaled: return MFCallWebService_Unscaled;
				case IconSize.OneAndAHalf: return MFCallWebService_OneAndAHalf;
				case IconSize.Double: return MFCallWebService_Double;
				default: throw new System.NotSupportedException ($"MFCallWebServiceWithSize does not support size {iconSize}");
			}
		}
		/// <summary>
		/// Dark-mode-aware MFCallWebService, reachable only through this property.
		/// </summary>
		public static System.Drawing.Image MFCallWebService_DarkModeAware {
			get {
				return lazy_MFCallWebService_DarkModeAware.Value;
			}
		}
		/// <summary>
		/// Raw MFChangeList image.
		/// </summary>
		public static System.Drawing.Image MFChangeList_Raw {
			get {
				return lazy_MFChangeList_Raw.Value;
			}
		}
		public static System.Drawing.Image MFChangeList {
			get {
				return lazy_MFChangeList.Value;
			}
		}
		public static System.Drawing.Image MFChangeList_Unscaled {
			get {
				return lazy_MFChangeList_Unscaled.Value;
			}
		}
		public static System.Drawing.Image MFChangeList_Half {
			get {
				return lazy_MFChangeList_Half.Value;
			}
		}
		public static System.Drawing.Image MFChangeList_OneAndAHalf {
			get {
				return lazy_MFChangeList_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image MFChangeList_Double {
			get {
				return lazy_MFChangeList_Double.Value;
			}
		}
		/// <summary>
		/// Chooses an MFChangeList variant by size. IconSize.Half returns MFChangeList_Half. An
		/// unlisted IconSize raises NotSupportedException rather than returning null.
		/// </summary>
		public static System.Drawing.Image MFChangeListWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half: return MFChangeList_Half;
				case IconSize.Normal: return MFChangeList;
				case IconSize.Unscaled: return MFChangeList_Unscaled;
				case IconSize.OneAndAHalf: return MFChangeList_OneAndAHalf;
				case IconSize.Double: return MFChangeList_Double;
				default: throw new System.NotSupportedException ($"MFChangeListWithSize does not support size {iconSize}");
			}
		}
		/// <summary>
		/// Dark-mode-aware MFChangeList, not part of the IconSize mapping.
		/// </summary>
		public static System.Drawing.Image MFChangeList_DarkModeAware {
			get {
				return lazy_MFChangeList_DarkModeAware.Value;
			}
		}
		/// <summary>
		/// Raw MFChangeVariable image.
		/// </summary>
		public static System.Drawing.Image MFChangeVariable_Raw {
			get {
				return lazy_MFChangeVariable_Raw.Value;
			}
		}
		public static System.Drawing.Image MFChangeVariable {
			get {
				return lazy_MFChangeVariable.Value;
			}
		}
		public static System.Drawing.Image MFChangeVariable_Unscaled {
			get {
				return lazy_MFChangeVariable_Unscaled.Value;
			}
		}
		public static System.Drawing.Image MFChangeVariable_Half {
			get {
				return lazy_MFChangeVariable_Half.Value;
			}
		}
		public static System.Drawing.Image MFChangeVariable_OneAndAHalf {
			get {
				return lazy_MFChangeVariable_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image MFChangeVariable_Double {
			get {
				return lazy_MFChangeVariable_Double.Value;
			}
		}
		/// <summary>
		/// Dispatch for MFChangeVariable. IconSize.Unscaled returns MFChangeVariable_Unscaled and
		/// IconSize.Normal returns MFChangeVariable.
		/// </summary>
		public static System.Drawing.Image MFChangeVariableWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half: return MFChangeVariable_Half;
				case IconSize.Normal: return MFChangeVariable;
				case IconSize.Unscaled: return MFChangeVariable_Unscaled;
				case IconSize.OneAndAHalf: return MFChangeVariable_OneAndAHalf;
				case IconSize.Double: return MFChangeVariable_Double;
				default: throw new System.NotSupportedException ($"MFChangeVariableWithSize does not support size {iconSize}");
			}
		}
		/// <summary>
		/// Dark-mode-aware MFChangeVariable, read directly.
		/// </summary>
		public static System.Drawing.Image MFChangeVariable_DarkModeAware {
			get {
				return lazy_MFChangeVariable_DarkModeAware.Value;
			}
		}
		/// <summary>
		/// Raw MFClosePage image.
		/// </summary>
		public static System.Drawing.Image MFClosePage_Raw {
			get {
				return lazy_MFClosePage_Raw.Value;
			}
		}
		public static System.Drawing.Image MFClosePage {
			get {
				return lazy_MFClosePage.Value;
			}
		}
		public static System.Drawing.Image MFClosePage_Unscaled {
			get {
				return lazy_MFClosePage_Unscaled.Value;
			}
		}
		public static System.Drawing.Image MFClosePage_Half {
			get {
				return lazy_MFClosePage_Half.Value;
			}
		}
		public static System.Drawing.Image MFClosePage_OneAndAHalf {
			get {
				return lazy_MFClosePage_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image MFClosePage_Double {
			get {
				return lazy_MFClosePage_Double.Value;
			}
		}
		/// <summary>
		/// Maps IconSize to an MFClosePage variant. IconSize.Double returns MFClosePage_Double. Any
		/// other unlisted value throws.
		/// </summary>
		public static System.Drawing.Image MFClosePageWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half: return MFClosePage_Half;
				case IconSize.Normal: return MFClosePage;
				case IconSize.Unscaled: return MFClosePage_Unscaled;
				case IconSize.OneAndAHalf: return MFClosePage_OneAndAHalf;
				case IconSize.Double: return MFClosePage_Double;
				default: throw new System.NotSupportedException ($"MFClosePageWithSize does not support size {iconSize}");
			}
		}
		/// <summary>
		/// Dark-mode-aware MFClosePage, outside the size switch.
		/// </summary>
		public static System.Drawing.Image MFClosePage_DarkModeAware {
			get {
				return lazy_MFClosePage_DarkModeAware.Value;
			}
		}
		/// <summary>
		/// Raw MFCreateList image.
		/// </summary>
		public static System.Drawing.Image MFCreateList_Raw {
			get {
				return lazy_MFCreateList_Raw.Value;
			}
		}
		public static System.Drawing.Image MFCreateList {
			get {
				return lazy_MFCreateList.Value;
			}
		}
		public static System.Drawing.Image MFCreateList_Unscaled {
			get {
				return lazy_MFCreateList_Unscaled.Value;
			}
		}
		public static System.Drawing.Image MFCreateList_Half {
			get {
				return lazy_MFCreateList_Half.Value;
			}
		}
		public static System.Drawing.Image MFCreateList_OneAndAHalf {
			get {
				return lazy_MFCreateList_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image MFCreateList_Double {
			get {
				return lazy_MFCreateList_Double.Value;
			}
		}
		/// <summary>
		/// Size dispatch for MFCreateList. IconSize.OneAndAHalf returns MFCreateList_OneAndAHalf.
		/// The default branch puts the failing IconSize into the exception message.
		/// </summary>
		public static System.Drawing.Image MFCreateListWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half: return MFCreateList_Half;
				case IconSize.Normal: return MFCreateList;
				case IconSize.Unscaled: return MFCreateList_Unscaled;
				case IconSize.OneAndAHalf: return MFCreateList_OneAndAHalf;
				case IconSize.Double: return MFCreateList_Double;
				default: throw new System.NotSupportedException ($"MFCreateListWithSize does not support size {iconSize}");
			}
		}
		/// <summary>
		/// Dark-mode-aware MFCreateList. No size selects it.
		/// </summary>
		public static System.Drawing.Image MFCreateList_DarkModeAware {
			get {
				return lazy_MFCreateList_DarkModeAware.Value;
			}
		}
		/// <summary>
		/// Raw MFCreateVariable image.
		/// </summary>
		public static System.Drawing.Image MFCreateVariable_Raw {
			get {
				return lazy_MFCreateVariable_Raw.Value;
			}
		}
		public static System.Drawing.Image MFCreateVariable {
			get {
				return lazy_MFCreateVariable.Value;
			}
		}
		public static System.Drawing.Image MFCreateVariable_Unscaled {
			get {
				return lazy_MFCreateVariable_Unscaled.Value;
			}
		}
		public static System.Drawing.Image MFCreateVariable_Half {
			get {
				return lazy_MFCreateVariable_Half.Value;
			}
		}
		public static System.Drawing.Image MFCreateVariable_OneAndAHalf {
			get {
				return lazy_MFCreateVariable_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image MFCreateVariable_Double {
			get {
				return lazy_MFCreateVariable_Double.Value;
			}
		}
		/// <summary>
		/// Chooses an MFCreateVariable variant. IconSize.Half returns MFCreateVariable_Half and
		/// IconSize.Normal returns plain MFCreateVariable.
		/// </summary>
		public static System.Drawing.Image MFCreateVariableWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half: return MFCreateVariable_Half;
				case IconSize.Normal: return MFCreateVariable;
				case IconSize.Unscaled: return MFCreateVariable_Unscaled;
				case IconSize.OneAndAHalf: return MFCreateVariable_OneAndAHalf;
				case IconSize.Double: return MFCreateVariable_Double;
				default: throw new System.NotSupportedException ($"MFCreateVariableWithSize does not support size {iconSize}");
			}
		}
		/// <summary>
		/// Dark-mode-aware MFCreateVariable, reached only through this getter.
		/// </summary>
		public static System.Drawing.Image MFCreateVariable_DarkModeAware {
			get {
				return lazy_MFCreateVariable_DarkModeAware.Value;
			}
		}
		/// <summary>
		/// Raw MFDeleteExternalObject image.
		/// </summary>
		public static System.Drawing.Image MFDeleteExternalObject_Raw {
			get {
				return lazy_MFDeleteExternalObject_Raw.Value;
			}
		}
		public static System.Drawing.Image MFDeleteExternalObject {
			get {
				return lazy_MFDeleteExternalObject.Value;
			}
		}
		public static System.Drawing.Image MFDeleteExternalObject_Unscaled {
			get {
				return lazy_MFDeleteExternalObject_Unscaled.Value;
			}
		}
		public static System.Drawing.Image MFDeleteExternalObject_Half {
			get {
				return lazy_MFDeleteExternalObject_Half.Value;
			}
		}
		public static System.Drawing.Image MFDeleteExternalObject_OneAndAHalf {
			get {
				return lazy_MFDeleteExternalObject_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image MFDeleteExternalObject_Double {
			get {
				return lazy_MFDeleteExternalObject_Double.Value;
			}
		}
		/// <summary>
		/// Dispatch for MFDeleteExternalObject. IconSize.Unscaled returns
		/// MFDeleteExternalObject_Unscaled. Unlisted sizes throw NotSupportedException.
		/// </summary>
		public static System.Drawing.Image MFDeleteExternalObjectWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half: return MFDeleteExternalObject_Half;
				case IconSize.Normal: return MFDeleteExternalObject;
				case IconSize.Unscaled: return MFDeleteExternalObject_Unscaled;
				case IconSize.OneAndAHalf: return MFDeleteExternalObject_OneAndAHalf;
				case IconSize.Double: return MFDeleteExternalObject_Double;
				default: throw new System.NotSupportedException ($"MFDeleteExternalObjectWithSize does not support size {iconSize}");
			}
		}
		/// <summary>
		/// Dark-mode-aware MFDeleteExternalObject, not returned by the size switch.
		/// </summary>
		public static System.Drawing.Image MFDeleteExternalObject_DarkModeAware {
			get {
				return lazy_MFDeleteExternalObject_DarkModeAware.Value;
			}
		}
		/// <summary>
		/// Raw MFDownloadFile image.
		/// </summary>
		public static System.Drawing.Image MFDownloadFile_Raw {
			get {
				return lazy_MFDownloadFile_Raw.Value;
			}
		}
		public static System.Drawing.Image MFDownloadFile {
			get {
				return lazy_MFDownloadFile.Value;
			}
		}
		public static System.Drawing.Image MFDownloadFile_Unscaled {
			get {
				return lazy_MFDownloadFile_Unscaled.Value;
			}
		}
		public static System.Drawing.Image MFDownloadFile_Half {
			get {
				return lazy_MFDownloadFile_Half.Value;
			}
		}
		public static System.Drawing.Image MFDownloadFile_OneAndAHalf {
			get {
				return lazy_MFDownloadFile_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image MFDownloadFile_Double {
			get {
				return lazy_MFDownloadFile_Double.Value;
			}
		}
		/// <summary>
		/// Maps IconSize to an MFDownloadFile variant. IconSize.Double returns
		/// MFDownloadFile_Double, and each of the five listed sizes returns its own suffixed
		/// property.
		/// </summary>
		public static System.Drawing.Image MFDownloadFileWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half: return MFDownloadFile_Half;
				case IconSize.Normal: return MFDownloadFile;
				case IconSize.Unscaled: return MFDownloadFile_Unscaled;
				case IconSize.OneAndAHalf: return MFDownloadFile_OneAndAHalf;
				case IconSize.Double: return MFDownloadFile_Double;
				default: throw new System.NotSupportedException ($"MFDownloadFileWithSize does not support size {iconSize}");
			}
		}
		/// <summary>
		/// Dark-mode-aware MFDownloadFile, read directly.
		/// </summary>
		public static System.Drawing.Image MFDownloadFile_DarkModeAware {
			get {
				return lazy_MFDownloadFile_DarkModeAware.Value;
			}
		}
		/// <summary>
		/// Raw MFEntitiesCommit image.
		/// </summary>
		public static System.Drawing.Image MFEntitiesCommit_Raw {
			get {
				return lazy_MFEntitiesCommit_Raw.Value;
			}
		}
		public static System.Drawing.Image MFEntitiesCommit {
			get {
				return lazy_MFEntitiesCommit.Value;
			}
		}
		public static System.Drawing.Image MFEntitiesCommit_Unscaled {
			get {
				return lazy_MFEntitiesCommit_Unscaled.Value;
			}
		}
		public static System.Drawing.Image MFEntitiesCommit_Half {
			get {
				return lazy_MFEntitiesCommit_Half.Value;
			}
		}
		public static System.Drawing.Image MFEntitiesCommit_OneAndAHalf {
			get {
				return lazy_MFEntitiesCommit_OneAndAHalf.Value;
			}
		}
		public static System.Drawing.Image MFEntitiesCommit_Double {
			get {
				return lazy_MFEntitiesCommit_Double.Value;
			}
		}
		/// <summary>
		/// Size dispatch for MFEntitiesCommit. IconSize.OneAndAHalf returns
		/// MFEntitiesCommit_OneAndAHalf and IconSize.Normal returns MFEntitiesCommit.
		/// </summary>
		public static System.Drawing.Image MFEntitiesCommitWithSize(IconSize iconSize) {
			switch (iconSize) {
				case IconSize.Half: return MFEntitiesCommit_Half;
				case IconSize.Normal: return MFEntitiesCommit;
				case IconSize.Unscaled: return MFEntitiesCommit_Unscaled;
				case IconSize.OneAndAHalf: return MFEntitiesCommit_OneAndAHalf;
				case IconSize.Double: return MFEntitiesCommit_Double;
				default: throw new System.NotSupportedException ($"MFEntitiesCommitWithSize does not support size {iconSize}");
			}
		}
		/// <summary>
		/// Dark-mode-aware MFEntitiesCommit. No IconSize case reaches it.
		/// </summary>
		public static System.Drawing.Image MFEntitiesCommit_DarkModeAware {
			get {
				return lazy_MFEntitiesCommit_DarkModeAware.Value;
			}
		}
		/// <summary>
		/// Raw MFEntitiesDelete image. Like every getter here, it returns the Value of the lazy_
		/// field with the same suffix.
		/// </summary>
		public static System.Drawing.Image MFEntitiesDelete_Raw {
			get {
				return lazy_MFEntitiesDelete_Raw.Value;
			}
		}
		/// <summary>
		/// Normal-size MFEntitiesDelete, the unsuffixed member of this group.
		/// </summary>
		public static System.Drawing.Image MFEntitiesDelete {
			get {
				return lazy_MFEntitiesDelete.Value;
			}
		}
		public static System.Drawing.Image MFEntitiesDelete_Unscaled {
			get {
				return lazy_MFEntitiesDelete_Unscaled.Value;
			}
		}
		public static System.Drawing.Image MFEntitiesDelete_Half {
			get {
				return lazy_MFEntitiesDelete_Half.Value;
			}
		}
		public static System.Drawing.Image MFEntitiesDelete_OneAndAHalf {
			get {
				return lazy_MFEntitiesDelete_OneAndAHalf.Value;
			}
		}
		/// <summary>
		/// Double-size MFEntitiesDelete, forwarded from lazy_MFEntitiesDelete_Double.Value.
		/// </summary>
		public static System.Drawing.Image MFEntitiesDelete_Double {
			get {
				return lazy_MFEntitiesDelete_Double.Value;
			}
		}
	}
}

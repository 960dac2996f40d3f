/*
 * Exposes a set of theming icons as static Image properties of the partial Icons class, with one
 * region per icon. Each property returns the Value of the lazy_ field of the same name, so that
 * field decides when and how the image is produced, and the property adds no work of its own.
 * Within a region, the _Raw, default, _Unscaled, _Half, _OneAndAHalf, _Double and _DarkModeAware
 * properties are separate entry points. The WithSize method selects among five of them from an
 * IconSize value. Callers that choose a size at run time go through WithSize, callers that know
 * the variant read the property directly, and both routes give the same result for the same
 * variant.
 */
using System;
using System.Runtime.Versioning;
using System.Drawing;

namespace Zenranix.Modeler.Theming
{
	public partial class Icons
	{
		#region LayoutAddRightSidebar
		/// <summary>
		/// Maps an IconSize to one of five sized variants with a plain switch: Half, Default,
		/// Unscaled, OneAndAHalf and Double each return the matching property, and Default goes to
		/// the unsuffixed LayoutAddRightSidebar. Any other value, such as an integer cast to
		/// IconSize that matches no case, reaches the default branch and throws
		/// NotSupportedException. Neither a raw image nor the dark-mode-aware image can be reached
		/// through this method.
		/// </summary>
		public static Image LayoutAddRightSidebarWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return LayoutAddRightSidebar_Half;
				case IconSize.Default: return LayoutAddRightSidebar;
				case IconSize.Unscaled: return LayoutAddRightSidebar_Unscaled;
				case IconSize.OneAndAHalf: return LayoutAddRightSidebar_OneAndAHalf;
				case IconSize.Double: return LayoutAddRightSidebar_Double;
				// The default branch is also what lets the method compile. An enum variable can
				// hold any value of its underlying type, so without this throw not every path
				// would return an Image. The interpolated message prints a value with no named
				// member as its number.
				default: throw new NotSupportedException($"LayoutAddRightSidebarWithSize does not support size {iconSize}");
			}
		}

		/// <summary>
		/// This dark-mode-aware image has its own lazy_ field and is separate from the five sized
		/// variants. WithSize never returns it, so a caller that needs it must read this property
		/// directly.
		/// </summary>
		public static Image LayoutAddRightSidebar_DarkModeAware { get { return lazy_LayoutAddRightSidebar_DarkModeAware.Value; } }
		#endregion

		#region LayoutGrid
		/// <summary>
		/// _Raw is read through its own field like the others but is not one of the IconSize
		/// choices, so code that only goes through LayoutGridWithSize never touches it.
		/// </summary>
		public static Image LayoutGrid_Raw { get { return lazy_LayoutGrid_Raw.Value; } }
		public static Image LayoutGrid { get { return lazy_LayoutGrid.Value; } }
		public static Image LayoutGrid_Unscaled { get { return lazy_LayoutGrid_Unscaled.Value; } }
		public static Image LayoutGrid_Half { get { return lazy_LayoutGrid_Half.Value; } }
		public static Image LayoutGrid_OneAndAHalf { get { return lazy_LayoutGrid_OneAndAHalf.Value; } }
		public static Image LayoutGrid_Double { get { return lazy_LayoutGrid_Double.Value; } }
		/// <summary>
		/// Worked case: LayoutGridWithSize(IconSize.OneAndAHalf) takes the fourth case and returns
		/// LayoutGrid_OneAndAHalf, which is lazy_LayoutGrid_OneAndAHalf.Value, the same thing
		/// reading that property gives. A new IconSize member needs its own case here; otherwise it
		/// falls to the default branch and throws.
		/// </summary>
		public static Image LayoutGridWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return LayoutGrid_Half;
				case IconSize.Default: return LayoutGrid;
				case IconSize.Unscaled: return LayoutGrid_Unscaled;
				case IconSize.OneAndAHalf: return LayoutGrid_OneAndAHalf;
				case IconSize.Double: return LayoutGrid_Double;
				default: throw new NotSupportedException($"LayoutGridWithSize does not support size {iconSize}");
			}
		}

		/// <summary>
		/// Read on its own, outside the size switch above; choosing an IconSize has no effect on
		/// which image this returns.
		/// </summary>
		public static Image LayoutGrid_DarkModeAware { get { return lazy_LayoutGrid_DarkModeAware.Value; } }
		#endregion

		#region LayoutGridColumn
		public static Image LayoutGridColumn_Raw { get { return lazy_LayoutGridColumn_Raw.Value; } }
		/// <summary>
		/// The unsuffixed property is the one IconSize.Default selects, as distinct from
		/// LayoutGridColumn_Unscaled, which IconSize.Unscaled selects.
		/// </summary>
		public static Image LayoutGridColumn { get { return lazy_LayoutGridColumn.Value; } }
		public static Image LayoutGridColumn_Unscaled { get { return lazy_LayoutGridColumn_Unscaled.Value; } }
		public static Image LayoutGridColumn_Half { get { return lazy_LayoutGridColumn_Half.Value; } }
		public static Image LayoutGridColumn_OneAndAHalf { get { return lazy_LayoutGridColumn_OneAndAHalf.Value; } }
		public static Image LayoutGridColumn_Double { get { return lazy_LayoutGridColumn_Double.Value; } }
		/// <summary>
		/// LayoutGridColumnWithSize(IconSize.Default) returns LayoutGridColumn, not
		/// LayoutGridColumn_Unscaled. Default and Unscaled are separate choices backed by separate
		/// fields, so swapping these two case lines would silently hand callers the other image.
		/// </summary>
		public static Image LayoutGridColumnWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return LayoutGridColumn_Half;
				case IconSize.Default: return LayoutGridColumn;
				case IconSize.Unscaled: return LayoutGridColumn_Unscaled;
				case IconSize.OneAndAHalf: return LayoutGridColumn_OneAndAHalf;
				case IconSize.Double: return LayoutGridColumn_Double;
				// The method name in the message is literal text, not nameof, so renaming the
				// method leaves this string unchanged unless it is edited too.
				default: throw new NotSupportedException($"LayoutGridColumnWithSize does not support size {iconSize}");
			}
		}

		public static Image LayoutGridColumn_DarkModeAware { get { return lazy_LayoutGridColumn_DarkModeAware.Value; } }
		#endregion

		#region LayoutGridRow
		public static Image LayoutGridRow_Raw { get { return lazy_LayoutGridRow_Raw.Value; } }
		public static Image LayoutGridRow { get { return lazy_LayoutGridRow.Value; } }
		public static Image LayoutGridRow_Unscaled { get { return lazy_LayoutGridRow_Unscaled.Value; } }
		/// <summary>
		/// Returned by LayoutGridRowWithSize only for IconSize.Half; no other case leads to this
		/// property.
		/// </summary>
		public static Image LayoutGridRow_Half { get { return lazy_LayoutGridRow_Half.Value; } }
		public static Image LayoutGridRow_OneAndAHalf { get { return lazy_LayoutGridRow_OneAndAHalf.Value; } }
		public static Image LayoutGridRow_Double { get { return lazy_LayoutGridRow_Double.Value; } }
		/// <summary>
		/// Worked case: LayoutGridRowWithSize(IconSize.Half) matches the first case and returns
		/// LayoutGridRow_Half. Each case returns immediately, so there is no fall-through between
		/// sizes, and reordering the case lines does not change any result.
		/// </summary>
		public static Image LayoutGridRowWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return LayoutGridRow_Half;
				case IconSize.Default: return LayoutGridRow;
				case IconSize.Unscaled: return LayoutGridRow_Unscaled;
				case IconSize.OneAndAHalf: return LayoutGridRow_OneAndAHalf;
				case IconSize.Double: return LayoutGridRow_Double;
				// NotSupportedException rather than an argument exception is what reaches callers
				// for an unmatched size, so any handler around this call has to catch that type.
				default: throw new NotSupportedException($"LayoutGridRowWithSize does not support size {iconSize}");
			}
		}

		public static Image LayoutGridRow_DarkModeAware { get { return lazy_LayoutGridRow_DarkModeAware.Value; } }
		#endregion

		#region LayoutRemoveFooter
		public static Image LayoutRemoveFooter_Raw { get { return lazy_LayoutRemoveFooter_Raw.Value; } }
		/// <summary>
		/// Every read calls Value on the field again; the property stores nothing itself, so any
		/// reuse of one image across reads comes from the field.
		/// </summary>
		public static Image LayoutRemoveFooter { get { return lazy_LayoutRemoveFooter.Value; } }
		public static Image LayoutRemoveFooter_Unscaled { get { return lazy_LayoutRemoveFooter_Unscaled.Value; } }
		public static Image LayoutRemoveFooter_Half { get { return lazy_LayoutRemoveFooter_Half.Value; } }
		public static Image LayoutRemoveFooter_OneAndAHalf { get { return lazy_LayoutRemoveFooter_OneAndAHalf.Value; } }
		public static Image LayoutRemoveFooter_Double { get { return lazy_LayoutRemoveFooter_Double.Value; } }
		/// <summary>
		/// Static and stateless: the result depends only on iconSize and on what the five
		/// lazy_LayoutRemoveFooter fields return. IconSize is a value type, so null cannot be
		/// passed; the only bad input is a value that matches no case.
		/// </summary>
		public static Image LayoutRemoveFooterWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return LayoutRemoveFooter_Half;
				case IconSize.Default: return LayoutRemoveFooter;
				case IconSize.Unscaled: return LayoutRemoveFooter_Unscaled;
				case IconSize.OneAndAHalf: return LayoutRemoveFooter_OneAndAHalf;
				case IconSize.Double: return LayoutRemoveFooter_Double;
				default: throw new NotSupportedException($"LayoutRemoveFooterWithSize does not support size {iconSize}");
			}
		}

		public static Image LayoutRemoveFooter_DarkModeAware { get { return lazy_LayoutRemoveFooter_DarkModeAware.Value; } }
		#endregion

		#region LayoutRemoveHeader
		public static Image LayoutRemoveHeader_Raw { get { return lazy_LayoutRemoveHeader_Raw.Value; } }
		public static Image LayoutRemoveHeader { get { return lazy_LayoutRemoveHeader.Value; } }
		public static Image LayoutRemoveHeader_Unscaled { get { return lazy_LayoutRemoveHeader_Unscaled.Value; } }
		public static Image LayoutRemoveHeader_Half { get { return lazy_LayoutRemoveHeader_Half.Value; } }
		public static Image LayoutRemoveHeader_OneAndAHalf { get { return lazy_LayoutRemoveHeader_OneAndAHalf.Value; } }
		public static Image LayoutRemoveHeader_Double { get { return lazy_LayoutRemoveHeader_Double.Value; } }
		/// <summary>
		/// Worked case: LayoutRemoveHeaderWithSize(IconSize.Double) takes the fifth case and
		/// returns LayoutRemoveHeader_Double. Asking for Double before any other size reads only
		/// that one field, because each case touches a single property.
		/// </summary>
		public static Image LayoutRemoveHeaderWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return LayoutRemoveHeader_Half;
				case IconSize.Default: return LayoutRemoveHeader;
				case IconSize.Unscaled: return LayoutRemoveHeader_Unscaled;
				case IconSize.OneAndAHalf: return LayoutRemoveHeader_OneAndAHalf;
				case IconSize.Double: return LayoutRemoveHeader_Double;
				default: throw new NotSupportedException($"LayoutRemoveHeaderWithSize does not support size {iconSize}");
			}
		}

		/// <summary>
		/// Kept apart from the WithSize mapping like every _DarkModeAware property in this class;
		/// the switch above has no case that leads here.
		/// </summary>
		public static Image LayoutRemoveHeader_DarkModeAware { get { return lazy_LayoutRemoveHeader_DarkModeAware.Value; } }
		#endregion

		#region LayoutRemoveLeftSidebar
		public static Image LayoutRemoveLeftSidebar_Raw { get { return lazy_LayoutRemoveLeftSidebar_Raw.Value; } }
		public static Image LayoutRemoveLeftSidebar { get { return lazy_LayoutRemoveLeftSidebar.Value; } }
		public static Image LayoutRemoveLeftSidebar_Unscaled { get { return lazy_LayoutRemoveLeftSidebar_Unscaled.Value; } }
		public static Image LayoutRemoveLeftSidebar_Half { get { return lazy_LayoutRemoveLeftSidebar_Half.Value; } }
		public static Image LayoutRemoveLeftSidebar_OneAndAHalf { get { return lazy_LayoutRemoveLeftSidebar_OneAndAHalf.Value; } }
		public static Image LayoutRemoveLeftSidebar_Double { get { return lazy_LayoutRemoveLeftSidebar_Double.Value; } }
		/// <summary>
		/// LayoutRemoveLeftSidebarWithSize(IconSize.Unscaled) returns
		/// LayoutRemoveLeftSidebar_Unscaled. Removing any of the five case lines would not break
		/// compilation but would send that size to the throwing default branch at run time.
		/// </summary>
		public static Image LayoutRemoveLeftSidebarWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return LayoutRemoveLeftSidebar_Half;
				case IconSize.Default: return LayoutRemoveLeftSidebar;
				case IconSize.Unscaled: return LayoutRemoveLeftSidebar_Unscaled;
				case IconSize.OneAndAHalf: return LayoutRemoveLeftSidebar_OneAndAHalf;
				case IconSize.Double: return LayoutRemoveLeftSidebar_Double;
				default: throw new NotSupportedException($"LayoutRemoveLeftSidebarWithSize does not support size {iconSize}");
			}
		}

		public static Image LayoutRemoveLeftSidebar_DarkModeAware { get { return lazy_LayoutRemoveLeftSidebar_DarkModeAware.Value; } }
		#endregion

		#region LayoutRemoveRightSidebar
		public static Image LayoutRemoveRightSidebar_Raw { get { return lazy_LayoutRemoveRightSidebar_Raw.Value; } }
		public static Image LayoutRemoveRightSidebar { get { return lazy_LayoutRemoveRightSidebar.Value; } }
		public static Image LayoutRemoveRightSidebar_Unscaled { get { return lazy_LayoutRemoveRightSidebar_Unscaled.Value; } }
		public static Image LayoutRemoveRightSidebar_Half { get { return lazy_LayoutRemoveRightSidebar_Half.Value; } }
		public static Image LayoutRemoveRightSidebar_OneAndAHalf { get { return lazy_LayoutRemoveRightSidebar_OneAndAHalf.Value; } }
		public static Image LayoutRemoveRightSidebar_Double { get { return lazy_LayoutRemoveRightSidebar_Double.Value; } }
		/// <summary>
		/// Same five-way mapping as the other regions. The case labels and the returned properties
		/// must stay paired by suffix, for example Half with _Half, or callers get an image at the
		/// wrong scale with no error.
		/// </summary>
		public static Image LayoutRemoveRightSidebarWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return LayoutRemoveRightSidebar_Half;
				case IconSize.Default: return LayoutRemoveRightSidebar;
				case IconSize.Unscaled: return LayoutRemoveRightSidebar_Unscaled;
				case IconSize.OneAndAHalf: return LayoutRemoveRightSidebar_OneAndAHalf;
				case IconSize.Double: return LayoutRemoveRightSidebar_Double;
				default: throw new NotSupportedException($"LayoutRemoveRightSidebarWithSize does not support size {iconSize}");
			}
		}

		public static Image LayoutRemoveRightSidebar_DarkModeAware { get { return lazy_LayoutRemoveRightSidebar_DarkModeAware.Value; } }
		#endregion

		#region LayoutSwitchMode
		public static Image LayoutSwitchMode_Raw { get { return lazy_LayoutSwitchMode_Raw.Value; } }
		public static Image LayoutSwitchMode { get { return lazy_LayoutSwitchMode.Value; } }
		public static Image LayoutSwitchMode_Unscaled { get { return lazy_LayoutSwitchMode_Unscaled.Value; } }
		public static Image LayoutSwitchMode_Half { get { return lazy_LayoutSwitchMode_Half.Value; } }
		public static Image LayoutSwitchMode_OneAndAHalf { get { return lazy_LayoutSwitchMode_OneAndAHalf.Value; } }
		public static Image LayoutSwitchMode_Double { get { return lazy_LayoutSwitchMode_Double.Value; } }
		/// <summary>
		/// LayoutSwitchModeWithSize(IconSize.Default) returns LayoutSwitchMode. Because the
		/// property only forwards to its lazy_ field, this call and a direct read of
		/// LayoutSwitchMode go through the same field.
		/// </summary>
		public static Image LayoutSwitchModeWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return LayoutSwitchMode_Half;
				case IconSize.Default: return LayoutSwitchMode;
				case IconSize.Unscaled: return LayoutSwitchMode_Unscaled;
				case IconSize.OneAndAHalf: return LayoutSwitchMode_OneAndAHalf;
				case IconSize.Double: return LayoutSwitchMode_Double;
				default: throw new NotSupportedException($"LayoutSwitchModeWithSize does not support size {iconSize}");
			}
		}

		public static Image LayoutSwitchMode_DarkModeAware { get { return lazy_LayoutSwitchMode_DarkModeAware.Value; } }
		#endregion

		#region Left
		public static Image Left_Raw { get { return lazy_Left_Raw.Value; } }
		public static Image Left { get { return lazy_Left.Value; } }
		public static Image Left_Unscaled { get { return lazy_Left_Unscaled.Value; } }
		public static Image Left_Half { get { return lazy_Left_Half.Value; } }
		public static Image Left_OneAndAHalf { get { return lazy_Left_OneAndAHalf.Value; } }
		public static Image Left_Double { get { return lazy_Left_Double.Value; } }
		/// <summary>
		/// Worked case: LeftWithSize(IconSize.Half) returns Left_Half, and
		/// LeftWithSize(IconSize.Double) returns Left_Double. The two calls read different fields,
		/// so requesting one size leaves the other unread.
		/// </summary>
		public static Image LeftWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return Left_Half;
				case IconSize.Default: return Left;
				case IconSize.Unscaled: return Left_Unscaled;
				case IconSize.OneAndAHalf: return Left_OneAndAHalf;
				case IconSize.Double: return Left_Double;
				default: throw new NotSupportedException($"LeftWithSize does not support size {iconSize}");
			}
		}

		/// <summary>
		/// The dark-mode-aware Left image is its own field; code that needs it cannot obtain it by
		/// passing any IconSize to LeftWithSize.
		/// </summary>
		public static Image Left_DarkModeAware { get { return lazy_Left_DarkModeAware.Value; } }
		#endregion

		#region LineBreak
		public static Image LineBreak_Raw { get { return lazy_LineBreak_Raw.Value; } }
		public static Image LineBreak { get { return lazy_LineBreak.Value; } }
		public static Image LineBreak_Unscaled { get { return lazy_LineBreak_Unscaled.Value; } }
		public static Image LineBreak_Half { get { return lazy_LineBreak_Half.Value; } }
		public static Image LineBreak_OneAndAHalf { get { return lazy_LineBreak_OneAndAHalf.Value; } }
		public static Image LineBreak_Double { get { return lazy_LineBreak_Double.Value; } }
		/// <summary>
		/// LineBreakWithSize(IconSize.OneAndAHalf) returns LineBreak_OneAndAHalf. The five sizes
		/// are the only accepted inputs; any other IconSize value throws before any image field is
		/// read.
		/// </summary>
		public static Image LineBreakWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return LineBreak_Half;
				case IconSize.Default: return LineBreak;
				case IconSize.Unscaled: return LineBreak_Unscaled;
				case IconSize.OneAndAHalf: return LineBreak_OneAndAHalf;
				case IconSize.Double: return LineBreak_Double;
				default: throw new NotSupportedException($"LineBreakWithSize does not support size {iconSize}");
			}
		}

		public static Image LineBreak_DarkModeAware { get { return lazy_LineBreak_DarkModeAware.Value; } }
		#endregion

		#region Link
		public static Image Link_Raw { get { return lazy_Link_Raw.Value; } }
		public static Image Link { get { return lazy_Link.Value; } }
		public static Image Link_Unscaled { get { return lazy_Link_Unscaled.Value; } }
		public static Image Link_Half { get { return lazy_Link_Half.Value; } }
		public static Image Link_OneAndAHalf { get { return lazy_Link_OneAndAHalf.Value; } }
		public static Image Link_Double { get { return lazy_Link_Double.Value; } }
		/// <summary>
		/// Worked case: LinkWithSize(IconSize.Unscaled) returns Link_Unscaled, that is
		/// lazy_Link_Unscaled.Value. The same field backs the Link_Unscaled property, so both
		/// routes agree.
		/// </summary>
		public static Image LinkWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return Link_Half;
				case IconSize.Default: return Link;
				case IconSize.Unscaled: return Link_Unscaled;
				case IconSize.OneAndAHalf: return Link_OneAndAHalf;
				case IconSize.Double: return Link_Double;
				default: throw new NotSupportedException($"LinkWithSize does not support size {iconSize}");
			}
		}

		public static Image Link_DarkModeAware { get { return lazy_Link_DarkModeAware.Value; } }
		#endregion

		#region ListView
		public static Image ListView_Raw { get { return lazy_ListView_Raw.Value; } }
		public static Image ListView { get { return lazy_ListView.Value; } }
		public static Image ListView_Unscaled { get { return lazy_ListView_Unscaled.Value; } }
		public static Image ListView_Half { get { return lazy_ListView_Half.Value; } }
		public static Image ListView_OneAndAHalf { get { return lazy_ListView_OneAndAHalf.Value; } }
		public static Image ListView_Double { get { return lazy_ListView_Double.Value; } }
		/// <summary>
		/// ListViewWithSize follows the same mapping. Since the throw is the only non-returning
		/// path, a caller that gets an Image back has hit exactly one of the five listed sizes.
		/// </summary>
		public static Image ListViewWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return ListView_Half;
				case IconSize.Default: return ListView;
				case IconSize.Unscaled: return ListView_Unscaled;
				case IconSize.OneAndAHalf: return ListView_OneAndAHalf;
				case IconSize.Double: return ListView_Double;
				default: throw new NotSupportedException($"ListViewWithSize does not support size {iconSize}");
			}
		}

		public static Image ListView_DarkModeAware { get { return lazy_ListView_DarkModeAware.Value; } }
		#endregion

		#region Lock
		public static Image Lock_Raw { get { return lazy_Lock_Raw.Value; } }
		public static Image Lock { get { return lazy_Lock.Value; } }
		public static Image Lock_Unscaled { get { return lazy_Lock_Unscaled.Value; } }
		public static Image Lock_Half { get { return lazy_Lock_Half.Value; } }
		public static Image Lock_OneAndAHalf { get { return lazy_Lock_OneAndAHalf.Value; } }
		public static Image Lock_Double { get { return lazy_Lock_Double.Value; } }
		/// <summary>
		/// LockWithSize(IconSize.Double) returns Lock_Double. Adding another sized variant, for
		/// example a new suffix, needs a new property, its field and a case here. The property
		/// alone is not reachable through this method.
		/// </summary>
		public static Image LockWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return Lock_Half;
				case IconSize.Default: return Lock;
				case IconSize.Unscaled: return Lock_Unscaled;
				case IconSize.OneAndAHalf: return Lock_OneAndAHalf;
				case IconSize.Double: return Lock_Double;
				default: throw new NotSupportedException($"LockWithSize does not support size {iconSize}");
			}
		}

		public static Image Lock_DarkModeAware { get { return lazy_Lock_DarkModeAware.Value; } }
		#endregion

		#region LogAction
		public static Image LogAction_Raw { get { return lazy_LogAction_Raw.Value; } }
		public static Image LogAction { get { return lazy_LogAction.Value; } }
		public static Image LogAction_Unscaled { get { return lazy_LogAction_Unscaled.Value; } }
		public static Image LogAction_Half { get { return lazy_LogAction_Half.Value; } }
		public static Image LogAction_OneAndAHalf { get { return lazy_LogAction_OneAndAHalf.Value; } }
		public static Image LogAction_Double { get { return lazy_LogAction_Double.Value; } }
		/// <summary>
		/// LogActionWithSize(IconSize.Half) returns LogAction_Half. Its message names
		/// LogActionWithSize, so the exception text alone identifies which icon lookup was given
		/// the bad size.
		/// </summary>
		public static Image LogActionWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return LogAction_Half;
				case IconSize.Default: return LogAction;
				case IconSize.Unscaled: return LogAction_Unscaled;
				case IconSize.OneAndAHalf: return LogAction_OneAndAHalf;
				case IconSize.Double: return LogAction_Double;
				default: throw new NotSupportedException($"LogActionWithSize does not support size {iconSize}");
			}
		}

		public static Image LogAction_DarkModeAware { get { return lazy_LogAction_DarkModeAware.Value; } }
		#endregion

		#region LoginID
		public static Image LoginID_Raw { get { return lazy_LoginID_Raw.Value; } }
		public static Image LoginID { get { return lazy_LoginID.Value; } }
		public static Image LoginID_Unscaled { get { return lazy_LoginID_Unscaled.Value; } }
		public static Image LoginID_Half { get { return lazy_LoginID_Half.Value; } }
		public static Image LoginID_OneAndAHalf { get { return lazy_LoginID_OneAndAHalf.Value; } }
		public static Image LoginID_Double { get { return lazy_LoginID_Double.Value; } }
		/// <summary>
		/// LoginIDWithSize maps Default to LoginID and Unscaled to LoginID_Unscaled, the same
		/// pairing every WithSize method in this class uses.
		/// </summary>
		public static Image LoginIDWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return LoginID_Half;
				case IconSize.Default: return LoginID;
				case IconSize.Unscaled: return LoginID_Unscaled;
				case IconSize.OneAndAHalf: return LoginID_OneAndAHalf;
				case IconSize.Double: return LoginID_Double;
				default: throw new NotSupportedException($"LoginIDWithSize does not support size {iconSize}");
			}
		}

		public static Image LoginID_DarkModeAware { get { return lazy_LoginID_DarkModeAware.Value; } }
		#endregion

		#region LoopBlue
		public static Image LoopBlue_Raw { get { return lazy_LoopBlue_Raw.Value; } }
		public static Image LoopBlue { get { return lazy_LoopBlue.Value; } }
		public static Image LoopBlue_Unscaled { get { return lazy_LoopBlue_Unscaled.Value; } }
		public static Image LoopBlue_Half { get { return lazy_LoopBlue_Half.Value; } }
		public static Image LoopBlue_OneAndAHalf { get { return lazy_LoopBlue_OneAndAHalf.Value; } }
		public static Image LoopBlue_Double { get { return lazy_LoopBlue_Double.Value; } }
		/// <summary>
		/// LoopBlueWithSize(IconSize.OneAndAHalf) returns LoopBlue_OneAndAHalf. Only the field for
		/// the requested size is read, so one call never touches the other four LoopBlue fields.
		/// </summary>
		public static Image LoopBlueWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return LoopBlue_Half;
				case IconSize.Default: return LoopBlue;
				case IconSize.Unscaled: return LoopBlue_Unscaled;
				case IconSize.OneAndAHalf: return LoopBlue_OneAndAHalf;
				case IconSize.Double: return LoopBlue_Double;
				default: throw new NotSupportedException($"LoopBlueWithSize does not support size {iconSize}");
			}
		}

		public static Image LoopBlue_DarkModeAware { get { return lazy_LoopBlue_DarkModeAware.Value; } }
		#endregion

		#region LoopedActivity
		public static Image LoopedActivity_Raw { get { return lazy_LoopedActivity_Raw.Value; } }
		public static Image LoopedActivity { get { return lazy_LoopedActivity.Value; } }
		public static Image LoopedActivity_Unscaled { get { return lazy_LoopedActivity_Unscaled.Value; } }
		public static Image LoopedActivity_Half { get { return lazy_LoopedActivity_Half.Value; } }
		public static Image LoopedActivity_OneAndAHalf { get { return lazy_LoopedActivity_OneAndAHalf.Value; } }
		public static Image LoopedActivity_Double { get { return lazy_LoopedActivity_Double.Value; } }
		/// <summary>
		/// LoopedActivityWithSize(IconSize.Default) returns the unsuffixed LoopedActivity. Any
		/// unmatched value reaches the default branch, and the message interpolates that value.
		/// </summary>
		public static Image LoopedActivityWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return LoopedActivity_Half;
				case IconSize.Default: return LoopedActivity;
				case IconSize.Unscaled: return LoopedActivity_Unscaled;
				case IconSize.OneAndAHalf: return LoopedActivity_OneAndAHalf;
				case IconSize.Double: return LoopedActivity_Double;
				default: throw new NotSupportedException($"LoopedActivityWithSize does not support size {iconSize}");
			}
		}

		public static Image LoopedActivity_DarkModeAware { get { return lazy_LoopedActivity_DarkModeAware.Value; } }
		#endregion

		#region LoopGrey
		public static Image LoopGrey_Raw { get { return lazy_LoopGrey_Raw.Value; } }
		public static Image LoopGrey { get { return lazy_LoopGrey.Value; } }
		public static Image LoopGrey_Unscaled { get { return lazy_LoopGrey_Unscaled.Value; } }
		public static Image LoopGrey_Half { get { return lazy_LoopGrey_Half.Value; } }
		public static Image LoopGrey_OneAndAHalf { get { return lazy_LoopGrey_OneAndAHalf.Value; } }
		public static Image LoopGrey_Double { get { return lazy_LoopGrey_Double.Value; } }
		/// <summary>
		/// LoopGreyWithSize(IconSize.Double) returns LoopGrey_Double. This method has no link to
		/// LoopBlueWithSize; each icon region selects only among its own five properties.
		/// </summary>
		public static Image LoopGreyWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return LoopGrey_Half;
				case IconSize.Default: return LoopGrey;
				case IconSize.Unscaled: return LoopGrey_Unscaled;
				case IconSize.OneAndAHalf: return LoopGrey_OneAndAHalf;
				case IconSize.Double: return LoopGrey_Double;
				default: throw new NotSupportedException($"LoopGreyWithSize does not support size {iconSize}");
			}
		}

		public static Image LoopGrey_DarkModeAware { get { return lazy_LoopGrey_DarkModeAware.Value; } }
		#endregion

		#region Maia
		public static Image Maia_Raw { get { return lazy_Maia_Raw.Value; } }
		public static Image Maia { get { return lazy_Maia.Value; } }
		public static Image Maia_Unscaled { get { return lazy_Maia_Unscaled.Value; } }
		public static Image Maia_Half { get { return lazy_Maia_Half.Value; } }
		public static Image Maia_OneAndAHalf { get { return lazy_Maia_OneAndAHalf.Value; } }
		public static Image Maia_Double { get { return lazy_Maia_Double.Value; } }
		/// <summary>
		/// MaiaWithSize(IconSize.Half) returns Maia_Half, the only case that reads lazy_Maia_Half.
		/// </summary>
		public static Image MaiaWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return Maia_Half;
				case IconSize.Default: return Maia;
				case IconSize.Unscaled: return Maia_Unscaled;
				case IconSize.OneAndAHalf: return Maia_OneAndAHalf;
				case IconSize.Double: return Maia_Double;
				default: throw new NotSupportedException($"MaiaWithSize does not support size {iconSize}");
			}
		}

		public static Image Maia_DarkModeAware { get { return lazy_Maia_DarkModeAware.Value; } }
		#endregion

		#region MaiaDomainModel
		public static Image MaiaDomainModel_Raw { get { return lazy_MaiaDomainModel_Raw.Value; } }
		public static Image MaiaDomainModel { get { return lazy_MaiaDomainModel.Value; } }
		public static Image MaiaDomainModel_Unscaled { get { return lazy_MaiaDomainModel_Unscaled.Value; } }
		public static Image MaiaDomainModel_Half { get { return lazy_MaiaDomainModel_Half.Value; } }
		public static Image MaiaDomainModel_OneAndAHalf { get { return lazy_MaiaDomainModel_OneAndAHalf.Value; } }
		public static Image MaiaDomainModel_Double { get { return lazy_MaiaDomainModel_Double.Value; } }
		/// <summary>
		/// MaiaDomainModelWithSize(IconSize.Unscaled) returns MaiaDomainModel_Unscaled. Its
		/// selection is independent of MaiaWithSize, so the two icons can be asked for at different
		/// sizes in the same call site.
		/// </summary>
		public static Image MaiaDomainModelWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half: return MaiaDomainModel_Half;
				case IconSize.Default: return MaiaDomainModel;
				case IconSize.Unscaled: return MaiaDomainModel_Unscaled;
				case IconSize.OneAndAHalf: return MaiaDomainModel_OneAndAHalf;
				case IconSize.Double: return MaiaDomainModel_Double;
				default: throw new NotSupportedException($"MaiaDomainModelWithSize does not support size {iconSize}");
			}
		}

		/// <summary>
		/// Like the other _DarkModeAware properties, this is read directly and is not one of the
		/// IconSize outcomes of MaiaDomainModelWithSize.
		/// </summary>
		public static Image MaiaDomainModel_DarkModeAware { get { return lazy_MaiaDomainModel_DarkModeAware.Value; } }
		#endregion

		#region MaiaLogoCombinationMark
		/// <summary>
		/// This group offers only raw, default and unscaled forms. It has no Half, OneAndAHalf or
		/// Double variant, no dark-mode-aware property and no WithSize selector, so size-driven
		/// code cannot pick it through an IconSize.
		/// </summary>
		public static Image MaiaLogoCombinationMark_Raw { get { return lazy_MaiaLogoCombinationMark_Raw.Value; } }
		/// <summary>
		/// The default form reads its own field, as in the other regions, and is separate from the
		/// unscaled one below.
		/// </summary>
		public static Image MaiaLogoCombinationMark { get { return lazy_MaiaLogoCombinationMark.Value; } }
		/// <summary>
		/// The last property of the group. Any code that needs this mark at another scale has no
		/// sized property here to read.
		/// </summary>
		public static Image MaiaLogoCombinationMark_Unscaled { get { return lazy_MaiaLogoCombinationMark_Unscaled.Value; } }
		#endregion
	}
}

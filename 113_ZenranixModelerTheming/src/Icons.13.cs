/*
 * Publishes icons as static Image properties, and each icon comes in several forms: a _Raw form,
 * an unsuffixed default, _Unscaled, _Half, _OneAndAHalf and _Double sizes, and a _DarkModeAware
 * form. Every property getter only returns the Value of a matching lazy_ field declared elsewhere
 * in the partial class, so the images are produced there and not here. The WithSize methods turn
 * an IconSize value into one of the five sized properties through a switch expression and throw
 * NotSupportedException for anything else. Those methods never return the _Raw or _DarkModeAware
 * forms, so callers must read those forms by name.
 */
using System;
using System.Drawing;

namespace Zenranix.Modeler.Theming;

partial class Icons
{
	#region Public methods

	/// <summary>
	/// Picks among the five sized MoveLeft properties by IconSize: Default yields the unsuffixed
	/// MoveLeft, and Unscaled, Half, OneAndAHalf and Double yield the property with that suffix. A
	/// switch expression evaluates only the matching arm, so each call reads one property getter
	/// and one lazy_ field. Any value outside those five, such as an integer cast to IconSize,
	/// falls to the discard arm and raises NotSupportedException. Because the message uses nameof,
	/// it stays in step if the method is renamed.
	/// </summary>
	public static Image MoveLeftWithSize(IconSize iconSize)
	{
		return iconSize switch {
			IconSize.Default => MoveLeft,
			IconSize.Unscaled => MoveLeft_Unscaled,
			IconSize.Half => MoveLeft_Half,
			IconSize.OneAndAHalf => MoveLeft_OneAndAHalf,
			IconSize.Double => MoveLeft_Double,
			_ => throw new NotSupportedException($"{nameof(MoveLeftWithSize)} does not support size {iconSize}"),
		};
	}

	#endregion

	#region Properties

	/// <summary>
	/// MoveLeftWithSize has no arm for this property, so code that wants the dark-mode-aware
	/// MoveLeft image must read it directly instead of passing an IconSize.
	/// </summary>
	public static Image MoveLeft_DarkModeAware
	{
		get => lazy_MoveLeft_DarkModeAware.Value;
	}

	#endregion

	#region Properties

	/// <summary>
	/// Returns the Value of lazy_MoveRight_Raw. No WithSize switch in this file maps any IconSize
	/// to a _Raw property, so this form can only be reached by name.
	/// </summary>
	public static Image MoveRight_Raw
	{
		get => lazy_MoveRight_Raw.Value;
	}

	/// <summary>
	/// MoveRightWithSize(IconSize.Default) returns this property. If lazy_MoveRight yields a
	/// different image, the default-size icon changes for both ways of getting it.
	/// </summary>
	public static Image MoveRight
	{
		get => lazy_MoveRight.Value;
	}

	/// <summary>
	/// This is separate from the unsuffixed default. MoveRightWithSize sends IconSize.Unscaled here
	/// and IconSize.Default to MoveRight, so the switch never treats the two as the same.
	/// </summary>
	public static Image MoveRight_Unscaled
	{
		get => lazy_MoveRight_Unscaled.Value;
	}

	/// <summary>
	/// If reading lazy_MoveRight_Half.Value throws, the exception comes out of this getter, and out
	/// of MoveRightWithSize when it is called with IconSize.Half.
	/// </summary>
	public static Image MoveRight_Half
	{
		get => lazy_MoveRight_Half.Value;
	}

	public static Image MoveRight_OneAndAHalf
	{
		get => lazy_MoveRight_OneAndAHalf.Value;
	}

	public static Image MoveRight_Double
	{
		get => lazy_MoveRight_Double.Value;
	}

	#endregion

	#region Public methods

	/// <summary>
	/// Example: MoveRightWithSize(IconSize.Half) matches the Half arm and reads MoveRight_Half,
	/// which returns lazy_MoveRight_Half.Value; IconSize.Double would read
	/// lazy_MoveRight_Double.Value instead. The method does no scaling itself, because choosing a
	/// size only means choosing a property. Each arm has to name a MoveRight property, since an arm
	/// that names another icon still compiles.
	/// </summary>
	public static Image MoveRightWithSize(IconSize iconSize)
	{
		return iconSize switch {
			IconSize.Default => MoveRight,
			IconSize.Unscaled => MoveRight_Unscaled,
			IconSize.Half => MoveRight_Half,
			IconSize.OneAndAHalf => MoveRight_OneAndAHalf,
			IconSize.Double => MoveRight_Double,
			_ => throw new NotSupportedException($"{nameof(MoveRightWithSize)} does not support size {iconSize}"),
		};
	}

	#endregion

	#region Properties

	/// <summary>
	/// Like the other _DarkModeAware properties, this one has no arm in the matching WithSize
	/// switch, and it returns whatever lazy_MoveRight_DarkModeAware yields.
	/// </summary>
	public static Image MoveRight_DarkModeAware
	{
		get => lazy_MoveRight_DarkModeAware.Value;
	}

	#endregion

	#region Properties

	/// <summary>
	/// MoveUp uses the same seven-property layout as MoveRight: one _Raw, one unsuffixed, four
	/// size-suffixed and one _DarkModeAware property, and each is a single read of its own lazy_
	/// field.
	/// </summary>
	public static Image MoveUp_Raw
	{
		get => lazy_MoveUp_Raw.Value;
	}

	/// <summary>
	/// MoveUpWithSize returns this property for IconSize.Default.
	/// </summary>
	public static Image MoveUp
	{
		get => lazy_MoveUp.Value;
	}

	public static Image MoveUp_Unscaled
	{
		get => lazy_MoveUp_Unscaled.Value;
	}

	public static Image MoveUp_Half
	{
		get => lazy_MoveUp_Half.Value;
	}

	public static Image MoveUp_OneAndAHalf
	{
		get => lazy_MoveUp_OneAndAHalf.Value;
	}

	public static Image MoveUp_Double
	{
		get => lazy_MoveUp_Double.Value;
	}

	#endregion

	#region Public methods

	/// <summary>
	/// Maps IconSize to a MoveUp property. The switch has no fallback to the default image, so a
	/// size it does not list throws NotSupportedException instead of returning MoveUp.
	/// </summary>
	public static Image MoveUpWithSize(IconSize iconSize)
	{
		return iconSize switch {
			IconSize.Default => MoveUp,
			IconSize.Unscaled => MoveUp_Unscaled,
			IconSize.Half => MoveUp_Half,
			IconSize.OneAndAHalf => MoveUp_OneAndAHalf,
			IconSize.Double => MoveUp_Double,
			_ => throw new NotSupportedException($"{nameof(MoveUpWithSize)} does not support size {iconSize}"),
		};
	}

	#endregion

	#region Properties

	/// <summary>
	/// MoveUpWithSize cannot reach this property; callers read it by name.
	/// </summary>
	public static Image MoveUp_DarkModeAware
	{
		get => lazy_MoveUp_DarkModeAware.Value;
	}

	#endregion

	#region Properties

	/// <summary>
	/// The Multiple group repeats the layout. Its _Raw form stands outside MultipleWithSize like
	/// every other _Raw property here.
	/// </summary>
	public static Image Multiple_Raw
	{
		get => lazy_Multiple_Raw.Value;
	}

	/// <summary>
	/// IconSize.Default in MultipleWithSize resolves to this property.
	/// </summary>
	public static Image Multiple
	{
		get => lazy_Multiple.Value;
	}

	public static Image Multiple_Unscaled
	{
		get => lazy_Multiple_Unscaled.Value;
	}

	public static Image Multiple_Half
	{
		get => lazy_Multiple_Half.Value;
	}

	public static Image Multiple_OneAndAHalf
	{
		get => lazy_Multiple_OneAndAHalf.Value;
	}

	public static Image Multiple_Double
	{
		get => lazy_Multiple_Double.Value;
	}

	#endregion

	#region Public methods

	/// <summary>
	/// IconSize.OneAndAHalf reads Multiple_OneAndAHalf, and so lazy_Multiple_OneAndAHalf.Value. The
	/// exception message interpolates iconSize, so a cast value that matches no named member shows
	/// up in it as its number.
	/// </summary>
	public static Image MultipleWithSize(IconSize iconSize)
	{
		return iconSize switch {
			IconSize.Default => Multiple,
			IconSize.Unscaled => Multiple_Unscaled,
			IconSize.Half => Multiple_Half,
			IconSize.OneAndAHalf => Multiple_OneAndAHalf,
			IconSize.Double => Multiple_Double,
			_ => throw new NotSupportedException($"{nameof(MultipleWithSize)} does not support size {iconSize}"),
		};
	}

	#endregion

	#region Properties

	/// <summary>
	/// This property is read only by name, because MultipleWithSize has no arm for the
	/// dark-mode-aware form.
	/// </summary>
	public static Image Multiple_DarkModeAware
	{
		get => lazy_Multiple_DarkModeAware.Value;
	}

	#endregion

	#region Properties

	/// <summary>
	/// MxAcademy_Raw reads only lazy_MxAcademy_Raw. None of the sized MxAcademy properties read
	/// through this one, so changing it leaves them as they are.
	/// </summary>
	public static Image MxAcademy_Raw
	{
		get => lazy_MxAcademy_Raw.Value;
	}

	/// <summary>
	/// MxAcademyWithSize(IconSize.Default) returns this property.
	/// </summary>
	public static Image MxAcademy
	{
		get => lazy_MxAcademy.Value;
	}

	public static Image MxAcademy_Unscaled
	{
		get => lazy_MxAcademy_Unscaled.Value;
	}

	public static Image MxAcademy_Half
	{
		get => lazy_MxAcademy_Half.Value;
	}

	public static Image MxAcademy_OneAndAHalf
	{
		get => lazy_MxAcademy_OneAndAHalf.Value;
	}

	public static Image MxAcademy_Double
	{
		get => lazy_MxAcademy_Double.Value;
	}

	#endregion

	#region Public methods

	/// <summary>
	/// The five arms must stay in step with the five sized MxAcademy properties. A new IconSize
	/// member without an arm here would reach the discard arm and throw.
	/// </summary>
	public static Image MxAcademyWithSize(IconSize iconSize)
	{
		return iconSize switch {
			IconSize.Default => MxAcademy,
			IconSize.Unscaled => MxAcademy_Unscaled,
			IconSize.Half => MxAcademy_Half,
			IconSize.OneAndAHalf => MxAcademy_OneAndAHalf,
			IconSize.Double => MxAcademy_Double,
			_ => throw new NotSupportedException($"{nameof(MxAcademyWithSize)} does not support size {iconSize}"),
		};
	}

	#endregion

	#region Properties

	/// <summary>
	/// The dark-mode-aware MxAcademy image has no IconSize route.
	/// </summary>
	public static Image MxAcademy_DarkModeAware
	{
		get => lazy_MxAcademy_DarkModeAware.Value;
	}

	#endregion

	#region Properties

	/// <summary>
	/// The MxBlog group follows the same pattern, one lazy_ field per property.
	/// </summary>
	public static Image MxBlog_Raw
	{
		get => lazy_MxBlog_Raw.Value;
	}

	public static Image MxBlog
	{
		get => lazy_MxBlog.Value;
	}

	public static Image MxBlog_Unscaled
	{
		get => lazy_MxBlog_Unscaled.Value;
	}

	public static Image MxBlog_Half
	{
		get => lazy_MxBlog_Half.Value;
	}

	public static Image MxBlog_OneAndAHalf
	{
		get => lazy_MxBlog_OneAndAHalf.Value;
	}

	public static Image MxBlog_Double
	{
		get => lazy_MxBlog_Double.Value;
	}

	#endregion

	#region Public methods

	/// <summary>
	/// Example: MxBlogWithSize(IconSize.Unscaled) reads MxBlog_Unscaled and not MxBlog, even though
	/// both could look unscaled to a caller.
	/// </summary>
	public static Image MxBlogWithSize(IconSize iconSize)
	{
		return iconSize switch {
			IconSize.Default => MxBlog,
			IconSize.Unscaled => MxBlog_Unscaled,
			IconSize.Half => MxBlog_Half,
			IconSize.OneAndAHalf => MxBlog_OneAndAHalf,
			IconSize.Double => MxBlog_Double,
			_ => throw new NotSupportedException($"{nameof(MxBlogWithSize)} does not support size {iconSize}"),
		};
	}

	#endregion

	#region Properties

	/// <summary>
	/// MxBlogWithSize cannot reach this property.
	/// </summary>
	public static Image MxBlog_DarkModeAware
	{
		get => lazy_MxBlog_DarkModeAware.Value;
	}

	#endregion

	#region Properties

	/// <summary>
	/// The MxDock icons from here on follow the same seven-property pattern, each with its own
	/// lazy_ fields.
	/// </summary>
	public static Image MxDockAppSwitcher_Raw
	{
		get => lazy_MxDockAppSwitcher_Raw.Value;
	}

	public static Image MxDockAppSwitcher
	{
		get => lazy_MxDockAppSwitcher.Value;
	}

	public static Image MxDockAppSwitcher_Unscaled
	{
		get => lazy_MxDockAppSwitcher_Unscaled.Value;
	}

	public static Image MxDockAppSwitcher_Half
	{
		get => lazy_MxDockAppSwitcher_Half.Value;
	}

	public static Image MxDockAppSwitcher_OneAndAHalf
	{
		get => lazy_MxDockAppSwitcher_OneAndAHalf.Value;
	}

	public static Image MxDockAppSwitcher_Double
	{
		get => lazy_MxDockAppSwitcher_Double.Value;
	}

	#endregion

	#region Public methods

	/// <summary>
	/// Chooses the MxDockAppSwitcher property for the given size. Unlisted values throw, with the
	/// method name and the value in the message.
	/// </summary>
	public static Image MxDockAppSwitcherWithSize(IconSize iconSize)
	{
		return iconSize switch {
			IconSize.Default => MxDockAppSwitcher,
			IconSize.Unscaled => MxDockAppSwitcher_Unscaled,
			IconSize.Half => MxDockAppSwitcher_Half,
			IconSize.OneAndAHalf => MxDockAppSwitcher_OneAndAHalf,
			IconSize.Double => MxDockAppSwitcher_Double,
			_ => throw new NotSupportedException($"{nameof(MxDockAppSwitcherWithSize)} does not support size {iconSize}"),
		};
	}

	#endregion

	#region Properties

	/// <summary>
	/// This form is read by name only; the size switch above skips it.
	/// </summary>
	public static Image MxDockAppSwitcher_DarkModeAware
	{
		get => lazy_MxDockAppSwitcher_DarkModeAware.Value;
	}

	#endregion

	#region Properties

	/// <summary>
	/// Read only by name; MxDockExternalLinkWithSize never returns it.
	/// </summary>
	public static Image MxDockExternalLink_Raw
	{
		get => lazy_MxDockExternalLink_Raw.Value;
	}

	public static Image MxDockExternalLink
	{
		get => lazy_MxDockExternalLink.Value;
	}

	public static Image MxDockExternalLink_Unscaled
	{
		get => lazy_MxDockExternalLink_Unscaled.Value;
	}

	public static Image MxDockExternalLink_Half
	{
		get => lazy_MxDockExternalLink_Half.Value;
	}

	public static Image MxDockExternalLink_OneAndAHalf
	{
		get => lazy_MxDockExternalLink_OneAndAHalf.Value;
	}

	public static Image MxDockExternalLink_Double
	{
		get => lazy_MxDockExternalLink_Double.Value;
	}

	#endregion

	#region Public methods

	/// <summary>
	/// IconSize.Double reads MxDockExternalLink_Double, and so
	/// lazy_MxDockExternalLink_Double.Value. Only that one field is touched on the call.
	/// </summary>
	public static Image MxDockExternalLinkWithSize(IconSize iconSize)
	{
		return iconSize switch {
			IconSize.Default => MxDockExternalLink,
			IconSize.Unscaled => MxDockExternalLink_Unscaled,
			IconSize.Half => MxDockExternalLink_Half,
			IconSize.OneAndAHalf => MxDockExternalLink_OneAndAHalf,
			IconSize.Double => MxDockExternalLink_Double,
			_ => throw new NotSupportedException($"{nameof(MxDockExternalLinkWithSize)} does not support size {iconSize}"),
		};
	}

	#endregion

	#region Properties

	/// <summary>
	/// The size switch has no route to the dark-mode-aware MxDockExternalLink image.
	/// </summary>
	public static Image MxDockExternalLink_DarkModeAware
	{
		get => lazy_MxDockExternalLink_DarkModeAware.Value;
	}

	#endregion

	#region Properties

	/// <summary>
	/// MxDockMxAcademy is a separate set of properties and fields from MxAcademy, and neither set
	/// reads the other.
	/// </summary>
	public static Image MxDockMxAcademy_Raw
	{
		get => lazy_MxDockMxAcademy_Raw.Value;
	}

	public static Image MxDockMxAcademy
	{
		get => lazy_MxDockMxAcademy.Value;
	}

	public static Image MxDockMxAcademy_Unscaled
	{
		get => lazy_MxDockMxAcademy_Unscaled.Value;
	}

	public static Image MxDockMxAcademy_Half
	{
		get => lazy_MxDockMxAcademy_Half.Value;
	}

	public static Image MxDockMxAcademy_OneAndAHalf
	{
		get => lazy_MxDockMxAcademy_OneAndAHalf.Value;
	}

	public static Image MxDockMxAcademy_Double
	{
		get => lazy_MxDockMxAcademy_Double.Value;
	}

	#endregion

	#region Public methods

	/// <summary>
	/// Maps each of the five IconSize members to its MxDockMxAcademy property. Any other value
	/// throws NotSupportedException.
	/// </summary>
	public static Image MxDockMxAcademyWithSize(IconSize iconSize)
	{
		return iconSize switch {
			IconSize.Default => MxDockMxAcademy,
			IconSize.Unscaled => MxDockMxAcademy_Unscaled,
			IconSize.Half => MxDockMxAcademy_Half,
			IconSize.OneAndAHalf => MxDockMxAcademy_OneAndAHalf,
			IconSize.Double => MxDockMxAcademy_Double,
			_ => throw new NotSupportedException($"{nameof(MxDockMxAcademyWithSize)} does not support size {iconSize}"),
		};
	}

	#endregion

	#region Properties

	/// <summary>
	/// Callers must read this property by name.
	/// </summary>
	public static Image MxDockMxAcademy_DarkModeAware
	{
		get => lazy_MxDockMxAcademy_DarkModeAware.Value;
	}

	#endregion

	#region Properties

	/// <summary>
	/// MxDockMxCatalog_Raw is excluded from MxDockMxCatalogWithSize.
	/// </summary>
	public static Image MxDockMxCatalog_Raw
	{
		get => lazy_MxDockMxCatalog_Raw.Value;
	}

	public static Image MxDockMxCatalog
	{
		get => lazy_MxDockMxCatalog.Value;
	}

	public static Image MxDockMxCatalog_Unscaled
	{
		get => lazy_MxDockMxCatalog_Unscaled.Value;
	}

	public static Image MxDockMxCatalog_Half
	{
		get => lazy_MxDockMxCatalog_Half.Value;
	}

	public static Image MxDockMxCatalog_OneAndAHalf
	{
		get => lazy_MxDockMxCatalog_OneAndAHalf.Value;
	}

	public static Image MxDockMxCatalog_Double
	{
		get => lazy_MxDockMxCatalog_Double.Value;
	}

	#endregion

	#region Public methods

	/// <summary>
	/// IconSize.Half leads to MxDockMxCatalog_Half and so to lazy_MxDockMxCatalog_Half.Value.
	/// </summary>
	public static Image MxDockMxCatalogWithSize(IconSize iconSize)
	{
		return iconSize switch {
			IconSize.Default => MxDockMxCatalog,
			IconSize.Unscaled => MxDockMxCatalog_Unscaled,
			IconSize.Half => MxDockMxCatalog_Half,
			IconSize.OneAndAHalf => MxDockMxCatalog_OneAndAHalf,
			IconSize.Double => MxDockMxCatalog_Double,
			_ => throw new NotSupportedException($"{nameof(MxDockMxCatalogWithSize)} does not support size {iconSize}"),
		};
	}

	#endregion

	#region Properties

	/// <summary>
	/// The dark-mode-aware MxDockMxCatalog image has no size route.
	/// </summary>
	public static Image MxDockMxCatalog_DarkModeAware
	{
		get => lazy_MxDockMxCatalog_DarkModeAware.Value;
	}

	#endregion

	#region Properties

	/// <summary>
	/// The MxDockMxCloud properties each return their own lazy_ field's Value.
	/// </summary>
	public static Image MxDockMxCloud_Raw
	{
		get => lazy_MxDockMxCloud_Raw.Value;
	}

	public static Image MxDockMxCloud
	{
		get => lazy_MxDockMxCloud.Value;
	}

	public static Image MxDockMxCloud_Unscaled
	{
		get => lazy_MxDockMxCloud_Unscaled.Value;
	}

	public static Image MxDockMxCloud_Half
	{
		get => lazy_MxDockMxCloud_Half.Value;
	}

	public static Image MxDockMxCloud_OneAndAHalf
	{
		get => lazy_MxDockMxCloud_OneAndAHalf.Value;
	}

	public static Image MxDockMxCloud_Double
	{
		get => lazy_MxDockMxCloud_Double.Value;
	}

	#endregion

	#region Public methods

	/// <summary>
	/// This switch has no fallback to the default image: a value it does not list throws, even
	/// though MxDockMxCloud exists.
	/// </summary>
	public static Image MxDockMxCloudWithSize(IconSize iconSize)
	{
		return iconSize switch {
			IconSize.Default => MxDockMxCloud,
			IconSize.Unscaled => MxDockMxCloud_Unscaled,
			IconSize.Half => MxDockMxCloud_Half,
			IconSize.OneAndAHalf => MxDockMxCloud_OneAndAHalf,
			IconSize.Double => MxDockMxCloud_Double,
			_ => throw new NotSupportedException($"{nameof(MxDockMxCloudWithSize)} does not support size {iconSize}"),
		};
	}

	#endregion

	#region Properties

	/// <summary>
	/// MxDockMxCloudWithSize does not return this property.
	/// </summary>
	public static Image MxDockMxCloud_DarkModeAware
	{
		get => lazy_MxDockMxCloud_DarkModeAware.Value;
	}

	#endregion

	#region Properties

	/// <summary>
	/// MxDockMxCommunity_Raw is reachable only by name.
	/// </summary>
	public static Image MxDockMxCommunity_Raw
	{
		get => lazy_MxDockMxCommunity_Raw.Value;
	}

	public static Image MxDockMxCommunity
	{
		get => lazy_MxDockMxCommunity.Value;
	}

	public static Image MxDockMxCommunity_Unscaled
	{
		get => lazy_MxDockMxCommunity_Unscaled.Value;
	}

	public static Image MxDockMxCommunity_Half
	{
		get => lazy_MxDockMxCommunity_Half.Value;
	}

	public static Image MxDockMxCommunity_OneAndAHalf
	{
		get => lazy_MxDockMxCommunity_OneAndAHalf.Value;
	}

	public static Image MxDockMxCommunity_Double
	{
		get => lazy_MxDockMxCommunity_Double.Value;
	}

	#endregion

	#region Public methods

	/// <summary>
	/// IconSize.Default returns the unsuffixed MxDockMxCommunity, not MxDockMxCommunity_Unscaled.
	/// </summary>
	public static Image MxDockMxCommunityWithSize(IconSize iconSize)
	{
		return iconSize switch {
			IconSize.Default => MxDockMxCommunity,
			IconSize.Unscaled => MxDockMxCommunity_Unscaled,
			IconSize.Half => MxDockMxCommunity_Half,
			IconSize.OneAndAHalf => MxDockMxCommunity_OneAndAHalf,
			IconSize.Double => MxDockMxCommunity_Double,
			_ => throw new NotSupportedException($"{nameof(MxDockMxCommunityWithSize)} does not support size {iconSize}"),
		};
	}

	#endregion

	#region Properties

	/// <summary>
	/// The size switch skips this dark-mode-aware property.
	/// </summary>
	public static Image MxDockMxCommunity_DarkModeAware
	{
		get => lazy_MxDockMxCommunity_DarkModeAware.Value;
	}

	#endregion

	#region Properties

	/// <summary>
	/// The MxDockMxControlCenter group repeats the same pattern.
	/// </summary>
	public static Image MxDockMxControlCenter_Raw
	{
		get => lazy_MxDockMxControlCenter_Raw.Value;
	}

	public static Image MxDockMxControlCenter
	{
		get => lazy_MxDockMxControlCenter.Value;
	}

	public static Image MxDockMxControlCenter_Unscaled
	{
		get => lazy_MxDockMxControlCenter_Unscaled.Value;
	}

	public static Image MxDockMxControlCenter_Half
	{
		get => lazy_MxDockMxControlCenter_Half.Value;
	}

	public static Image MxDockMxControlCenter_OneAndAHalf
	{
		get => lazy_MxDockMxControlCenter_OneAndAHalf.Value;
	}

	public static Image MxDockMxControlCenter_Double
	{
		get => lazy_MxDockMxControlCenter_Double.Value;
	}

	#endregion

	#region Public methods

	/// <summary>
	/// Selects an MxDockMxControlCenter property by size, reading one lazy_ field per call.
	/// </summary>
	public static Image MxDockMxControlCenterWithSize(IconSize iconSize)
	{
		return iconSize switch {
			IconSize.Default => MxDockMxControlCenter,
			IconSize.Unscaled => MxDockMxControlCenter_Unscaled,
			IconSize.Half => MxDockMxControlCenter_Half,
			IconSize.OneAndAHalf => MxDockMxControlCenter_OneAndAHalf,
			IconSize.Double => MxDockMxControlCenter_Double,
			_ => throw new NotSupportedException($"{nameof(MxDockMxControlCenterWithSize)} does not support size {iconSize}"),
		};
	}

	#endregion

	#region Properties

	/// <summary>
	/// Read by name only.
	/// </summary>
	public static Image MxDockMxControlCenter_DarkModeAware
	{
		get => lazy_MxDockMxControlCenter_DarkModeAware.Value;
	}

	#endregion

	#region Properties

	/// <summary>
	/// MxDockMxDocs is a separate set from MxDocs further down, with its own lazy_ fields.
	/// </summary>
	public static Image MxDockMxDocs_Raw
	{
		get => lazy_MxDockMxDocs_Raw.Value;
	}

	public static Image MxDockMxDocs
	{
		get => lazy_MxDockMxDocs.Value;
	}

	public static Image MxDockMxDocs_Unscaled
	{
		get => lazy_MxDockMxDocs_Unscaled.Value;
	}

	public static Image MxDockMxDocs_Half
	{
		get => lazy_MxDockMxDocs_Half.Value;
	}

	public static Image MxDockMxDocs_OneAndAHalf
	{
		get => lazy_MxDockMxDocs_OneAndAHalf.Value;
	}

	public static Image MxDockMxDocs_Double
	{
		get => lazy_MxDockMxDocs_Double.Value;
	}

	#endregion

	#region Public methods

	/// <summary>
	/// Maps IconSize to an MxDockMxDocs property. Unlisted values throw NotSupportedException.
	/// </summary>
	public static Image MxDockMxDocsWithSize(IconSize iconSize)
	{
		return iconSize switch {
			IconSize.Default => MxDockMxDocs,
			IconSize.Unscaled => MxDockMxDocs_Unscaled,
			IconSize.Half => MxDockMxDocs_Half,
			IconSize.OneAndAHalf => MxDockMxDocs_OneAndAHalf,
			IconSize.Double => MxDockMxDocs_Double,
			_ => throw new NotSupportedException($"{nameof(MxDockMxDocsWithSize)} does not support size {iconSize}"),
		};
	}

	#endregion

	#region Properties

	/// <summary>
	/// MxDockMxDocsWithSize has no arm for this property.
	/// </summary>
	public static Image MxDockMxDocs_DarkModeAware
	{
		get => lazy_MxDockMxDocs_DarkModeAware.Value;
	}

	#endregion

	#region Properties

	/// <summary>
	/// MxDockMxForum_Raw is separate from MxForum_Raw further down.
	/// </summary>
	public static Image MxDockMxForum_Raw
	{
		get => lazy_MxDockMxForum_Raw.Value;
	}

	public static Image MxDockMxForum
	{
		get => lazy_MxDockMxForum.Value;
	}

	public static Image MxDockMxForum_Unscaled
	{
		get => lazy_MxDockMxForum_Unscaled.Value;
	}

	public static Image MxDockMxForum_Half
	{
		get => lazy_MxDockMxForum_Half.Value;
	}

	public static Image MxDockMxForum_OneAndAHalf
	{
		get => lazy_MxDockMxForum_OneAndAHalf.Value;
	}

	public static Image MxDockMxForum_Double
	{
		get => lazy_MxDockMxForum_Double.Value;
	}

	#endregion

	#region Public methods

	/// <summary>
	/// IconSize.OneAndAHalf reads MxDockMxForum_OneAndAHalf.
	/// </summary>
	public static Image MxDockMxForumWithSize(IconSize iconSize)
	{
		return iconSize switch {
			IconSize.Default => MxDockMxForum,
			IconSize.Unscaled => MxDockMxForum_Unscaled,
			IconSize.Half => MxDockMxForum_Half,
			IconSize.OneAndAHalf => MxDockMxForum_OneAndAHalf,
			IconSize.Double => MxDockMxForum_Double,
			_ => throw new NotSupportedException($"{nameof(MxDockMxForumWithSize)} does not support size {iconSize}"),
		};
	}

	#endregion

	#region Properties

	/// <summary>
	/// Read by name only.
	/// </summary>
	public static Image MxDockMxForum_DarkModeAware
	{
		get => lazy_MxDockMxForum_DarkModeAware.Value;
	}

	#endregion

	#region Properties

	/// <summary>
	/// Each MxDockMxHome property returns its own lazy_ field's Value.
	/// </summary>
	public static Image MxDockMxHome_Raw
	{
		get => lazy_MxDockMxHome_Raw.Value;
	}

	public static Image MxDockMxHome
	{
		get => lazy_MxDockMxHome.Value;
	}

	public static Image MxDockMxHome_Unscaled
	{
		get => lazy_MxDockMxHome_Unscaled.Value;
	}

	public static Image MxDockMxHome_Half
	{
		get => lazy_MxDockMxHome_Half.Value;
	}

	public static Image MxDockMxHome_OneAndAHalf
	{
		get => lazy_MxDockMxHome_OneAndAHalf.Value;
	}

	public static Image MxDockMxHome_Double
	{
		get => lazy_MxDockMxHome_Double.Value;
	}

	#endregion

	#region Public methods

	/// <summary>
	/// Maps the five IconSize members to MxDockMxHome properties. Anything else throws.
	/// </summary>
	public static Image MxDockMxHomeWithSize(IconSize iconSize)
	{
		return iconSize switch {
			IconSize.Default => MxDockMxHome,
			IconSize.Unscaled => MxDockMxHome_Unscaled,
			IconSize.Half => MxDockMxHome_Half,
			IconSize.OneAndAHalf => MxDockMxHome_OneAndAHalf,
			IconSize.Double => MxDockMxHome_Double,
			_ => throw new NotSupportedException($"{nameof(MxDockMxHomeWithSize)} does not support size {iconSize}"),
		};
	}

	#endregion

	#region Properties

	/// <summary>
	/// MxDockMxHomeWithSize does not return this property.
	/// </summary>
	public static Image MxDockMxHome_DarkModeAware
	{
		get => lazy_MxDockMxHome_DarkModeAware.Value;
	}

	#endregion

	#region Properties

	/// <summary>
	/// MxDockMxMarketplace_Raw stands outside the size switch.
	/// </summary>
	public static Image MxDockMxMarketplace_Raw
	{
		get => lazy_MxDockMxMarketplace_Raw.Value;
	}

	public static Image MxDockMxMarketplace
	{
		get => lazy_MxDockMxMarketplace.Value;
	}

	public static Image MxDockMxMarketplace_Unscaled
	{
		get => lazy_MxDockMxMarketplace_Unscaled.Value;
	}

	public static Image MxDockMxMarketplace_Half
	{
		get => lazy_MxDockMxMarketplace_Half.Value;
	}

	public static Image MxDockMxMarketplace_OneAndAHalf
	{
		get => lazy_MxDockMxMarketplace_OneAndAHalf.Value;
	}

	public static Image MxDockMxMarketplace_Double
	{
		get => lazy_MxDockMxMarketplace_Double.Value;
	}

	#endregion

	#region Public methods

	/// <summary>
	/// IconSize.Unscaled reads MxDockMxMarketplace_Unscaled.
	/// </summary>
	public static Image MxDockMxMarketplaceWithSize(IconSize iconSize)
	{
		return iconSize switch {
			IconSize.Default => MxDockMxMarketplace,
			IconSize.Unscaled => MxDockMxMarketplace_Unscaled,
			IconSize.Half => MxDockMxMarketplace_Half,
			IconSize.OneAndAHalf => MxDockMxMarketplace_OneAndAHalf,
			IconSize.Double => MxDockMxMarketplace_Double,
			_ => throw new NotSupportedException($"{nameof(MxDockMxMarketplaceWithSize)} does not support size {iconSize}"),
		};
	}

	#endregion

	#region Properties

	/// <summary>
	/// Read by name only.
	/// </summary>
	public static Image MxDockMxMarketplace_DarkModeAware
	{
		get => lazy_MxDockMxMarketplace_DarkModeAware.Value;
	}

	#endregion

	#region Properties

	/// <summary>
	/// The MxDockMxPortfolio group uses the same seven-property layout.
	/// </summary>
	public static Image MxDockMxPortfolio_Raw
	{
		get => lazy_MxDockMxPortfolio_Raw.Value;
	}

	public static Image MxDockMxPortfolio
	{
		get => lazy_MxDockMxPortfolio.Value;
	}

	public static Image MxDockMxPortfolio_Unscaled
	{
		get => lazy_MxDockMxPortfolio_Unscaled.Value;
	}

	public static Image MxDockMxPortfolio_Half
	{
		get => lazy_MxDockMxPortfolio_Half.Value;
	}

	public static Image MxDockMxPortfolio_OneAndAHalf
	{
		get => lazy_MxDockMxPortfolio_OneAndAHalf.Value;
	}

	public static Image MxDockMxPortfolio_Double
	{
		get => lazy_MxDockMxPortfolio_Double.Value;
	}

	#endregion

	#region Public methods

	/// <summary>
	/// Chooses an MxDockMxPortfolio property. Unlisted values throw, with their numeric value in
	/// the message.
	/// </summary>
	public static Image MxDockMxPortfolioWithSize(IconSize iconSize)
	{
		return iconSize switch {
			IconSize.Default => MxDockMxPortfolio,
			IconSize.Unscaled => MxDockMxPortfolio_Unscaled,
			IconSize.Half => MxDockMxPortfolio_Half,
			IconSize.OneAndAHalf => MxDockMxPortfolio_OneAndAHalf,
			IconSize.Double => MxDockMxPortfolio_Double,
			_ => throw new NotSupportedException($"{nameof(MxDockMxPortfolioWithSize)} does not support size {iconSize}"),
		};
	}

	#endregion

	#region Properties

	/// <summary>
	/// No IconSize route reaches this property.
	/// </summary>
	public static Image MxDockMxPortfolio_DarkModeAware
	{
		get => lazy_MxDockMxPortfolio_DarkModeAware.Value;
	}

	#endregion

	#region Properties

	/// <summary>
	/// MxDockMxStudioPro_Raw is reachable only by name.
	/// </summary>
	public static Image MxDockMxStudioPro_Raw
	{
		get => lazy_MxDockMxStudioPro_Raw.Value;
	}

	public static Image MxDockMxStudioPro
	{
		get => lazy_MxDockMxStudioPro.Value;
	}

	public static Image MxDockMxStudioPro_Unscaled
	{
		get => lazy_MxDockMxStudioPro_Unscaled.Value;
	}

	public static Image MxDockMxStudioPro_Half
	{
		get => lazy_MxDockMxStudioPro_Half.Value;
	}

	public static Image MxDockMxStudioPro_OneAndAHalf
	{
		get => lazy_MxDockMxStudioPro_OneAndAHalf.Value;
	}

	public static Image MxDockMxStudioPro_Double
	{
		get => lazy_MxDockMxStudioPro_Double.Value;
	}

	#endregion

	#region Public methods

	/// <summary>
	/// IconSize.Double reads MxDockMxStudioPro_Double.
	/// </summary>
	public static Image MxDockMxStudioProWithSize(IconSize iconSize)
	{
		return iconSize switch {
			IconSize.Default => MxDockMxStudioPro,
			IconSize.Unscaled => MxDockMxStudioPro_Unscaled,
			IconSize.Half => MxDockMxStudioPro_Half,
			IconSize.OneAndAHalf => MxDockMxStudioPro_OneAndAHalf,
			IconSize.Double => MxDockMxStudioPro_Double,
			_ => throw new NotSupportedException($"{nameof(MxDockMxStudioProWithSize)} does not support size {iconSize}"),
		};
	}

	#endregion

	#region Properties

	/// <summary>
	/// MxDockMxStudioProWithSize does not return this property.
	/// </summary>
	public static Image MxDockMxStudioPro_DarkModeAware
	{
		get => lazy_MxDockMxStudioPro_DarkModeAware.Value;
	}

	#endregion

	#region Properties

	/// <summary>
	/// MxDocs properties read lazy_MxDocs fields, which are separate from the MxDockMxDocs ones.
	/// </summary>
	public static Image MxDocs_Raw
	{
		get => lazy_MxDocs_Raw.Value;
	}

	public static Image MxDocs
	{
		get => lazy_MxDocs.Value;
	}

	public static Image MxDocs_Unscaled
	{
		get => lazy_MxDocs_Unscaled.Value;
	}

	public static Image MxDocs_Half
	{
		get => lazy_MxDocs_Half.Value;
	}

	public static Image MxDocs_OneAndAHalf
	{
		get => lazy_MxDocs_OneAndAHalf.Value;
	}

	public static Image MxDocs_Double
	{
		get => lazy_MxDocs_Double.Value;
	}

	#endregion

	#region Public methods

	/// <summary>
	/// Maps IconSize to an MxDocs property. Anything else throws NotSupportedException.
	/// </summary>
	public static Image MxDocsWithSize(IconSize iconSize)
	{
		return iconSize switch {
			IconSize.Default => MxDocs,
			IconSize.Unscaled => MxDocs_Unscaled,
			IconSize.Half => MxDocs_Half,
			IconSize.OneAndAHalf => MxDocs_OneAndAHalf,
			IconSize.Double => MxDocs_Double,
			_ => throw new NotSupportedException($"{nameof(MxDocsWithSize)} does not support size {iconSize}"),
		};
	}

	#endregion

	#region Properties

	/// <summary>
	/// Read by name only.
	/// </summary>
	public static Image MxDocs_DarkModeAware
	{
		get => lazy_MxDocs_DarkModeAware.Value;
	}

	#endregion

	#region Properties

	/// <summary>
	/// The MxForum properties follow the same one-field-per-property pattern.
	/// </summary>
	public static Image MxForum_Raw
	{
		get => lazy_MxForum_Raw.Value;
	}

	public static Image MxForum
	{
		get => lazy_MxForum.Value;
	}

	public static Image MxForum_Unscaled
	{
		get => lazy_MxForum_Unscaled.Value;
	}

	public static Image MxForum_Half
	{
		get => lazy_MxForum_Half.Value;
	}

	public static Image MxForum_OneAndAHalf
	{
		get => lazy_MxForum_OneAndAHalf.Value;
	}

	public static Image MxForum_Double
	{
		// This is the Double-size MxForum image, and it returns lazy_MxForum_Double.Value like its
		// siblings.
		get => lazy_MxForum_Double.Value;
	}

	#endregion
}

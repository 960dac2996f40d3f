/*
 * Exposes named icons as static Image properties on the partial Icons class, giving each icon a
 * family of variants: raw, default, unscaled, half, one-and-a-half, double and dark-mode-aware.
 * Every property getter just returns the Value of the lazy_ static field with the matching name,
 * so how and when an image is built is decided where those fields are defined. Each WithSize
 * method takes an IconSize and uses a switch to return one of the five sized variants of its icon.
 * It throws NotSupportedException for any other value. The Raw and DarkModeAware variants are
 * reachable only through their own properties and never through a WithSize method.
 */
namespace Zenranix.Modeler.Theming;

using System;
using System.Drawing;

public partial class Icons
{
	/// <summary>
	/// Raw variant of ImportMapping; no WithSize case returns it, so callers that need it must name
	/// this property directly.
	/// </summary>
	public static Image ImportMapping_Raw => lazy_ImportMapping_Raw.Value;
	/// <summary>
	/// Unsuffixed default variant, which ImportMappingWithSize returns for IconSize.Regular; the
	/// getter reads lazy_ImportMapping.Value on every access and does no work of its own.
	/// </summary>
	public static Image ImportMapping => lazy_ImportMapping.Value;
	/// <summary>
	/// Unscaled variant; the size switch below returns it for IconSize.Smaller, not for a member
	/// named Unscaled.
	/// </summary>
	public static Image ImportMapping_Unscaled => lazy_ImportMapping_Unscaled.Value;
	/// <summary>
	/// Half variant, returned for IconSize.Half.
	/// </summary>
	public static Image ImportMapping_Half => lazy_ImportMapping_Half.Value;
	/// <summary>
	/// OneAndAHalf variant, returned for IconSize.Larger.
	/// </summary>
	public static Image ImportMapping_OneAndAHalf => lazy_ImportMapping_OneAndAHalf.Value;
	/// <summary>
	/// Double variant, returned for IconSize.Double.
	/// </summary>
	public static Image ImportMapping_Double => lazy_ImportMapping_Double.Value;
	/// <summary>
	/// Maps an IconSize to one of the five sized ImportMapping properties and goes through those
	/// properties, so any change to a property's backing field also changes what this method
	/// returns.
	/// </summary>
	public static Image ImportMappingWithSize(IconSize iconSize)
	{
		// The switch covers Half, Regular, Smaller, Larger and Double; an IconSize member added
		// later, or an integer cast to IconSize, falls through to the default branch and throws.
		switch (iconSize)
		{
			// Half maps to the _Half property, so ImportMappingWithSize(IconSize.Half) returns the
			// same object as ImportMapping_Half.
			case IconSize.Half:
				return ImportMapping_Half;
			case IconSize.Regular:
				return ImportMapping;
			// Smaller maps to the _Unscaled property rather than to _Half; the name of the enum
			// member and the suffix of the property differ here.
			case IconSize.Smaller:
				return ImportMapping_Unscaled;
			// Larger maps to _OneAndAHalf, so ImportMappingWithSize(IconSize.Larger) returns
			// ImportMapping_OneAndAHalf.
			case IconSize.Larger:
				return ImportMapping_OneAndAHalf;
			case IconSize.Double:
				return ImportMapping_Double;
			// The message names the method and the rejected value, so an unsupported size shows up
			// at the call instead of as a null image later.
			default:
				throw new NotSupportedException($"ImportMappingWithSize does not support size {iconSize}");
		}
	}
	/// <summary>
	/// Dark-mode-aware variant, read from its own lazy_ field; the WithSize method never returns
	/// it, so a caller that wants theme-aware output at a given size cannot get it through the
	/// switch.
	/// </summary>
	public static Image ImportMapping_DarkModeAware => lazy_ImportMapping_DarkModeAware.Value;
	/// <summary>
	/// InfobarEye family follows the same seven-property pattern, each getter forwarding to a
	/// like-named lazy_ field.
	/// </summary>
	public static Image InfobarEye_Raw => lazy_InfobarEye_Raw.Value;
	public static Image InfobarEye => lazy_InfobarEye.Value;
	public static Image InfobarEye_Unscaled => lazy_InfobarEye_Unscaled.Value;
	public static Image InfobarEye_Half => lazy_InfobarEye_Half.Value;
	public static Image InfobarEye_OneAndAHalf => lazy_InfobarEye_OneAndAHalf.Value;
	public static Image InfobarEye_Double => lazy_InfobarEye_Double.Value;
	/// <summary>
	/// InfobarEyeWithSize(IconSize.Smaller) returns InfobarEye_Unscaled and
	/// InfobarEyeWithSize(IconSize.Regular) returns InfobarEye; other values throw.
	/// </summary>
	public static Image InfobarEyeWithSize(IconSize iconSize)
	{
		switch (iconSize)
		{
			case IconSize.Half:
				return InfobarEye_Half;
			case IconSize.Regular:
				return InfobarEye;
			case IconSize.Smaller:
				return InfobarEye_Unscaled;
			case IconSize.Larger:
				return InfobarEye_OneAndAHalf;
			case IconSize.Double:
				return InfobarEye_Double;
			default:
				throw new NotSupportedException($"InfobarEyeWithSize does not support size {iconSize}");
		}
	}
	/// <summary>
	/// Read only by direct access; not one of the cases in InfobarEyeWithSize.
	/// </summary>
	public static Image InfobarEye_DarkModeAware => lazy_InfobarEye_DarkModeAware.Value;
	/// <summary>
	/// The _32 is part of the base name, so the size suffixes come after it and this family is
	/// separate from the Information family that follows.
	/// </summary>
	public static Image Information_32_Raw => lazy_Information_32_Raw.Value;
	public static Image Information_32 => lazy_Information_32.Value;
	public static Image Information_32_Unscaled => lazy_Information_32_Unscaled.Value;
	public static Image Information_32_Half => lazy_Information_32_Half.Value;
	public static Image Information_32_OneAndAHalf => lazy_Information_32_OneAndAHalf.Value;
	public static Image Information_32_Double => lazy_Information_32_Double.Value;
	/// <summary>
	/// Named Information_32WithSize because the base name carries the _32; it only selects among
	/// the Information_32 variants and never falls back to the Information ones.
	/// </summary>
	public static Image Information_32WithSize(IconSize iconSize)
	{
		switch (iconSize)
		{
			case IconSize.Half:
				return Information_32_Half;
			case IconSize.Regular:
				return Information_32;
			case IconSize.Smaller:
				return Information_32_Unscaled;
			case IconSize.Larger:
				return Information_32_OneAndAHalf;
			case IconSize.Double:
				return Information_32_Double;
			default:
				throw new NotSupportedException($"Information_32WithSize does not support size {iconSize}");
		}
	}
	/// <summary>
	/// Dark-mode-aware Information_32, distinct from Information_DarkModeAware below.
	/// </summary>
	public static Image Information_32_DarkModeAware => lazy_Information_32_DarkModeAware.Value;
	/// <summary>
	/// Information family; its properties read their own lazy_Information fields and share no
	/// backing field with Information_32.
	/// </summary>
	public static Image Information_Raw => lazy_Information_Raw.Value;
	public static Image Information => lazy_Information.Value;
	public static Image Information_Unscaled => lazy_Information_Unscaled.Value;
	public static Image Information_Half => lazy_Information_Half.Value;
	public static Image Information_OneAndAHalf => lazy_Information_OneAndAHalf.Value;
	public static Image Information_Double => lazy_Information_Double.Value;
	/// <summary>
	/// InformationWithSize(IconSize.Double) returns Information_Double; the error text names
	/// InformationWithSize, so it tells apart failures from Information_32WithSize.
	/// </summary>
	public static Image InformationWithSize(IconSize iconSize)
	{
		switch (iconSize)
		{
			case IconSize.Half:
				return Information_Half;
			case IconSize.Regular:
				return Information;
			case IconSize.Smaller:
				return Information_Unscaled;
			case IconSize.Larger:
				return Information_OneAndAHalf;
			case IconSize.Double:
				return Information_Double;
			default:
				throw new NotSupportedException($"InformationWithSize does not support size {iconSize}");
		}
	}
	/// <summary>
	/// Only reachable by name; InformationWithSize has no case for it.
	/// </summary>
	public static Image Information_DarkModeAware => lazy_Information_DarkModeAware.Value;
	/// <summary>
	/// InformationGray family, with backing fields separate from both Information families.
	/// </summary>
	public static Image InformationGray_Raw => lazy_InformationGray_Raw.Value;
	public static Image InformationGray => lazy_InformationGray.Value;
	public static Image InformationGray_Unscaled => lazy_InformationGray_Unscaled.Value;
	public static Image InformationGray_Half => lazy_InformationGray_Half.Value;
	public static Image InformationGray_OneAndAHalf => lazy_InformationGray_OneAndAHalf.Value;
	public static Image InformationGray_Double => lazy_InformationGray_Double.Value;
	/// <summary>
	/// InformationGrayWithSize(IconSize.Half) returns InformationGray_Half; the Raw and
	/// DarkModeAware variants are outside the switch.
	/// </summary>
	public static Image InformationGrayWithSize(IconSize iconSize)
	{
		switch (iconSize)
		{
			case IconSize.Half:
				return InformationGray_Half;
			case IconSize.Regular:
				return InformationGray;
			case IconSize.Smaller:
				return InformationGray_Unscaled;
			case IconSize.Larger:
				return InformationGray_OneAndAHalf;
			case IconSize.Double:
				return InformationGray_Double;
			default:
				throw new NotSupportedException($"InformationGrayWithSize does not support size {iconSize}");
		}
	}
	/// <summary>
	/// Dark-mode-aware InformationGray; callers pick between it and the sized variants themselves.
	/// </summary>
	public static Image InformationGray_DarkModeAware => lazy_InformationGray_DarkModeAware.Value;
	/// <summary>
	/// InputObject family; each getter returns lazy_InputObject*.Value with no checks, so whatever
	/// the field yields, including any failure while building it, reaches the caller directly.
	/// </summary>
	public static Image InputObject_Raw => lazy_InputObject_Raw.Value;
	public static Image InputObject => lazy_InputObject.Value;
	public static Image InputObject_Unscaled => lazy_InputObject_Unscaled.Value;
	public static Image InputObject_Half => lazy_InputObject_Half.Value;
	public static Image InputObject_OneAndAHalf => lazy_InputObject_OneAndAHalf.Value;
	public static Image InputObject_Double => lazy_InputObject_Double.Value;
	/// <summary>
	/// InputObjectWithSize(IconSize.Larger) returns InputObject_OneAndAHalf; any value other than
	/// the five listed throws NotSupportedException.
	/// </summary>
	public static Image InputObjectWithSize(IconSize iconSize)
	{
		switch (iconSize)
		{
			case IconSize.Half:
				return InputObject_Half;
			case IconSize.Regular:
				return InputObject;
			case IconSize.Smaller:
				return InputObject_Unscaled;
			case IconSize.Larger:
				return InputObject_OneAndAHalf;
			case IconSize.Double:
				return InputObject_Double;
			default:
				throw new NotSupportedException($"InputObjectWithSize does not support size {iconSize}");
		}
	}
	/// <summary>
	/// Dark-mode-aware InputObject; not selected by size.
	/// </summary>
	public static Image InputObject_DarkModeAware => lazy_InputObject_DarkModeAware.Value;
	/// <summary>
	/// InputReferenceSetSelector family, same layout as the others in this class.
	/// </summary>
	public static Image InputReferenceSetSelector_Raw => lazy_InputReferenceSetSelector_Raw.Value;
	public static Image InputReferenceSetSelector => lazy_InputReferenceSetSelector.Value;
	public static Image InputReferenceSetSelector_Unscaled => lazy_InputReferenceSetSelector_Unscaled.Value;
	public static Image InputReferenceSetSelector_Half => lazy_InputReferenceSetSelector_Half.Value;
	public static Image InputReferenceSetSelector_OneAndAHalf => lazy_InputReferenceSetSelector_OneAndAHalf.Value;
	public static Image InputReferenceSetSelector_Double => lazy_InputReferenceSetSelector_Double.Value;
	/// <summary>
	/// InputReferenceSetSelectorWithSize(IconSize.Smaller) returns
	/// InputReferenceSetSelector_Unscaled.
	/// </summary>
	public static Image InputReferenceSetSelectorWithSize(IconSize iconSize)
	{
		switch (iconSize)
		{
			case IconSize.Half:
				return InputReferenceSetSelector_Half;
			case IconSize.Regular:
				return InputReferenceSetSelector;
			case IconSize.Smaller:
				return InputReferenceSetSelector_Unscaled;
			case IconSize.Larger:
				return InputReferenceSetSelector_OneAndAHalf;
			case IconSize.Double:
				return InputReferenceSetSelector_Double;
			default:
				throw new NotSupportedException($"InputReferenceSetSelectorWithSize does not support size {iconSize}");
		}
	}
	/// <summary>
	/// Only the named property reaches this variant.
	/// </summary>
	public static Image InputReferenceSetSelector_DarkModeAware => lazy_InputReferenceSetSelector_DarkModeAware.Value;
	/// <summary>
	/// Java family; the _Raw getter is the only Java variant besides _DarkModeAware that the switch
	/// never returns.
	/// </summary>
	public static Image Java_Raw => lazy_Java_Raw.Value;
	public static Image Java => lazy_Java.Value;
	public static Image Java_Unscaled => lazy_Java_Unscaled.Value;
	public static Image Java_Half => lazy_Java_Half.Value;
	public static Image Java_OneAndAHalf => lazy_Java_OneAndAHalf.Value;
	public static Image Java_Double => lazy_Java_Double.Value;
	/// <summary>
	/// JavaWithSize(IconSize.Regular) returns the unsuffixed Java property.
	/// </summary>
	public static Image JavaWithSize(IconSize iconSize)
	{
		switch (iconSize)
		{
			case IconSize.Half:
				return Java_Half;
			case IconSize.Regular:
				return Java;
			case IconSize.Smaller:
				return Java_Unscaled;
			case IconSize.Larger:
				return Java_OneAndAHalf;
			case IconSize.Double:
				return Java_Double;
			default:
				throw new NotSupportedException($"JavaWithSize does not support size {iconSize}");
		}
	}
	/// <summary>
	/// Dark-mode-aware Java, read independently of the sized variants.
	/// </summary>
	public static Image Java_DarkModeAware => lazy_Java_DarkModeAware.Value;
	/// <summary>
	/// Javascript family, with its own lazy_Javascript fields that share nothing with the Java
	/// ones.
	/// </summary>
	public static Image Javascript_Raw => lazy_Javascript_Raw.Value;
	public static Image Javascript => lazy_Javascript.Value;
	public static Image Javascript_Unscaled => lazy_Javascript_Unscaled.Value;
	public static Image Javascript_Half => lazy_Javascript_Half.Value;
	public static Image Javascript_OneAndAHalf => lazy_Javascript_OneAndAHalf.Value;
	public static Image Javascript_Double => lazy_Javascript_Double.Value;
	/// <summary>
	/// JavascriptWithSize(IconSize.Double) returns Javascript_Double; the default branch throws for
	/// unlisted sizes.
	/// </summary>
	public static Image JavascriptWithSize(IconSize iconSize)
	{
		switch (iconSize)
		{
			case IconSize.Half:
				return Javascript_Half;
			case IconSize.Regular:
				return Javascript;
			case IconSize.Smaller:
				return Javascript_Unscaled;
			case IconSize.Larger:
				return Javascript_OneAndAHalf;
			case IconSize.Double:
				return Javascript_Double;
			default:
				throw new NotSupportedException($"JavascriptWithSize does not support size {iconSize}");
		}
	}
	/// <summary>
	/// Reached by name only.
	/// </summary>
	public static Image Javascript_DarkModeAware => lazy_Javascript_DarkModeAware.Value;
	/// <summary>
	/// Json family, same seven variants.
	/// </summary>
	public static Image Json_Raw => lazy_Json_Raw.Value;
	public static Image Json => lazy_Json.Value;
	public static Image Json_Unscaled => lazy_Json_Unscaled.Value;
	public static Image Json_Half => lazy_Json_Half.Value;
	public static Image Json_OneAndAHalf => lazy_Json_OneAndAHalf.Value;
	public static Image Json_Double => lazy_Json_Double.Value;
	/// <summary>
	/// JsonWithSize(IconSize.Half) returns Json_Half and JsonWithSize(IconSize.Smaller) returns
	/// Json_Unscaled.
	/// </summary>
	public static Image JsonWithSize(IconSize iconSize)
	{
		switch (iconSize)
		{
			case IconSize.Half:
				return Json_Half;
			case IconSize.Regular:
				return Json;
			case IconSize.Smaller:
				return Json_Unscaled;
			case IconSize.Larger:
				return Json_OneAndAHalf;
			case IconSize.Double:
				return Json_Double;
			default:
				throw new NotSupportedException($"JsonWithSize does not support size {iconSize}");
		}
	}
	/// <summary>
	/// Dark-mode-aware Json; outside the size switch.
	/// </summary>
	public static Image Json_DarkModeAware => lazy_Json_DarkModeAware.Value;
	/// <summary>
	/// Jump family; getters forward to the lazy_Jump fields.
	/// </summary>
	public static Image Jump_Raw => lazy_Jump_Raw.Value;
	public static Image Jump => lazy_Jump.Value;
	public static Image Jump_Unscaled => lazy_Jump_Unscaled.Value;
	public static Image Jump_Half => lazy_Jump_Half.Value;
	public static Image Jump_OneAndAHalf => lazy_Jump_OneAndAHalf.Value;
	public static Image Jump_Double => lazy_Jump_Double.Value;
	/// <summary>
	/// JumpWithSize(IconSize.Larger) returns Jump_OneAndAHalf.
	/// </summary>
	public static Image JumpWithSize(IconSize iconSize)
	{
		switch (iconSize)
		{
			case IconSize.Half:
				return Jump_Half;
			case IconSize.Regular:
				return Jump;
			case IconSize.Smaller:
				return Jump_Unscaled;
			case IconSize.Larger:
				return Jump_OneAndAHalf;
			case IconSize.Double:
				return Jump_Double;
			default:
				throw new NotSupportedException($"JumpWithSize does not support size {iconSize}");
		}
	}
	public static Image Jump_DarkModeAware => lazy_Jump_DarkModeAware.Value;
	/// <summary>
	/// KebabActive family; this and the two Kebab families after it keep separate backing fields,
	/// so switching between them swaps images rather than changing one shared image.
	/// </summary>
	public static Image KebabActive_Raw => lazy_KebabActive_Raw.Value;
	public static Image KebabActive => lazy_KebabActive.Value;
	public static Image KebabActive_Unscaled => lazy_KebabActive_Unscaled.Value;
	public static Image KebabActive_Half => lazy_KebabActive_Half.Value;
	public static Image KebabActive_OneAndAHalf => lazy_KebabActive_OneAndAHalf.Value;
	public static Image KebabActive_Double => lazy_KebabActive_Double.Value;
	/// <summary>
	/// KebabActiveWithSize(IconSize.Regular) returns KebabActive; an unlisted size throws and names
	/// KebabActiveWithSize.
	/// </summary>
	public static Image KebabActiveWithSize(IconSize iconSize)
	{
		switch (iconSize)
		{
			case IconSize.Half:
				return KebabActive_Half;
			case IconSize.Regular:
				return KebabActive;
			case IconSize.Smaller:
				return KebabActive_Unscaled;
			case IconSize.Larger:
				return KebabActive_OneAndAHalf;
			case IconSize.Double:
				return KebabActive_Double;
			default:
				throw new NotSupportedException($"KebabActiveWithSize does not support size {iconSize}");
		}
	}
	public static Image KebabActive_DarkModeAware => lazy_KebabActive_DarkModeAware.Value;
	/// <summary>
	/// KebabDefault family, laid out like KebabActive.
	/// </summary>
	public static Image KebabDefault_Raw => lazy_KebabDefault_Raw.Value;
	public static Image KebabDefault => lazy_KebabDefault.Value;
	public static Image KebabDefault_Unscaled => lazy_KebabDefault_Unscaled.Value;
	public static Image KebabDefault_Half => lazy_KebabDefault_Half.Value;
	public static Image KebabDefault_OneAndAHalf => lazy_KebabDefault_OneAndAHalf.Value;
	public static Image KebabDefault_Double => lazy_KebabDefault_Double.Value;
	/// <summary>
	/// KebabDefaultWithSize maps the same five sizes; Smaller gives KebabDefault_Unscaled.
	/// </summary>
	public static Image KebabDefaultWithSize(IconSize iconSize)
	{
		switch (iconSize)
		{
			case IconSize.Half:
				return KebabDefault_Half;
			case IconSize.Regular:
				return KebabDefault;
			case IconSize.Smaller:
				return KebabDefault_Unscaled;
			case IconSize.Larger:
				return KebabDefault_OneAndAHalf;
			case IconSize.Double:
				return KebabDefault_Double;
			default:
				throw new NotSupportedException($"KebabDefaultWithSize does not support size {iconSize}");
		}
	}
	public static Image KebabDefault_DarkModeAware => lazy_KebabDefault_DarkModeAware.Value;
	/// <summary>
	/// KebabHover family.
	/// </summary>
	public static Image KebabHover_Raw => lazy_KebabHover_Raw.Value;
	public static Image KebabHover => lazy_KebabHover.Value;
	public static Image KebabHover_Unscaled => lazy_KebabHover_Unscaled.Value;
	public static Image KebabHover_Half => lazy_KebabHover_Half.Value;
	public static Image KebabHover_OneAndAHalf => lazy_KebabHover_OneAndAHalf.Value;
	public static Image KebabHover_Double => lazy_KebabHover_Double.Value;
	/// <summary>
	/// KebabHoverWithSize(IconSize.Double) returns KebabHover_Double.
	/// </summary>
	public static Image KebabHoverWithSize(IconSize iconSize)
	{
		switch (iconSize)
		{
			case IconSize.Half:
				return KebabHover_Half;
			case IconSize.Regular:
				return KebabHover;
			case IconSize.Smaller:
				return KebabHover_Unscaled;
			case IconSize.Larger:
				return KebabHover_OneAndAHalf;
			case IconSize.Double:
				return KebabHover_Double;
			default:
				throw new NotSupportedException($"KebabHoverWithSize does not support size {iconSize}");
		}
	}
	public static Image KebabHover_DarkModeAware => lazy_KebabHover_DarkModeAware.Value;
	/// <summary>
	/// Key family; KeyAttribute and KeySolid below start with the same text but are separate
	/// families with their own fields.
	/// </summary>
	public static Image Key_Raw => lazy_Key_Raw.Value;
	public static Image Key => lazy_Key.Value;
	public static Image Key_Unscaled => lazy_Key_Unscaled.Value;
	public static Image Key_Half => lazy_Key_Half.Value;
	public static Image Key_OneAndAHalf => lazy_Key_OneAndAHalf.Value;
	public static Image Key_Double => lazy_Key_Double.Value;
	/// <summary>
	/// KeyWithSize returns only Key variants, for example Key_Half for IconSize.Half.
	/// </summary>
	public static Image KeyWithSize(IconSize iconSize)
	{
		switch (iconSize)
		{
			case IconSize.Half:
				return Key_Half;
			case IconSize.Regular:
				return Key;
			case IconSize.Smaller:
				return Key_Unscaled;
			case IconSize.Larger:
				return Key_OneAndAHalf;
			case IconSize.Double:
				return Key_Double;
			default:
				throw new NotSupportedException($"KeyWithSize does not support size {iconSize}");
		}
	}
	public static Image Key_DarkModeAware => lazy_Key_DarkModeAware.Value;
	/// <summary>
	/// KeyAttribute family.
	/// </summary>
	public static Image KeyAttribute_Raw => lazy_KeyAttribute_Raw.Value;
	public static Image KeyAttribute => lazy_KeyAttribute.Value;
	public static Image KeyAttribute_Unscaled => lazy_KeyAttribute_Unscaled.Value;
	public static Image KeyAttribute_Half => lazy_KeyAttribute_Half.Value;
	public static Image KeyAttribute_OneAndAHalf => lazy_KeyAttribute_OneAndAHalf.Value;
	public static Image KeyAttribute_Double => lazy_KeyAttribute_Double.Value;
	/// <summary>
	/// KeyAttributeWithSize(IconSize.Larger) returns KeyAttribute_OneAndAHalf.
	/// </summary>
	public static Image KeyAttributeWithSize(IconSize iconSize)
	{
		switch (iconSize)
		{
			case IconSize.Half:
				return KeyAttribute_Half;
			case IconSize.Regular:
				return KeyAttribute;
			case IconSize.Smaller:
				return KeyAttribute_Unscaled;
			case IconSize.Larger:
				return KeyAttribute_OneAndAHalf;
			case IconSize.Double:
				return KeyAttribute_Double;
			default:
				throw new NotSupportedException($"KeyAttributeWithSize does not support size {iconSize}");
		}
	}
	public static Image KeyAttribute_DarkModeAware => lazy_KeyAttribute_DarkModeAware.Value;
	/// <summary>
	/// KeySolid family.
	/// </summary>
	public static Image KeySolid_Raw => lazy_KeySolid_Raw.Value;
	public static Image KeySolid => lazy_KeySolid.Value;
	public static Image KeySolid_Unscaled => lazy_KeySolid_Unscaled.Value;
	public static Image KeySolid_Half => lazy_KeySolid_Half.Value;
	public static Image KeySolid_OneAndAHalf => lazy_KeySolid_OneAndAHalf.Value;
	public static Image KeySolid_Double => lazy_KeySolid_Double.Value;
	/// <summary>
	/// KeySolidWithSize(IconSize.Smaller) returns KeySolid_Unscaled.
	/// </summary>
	public static Image KeySolidWithSize(IconSize iconSize)
	{
		switch (iconSize)
		{
			case IconSize.Half:
				return KeySolid_Half;
			case IconSize.Regular:
				return KeySolid;
			case IconSize.Smaller:
				return KeySolid_Unscaled;
			case IconSize.Larger:
				return KeySolid_OneAndAHalf;
			case IconSize.Double:
				return KeySolid_Double;
			default:
				throw new NotSupportedException($"KeySolidWithSize does not support size {iconSize}");
		}
	}
	public static Image KeySolid_DarkModeAware => lazy_KeySolid_DarkModeAware.Value;
	/// <summary>
	/// Label family.
	/// </summary>
	public static Image Label_Raw => lazy_Label_Raw.Value;
	public static Image Label => lazy_Label.Value;
	public static Image Label_Unscaled => lazy_Label_Unscaled.Value;
	public static Image Label_Half => lazy_Label_Half.Value;
	public static Image Label_OneAndAHalf => lazy_Label_OneAndAHalf.Value;
	public static Image Label_Double => lazy_Label_Double.Value;
	/// <summary>
	/// LabelWithSize(IconSize.Regular) returns Label; other unlisted values throw
	/// NotSupportedException.
	/// </summary>
	public static Image LabelWithSize(IconSize iconSize)
	{
		switch (iconSize)
		{
			case IconSize.Half:
				return Label_Half;
			case IconSize.Regular:
				return Label;
			case IconSize.Smaller:
				return Label_Unscaled;
			case IconSize.Larger:
				return Label_OneAndAHalf;
			case IconSize.Double:
				return Label_Double;
			default:
				throw new NotSupportedException($"LabelWithSize does not support size {iconSize}");
		}
	}
	public static Image Label_DarkModeAware => lazy_Label_DarkModeAware.Value;
	/// <summary>
	/// LayoutAddFooter family; each getter holds no state and returns the current Value of its
	/// field.
	/// </summary>
	public static Image LayoutAddFooter_Raw => lazy_LayoutAddFooter_Raw.Value;
	public static Image LayoutAddFooter => lazy_LayoutAddFooter.Value;
	public static Image LayoutAddFooter_Unscaled => lazy_LayoutAddFooter_Unscaled.Value;
	public static Image LayoutAddFooter_Half => lazy_LayoutAddFooter_Half.Value;
	public static Image LayoutAddFooter_OneAndAHalf => lazy_LayoutAddFooter_OneAndAHalf.Value;
	public static Image LayoutAddFooter_Double => lazy_LayoutAddFooter_Double.Value;
	/// <summary>
	/// LayoutAddFooterWithSize(IconSize.Half) returns LayoutAddFooter_Half.
	/// </summary>
	public static Image LayoutAddFooterWithSize(IconSize iconSize)
	{
		switch (iconSize)
		{
			case IconSize.Half:
				return LayoutAddFooter_Half;
			case IconSize.Regular:
				return LayoutAddFooter;
			case IconSize.Smaller:
				return LayoutAddFooter_Unscaled;
			case IconSize.Larger:
				return LayoutAddFooter_OneAndAHalf;
			case IconSize.Double:
				return LayoutAddFooter_Double;
			default:
				throw new NotSupportedException($"LayoutAddFooterWithSize does not support size {iconSize}");
		}
	}
	public static Image LayoutAddFooter_DarkModeAware => lazy_LayoutAddFooter_DarkModeAware.Value;
	/// <summary>
	/// LayoutAddHeader family.
	/// </summary>
	public static Image LayoutAddHeader_Raw => lazy_LayoutAddHeader_Raw.Value;
	public static Image LayoutAddHeader => lazy_LayoutAddHeader.Value;
	public static Image LayoutAddHeader_Unscaled => lazy_LayoutAddHeader_Unscaled.Value;
	public static Image LayoutAddHeader_Half => lazy_LayoutAddHeader_Half.Value;
	public static Image LayoutAddHeader_OneAndAHalf => lazy_LayoutAddHeader_OneAndAHalf.Value;
	public static Image LayoutAddHeader_Double => lazy_LayoutAddHeader_Double.Value;
	/// <summary>
	/// LayoutAddHeaderWithSize(IconSize.Double) returns LayoutAddHeader_Double.
	/// </summary>
	public static Image LayoutAddHeaderWithSize(IconSize iconSize)
	{
		switch (iconSize)
		{
			case IconSize.Half:
				return LayoutAddHeader_Half;
			case IconSize.Regular:
				return LayoutAddHeader;
			case IconSize.Smaller:
				return LayoutAddHeader_Unscaled;
			case IconSize.Larger:
				return LayoutAddHeader_OneAndAHalf;
			case IconSize.Double:
				return LayoutAddHeader_Double;
			default:
				throw new NotSupportedException($"LayoutAddHeaderWithSize does not support size {iconSize}");
		}
	}
	public static Image LayoutAddHeader_DarkModeAware => lazy_LayoutAddHeader_DarkModeAware.Value;
	/// <summary>
	/// LayoutAddLeftSidebar family.
	/// </summary>
	public static Image LayoutAddLeftSidebar_Raw => lazy_LayoutAddLeftSidebar_Raw.Value;
	public static Image LayoutAddLeftSidebar => lazy_LayoutAddLeftSidebar.Value;
	public static Image LayoutAddLeftSidebar_Unscaled => lazy_LayoutAddLeftSidebar_Unscaled.Value;
	public static Image LayoutAddLeftSidebar_Half => lazy_LayoutAddLeftSidebar_Half.Value;
	public static Image LayoutAddLeftSidebar_OneAndAHalf => lazy_LayoutAddLeftSidebar_OneAndAHalf.Value;
	public static Image LayoutAddLeftSidebar_Double => lazy_LayoutAddLeftSidebar_Double.Value;
	/// <summary>
	/// LayoutAddLeftSidebarWithSize(IconSize.Smaller) returns LayoutAddLeftSidebar_Unscaled.
	/// </summary>
	public static Image LayoutAddLeftSidebarWithSize(IconSize iconSize)
	{
		switch (iconSize)
		{
			case IconSize.Half:
				return LayoutAddLeftSidebar_Half;
			case IconSize.Regular:
				return LayoutAddLeftSidebar;
			case IconSize.Smaller:
				return LayoutAddLeftSidebar_Unscaled;
			case IconSize.Larger:
				return LayoutAddLeftSidebar_OneAndAHalf;
			case IconSize.Double:
				return LayoutAddLeftSidebar_Double;
			default:
				throw new NotSupportedException($"LayoutAddLeftSidebarWithSize does not support size {iconSize}");
		}
	}
	public static Image LayoutAddLeftSidebar_DarkModeAware => lazy_LayoutAddLeftSidebar_DarkModeAware.Value;
	/// <summary>
	/// LayoutAddRightSidebar family; these properties forward to their lazy_ fields like the
	/// others, and this file declares no size switch for this icon.
	/// </summary>
	public static Image LayoutAddRightSidebar_Raw => lazy_LayoutAddRightSidebar_Raw.Value;
	public static Image LayoutAddRightSidebar => lazy_LayoutAddRightSidebar.Value;
	public static Image LayoutAddRightSidebar_Unscaled => lazy_LayoutAddRightSidebar_Unscaled.Value;
	public static Image LayoutAddRightSidebar_Half => lazy_LayoutAddRightSidebar_Half.Value;
	public static Image LayoutAddRightSidebar_OneAndAHalf => lazy_LayoutAddRightSidebar_OneAndAHalf.Value;
	/// <summary>
	/// Double variant of LayoutAddRightSidebar, read directly from
	/// lazy_LayoutAddRightSidebar_Double.
	/// </summary>
	public static Image LayoutAddRightSidebar_Double => lazy_LayoutAddRightSidebar_Double.Value;
}

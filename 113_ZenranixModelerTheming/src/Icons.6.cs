using System;
using System.Drawing;

#region Resharper disable
// ReSharper disable PartialTypeWithSinglePart, RedundantNameQualifier
// ReSharper disable UnusedMember.Global
// ReSharper disable ArrangeRedundantParentheses
#endregion

namespace Zenranix.Modeler.Theming
{
  public partial class Icons
  {
    /// <summary>
    /// New Function icon 200x200
    /// </summary>
    public static System.Drawing.Image Function_Double { get { return lazy_Function_Double.Value; } }

    /// <summary>
    /// New Function icon 200x200
    /// </summary>
    public static System.Drawing.Image FunctionWithSize(IconSize iconSize)
    {
      // The selector only covers the five scaled sizes. It never returns the Raw or DarkModeAware
      // variants, so callers who need those must read the properties directly.
      switch (iconSize)
      {
        case IconSize.Half:
          return Function_Half;
        case IconSize.Full:
          // Full maps to the property with no suffix, not to Function_Raw, so Full and Raw can be
          // different images.
          return Function;
        case IconSize.Unscaled:
          return Function_Unscaled;
        case IconSize.OneAndAHalf:
          return Function_OneAndAHalf;
        case IconSize.Double:
          return Function_Double;
        default:
          // This branch catches every IconSize value without a case, including values cast from
          // integers that the enum does not define, so adding a member to IconSize makes every
          // selector here throw for it until a case is added.
          throw new System.NotSupportedException($"FunctionWithSize does not support size {iconSize}");
      }
    }

    /// <summary>
    /// New Function icon 200x200
    /// </summary>
    public static System.Drawing.Image Function_DarkModeAware { get { return lazy_Function_DarkModeAware.Value; } }

    /// <summary>
    /// Generate Report icon
    /// </summary>
    public static System.Drawing.Image GenerateReportButton_Raw { get { return lazy_GenerateReportButton_Raw.Value; } }

    /// <summary>
    /// Generate Report icon
    /// </summary>
    public static System.Drawing.Image GenerateReportButton { get { return lazy_GenerateReportButton.Value; } }

    /// <summary>
    /// Generate Report icon
    /// </summary>
    public static System.Drawing.Image GenerateReportButton_Unscaled { get { return lazy_GenerateReportButton_Unscaled.Value; } }

    /// <summary>
    /// Generate Report icon
    /// </summary>
    public static System.Drawing.Image GenerateReportButton_Half { get { return lazy_GenerateReportButton_Half.Value; } }

    /// <summary>
    /// Generate Report icon
    /// </summary>
    public static System.Drawing.Image GenerateReportButton_OneAndAHalf { get { return lazy_GenerateReportButton_OneAndAHalf.Value; } }

    /// <summary>
    /// Generate Report icon
    /// </summary>
    public static System.Drawing.Image GenerateReportButton_Double { get { return lazy_GenerateReportButton_Double.Value; } }

    /// <summary>
    /// Generate Report icon
    /// </summary>
    public static System.Drawing.Image GenerateReportButtonWithSize(IconSize iconSize)
    {
      // The case list matches FunctionWithSize. Keep the selectors in step, because callers can
      // switch between icons with the same IconSize.
      switch (iconSize)
      {
        case IconSize.Half:
          return GenerateReportButton_Half;
        case IconSize.Full:
          // Full returns GenerateReportButton, not GenerateReportButton_Raw.
          return GenerateReportButton;
        case IconSize.Unscaled:
          return GenerateReportButton_Unscaled;
        case IconSize.OneAndAHalf:
          return GenerateReportButton_OneAndAHalf;
        case IconSize.Double:
          return GenerateReportButton_Double;
        default:
          // The message names this selector, so a failure shows which icon was asked for at an
          // unknown size.
          throw new System.NotSupportedException($"GenerateReportButtonWithSize does not support size {iconSize}");
      }
    }

    /// <summary>
    /// Generate Report icon
    /// </summary>
    public static System.Drawing.Image GenerateReportButton_DarkModeAware { get { return lazy_GenerateReportButton_DarkModeAware.Value; } }

    /// <summary>
    /// Generate Token icon
    /// </summary>
    public static System.Drawing.Image GenerateToken_Raw { get { return lazy_GenerateToken_Raw.Value; } }

    /// <summary>
    /// Generate Token icon
    /// </summary>
    public static System.Drawing.Image GenerateToken { get { return lazy_GenerateToken.Value; } }

    /// <summary>
    /// Generate Token icon
    /// </summary>
    public static System.Drawing.Image GenerateToken_Unscaled { get { return lazy_GenerateToken_Unscaled.Value; } }

    /// <summary>
    /// Generate Token icon
    /// </summary>
    public static System.Drawing.Image GenerateToken_Half { get { return lazy_GenerateToken_Half.Value; } }

    /// <summary>
    /// Generate Token icon
    /// </summary>
    public static System.Drawing.Image GenerateToken_OneAndAHalf { get { return lazy_GenerateToken_OneAndAHalf.Value; } }

    /// <summary>
    /// Generate Token icon
    /// </summary>
    public static System.Drawing.Image GenerateToken_Double { get { return lazy_GenerateToken_Double.Value; } }

    /// <summary>
    /// Generate Token icon
    /// </summary>
    public static System.Drawing.Image GenerateTokenWithSize(IconSize iconSize)
    {
      // The selector has no lookup table. Each case reads the matching property, so the variant is
      // only fetched when that size is asked for.
      switch (iconSize)
      {
        case IconSize.Half:
          return GenerateToken_Half;
        case IconSize.Full:
          // Full returns the property with no suffix, not the Raw variant.
          return GenerateToken;
        case IconSize.Unscaled:
          return GenerateToken_Unscaled;
        case IconSize.OneAndAHalf:
          return GenerateToken_OneAndAHalf;
        case IconSize.Double:
          return GenerateToken_Double;
        default:
          // Unknown sizes throw here rather than falling back to another size.
          throw new System.NotSupportedException($"GenerateTokenWithSize does not support size {iconSize}");
      }
    }

    /// <summary>
    /// Generate Token icon
    /// </summary>
    public static System.Drawing.Image GenerateToken_DarkModeAware { get { return lazy_GenerateToken_DarkModeAware.Value; } }

    /// <summary>
    /// Generic object fallback 16x16 icon
    /// </summary>
    public static System.Drawing.Image GenericFallback_Raw { get { return lazy_GenericFallback_Raw.Value; } }

    /// <summary>
    /// Generic object fallback 16x16 icon
    /// </summary>
    public static System.Drawing.Image GenericFallback { get { return lazy_GenericFallback.Value; } }

    /// <summary>
    /// Generic object fallback 16x16 icon
    /// </summary>
    public static System.Drawing.Image GenericFallback_Unscaled { get { return lazy_GenericFallback_Unscaled.Value; } }

    /// <summary>
    /// Generic object fallback 16x16 icon
    /// </summary>
    public static System.Drawing.Image GenericFallback_Half { get { return lazy_GenericFallback_Half.Value; } }

    /// <summary>
    /// Generic object fallback 16x16 icon
    /// </summary>
    public static System.Drawing.Image GenericFallback_OneAndAHalf { get { return lazy_GenericFallback_OneAndAHalf.Value; } }

    /// <summary>
    /// Generic object fallback 16x16 icon
    /// </summary>
    public static System.Drawing.Image GenericFallback_Double { get { return lazy_GenericFallback_Double.Value; } }

    /// <summary>
    /// Generic object fallback 16x16 icon
    /// </summary>
    public static System.Drawing.Image GenericFallbackWithSize(IconSize iconSize)
    {
      // Only the five scaled sizes are handled. The Raw and DarkModeAware variants are reached
      // only through their properties.
      switch (iconSize)
      {
        case IconSize.Half:
          return GenericFallback_Half;
        case IconSize.Full:
          // Full maps to GenericFallback itself.
          return GenericFallback;
        case IconSize.Unscaled:
          return GenericFallback_Unscaled;
        case IconSize.OneAndAHalf:
          return GenericFallback_OneAndAHalf;
        case IconSize.Double:
          return GenericFallback_Double;
        default:
          // This throws instead of returning null, so callers never receive a null image from this
          // method.
          throw new System.NotSupportedException($"GenericFallbackWithSize does not support size {iconSize}");
      }
    }

    /// <summary>
    /// Generic object fallback 16x16 icon
    /// </summary>
    public static System.Drawing.Image GenericFallback_DarkModeAware { get { return lazy_GenericFallback_DarkModeAware.Value; } }

    /// <summary>
    /// Generic object 16x16
    /// </summary>
    public static System.Drawing.Image GenericObject_Raw { get { return lazy_GenericObject_Raw.Value; } }

    /// <summary>
    /// Generic object 16x16
    /// </summary>
    public static System.Drawing.Image GenericObject { get { return lazy_GenericObject.Value; } }

    /// <summary>
    /// Generic object 16x16
    /// </summary>
    public static System.Drawing.Image GenericObject_Unscaled { get { return lazy_GenericObject_Unscaled.Value; } }

    /// <summary>
    /// Generic object 16x16
    /// </summary>
    public static System.Drawing.Image GenericObject_Half { get { return lazy_GenericObject_Half.Value; } }

    /// <summary>
    /// Generic object 16x16
    /// </summary>
    public static System.Drawing.Image GenericObject_OneAndAHalf { get { return lazy_GenericObject_OneAndAHalf.Value; } }

    /// <summary>
    /// Generic object 16x16
    /// </summary>
    public static System.Drawing.Image GenericObject_Double { get { return lazy_GenericObject_Double.Value; } }

    /// <summary>
    /// Generic object 16x16
    /// </summary>
    public static System.Drawing.Image GenericObjectWithSize(IconSize iconSize)
    {
      // The case list matches the other selectors in this class.
      switch (iconSize)
      {
        case IconSize.Half:
          return GenericObject_Half;
        case IconSize.Full:
          // Full returns the property with no suffix.
          return GenericObject;
        case IconSize.Unscaled:
          return GenericObject_Unscaled;
        case IconSize.OneAndAHalf:
          return GenericObject_OneAndAHalf;
        case IconSize.Double:
          return GenericObject_Double;
        default:
          // Any size outside the five cases throws NotSupportedException.
          throw new System.NotSupportedException($"GenericObjectWithSize does not support size {iconSize}");
      }
    }

    /// <summary>
    /// Generic object 16x16
    /// </summary>
    public static System.Drawing.Image GenericObject_DarkModeAware { get { return lazy_GenericObject_DarkModeAware.Value; } }

    /// <summary>
    /// GenericObjectList 16x16
    /// </summary>
    public static System.Drawing.Image GenericObjectList_Raw { get { return lazy_GenericObjectList_Raw.Value; } }

    /// <summary>
    /// GenericObjectList 16x16
    /// </summary>
    public static System.Drawing.Image GenericObjectList { get { return lazy_GenericObjectList.Value; } }

    /// <summary>
    /// GenericObjectList 16x16
    /// </summary>
    public static System.Drawing.Image GenericObjectList_Unscaled { get { return lazy_GenericObjectList_Unscaled.Value; } }

    /// <summary>
    /// GenericObjectList 16x16
    /// </summary>
    public static System.Drawing.Image GenericObjectList_Half { get { return lazy_GenericObjectList_Half.Value; } }

    /// <summary>
    /// GenericObjectList 16x16
    /// </summary>
    public static System.Drawing.Image GenericObjectList_OneAndAHalf { get { return lazy_GenericObjectList_OneAndAHalf.Value; } }

    /// <summary>
    /// GenericObjectList 16x16
    /// </summary>
    public static System.Drawing.Image GenericObjectList_Double { get { return lazy_GenericObjectList_Double.Value; } }

    /// <summary>
    /// GenericObjectList 16x16
    /// </summary>
    public static System.Drawing.Image GenericObjectListWithSize(IconSize iconSize)
    {
      // The cases map one to one onto the suffixed properties, with Full mapped to the name that
      // has no suffix.
      switch (iconSize)
      {
        case IconSize.Half:
          return GenericObjectList_Half;
        case IconSize.Full:
          return GenericObjectList;
        case IconSize.Unscaled:
          return GenericObjectList_Unscaled;
        case IconSize.OneAndAHalf:
          return GenericObjectList_OneAndAHalf;
        case IconSize.Double:
          return GenericObjectList_Double;
        default:
          // Unknown sizes throw and are never mapped to a nearby size.
          throw new System.NotSupportedException($"GenericObjectListWithSize does not support size {iconSize}");
      }
    }

    /// <summary>
    /// GenericObjectList 16x16
    /// </summary>
    public static System.Drawing.Image GenericObjectList_DarkModeAware { get { return lazy_GenericObjectList_DarkModeAware.Value; } }

    /// <summary>
    /// GreenLight icon
    /// </summary>
    public static System.Drawing.Image GreenLight_Raw { get { return lazy_GreenLight_Raw.Value; } }

    /// <summary>
    /// GreenLight icon
    /// </summary>
    public static System.Drawing.Image GreenLight { get { return lazy_GreenLight.Value; } }

    /// <summary>
    /// GreenLight icon
    /// </summary>
    public static System.Drawing.Image GreenLight_Unscaled { get { return lazy_GreenLight_Unscaled.Value; } }

    /// <summary>
    /// GreenLight icon
    /// </summary>
    public static System.Drawing.Image GreenLight_Half { get { return lazy_GreenLight_Half.Value; } }

    /// <summary>
    /// GreenLight icon
    /// </summary>
    public static System.Drawing.Image GreenLight_OneAndAHalf { get { return lazy_GreenLight_OneAndAHalf.Value; } }

    /// <summary>
    /// GreenLight icon
    /// </summary>
    public static System.Drawing.Image GreenLight_Double { get { return lazy_GreenLight_Double.Value; } }

    /// <summary>
    /// GreenLight icon
    /// </summary>
    public static System.Drawing.Image GreenLightWithSize(IconSize iconSize)
    {
      // Each branch returns the property value as it is, with no extra scaling done here.
      switch (iconSize)
      {
        case IconSize.Half:
          return GreenLight_Half;
        case IconSize.Full:
          return GreenLight;
        case IconSize.Unscaled:
          return GreenLight_Unscaled;
        case IconSize.OneAndAHalf:
          return GreenLight_OneAndAHalf;
        case IconSize.Double:
          return GreenLight_Double;
        default:
          // Any other IconSize value throws.
          throw new System.NotSupportedException($"GreenLightWithSize does not support size {iconSize}");
      }
    }

    /// <summary>
    /// GreenLight icon
    /// </summary>
    public static System.Drawing.Image GreenLight_DarkModeAware { get { return lazy_GreenLight_DarkModeAware.Value; } }

    /// <summary>
    /// Group box icon
    /// </summary>
    public static System.Drawing.Image GroupBox_Raw { get { return lazy_GroupBox_Raw.Value; } }

    /// <summary>
    /// Group box icon
    /// </summary>
    public static System.Drawing.Image GroupBox { get { return lazy_GroupBox.Value; } }

    /// <summary>
    /// Group box icon
    /// </summary>
    public static System.Drawing.Image GroupBox_Unscaled { get { return lazy_GroupBox_Unscaled.Value; } }

    /// <summary>
    /// Group box icon
    /// </summary>
    public static System.Drawing.Image GroupBox_Half { get { return lazy_GroupBox_Half.Value; } }

    /// <summary>
    /// Group box icon
    /// </summary>
    public static System.Drawing.Image GroupBox_OneAndAHalf { get { return lazy_GroupBox_OneAndAHalf.Value; } }

    /// <summary>
    /// Group box icon
    /// </summary>
    public static System.Drawing.Image GroupBox_Double { get { return lazy_GroupBox_Double.Value; } }

    /// <summary>
    /// Group box icon
    /// </summary>
    public static System.Drawing.Image GroupBoxWithSize(IconSize iconSize)
    {
      // The selector covers the same five sizes as every other WithSize method here.
      switch (iconSize)
      {
        case IconSize.Half:
          return GroupBox_Half;
        case IconSize.Full:
          return GroupBox;
        case IconSize.Unscaled:
          return GroupBox_Unscaled;
        case IconSize.OneAndAHalf:
          return GroupBox_OneAndAHalf;
        case IconSize.Double:
          return GroupBox_Double;
        default:
          // Unknown sizes throw NotSupportedException.
          throw new System.NotSupportedException($"GroupBoxWithSize does not support size {iconSize}");
      }
    }

    /// <summary>
    /// Group box icon
    /// </summary>
    public static System.Drawing.Image GroupBox_DarkModeAware { get { return lazy_GroupBox_DarkModeAware.Value; } }

    /// <summary>
    /// Hammer icon
    /// </summary>
    public static System.Drawing.Image Hammer_Raw { get { return lazy_Hammer_Raw.Value; } }

    /// <summary>
    /// Hammer icon
    /// </summary>
    public static System.Drawing.Image Hammer { get { return lazy_Hammer.Value; } }

    /// <summary>
    /// Hammer icon
    /// </summary>
    public static System.Drawing.Image Hammer_Unscaled { get { return lazy_Hammer_Unscaled.Value; } }

    /// <summary>
    /// Hammer icon
    /// </summary>
    public static System.Drawing.Image Hammer_Half { get { return lazy_Hammer_Half.Value; } }

    /// <summary>
    /// Hammer icon
    /// </summary>
    public static System.Drawing.Image Hammer_OneAndAHalf { get { return lazy_Hammer_OneAndAHalf.Value; } }

    /// <summary>
    /// Hammer icon
    /// </summary>
    public static System.Drawing.Image Hammer_Double { get { return lazy_Hammer_Double.Value; } }

    /// <summary>
    /// Hammer icon
    /// </summary>
    public static System.Drawing.Image HammerWithSize(IconSize iconSize)
    {
      // Raw and DarkModeAware are not reachable through this selector.
      switch (iconSize)
      {
        case IconSize.Half:
          return Hammer_Half;
        case IconSize.Full:
          return Hammer;
        case IconSize.Unscaled:
          return Hammer_Unscaled;
        case IconSize.OneAndAHalf:
          return Hammer_OneAndAHalf;
        case IconSize.Double:
          return Hammer_Double;
        default:
          // Any other IconSize value throws.
          throw new System.NotSupportedException($"HammerWithSize does not support size {iconSize}");
      }
    }

    /// <summary>
    /// Hammer icon
    /// </summary>
    public static System.Drawing.Image Hammer_DarkModeAware { get { return lazy_Hammer_DarkModeAware.Value; } }

    /// <summary>
    /// Header icon
    /// </summary>
    public static System.Drawing.Image Header_Raw { get { return lazy_Header_Raw.Value; } }

    /// <summary>
    /// Header icon
    /// </summary>
    public static System.Drawing.Image Header { get { return lazy_Header.Value; } }

    /// <summary>
    /// Header icon
    /// </summary>
    public static System.Drawing.Image Header_Unscaled { get { return lazy_Header_Unscaled.Value; } }

    /// <summary>
    /// Header icon
    /// </summary>
    public static System.Drawing.Image Header_Half { get { return lazy_Header_Half.Value; } }

    /// <summary>
    /// Header icon
    /// </summary>
    public static System.Drawing.Image Header_OneAndAHalf { get { return lazy_Header_OneAndAHalf.Value; } }

    /// <summary>
    /// Header icon
    /// </summary>
    public static System.Drawing.Image Header_Double { get { return lazy_Header_Double.Value; } }

    /// <summary>
    /// Header icon
    /// </summary>
    public static System.Drawing.Image HeaderWithSize(IconSize iconSize)
    {
      // Full maps to the Header property, which has no suffix.
      switch (iconSize)
      {
        case IconSize.Half:
          return Header_Half;
        case IconSize.Full:
          return Header;
        case IconSize.Unscaled:
          return Header_Unscaled;
        case IconSize.OneAndAHalf:
          return Header_OneAndAHalf;
        case IconSize.Double:
          return Header_Double;
        default:
          // Unknown sizes throw.
          throw new System.NotSupportedException($"HeaderWithSize does not support size {iconSize}");
      }
    }

    /// <summary>
    /// Header icon
    /// </summary>
    public static System.Drawing.Image Header_DarkModeAware { get { return lazy_Header_DarkModeAware.Value; } }

    /// <summary>
    /// Help - 32
    /// </summary>
    public static System.Drawing.Image Help_32_Raw { get { return lazy_Help_32_Raw.Value; } }

    /// <summary>
    /// Help - 32
    /// </summary>
    public static System.Drawing.Image Help_32 { get { return lazy_Help_32.Value; } }

    /// <summary>
    /// Help - 32
    /// </summary>
    public static System.Drawing.Image Help_32_Unscaled { get { return lazy_Help_32_Unscaled.Value; } }

    /// <summary>
    /// Help - 32
    /// </summary>
    public static System.Drawing.Image Help_32_Half { get { return lazy_Help_32_Half.Value; } }

    /// <summary>
    /// Help - 32
    /// </summary>
    public static System.Drawing.Image Help_32_OneAndAHalf { get { return lazy_Help_32_OneAndAHalf.Value; } }

    /// <summary>
    /// Help - 32
    /// </summary>
    public static System.Drawing.Image Help_32_Double { get { return lazy_Help_32_Double.Value; } }

    /// <summary>
    /// Help - 32
    /// </summary>
    public static System.Drawing.Image Help_32WithSize(IconSize iconSize)
    {
      // The size suffix follows the 32 in the name, so Full maps to Help_32 itself and Half maps
      // to Help_32_Half.
      switch (iconSize)
      {
        case IconSize.Half:
          return Help_32_Half;
        case IconSize.Full:
          // Help_32 and Help are separate icons, and each has its own size selector.
          return Help_32;
        case IconSize.Unscaled:
          return Help_32_Unscaled;
        case IconSize.OneAndAHalf:
          return Help_32_OneAndAHalf;
        case IconSize.Double:
          return Help_32_Double;
        default:
          throw new System.NotSupportedException($"Help_32WithSize does not support size {iconSize}");
      }
    }

    /// <summary>
    /// Help - 32
    /// </summary>
    public static System.Drawing.Image Help_32_DarkModeAware { get { return lazy_Help_32_DarkModeAware.Value; } }

    /// <summary>
    /// Help icon
    /// </summary>
    public static System.Drawing.Image Help_Raw { get { return lazy_Help_Raw.Value; } }

    /// <summary>
    /// Help icon
    /// </summary>
    public static System.Drawing.Image Help { get { return lazy_Help.Value; } }

    /// <summary>
    /// Help icon
    /// </summary>
    public static System.Drawing.Image Help_Unscaled { get { return lazy_Help_Unscaled.Value; } }

    /// <summary>
    /// Help icon
    /// </summary>
    public static System.Drawing.Image Help_Half { get { return lazy_Help_Half.Value; } }

    /// <summary>
    /// Help icon
    /// </summary>
    public static System.Drawing.Image Help_OneAndAHalf { get { return lazy_Help_OneAndAHalf.Value; } }

    /// <summary>
    /// Help icon
    /// </summary>
    public static System.Drawing.Image Help_Double { get { return lazy_Help_Double.Value; } }

    /// <summary>
    /// Help icon
    /// </summary>
    public static System.Drawing.Image HelpWithSize(IconSize iconSize)
    {
      // The cases map onto the Help properties, not the Help_32 family.
      switch (iconSize)
      {
        case IconSize.Half:
          return Help_Half;
        case IconSize.Full:
          return Help;
        case IconSize.Unscaled:
          return Help_Unscaled;
        case IconSize.OneAndAHalf:
          return Help_OneAndAHalf;
        case IconSize.Double:
          return Help_Double;
        default:
          // Any other IconSize value throws.
          throw new System.NotSupportedException($"HelpWithSize does not support size {iconSize}");
      }
    }

    /// <summary>
    /// Help icon
    /// </summary>
    public static System.Drawing.Image Help_DarkModeAware { get { return lazy_Help_DarkModeAware.Value; } }

    /// <summary>
    /// History icon
    /// </summary>
    public static System.Drawing.Image History_Raw { get { return lazy_History_Raw.Value; } }

    /// <summary>
    /// History icon
    /// </summary>
    public static System.Drawing.Image History { get { return lazy_History.Value; } }

    /// <summary>
    /// History icon
    /// </summary>
    public static System.Drawing.Image History_Unscaled { get { return lazy_History_Unscaled.Value; } }

    /// <summary>
    /// History icon
    /// </summary>
    public static System.Drawing.Image History_Half { get { return lazy_History_Half.Value; } }

    /// <summary>
    /// History icon
    /// </summary>
    public static System.Drawing.Image History_OneAndAHalf { get { return lazy_History_OneAndAHalf.Value; } }

    /// <summary>
    /// History icon
    /// </summary>
    public static System.Drawing.Image History_Double { get { return lazy_History_Double.Value; } }

    /// <summary>
    /// History icon
    /// </summary>
    public static System.Drawing.Image HistoryWithSize(IconSize iconSize)
    {
      // The five cases match the other selectors in this class.
      switch (iconSize)
      {
        case IconSize.Half:
          return History_Half;
        case IconSize.Full:
          return History;
        case IconSize.Unscaled:
          return History_Unscaled;
        case IconSize.OneAndAHalf:
          return History_OneAndAHalf;
        case IconSize.Double:
          return History_Double;
        default:
          // Unknown sizes throw NotSupportedException.
          throw new System.NotSupportedException($"HistoryWithSize does not support size {iconSize}");
      }
    }

    /// <summary>
    /// History icon
    /// </summary>
    public static System.Drawing.Image History_DarkModeAware { get { return lazy_History_DarkModeAware.Value; } }

    /// <summary>
    /// HybridMobile icon
    /// </summary>
    public static System.Drawing.Image HybridMobile_Raw { get { return lazy_HybridMobile_Raw.Value; } }

    /// <summary>
    /// HybridMobile icon
    /// </summary>
    public static System.Drawing.Image HybridMobile { get { return lazy_HybridMobile.Value; } }

    /// <summary>
    /// HybridMobile icon
    /// </summary>
    public static System.Drawing.Image HybridMobile_Unscaled { get { return lazy_HybridMobile_Unscaled.Value; } }

    /// <summary>
    /// HybridMobile icon
    /// </summary>
    public static System.Drawing.Image HybridMobile_Half { get { return lazy_HybridMobile_Half.Value; } }

    /// <summary>
    /// HybridMobile icon
    /// </summary>
    public static System.Drawing.Image HybridMobile_OneAndAHalf { get { return lazy_HybridMobile_OneAndAHalf.Value; } }

    /// <summary>
    /// HybridMobile icon
    /// </summary>
    public static System.Drawing.Image HybridMobile_Double { get { return lazy_HybridMobile_Double.Value; } }

    /// <summary>
    /// HybridMobile icon
    /// </summary>
    public static System.Drawing.Image HybridMobileWithSize(IconSize iconSize)
    {
      // Full maps to HybridMobile, which has no suffix.
      switch (iconSize)
      {
        case IconSize.Half:
          return HybridMobile_Half;
        case IconSize.Full:
          return HybridMobile;
        case IconSize.Unscaled:
          return HybridMobile_Unscaled;
        case IconSize.OneAndAHalf:
          return HybridMobile_OneAndAHalf;
        case IconSize.Double:
          return HybridMobile_Double;
        default:
          // Any other IconSize value throws.
          throw new System.NotSupportedException($"HybridMobileWithSize does not support size {iconSize}");
      }
    }

    /// <summary>
    /// HybridMobile icon
    /// </summary>
    public static System.Drawing.Image HybridMobile_DarkModeAware { get { return lazy_HybridMobile_DarkModeAware.Value; } }

    /// <summary>
    /// HybridPhone icon
    /// </summary>
    public static System.Drawing.Image HybridPhone_Raw { get { return lazy_HybridPhone_Raw.Value; } }

    /// <summary>
    /// HybridPhone icon
    /// </summary>
    public static System.Drawing.Image HybridPhone { get { return lazy_HybridPhone.Value; } }

    /// <summary>
    /// HybridPhone icon
    /// </summary>
    public static System.Drawing.Image HybridPhone_Unscaled { get { return lazy_HybridPhone_Unscaled.Value; } }

    /// <summary>
    /// HybridPhone icon
    /// </summary>
    public static System.Drawing.Image HybridPhone_Half { get { return lazy_HybridPhone_Half.Value; } }

    /// <summary>
    /// HybridPhone icon
    /// </summary>
    public static System.Drawing.Image HybridPhone_OneAndAHalf { get { return lazy_HybridPhone_OneAndAHalf.Value; } }

    /// <summary>
    /// HybridPhone icon
    /// </summary>
    public static System.Drawing.Image HybridPhone_Double { get { return lazy_HybridPhone_Double.Value; } }

    /// <summary>
    /// HybridPhone icon
    /// </summary>
    public static System.Drawing.Image HybridPhoneWithSize(IconSize iconSize)
    {
      // HybridPhone and HybridMobile each have their own selector, and neither falls back to the
      // other.
      switch (iconSize)
      {
        case IconSize.Half:
          return HybridPhone_Half;
        case IconSize.Full:
          return HybridPhone;
        case IconSize.Unscaled:
          return HybridPhone_Unscaled;
        case IconSize.OneAndAHalf:
          return HybridPhone_OneAndAHalf;
        case IconSize.Double:
          return HybridPhone_Double;
        default:
          // Unknown sizes throw.
          throw new System.NotSupportedException($"HybridPhoneWithSize does not support size {iconSize}");
      }
    }

    /// <summary>
    /// HybridPhone icon
    /// </summary>
    public static System.Drawing.Image HybridPhone_DarkModeAware { get { return lazy_HybridPhone_DarkModeAware.Value; } }

    /// <summary>
    /// Icon collection 16x16 icon
    /// </summary>
    public static System.Drawing.Image IconCollection_Raw { get { return lazy_IconCollection_Raw.Value; } }

    /// <summary>
    /// Icon collection 16x16 icon
    /// </summary>
    public static System.Drawing.Image IconCollection { get { return lazy_IconCollection.Value; } }

    /// <summary>
    /// Icon collection 16x16 icon
    /// </summary>
    public static System.Drawing.Image IconCollection_Unscaled { get { return lazy_IconCollection_Unscaled.Value; } }

    /// <summary>
    /// Icon collection 16x16 icon
    /// </summary>
    public static System.Drawing.Image IconCollection_Half { get { return lazy_IconCollection_Half.Value; } }

    /// <summary>
    /// Icon collection 16x16 icon
    /// </summary>
    public static System.Drawing.Image IconCollection_OneAndAHalf { get { return lazy_IconCollection_OneAndAHalf.Value; } }

    /// <summary>
    /// Icon collection 16x16 icon
    /// </summary>
    public static System.Drawing.Image IconCollection_Double { get { return lazy_IconCollection_Double.Value; } }

    /// <summary>
    /// Icon collection 16x16 icon
    /// </summary>
    public static System.Drawing.Image IconCollectionWithSize(IconSize iconSize)
    {
      // The case list matches the other selectors in this class.
      switch (iconSize)
      {
        case IconSize.Half:
          return IconCollection_Half;
        case IconSize.Full:
          return IconCollection;
        case IconSize.Unscaled:
          return IconCollection_Unscaled;
        case IconSize.OneAndAHalf:
          return IconCollection_OneAndAHalf;
        case IconSize.Double:
          return IconCollection_Double;
        default:
          // Any other IconSize value throws.
          throw new System.NotSupportedException($"IconCollectionWithSize does not support size {iconSize}");
      }
    }

    /// <summary>
    /// Icon collection 16x16 icon
    /// </summary>
    public static System.Drawing.Image IconCollection_DarkModeAware { get { return lazy_IconCollection_DarkModeAware.Value; } }

    /// <summary>
    /// Image icon
    /// </summary>
    public static System.Drawing.Image Image_Raw { get { return lazy_Image_Raw.Value; } }

    /// <summary>
    /// Image icon
    /// </summary>
    public static System.Drawing.Image Image { get { return lazy_Image.Value; } }

    /// <summary>
    /// Image icon
    /// </summary>
    public static System.Drawing.Image Image_Unscaled { get { return lazy_Image_Unscaled.Value; } }

    /// <summary>
    /// Image icon
    /// </summary>
    public static System.Drawing.Image Image_Half { get { return lazy_Image_Half.Value; } }

    /// <summary>
    /// Image icon
    /// </summary>
    public static System.Drawing.Image Image_OneAndAHalf { get { return lazy_Image_OneAndAHalf.Value; } }

    /// <summary>
    /// Image icon
    /// </summary>
    public static System.Drawing.Image Image_Double { get { return lazy_Image_Double.Value; } }

    /// <summary>
    /// Image icon
    /// </summary>
    public static System.Drawing.Image ImageWithSize(IconSize iconSize)
    {
      // Inside this class the name Image refers to the icon property below, not the System.Drawing
      // type, so return types here are written as System.Drawing.Image in full.
      switch (iconSize)
      {
        case IconSize.Half:
          return Image_Half;
        case IconSize.Full:
          // This returns the Image icon property, not a new System.Drawing.Image, so a caller gets
          // the same object that the Image property returns.
          return Image;
        case IconSize.Unscaled:
          return Image_Unscaled;
        case IconSize.OneAndAHalf:
          return Image_OneAndAHalf;
        case IconSize.Double:
          return Image_Double;
        default:
          throw new System.NotSupportedException($"ImageWithSize does not support size {iconSize}");
      }
    }

    /// <summary>
    /// Image icon
    /// </summary>
    public static System.Drawing.Image Image_DarkModeAware { get { return lazy_Image_DarkModeAware.Value; } }

    /// <summary>
    /// Image_Add icon
    /// </summary>
    public static System.Drawing.Image ImageAdd_Raw { get { return lazy_ImageAdd_Raw.Value; } }

    /// <summary>
    /// Image_Add icon
    /// </summary>
    public static System.Drawing.Image ImageAdd { get { return lazy_ImageAdd.Value; } }

    /// <summary>
    /// Image_Add icon
    /// </summary>
    public static System.Drawing.Image ImageAdd_Unscaled { get { return lazy_ImageAdd_Unscaled.Value; } }

    /// <summary>
    /// Image_Add icon
    /// </summary>
    public static System.Drawing.Image ImageAdd_Half { get { return lazy_ImageAdd_Half.Value; } }

    /// <summary>
    /// Image_Add icon
    /// </summary>
    public static System.Drawing.Image ImageAdd_OneAndAHalf { get { return lazy_ImageAdd_OneAndAHalf.Value; } }

    /// <summary>
    /// Image_Add icon
    /// </summary>
    public static System.Drawing.Image ImageAdd_Double { get { return lazy_ImageAdd_Double.Value; } }

    /// <summary>
    /// Image_Add icon
    /// </summary>
    public static System.Drawing.Image ImageAddWithSize(IconSize iconSize)
    {
      // Full maps to ImageAdd, which has no suffix.
      switch (iconSize)
      {
        case IconSize.Half:
          return ImageAdd_Half;
        case IconSize.Full:
          return ImageAdd;
        case IconSize.Unscaled:
          return ImageAdd_Unscaled;
        case IconSize.OneAndAHalf:
          return ImageAdd_OneAndAHalf;
        case IconSize.Double:
          return ImageAdd_Double;
        default:
          // Unknown sizes throw.
          throw new System.NotSupportedException($"ImageAddWithSize does not support size {iconSize}");
      }
    }

    /// <summary>
    /// Image_Add icon
    /// </summary>
    public static System.Drawing.Image ImageAdd_DarkModeAware { get { return lazy_ImageAdd_DarkModeAware.Value; } }

    /// <summary>
    /// ImageCollection 16x16 icon
    /// </summary>
    public static System.Drawing.Image ImageCollection_Raw { get { return lazy_ImageCollection_Raw.Value; } }

    /// <summary>
    /// ImageCollection 16x16 icon
    /// </summary>
    public static System.Drawing.Image ImageCollection { get { return lazy_ImageCollection.Value; } }

    /// <summary>
    /// ImageCollection 16x16 icon
    /// </summary>
    public static System.Drawing.Image ImageCollection_Unscaled { get { return lazy_ImageCollection_Unscaled.Value; } }

    /// <summary>
    /// ImageCollection 16x16 icon
    /// </summary>
    public static System.Drawing.Image ImageCollection_Half { get { return lazy_ImageCollection_Half.Value; } }

    /// <summary>
    /// ImageCollection 16x16 icon
    /// </summary>
    public static System.Drawing.Image ImageCollection_OneAndAHalf { get { return lazy_ImageCollection_OneAndAHalf.Value; } }

    /// <summary>
    /// ImageCollection 16x16 icon
    /// </summary>
    public static System.Drawing.Image ImageCollection_Double { get { return lazy_ImageCollection_Double.Value; } }

    /// <summary>
    /// ImageCollection 16x16 icon
    /// </summary>
    public static System.Drawing.Image ImageCollectionWithSize(IconSize iconSize)
    {
      // Full maps to ImageCollection, which has no suffix.
      switch (iconSize)
      {
        case IconSize.Half:
          return ImageCollection_Half;
        case IconSize.Full:
          return ImageCollection;
        case IconSize.Unscaled:
          return ImageCollection_Unscaled;
        case IconSize.OneAndAHalf:
          return ImageCollection_OneAndAHalf;
        case IconSize.Double:
          return ImageCollection_Double;
        default:
          // Any other IconSize value throws.
          throw new System.NotSupportedException($"ImageCollectionWithSize does not support size {iconSize}");
      }
    }

    /// <summary>
    /// ImageCollection 16x16 icon
    /// </summary>
    public static System.Drawing.Image ImageCollection_DarkModeAware { get { return lazy_ImageCollection_DarkModeAware.Value; } }

    /// <summary>
    /// ImageDelete icon
    /// </summary>
    public static System.Drawing.Image ImageDelete_Raw { get { return lazy_ImageDelete_Raw.Value; } }

    /// <summary>
    /// ImageDelete icon
    /// </summary>
    public static System.Drawing.Image ImageDelete { get { return lazy_ImageDelete.Value; } }

    /// <summary>
    /// ImageDelete icon
    /// </summary>
    public static System.Drawing.Image ImageDelete_Unscaled { get { return lazy_ImageDelete_Unscaled.Value; } }

    /// <summary>
    /// ImageDelete icon
    /// </summary>
    public static System.Drawing.Image ImageDelete_Half { get { return lazy_ImageDelete_Half.Value; } }

    /// <summary>
    /// ImageDelete icon
    /// </summary>
    public static System.Drawing.Image ImageDelete_OneAndAHalf { get { return lazy_ImageDelete_OneAndAHalf.Value; } }

    /// <summary>
    /// ImageDelete icon
    /// </summary>
    public static System.Drawing.Image ImageDelete_Double { get { return lazy_ImageDelete_Double.Value; } }

    /// <summary>
    /// ImageDelete icon
    /// </summary>
    public static System.Drawing.Image ImageDeleteWithSize(IconSize iconSize)
    {
      // The five cases match the other selectors in this class.
      switch (iconSize)
      {
        case IconSize.Half:
          return ImageDelete_Half;
        case IconSize.Full:
          return ImageDelete;
        case IconSize.Unscaled:
          return ImageDelete_Unscaled;
        case IconSize.OneAndAHalf:
          return ImageDelete_OneAndAHalf;
        case IconSize.Double:
          return ImageDelete_Double;
        default:
          // Unknown sizes throw NotSupportedException.
          throw new System.NotSupportedException($"ImageDeleteWithSize does not support size {iconSize}");
      }
    }

    /// <summary>
    /// ImageDelete icon
    /// </summary>
    public static System.Drawing.Image ImageDelete_DarkModeAware { get { return lazy_ImageDelete_DarkModeAware.Value; } }

    /// <summary>
    /// Images icon
    /// </summary>
    public static System.Drawing.Image Images_Raw { get { return lazy_Images_Raw.Value; } }

    /// <summary>
    /// Images icon
    /// </summary>
    public static System.Drawing.Image Images { get { return lazy_Images.Value; } }

    /// <summary>
    /// Images icon
    /// </summary>
    public static System.Drawing.Image Images_Unscaled { get { return lazy_Images_Unscaled.Value; } }

    /// <summary>
    /// Images icon
    /// </summary>
    public static System.Drawing.Image Images_Half { get { return lazy_Images_Half.Value; } }

    /// <summary>
    /// Images icon
    /// </summary>
    public static System.Drawing.Image Images_OneAndAHalf { get { return lazy_Images_OneAndAHalf.Value; } }

    /// <summary>
    /// Images icon
    /// </summary>
    public static System.Drawing.Image Images_Double { get { return lazy_Images_Double.Value; } }

    /// <summary>
    /// Images icon
    /// </summary>
    public static System.Drawing.Image ImagesWithSize(IconSize iconSize)
    {
      // Images is a separate icon from Image and has its own selector.
      switch (iconSize)
      {
        case IconSize.Half:
          return Images_Half;
        case IconSize.Full:
          return Images;
        case IconSize.Unscaled:
          return Images_Unscaled;
        case IconSize.OneAndAHalf:
          return Images_OneAndAHalf;
        case IconSize.Double:
          return Images_Double;
        default:
          // Any other IconSize value throws.
          throw new System.NotSupportedException($"ImagesWithSize does not support size {iconSize}");
      }
    }

    /// <summary>
    /// Images icon
    /// </summary>
    public static System.Drawing.Image Images_DarkModeAware { get { return lazy_Images_DarkModeAware.Value; } }

    /// <summary>
    /// ImageUploader 16x16 icon
    /// </summary>
    public static System.Drawing.Image ImageUploader_Raw { get { return lazy_ImageUploader_Raw.Value; } }

    /// <summary>
    /// ImageUploader 16x16 icon
    /// </summary>
    public static System.Drawing.Image ImageUploader { get { return lazy_ImageUploader.Value; } }

    /// <summary>
    /// ImageUploader 16x16 icon
    /// </summary>
    public static System.Drawing.Image ImageUploader_Unscaled { get { return lazy_ImageUploader_Unscaled.Value; } }

    /// <summary>
    /// ImageUploader 16x16 icon
    /// </summary>
    public static System.Drawing.Image ImageUploader_Half { get { return lazy_ImageUploader_Half.Value; } }

    /// <summary>
    /// ImageUploader 16x16 icon
    /// </summary>
    public static System.Drawing.Image ImageUploader_OneAndAHalf { get { return lazy_ImageUploader_OneAndAHalf.Value; } }

    /// <summary>
    /// ImageUploader 16x16 icon
    /// </summary>
    public static System.Drawing.Image ImageUploader_Double { get { return lazy_ImageUploader_Double.Value; } }

    /// <summary>
    /// ImageUploader 16x16 icon
    /// </summary>
    public static System.Drawing.Image ImageUploaderWithSize(IconSize iconSize)
    {
      // Full maps to ImageUploader, which has no suffix.
      switch (iconSize)
      {
        case IconSize.Half:
          return ImageUploader_Half;
        case IconSize.Full:
          return ImageUploader;
        case IconSize.Unscaled:
          return ImageUploader_Unscaled;
        case IconSize.OneAndAHalf:
          return ImageUploader_OneAndAHalf;
        case IconSize.Double:
          return ImageUploader_Double;
        default:
          // Unknown sizes throw.
          throw new System.NotSupportedException($"ImageUploaderWithSize does not support size {iconSize}");
      }
    }

    /// <summary>
    /// ImageUploader 16x16 icon
    /// </summary>
    public static System.Drawing.Image ImageUploader_DarkModeAware { get { return lazy_ImageUploader_DarkModeAware.Value; } }

    /// <summary>
    /// Import icon
    /// </summary>
    public static System.Drawing.Image Import_Raw { get { return lazy_Import_Raw.Value; } }

    /// <summary>
    /// Import icon
    /// </summary>
    public static System.Drawing.Image Import { get { return lazy_Import.Value; } }

    /// <summary>
    /// Import icon
    /// </summary>
    public static System.Drawing.Image Import_Unscaled { get { return lazy_Import_Unscaled.Value; } }

    /// <summary>
    /// Import icon
    /// </summary>
    public static System.Drawing.Image Import_Half { get { return lazy_Import_Half.Value; } }

    /// <summary>
    /// Import icon
    /// </summary>
    public static System.Drawing.Image Import_OneAndAHalf { get { return lazy_Import_OneAndAHalf.Value; } }

    /// <summary>
    /// Import icon
    /// </summary>
    public static System.Drawing.Image Import_Double { get { return lazy_Import_Double.Value; } }

    /// <summary>
    /// Import icon
    /// </summary>
    public static System.Drawing.Image ImportWithSize(IconSize iconSize)
    {
      // The five cases match the other selectors in this class.
      switch (iconSize)
      {
        case IconSize.Half:
          return Import_Half;
        case IconSize.Full:
          return Import;
        case IconSize.Unscaled:
          return Import_Unscaled;
        case IconSize.OneAndAHalf:
          return Import_OneAndAHalf;
        case IconSize.Double:
          return Import_Double;
        default:
          // Any other IconSize value throws NotSupportedException.
          throw new System.NotSupportedException($"ImportWithSize does not support size {iconSize}");
      }
    }

    /// <summary>
    /// Import icon
    /// </summary>
    public static System.Drawing.Image Import_DarkModeAware { get { return lazy_Import_DarkModeAware.Value; } }
  }
}

/*
 * Serves a fixed set of icon images as static read-only properties, grouped by icon name, with
 * each property returning the Value of the same-named field prefixed with lazy_. Each group has a
 * raw variant, a plain variant, an unscaled one and three fixed-scale ones (half, one-and-a-half,
 * double). Every group except DoNothing also has a dark-mode-aware variant and a WithSize method.
 * That method maps an IconSize value onto five of the group's properties, so callers that pick a
 * size at run time get the same images the properties return. Only those fields hold state, and
 * any property may be read first.
 */
namespace Zenranix.Modeler.Theming;

public partial class Icons
{
    /// <summary>
    /// Deprecation_Raw is not among the images DeprecationWithSize can return, so callers reach it
    /// only through this property. Every read goes through lazy_Deprecation_Raw.Value, so the image
    /// comes from that field and is not built here.
    /// </summary>
    public static System.Drawing.Image Deprecation_Raw => lazy_Deprecation_Raw.Value;

    /// <summary>
    /// The plain, unsuffixed property is what DeprecationWithSize returns for IconSize.Regular, not
    /// for IconSize.Base. Keep that pairing if a size is added or renamed, because every other
    /// group follows the same mapping.
    /// </summary>
    public static System.Drawing.Image Deprecation => lazy_Deprecation.Value;

    /// <summary>
    /// _Unscaled is the variant chosen for IconSize.Base, so Base and Regular resolve to two
    /// distinct properties and two distinct fields.
    /// </summary>
    public static System.Drawing.Image Deprecation_Unscaled => lazy_Deprecation_Unscaled.Value;

    /// <summary>
    /// Returned for IconSize.Half. Like its siblings, it only forwards to its own field, so the
    /// scaling, if any, is fixed by that field and not by anything in this getter.
    /// </summary>
    public static System.Drawing.Image Deprecation_Half => lazy_Deprecation_Half.Value;

    /// <summary>
    /// Returned for IconSize.OneAndAHalf. The suffix names the scale; nothing in this getter
    /// computes it.
    /// </summary>
    public static System.Drawing.Image Deprecation_OneAndAHalf => lazy_Deprecation_OneAndAHalf.Value;

    /// <summary>
    /// Returned for IconSize.Double and read through lazy_Deprecation_Double.Value.
    /// </summary>
    public static System.Drawing.Image Deprecation_Double => lazy_Deprecation_Double.Value;

    /// <summary>
    /// Turns a run-time IconSize into one of the five sized Deprecation properties. For example,
    /// DeprecationWithSize(IconSize.OneAndAHalf) skips the Half, Regular and Base cases, hits the
    /// fourth case and returns Deprecation_OneAndAHalf, which reads
    /// lazy_Deprecation_OneAndAHalf.Value. The _Raw and _DarkModeAware variants cannot be reached
    /// from here.
    /// </summary>
    public static System.Drawing.Image DeprecationWithSize(IconSize iconSize)
    {
        // The switch has no fall-through: each case returns at once, so the order of the cases
        // does not affect which image is chosen.
        switch (iconSize)
        {
            case IconSize.Half:
                return Icons.Deprecation_Half;
            case IconSize.Regular:
                return Icons.Deprecation;
            case IconSize.Base:
                return Icons.Deprecation_Unscaled;
            case IconSize.OneAndAHalf:
                return Icons.Deprecation_OneAndAHalf;
            case IconSize.Double:
                return Icons.Deprecation_Double;
            default:
                // Any IconSize value without a case lands here, including an integer cast to the
                // enum. The interpolated message shows the enum's string form, so (IconSize)7,
                // when 7 is not a named member, gives "DeprecationWithSize does not support size
                // 7". Nothing is caught here, so the exception reaches the caller.
                throw new System.NotSupportedException($"DeprecationWithSize does not support size {iconSize}");
        }
    }

    /// <summary>
    /// The dark-mode-aware image can be read only through this property, because no WithSize method
    /// selects it. Code that sizes icons at run time through DeprecationWithSize therefore never
    /// receives this variant.
    /// </summary>
    public static System.Drawing.Image Deprecation_DarkModeAware => lazy_Deprecation_DarkModeAware.Value;

    /// <summary>
    /// Opens the Desktop group, which has the same seven properties and one size method as the
    /// Deprecation group. Raw is again reachable only by name.
    /// </summary>
    public static System.Drawing.Image Desktop_Raw => lazy_Desktop_Raw.Value;

    public static System.Drawing.Image Desktop => lazy_Desktop.Value;

    public static System.Drawing.Image Desktop_Unscaled => lazy_Desktop_Unscaled.Value;

    public static System.Drawing.Image Desktop_Half => lazy_Desktop_Half.Value;

    public static System.Drawing.Image Desktop_OneAndAHalf => lazy_Desktop_OneAndAHalf.Value;

    public static System.Drawing.Image Desktop_Double => lazy_Desktop_Double.Value;

    /// <summary>
    /// Same mapping as DeprecationWithSize: Half to Desktop_Half, Regular to plain Desktop, Base to
    /// Desktop_Unscaled, OneAndAHalf and Double to their suffixed properties. Anything else throws
    /// NotSupportedException, with "DesktopWithSize" in the message.
    /// </summary>
    public static System.Drawing.Image DesktopWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return Icons.Desktop_Half;
            case IconSize.Regular:
                return Icons.Desktop;
            case IconSize.Base:
                return Icons.Desktop_Unscaled;
            case IconSize.OneAndAHalf:
                return Icons.Desktop_OneAndAHalf;
            case IconSize.Double:
                return Icons.Desktop_Double;
            default:
                throw new System.NotSupportedException($"DesktopWithSize does not support size {iconSize}");
        }
    }

    /// <summary>
    /// Outside the switch above, so a dark-mode caller must ask for Desktop_DarkModeAware by name.
    /// </summary>
    public static System.Drawing.Image Desktop_DarkModeAware => lazy_Desktop_DarkModeAware.Value;

    /// <summary>
    /// DesktopNavigation is a separate group from Desktop, with its own fields. Reading one group
    /// never reads the other group's lazy_ fields.
    /// </summary>
    public static System.Drawing.Image DesktopNavigation_Raw => lazy_DesktopNavigation_Raw.Value;

    public static System.Drawing.Image DesktopNavigation => lazy_DesktopNavigation.Value;

    public static System.Drawing.Image DesktopNavigation_Unscaled => lazy_DesktopNavigation_Unscaled.Value;

    public static System.Drawing.Image DesktopNavigation_Half => lazy_DesktopNavigation_Half.Value;

    public static System.Drawing.Image DesktopNavigation_OneAndAHalf => lazy_DesktopNavigation_OneAndAHalf.Value;

    public static System.Drawing.Image DesktopNavigation_Double => lazy_DesktopNavigation_Double.Value;

    /// <summary>
    /// Example: DesktopNavigationWithSize(IconSize.Base) returns DesktopNavigation_Unscaled, not
    /// the plain DesktopNavigation. The plain property is the result for Regular only.
    /// </summary>
    public static System.Drawing.Image DesktopNavigationWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return Icons.DesktopNavigation_Half;
            case IconSize.Regular:
                return Icons.DesktopNavigation;
            case IconSize.Base:
                return Icons.DesktopNavigation_Unscaled;
            case IconSize.OneAndAHalf:
                return Icons.DesktopNavigation_OneAndAHalf;
            case IconSize.Double:
                return Icons.DesktopNavigation_Double;
            default:
                throw new System.NotSupportedException($"DesktopNavigationWithSize does not support size {iconSize}");
        }
    }

    /// <summary>
    /// Not selectable by size; it is read directly from lazy_DesktopNavigation_DarkModeAware.Value.
    /// </summary>
    public static System.Drawing.Image DesktopNavigation_DarkModeAware => lazy_DesktopNavigation_DarkModeAware.Value;

    /// <summary>
    /// Starts the DesktopOffline group, which has a separate White counterpart below. Each of the
    /// two keeps its own set of fields.
    /// </summary>
    public static System.Drawing.Image DesktopOffline_Raw => lazy_DesktopOffline_Raw.Value;

    public static System.Drawing.Image DesktopOffline => lazy_DesktopOffline.Value;

    public static System.Drawing.Image DesktopOffline_Unscaled => lazy_DesktopOffline_Unscaled.Value;

    public static System.Drawing.Image DesktopOffline_Half => lazy_DesktopOffline_Half.Value;

    public static System.Drawing.Image DesktopOffline_OneAndAHalf => lazy_DesktopOffline_OneAndAHalf.Value;

    public static System.Drawing.Image DesktopOffline_Double => lazy_DesktopOffline_Double.Value;

    /// <summary>
    /// Covers the same five sizes as every other WithSize method here. An unlisted size throws,
    /// naming DesktopOfflineWithSize in the message so the failing group can be told apart.
    /// </summary>
    public static System.Drawing.Image DesktopOfflineWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return Icons.DesktopOffline_Half;
            case IconSize.Regular:
                return Icons.DesktopOffline;
            case IconSize.Base:
                return Icons.DesktopOffline_Unscaled;
            case IconSize.OneAndAHalf:
                return Icons.DesktopOffline_OneAndAHalf;
            case IconSize.Double:
                return Icons.DesktopOffline_Double;
            default:
                throw new System.NotSupportedException($"DesktopOfflineWithSize does not support size {iconSize}");
        }
    }

    /// <summary>
    /// Returned only by name; DesktopOfflineWithSize never yields it.
    /// </summary>
    public static System.Drawing.Image DesktopOffline_DarkModeAware => lazy_DesktopOffline_DarkModeAware.Value;

    /// <summary>
    /// DesktopOfflineWhite and DesktopOffline share no fields, so changing one group's images
    /// leaves the other unchanged.
    /// </summary>
    public static System.Drawing.Image DesktopOfflineWhite_Raw => lazy_DesktopOfflineWhite_Raw.Value;

    public static System.Drawing.Image DesktopOfflineWhite => lazy_DesktopOfflineWhite.Value;

    public static System.Drawing.Image DesktopOfflineWhite_Unscaled => lazy_DesktopOfflineWhite_Unscaled.Value;

    public static System.Drawing.Image DesktopOfflineWhite_Half => lazy_DesktopOfflineWhite_Half.Value;

    public static System.Drawing.Image DesktopOfflineWhite_OneAndAHalf => lazy_DesktopOfflineWhite_OneAndAHalf.Value;

    public static System.Drawing.Image DesktopOfflineWhite_Double => lazy_DesktopOfflineWhite_Double.Value;

    /// <summary>
    /// Maps IconSize to the DesktopOfflineWhite variants. For example, IconSize.Double returns
    /// DesktopOfflineWhite_Double, and IconSize.Regular returns the unsuffixed DesktopOfflineWhite.
    /// </summary>
    public static System.Drawing.Image DesktopOfflineWhiteWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return Icons.DesktopOfflineWhite_Half;
            case IconSize.Regular:
                return Icons.DesktopOfflineWhite;
            case IconSize.Base:
                return Icons.DesktopOfflineWhite_Unscaled;
            case IconSize.OneAndAHalf:
                return Icons.DesktopOfflineWhite_OneAndAHalf;
            case IconSize.Double:
                return Icons.DesktopOfflineWhite_Double;
            default:
                throw new System.NotSupportedException($"DesktopOfflineWhiteWithSize does not support size {iconSize}");
        }
    }

    /// <summary>
    /// Dark-mode-aware variant of the white offline icon, reachable only through this property.
    /// </summary>
    public static System.Drawing.Image DesktopOfflineWhite_DarkModeAware => lazy_DesktopOfflineWhite_DarkModeAware.Value;

    /// <summary>
    /// DesktopWhite group: the same layout as Desktop, but backed by its own lazy_DesktopWhite
    /// fields.
    /// </summary>
    public static System.Drawing.Image DesktopWhite_Raw => lazy_DesktopWhite_Raw.Value;

    public static System.Drawing.Image DesktopWhite => lazy_DesktopWhite.Value;

    public static System.Drawing.Image DesktopWhite_Unscaled => lazy_DesktopWhite_Unscaled.Value;

    public static System.Drawing.Image DesktopWhite_Half => lazy_DesktopWhite_Half.Value;

    public static System.Drawing.Image DesktopWhite_OneAndAHalf => lazy_DesktopWhite_OneAndAHalf.Value;

    public static System.Drawing.Image DesktopWhite_Double => lazy_DesktopWhite_Double.Value;

    /// <summary>
    /// The switch returns DesktopWhite_Half, DesktopWhite, DesktopWhite_Unscaled,
    /// DesktopWhite_OneAndAHalf or DesktopWhite_Double. Any other value ends in
    /// NotSupportedException, and no fallback image is returned.
    /// </summary>
    public static System.Drawing.Image DesktopWhiteWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return Icons.DesktopWhite_Half;
            case IconSize.Regular:
                return Icons.DesktopWhite;
            case IconSize.Base:
                return Icons.DesktopWhite_Unscaled;
            case IconSize.OneAndAHalf:
                return Icons.DesktopWhite_OneAndAHalf;
            case IconSize.Double:
                return Icons.DesktopWhite_Double;
            default:
                throw new System.NotSupportedException($"DesktopWhiteWithSize does not support size {iconSize}");
        }
    }

    public static System.Drawing.Image DesktopWhite_DarkModeAware => lazy_DesktopWhite_DarkModeAware.Value;

    /// <summary>
    /// DeviceProfiles group; as elsewhere, _Raw stays outside the size mapping.
    /// </summary>
    public static System.Drawing.Image DeviceProfiles_Raw => lazy_DeviceProfiles_Raw.Value;

    public static System.Drawing.Image DeviceProfiles => lazy_DeviceProfiles.Value;

    public static System.Drawing.Image DeviceProfiles_Unscaled => lazy_DeviceProfiles_Unscaled.Value;

    public static System.Drawing.Image DeviceProfiles_Half => lazy_DeviceProfiles_Half.Value;

    public static System.Drawing.Image DeviceProfiles_OneAndAHalf => lazy_DeviceProfiles_OneAndAHalf.Value;

    public static System.Drawing.Image DeviceProfiles_Double => lazy_DeviceProfiles_Double.Value;

    /// <summary>
    /// Same five-way mapping. A new IconSize member would reach the default branch and throw until
    /// a case is added here and in each sibling method.
    /// </summary>
    public static System.Drawing.Image DeviceProfilesWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return Icons.DeviceProfiles_Half;
            case IconSize.Regular:
                return Icons.DeviceProfiles;
            case IconSize.Base:
                return Icons.DeviceProfiles_Unscaled;
            case IconSize.OneAndAHalf:
                return Icons.DeviceProfiles_OneAndAHalf;
            case IconSize.Double:
                return Icons.DeviceProfiles_Double;
            default:
                throw new System.NotSupportedException($"DeviceProfilesWithSize does not support size {iconSize}");
        }
    }

    public static System.Drawing.Image DeviceProfiles_DarkModeAware => lazy_DeviceProfiles_DarkModeAware.Value;

    /// <summary>
    /// DivContainer group, with the same seven properties and one size method.
    /// </summary>
    public static System.Drawing.Image DivContainer_Raw => lazy_DivContainer_Raw.Value;

    public static System.Drawing.Image DivContainer => lazy_DivContainer.Value;

    public static System.Drawing.Image DivContainer_Unscaled => lazy_DivContainer_Unscaled.Value;

    public static System.Drawing.Image DivContainer_Half => lazy_DivContainer_Half.Value;

    public static System.Drawing.Image DivContainer_OneAndAHalf => lazy_DivContainer_OneAndAHalf.Value;

    public static System.Drawing.Image DivContainer_Double => lazy_DivContainer_Double.Value;

    /// <summary>
    /// For IconSize.Half the result is DivContainer_Half; for IconSize.Base it is
    /// DivContainer_Unscaled. The message for any other value names DivContainerWithSize.
    /// </summary>
    public static System.Drawing.Image DivContainerWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return Icons.DivContainer_Half;
            case IconSize.Regular:
                return Icons.DivContainer;
            case IconSize.Base:
                return Icons.DivContainer_Unscaled;
            case IconSize.OneAndAHalf:
                return Icons.DivContainer_OneAndAHalf;
            case IconSize.Double:
                return Icons.DivContainer_Double;
            default:
                throw new System.NotSupportedException($"DivContainerWithSize does not support size {iconSize}");
        }
    }

    public static System.Drawing.Image DivContainer_DarkModeAware => lazy_DivContainer_DarkModeAware.Value;

    /// <summary>
    /// Documentation group; each getter forwards to the lazy_Documentation field that carries the
    /// same suffix.
    /// </summary>
    public static System.Drawing.Image Documentation_Raw => lazy_Documentation_Raw.Value;

    public static System.Drawing.Image Documentation => lazy_Documentation.Value;

    public static System.Drawing.Image Documentation_Unscaled => lazy_Documentation_Unscaled.Value;

    public static System.Drawing.Image Documentation_Half => lazy_Documentation_Half.Value;

    public static System.Drawing.Image Documentation_OneAndAHalf => lazy_Documentation_OneAndAHalf.Value;

    public static System.Drawing.Image Documentation_Double => lazy_Documentation_Double.Value;

    /// <summary>
    /// Selects among the five sized Documentation images and throws NotSupportedException for any
    /// other IconSize value.
    /// </summary>
    public static System.Drawing.Image DocumentationWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return Icons.Documentation_Half;
            case IconSize.Regular:
                return Icons.Documentation;
            case IconSize.Base:
                return Icons.Documentation_Unscaled;
            case IconSize.OneAndAHalf:
                return Icons.Documentation_OneAndAHalf;
            case IconSize.Double:
                return Icons.Documentation_Double;
            default:
                throw new System.NotSupportedException($"DocumentationWithSize does not support size {iconSize}");
        }
    }

    public static System.Drawing.Image Documentation_DarkModeAware => lazy_Documentation_DarkModeAware.Value;

    /// <summary>
    /// DomainModel group. The DomainModel groups that follow (Autonumber, Binary, Boolean and the
    /// rest) each have their own fields and do not share DomainModel's images.
    /// </summary>
    public static System.Drawing.Image DomainModel_Raw => lazy_DomainModel_Raw.Value;

    public static System.Drawing.Image DomainModel => lazy_DomainModel.Value;

    public static System.Drawing.Image DomainModel_Unscaled => lazy_DomainModel_Unscaled.Value;

    public static System.Drawing.Image DomainModel_Half => lazy_DomainModel_Half.Value;

    public static System.Drawing.Image DomainModel_OneAndAHalf => lazy_DomainModel_OneAndAHalf.Value;

    public static System.Drawing.Image DomainModel_Double => lazy_DomainModel_Double.Value;

    /// <summary>
    /// Example: DomainModelWithSize(IconSize.Regular) returns the plain DomainModel property and
    /// not DomainModel_Unscaled, which is the result for Base.
    /// </summary>
    public static System.Drawing.Image DomainModelWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return Icons.DomainModel_Half;
            case IconSize.Regular:
                return Icons.DomainModel;
            case IconSize.Base:
                return Icons.DomainModel_Unscaled;
            case IconSize.OneAndAHalf:
                return Icons.DomainModel_OneAndAHalf;
            case IconSize.Double:
                return Icons.DomainModel_Double;
            default:
                throw new System.NotSupportedException($"DomainModelWithSize does not support size {iconSize}");
        }
    }

    public static System.Drawing.Image DomainModel_DarkModeAware => lazy_DomainModel_DarkModeAware.Value;

    /// <summary>
    /// DomainModelAutonumber group, with the same seven properties as the groups above.
    /// </summary>
    public static System.Drawing.Image DomainModelAutonumber_Raw => lazy_DomainModelAutonumber_Raw.Value;

    public static System.Drawing.Image DomainModelAutonumber => lazy_DomainModelAutonumber.Value;

    public static System.Drawing.Image DomainModelAutonumber_Unscaled => lazy_DomainModelAutonumber_Unscaled.Value;

    public static System.Drawing.Image DomainModelAutonumber_Half => lazy_DomainModelAutonumber_Half.Value;

    public static System.Drawing.Image DomainModelAutonumber_OneAndAHalf => lazy_DomainModelAutonumber_OneAndAHalf.Value;

    public static System.Drawing.Image DomainModelAutonumber_Double => lazy_DomainModelAutonumber_Double.Value;

    /// <summary>
    /// Same case order and mapping as the other size methods. The message names
    /// DomainModelAutonumberWithSize for unsupported values.
    /// </summary>
    public static System.Drawing.Image DomainModelAutonumberWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return Icons.DomainModelAutonumber_Half;
            case IconSize.Regular:
                return Icons.DomainModelAutonumber;
            case IconSize.Base:
                return Icons.DomainModelAutonumber_Unscaled;
            case IconSize.OneAndAHalf:
                return Icons.DomainModelAutonumber_OneAndAHalf;
            case IconSize.Double:
                return Icons.DomainModelAutonumber_Double;
            default:
                throw new System.NotSupportedException($"DomainModelAutonumberWithSize does not support size {iconSize}");
        }
    }

    public static System.Drawing.Image DomainModelAutonumber_DarkModeAware => lazy_DomainModelAutonumber_DarkModeAware.Value;

    /// <summary>
    /// DomainModelBinary group; _Raw is reachable only by name.
    /// </summary>
    public static System.Drawing.Image DomainModelBinary_Raw => lazy_DomainModelBinary_Raw.Value;

    public static System.Drawing.Image DomainModelBinary => lazy_DomainModelBinary.Value;

    public static System.Drawing.Image DomainModelBinary_Unscaled => lazy_DomainModelBinary_Unscaled.Value;

    public static System.Drawing.Image DomainModelBinary_Half => lazy_DomainModelBinary_Half.Value;

    public static System.Drawing.Image DomainModelBinary_OneAndAHalf => lazy_DomainModelBinary_OneAndAHalf.Value;

    public static System.Drawing.Image DomainModelBinary_Double => lazy_DomainModelBinary_Double.Value;

    /// <summary>
    /// Five supported sizes, each returned directly, with a throw for anything else.
    /// </summary>
    public static System.Drawing.Image DomainModelBinaryWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return Icons.DomainModelBinary_Half;
            case IconSize.Regular:
                return Icons.DomainModelBinary;
            case IconSize.Base:
                return Icons.DomainModelBinary_Unscaled;
            case IconSize.OneAndAHalf:
                return Icons.DomainModelBinary_OneAndAHalf;
            case IconSize.Double:
                return Icons.DomainModelBinary_Double;
            default:
                throw new System.NotSupportedException($"DomainModelBinaryWithSize does not support size {iconSize}");
        }
    }

    public static System.Drawing.Image DomainModelBinary_DarkModeAware => lazy_DomainModelBinary_DarkModeAware.Value;

    /// <summary>
    /// DomainModelBoolean group, backed by lazy_DomainModelBoolean fields.
    /// </summary>
    public static System.Drawing.Image DomainModelBoolean_Raw => lazy_DomainModelBoolean_Raw.Value;

    public static System.Drawing.Image DomainModelBoolean => lazy_DomainModelBoolean.Value;

    public static System.Drawing.Image DomainModelBoolean_Unscaled => lazy_DomainModelBoolean_Unscaled.Value;

    public static System.Drawing.Image DomainModelBoolean_Half => lazy_DomainModelBoolean_Half.Value;

    public static System.Drawing.Image DomainModelBoolean_OneAndAHalf => lazy_DomainModelBoolean_OneAndAHalf.Value;

    public static System.Drawing.Image DomainModelBoolean_Double => lazy_DomainModelBoolean_Double.Value;

    /// <summary>
    /// IconSize.OneAndAHalf gives DomainModelBoolean_OneAndAHalf; IconSize.Base gives
    /// DomainModelBoolean_Unscaled.
    /// </summary>
    public static System.Drawing.Image DomainModelBooleanWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return Icons.DomainModelBoolean_Half;
            case IconSize.Regular:
                return Icons.DomainModelBoolean;
            case IconSize.Base:
                return Icons.DomainModelBoolean_Unscaled;
            case IconSize.OneAndAHalf:
                return Icons.DomainModelBoolean_OneAndAHalf;
            case IconSize.Double:
                return Icons.DomainModelBoolean_Double;
            default:
                throw new System.NotSupportedException($"DomainModelBooleanWithSize does not support size {iconSize}");
        }
    }

    public static System.Drawing.Image DomainModelBoolean_DarkModeAware => lazy_DomainModelBoolean_DarkModeAware.Value;

    /// <summary>
    /// DomainModelDateTime group.
    /// </summary>
    public static System.Drawing.Image DomainModelDateTime_Raw => lazy_DomainModelDateTime_Raw.Value;

    public static System.Drawing.Image DomainModelDateTime => lazy_DomainModelDateTime.Value;

    public static System.Drawing.Image DomainModelDateTime_Unscaled => lazy_DomainModelDateTime_Unscaled.Value;

    public static System.Drawing.Image DomainModelDateTime_Half => lazy_DomainModelDateTime_Half.Value;

    public static System.Drawing.Image DomainModelDateTime_OneAndAHalf => lazy_DomainModelDateTime_OneAndAHalf.Value;

    public static System.Drawing.Image DomainModelDateTime_Double => lazy_DomainModelDateTime_Double.Value;

    /// <summary>
    /// Maps the five sizes onto the DomainModelDateTime variants; any other value throws
    /// NotSupportedException naming this method.
    /// </summary>
    public static System.Drawing.Image DomainModelDateTimeWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return Icons.DomainModelDateTime_Half;
            case IconSize.Regular:
                return Icons.DomainModelDateTime;
            case IconSize.Base:
                return Icons.DomainModelDateTime_Unscaled;
            case IconSize.OneAndAHalf:
                return Icons.DomainModelDateTime_OneAndAHalf;
            case IconSize.Double:
                return Icons.DomainModelDateTime_Double;
            default:
                throw new System.NotSupportedException($"DomainModelDateTimeWithSize does not support size {iconSize}");
        }
    }

    public static System.Drawing.Image DomainModelDateTime_DarkModeAware => lazy_DomainModelDateTime_DarkModeAware.Value;

    /// <summary>
    /// DomainModelDecimal group, with the same structure as the other DomainModel groups.
    /// </summary>
    public static System.Drawing.Image DomainModelDecimal_Raw => lazy_DomainModelDecimal_Raw.Value;

    public static System.Drawing.Image DomainModelDecimal => lazy_DomainModelDecimal.Value;

    public static System.Drawing.Image DomainModelDecimal_Unscaled => lazy_DomainModelDecimal_Unscaled.Value;

    public static System.Drawing.Image DomainModelDecimal_Half => lazy_DomainModelDecimal_Half.Value;

    public static System.Drawing.Image DomainModelDecimal_OneAndAHalf => lazy_DomainModelDecimal_OneAndAHalf.Value;

    public static System.Drawing.Image DomainModelDecimal_Double => lazy_DomainModelDecimal_Double.Value;

    /// <summary>
    /// Same mapping. Regular resolves to the unsuffixed DomainModelDecimal property.
    /// </summary>
    public static System.Drawing.Image DomainModelDecimalWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return Icons.DomainModelDecimal_Half;
            case IconSize.Regular:
                return Icons.DomainModelDecimal;
            case IconSize.Base:
                return Icons.DomainModelDecimal_Unscaled;
            case IconSize.OneAndAHalf:
                return Icons.DomainModelDecimal_OneAndAHalf;
            case IconSize.Double:
                return Icons.DomainModelDecimal_Double;
            default:
                throw new System.NotSupportedException($"DomainModelDecimalWithSize does not support size {iconSize}");
        }
    }

    public static System.Drawing.Image DomainModelDecimal_DarkModeAware => lazy_DomainModelDecimal_DarkModeAware.Value;

    /// <summary>
    /// DomainModelEnumeration group.
    /// </summary>
    public static System.Drawing.Image DomainModelEnumeration_Raw => lazy_DomainModelEnumeration_Raw.Value;

    public static System.Drawing.Image DomainModelEnumeration => lazy_DomainModelEnumeration.Value;

    public static System.Drawing.Image DomainModelEnumeration_Unscaled => lazy_DomainModelEnumeration_Unscaled.Value;

    public static System.Drawing.Image DomainModelEnumeration_Half => lazy_DomainModelEnumeration_Half.Value;

    public static System.Drawing.Image DomainModelEnumeration_OneAndAHalf => lazy_DomainModelEnumeration_OneAndAHalf.Value;

    public static System.Drawing.Image DomainModelEnumeration_Double => lazy_DomainModelEnumeration_Double.Value;

    /// <summary>
    /// Returns one of five DomainModelEnumeration variants; the dark-mode and raw images are not
    /// among them.
    /// </summary>
    public static System.Drawing.Image DomainModelEnumerationWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return Icons.DomainModelEnumeration_Half;
            case IconSize.Regular:
                return Icons.DomainModelEnumeration;
            case IconSize.Base:
                return Icons.DomainModelEnumeration_Unscaled;
            case IconSize.OneAndAHalf:
                return Icons.DomainModelEnumeration_OneAndAHalf;
            case IconSize.Double:
                return Icons.DomainModelEnumeration_Double;
            default:
                throw new System.NotSupportedException($"DomainModelEnumerationWithSize does not support size {iconSize}");
        }
    }

    public static System.Drawing.Image DomainModelEnumeration_DarkModeAware => lazy_DomainModelEnumeration_DarkModeAware.Value;

    /// <summary>
    /// DomainModelHashedString group, backed by its own lazy_ fields.
    /// </summary>
    public static System.Drawing.Image DomainModelHashedString_Raw => lazy_DomainModelHashedString_Raw.Value;

    public static System.Drawing.Image DomainModelHashedString => lazy_DomainModelHashedString.Value;

    public static System.Drawing.Image DomainModelHashedString_Unscaled => lazy_DomainModelHashedString_Unscaled.Value;

    public static System.Drawing.Image DomainModelHashedString_Half => lazy_DomainModelHashedString_Half.Value;

    public static System.Drawing.Image DomainModelHashedString_OneAndAHalf => lazy_DomainModelHashedString_OneAndAHalf.Value;

    public static System.Drawing.Image DomainModelHashedString_Double => lazy_DomainModelHashedString_Double.Value;

    /// <summary>
    /// IconSize.Double gives DomainModelHashedString_Double. An unmapped value throws, and the
    /// message names DomainModelHashedStringWithSize.
    /// </summary>
    public static System.Drawing.Image DomainModelHashedStringWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return Icons.DomainModelHashedString_Half;
            case IconSize.Regular:
                return Icons.DomainModelHashedString;
            case IconSize.Base:
                return Icons.DomainModelHashedString_Unscaled;
            case IconSize.OneAndAHalf:
                return Icons.DomainModelHashedString_OneAndAHalf;
            case IconSize.Double:
                return Icons.DomainModelHashedString_Double;
            default:
                throw new System.NotSupportedException($"DomainModelHashedStringWithSize does not support size {iconSize}");
        }
    }

    public static System.Drawing.Image DomainModelHashedString_DarkModeAware => lazy_DomainModelHashedString_DarkModeAware.Value;

    /// <summary>
    /// DomainModelInteger group; kept separate from DomainModelLong below, with separate fields.
    /// </summary>
    public static System.Drawing.Image DomainModelInteger_Raw => lazy_DomainModelInteger_Raw.Value;

    public static System.Drawing.Image DomainModelInteger => lazy_DomainModelInteger.Value;

    public static System.Drawing.Image DomainModelInteger_Unscaled => lazy_DomainModelInteger_Unscaled.Value;

    public static System.Drawing.Image DomainModelInteger_Half => lazy_DomainModelInteger_Half.Value;

    public static System.Drawing.Image DomainModelInteger_OneAndAHalf => lazy_DomainModelInteger_OneAndAHalf.Value;

    public static System.Drawing.Image DomainModelInteger_Double => lazy_DomainModelInteger_Double.Value;

    /// <summary>
    /// Same five cases as every WithSize method here, with the same NotSupportedException default.
    /// </summary>
    public static System.Drawing.Image DomainModelIntegerWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return Icons.DomainModelInteger_Half;
            case IconSize.Regular:
                return Icons.DomainModelInteger;
            case IconSize.Base:
                return Icons.DomainModelInteger_Unscaled;
            case IconSize.OneAndAHalf:
                return Icons.DomainModelInteger_OneAndAHalf;
            case IconSize.Double:
                return Icons.DomainModelInteger_Double;
            default:
                throw new System.NotSupportedException($"DomainModelIntegerWithSize does not support size {iconSize}");
        }
    }

    public static System.Drawing.Image DomainModelInteger_DarkModeAware => lazy_DomainModelInteger_DarkModeAware.Value;

    /// <summary>
    /// DomainModelLong group.
    /// </summary>
    public static System.Drawing.Image DomainModelLong_Raw => lazy_DomainModelLong_Raw.Value;

    public static System.Drawing.Image DomainModelLong => lazy_DomainModelLong.Value;

    public static System.Drawing.Image DomainModelLong_Unscaled => lazy_DomainModelLong_Unscaled.Value;

    public static System.Drawing.Image DomainModelLong_Half => lazy_DomainModelLong_Half.Value;

    public static System.Drawing.Image DomainModelLong_OneAndAHalf => lazy_DomainModelLong_OneAndAHalf.Value;

    public static System.Drawing.Image DomainModelLong_Double => lazy_DomainModelLong_Double.Value;

    /// <summary>
    /// IconSize.Half gives DomainModelLong_Half, and IconSize.Base gives DomainModelLong_Unscaled.
    /// </summary>
    public static System.Drawing.Image DomainModelLongWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return Icons.DomainModelLong_Half;
            case IconSize.Regular:
                return Icons.DomainModelLong;
            case IconSize.Base:
                return Icons.DomainModelLong_Unscaled;
            case IconSize.OneAndAHalf:
                return Icons.DomainModelLong_OneAndAHalf;
            case IconSize.Double:
                return Icons.DomainModelLong_Double;
            default:
                throw new System.NotSupportedException($"DomainModelLongWithSize does not support size {iconSize}");
        }
    }

    public static System.Drawing.Image DomainModelLong_DarkModeAware => lazy_DomainModelLong_DarkModeAware.Value;

    /// <summary>
    /// DomainModelString group, the last group that has a size method and a dark-mode variant.
    /// </summary>
    public static System.Drawing.Image DomainModelString_Raw => lazy_DomainModelString_Raw.Value;

    public static System.Drawing.Image DomainModelString => lazy_DomainModelString.Value;

    public static System.Drawing.Image DomainModelString_Unscaled => lazy_DomainModelString_Unscaled.Value;

    public static System.Drawing.Image DomainModelString_Half => lazy_DomainModelString_Half.Value;

    public static System.Drawing.Image DomainModelString_OneAndAHalf => lazy_DomainModelString_OneAndAHalf.Value;

    public static System.Drawing.Image DomainModelString_Double => lazy_DomainModelString_Double.Value;

    /// <summary>
    /// Same mapping as the other size methods. An unsupported value throws with
    /// DomainModelStringWithSize in the message.
    /// </summary>
    public static System.Drawing.Image DomainModelStringWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return Icons.DomainModelString_Half;
            case IconSize.Regular:
                return Icons.DomainModelString;
            case IconSize.Base:
                return Icons.DomainModelString_Unscaled;
            case IconSize.OneAndAHalf:
                return Icons.DomainModelString_OneAndAHalf;
            case IconSize.Double:
                return Icons.DomainModelString_Double;
            default:
                throw new System.NotSupportedException($"DomainModelStringWithSize does not support size {iconSize}");
        }
    }

    /// <summary>
    /// Read only by name, like every other _DarkModeAware property.
    /// </summary>
    public static System.Drawing.Image DomainModelString_DarkModeAware => lazy_DomainModelString_DarkModeAware.Value;

    /// <summary>
    /// DoNothing group: it has the raw, plain, unscaled and three scaled properties, but no
    /// WithSize method and no dark-mode variant. Callers must therefore read these properties by
    /// name rather than choose one by IconSize.
    /// </summary>
    public static System.Drawing.Image DoNothing_Raw => lazy_DoNothing_Raw.Value;

    public static System.Drawing.Image DoNothing => lazy_DoNothing.Value;

    public static System.Drawing.Image DoNothing_Unscaled => lazy_DoNothing_Unscaled.Value;

    public static System.Drawing.Image DoNothing_Half => lazy_DoNothing_Half.Value;

    public static System.Drawing.Image DoNothing_OneAndAHalf => lazy_DoNothing_OneAndAHalf.Value;

    /// <summary>
    /// Last DoNothing variant. With no DoNothingWithSize method, nothing maps IconSize.Double onto
    /// this property, so it is read only by name.
    /// </summary>
    public static System.Drawing.Image DoNothing_Double => lazy_DoNothing_Double.Value;
}

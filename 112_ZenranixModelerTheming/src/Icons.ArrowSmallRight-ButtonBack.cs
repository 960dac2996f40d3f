/*
 * Serves named icons as static Image values at several sizes. Most icons here come as six
 * properties: a _Raw one and five sized ones. Each property only returns the Value of the lazy_
 * field with the same name. Each icon also has a WithSize method that takes an IconSize and,
 * through a switch, returns one of its five sized properties. A lookup therefore runs from
 * WithSize to the property getter to the field's Value, with no other shared state. No member here
 * needs another to be called first, and no switch returns a _Raw property, so raw images are
 * reached only by name.
 */
namespace Zenranix.Modeler.Theming
{
    using System;
    using System.Drawing;

    public partial class Icons
    {
        /// <summary>
        /// Maps an IconSize to one ArrowSmallRight image by property suffix. Half gives
        /// ArrowSmallRight_Half, Normal gives the plain ArrowSmallRight, and NormalUnscaled gives
        /// ArrowSmallRight_Unscaled. OneAndAHalf and Double give the properties with those
        /// suffixes. The method creates and scales nothing; it returns whatever the chosen property
        /// yields. Every WithSize method below repeats this five-way mapping on its own, so a new
        /// IconSize member needs a case added to each of them or it will throw.
        /// </summary>
        public static Image ArrowSmallRightWithSize(IconSize iconSize)
        {
            // Each case label is a distinct constant and the first match returns at once, so the
            // cases can be reordered without changing any result.
            switch (iconSize)
            {
                case IconSize.Half:
                    return ArrowSmallRight_Half;
                case IconSize.Normal:
                    return ArrowSmallRight;
                // NormalUnscaled is its own case and returns the _Unscaled property, not the plain
                // one. Folding this label into the Normal case would change which image a caller
                // gets for that size.
                case IconSize.NormalUnscaled:
                    return ArrowSmallRight_Unscaled;
                case IconSize.OneAndAHalf:
                    return ArrowSmallRight_OneAndAHalf;
                case IconSize.Double:
                    return ArrowSmallRight_Double;
                // Any IconSize value not matched above ends here, including a newly added member
                // or an integer cast to IconSize that names no member. The method has no path that
                // ends without either returning a case's property or throwing.
                default:
                    // The message puts the method's own name in front of the value's text form, so
                    // a failure report shows both the icon and the size that was asked for.
                    throw new NotSupportedException(string.Format("ArrowSmallRightWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// Reads lazy_Association_Raw.Value. Unlike the five properties after it, this one is
        /// returned by no IconSize case, so code that wants the raw image must name it directly.
        /// </summary>
        public static Image Association_Raw { get { return lazy_Association_Raw.Value; } }
        /// <summary>
        /// This suffix-free property is what AssociationWithSize returns for IconSize.Normal.
        /// </summary>
        public static Image Association { get { return lazy_Association.Value; } }
        public static Image Association_Unscaled { get { return lazy_Association_Unscaled.Value; } }
        public static Image Association_Half { get { return lazy_Association_Half.Value; } }
        public static Image Association_OneAndAHalf { get { return lazy_Association_OneAndAHalf.Value; } }
        /// <summary>
        /// Returned by AssociationWithSize only for IconSize.Double.
        /// </summary>
        public static Image Association_Double { get { return lazy_Association_Double.Value; } }

        /// <summary>
        /// Example: AssociationWithSize(IconSize.OneAndAHalf) matches the fourth case and returns
        /// Association_OneAndAHalf. That property in turn returns
        /// lazy_Association_OneAndAHalf.Value.
        /// </summary>
        public static Image AssociationWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Association_Half;
                case IconSize.Normal:
                    return Association;
                case IconSize.NormalUnscaled:
                    return Association_Unscaled;
                case IconSize.OneAndAHalf:
                    return Association_OneAndAHalf;
                case IconSize.Double:
                    return Association_Double;
                default:
                    // The message names AssociationWithSize itself, so the failure points at this
                    // icon rather than at a shared helper.
                    throw new NotSupportedException(string.Format("AssociationWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// AssociationCaption has the same six-property layout as Association but its own fields.
        /// None of these getters falls back to an Association image.
        /// </summary>
        public static Image AssociationCaption_Raw { get { return lazy_AssociationCaption_Raw.Value; } }
        public static Image AssociationCaption { get { return lazy_AssociationCaption.Value; } }
        public static Image AssociationCaption_Unscaled { get { return lazy_AssociationCaption_Unscaled.Value; } }
        public static Image AssociationCaption_Half { get { return lazy_AssociationCaption_Half.Value; } }
        public static Image AssociationCaption_OneAndAHalf { get { return lazy_AssociationCaption_OneAndAHalf.Value; } }
        public static Image AssociationCaption_Double { get { return lazy_AssociationCaption_Double.Value; } }

        /// <summary>
        /// Uses the same mapping as AssociationWithSize, but for the caption icon; for example,
        /// IconSize.Half returns AssociationCaption_Half. The two methods share no code, so editing
        /// the mapping in one leaves the other as it was.
        /// </summary>
        public static Image AssociationCaptionWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return AssociationCaption_Half;
                case IconSize.Normal:
                    return AssociationCaption;
                case IconSize.NormalUnscaled:
                    return AssociationCaption_Unscaled;
                case IconSize.OneAndAHalf:
                    return AssociationCaption_OneAndAHalf;
                case IconSize.Double:
                    return AssociationCaption_Double;
                default:
                    // An unmatched size raises NotSupportedException, which does not derive from
                    // ArgumentException. A caller that catches only argument exceptions will let
                    // this one through.
                    throw new NotSupportedException(string.Format("AssociationCaptionWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// Like every _Raw property in this class, Attribute_Raw has no IconSize case pointing at
        /// it.
        /// </summary>
        public static Image Attribute_Raw { get { return lazy_Attribute_Raw.Value; } }
        public static Image Attribute { get { return lazy_Attribute.Value; } }
        public static Image Attribute_Unscaled { get { return lazy_Attribute_Unscaled.Value; } }
        public static Image Attribute_Half { get { return lazy_Attribute_Half.Value; } }
        public static Image Attribute_OneAndAHalf { get { return lazy_Attribute_OneAndAHalf.Value; } }
        public static Image Attribute_Double { get { return lazy_Attribute_Double.Value; } }

        /// <summary>
        /// Example: AttributeWithSize(IconSize.Normal) returns Attribute, the property with no
        /// suffix, and not Attribute_Unscaled. Only NormalUnscaled reaches the _Unscaled image.
        /// </summary>
        public static Image AttributeWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Attribute_Half;
                case IconSize.Normal:
                    return Attribute;
                case IconSize.NormalUnscaled:
                    return Attribute_Unscaled;
                case IconSize.OneAndAHalf:
                    return Attribute_OneAndAHalf;
                case IconSize.Double:
                    return Attribute_Double;
                default:
                    // Reached only for a size outside the five handled cases; the exception leaves
                    // this class's fields untouched.
                    throw new NotSupportedException(string.Format("AttributeWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// AttributeAccess is a separate icon from Attribute with its own six lazy_ fields. It
        /// shares the naming pattern, not the images.
        /// </summary>
        public static Image AttributeAccess_Raw { get { return lazy_AttributeAccess_Raw.Value; } }
        public static Image AttributeAccess { get { return lazy_AttributeAccess.Value; } }
        public static Image AttributeAccess_Unscaled { get { return lazy_AttributeAccess_Unscaled.Value; } }
        public static Image AttributeAccess_Half { get { return lazy_AttributeAccess_Half.Value; } }
        public static Image AttributeAccess_OneAndAHalf { get { return lazy_AttributeAccess_OneAndAHalf.Value; } }
        public static Image AttributeAccess_Double { get { return lazy_AttributeAccess_Double.Value; } }

        /// <summary>
        /// Each size has exactly one label here, so no two IconSize values lead to the same
        /// AttributeAccess image inside this method. For example, Double returns
        /// AttributeAccess_Double.
        /// </summary>
        public static Image AttributeAccessWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return AttributeAccess_Half;
                case IconSize.Normal:
                    return AttributeAccess;
                case IconSize.NormalUnscaled:
                    return AttributeAccess_Unscaled;
                case IconSize.OneAndAHalf:
                    return AttributeAccess_OneAndAHalf;
                case IconSize.Double:
                    return AttributeAccess_Double;
                default:
                    throw new NotSupportedException(string.Format("AttributeAccessWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// Each getter reads its field on every call and keeps nothing itself. Whether repeated
        /// reads return the same Image object therefore depends only on the lazy_ field.
        /// </summary>
        public static Image AttributeInherited_Raw { get { return lazy_AttributeInherited_Raw.Value; } }
        public static Image AttributeInherited { get { return lazy_AttributeInherited.Value; } }
        public static Image AttributeInherited_Unscaled { get { return lazy_AttributeInherited_Unscaled.Value; } }
        public static Image AttributeInherited_Half { get { return lazy_AttributeInherited_Half.Value; } }
        public static Image AttributeInherited_OneAndAHalf { get { return lazy_AttributeInherited_OneAndAHalf.Value; } }
        public static Image AttributeInherited_Double { get { return lazy_AttributeInherited_Double.Value; } }

        /// <summary>
        /// Example: AttributeInheritedWithSize(IconSize.NormalUnscaled) takes the third case and
        /// returns AttributeInherited_Unscaled.
        /// </summary>
        public static Image AttributeInheritedWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return AttributeInherited_Half;
                case IconSize.Normal:
                    return AttributeInherited;
                case IconSize.NormalUnscaled:
                    return AttributeInherited_Unscaled;
                case IconSize.OneAndAHalf:
                    return AttributeInherited_OneAndAHalf;
                case IconSize.Double:
                    return AttributeInherited_Double;
                default:
                    throw new NotSupportedException(string.Format("AttributeInheritedWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The AttributeSmall properties are distinct from the Attribute ones, even though both
        /// sets use the same suffixes.
        /// </summary>
        public static Image AttributeSmall_Raw { get { return lazy_AttributeSmall_Raw.Value; } }
        public static Image AttributeSmall { get { return lazy_AttributeSmall.Value; } }
        public static Image AttributeSmall_Unscaled { get { return lazy_AttributeSmall_Unscaled.Value; } }
        public static Image AttributeSmall_Half { get { return lazy_AttributeSmall_Half.Value; } }
        public static Image AttributeSmall_OneAndAHalf { get { return lazy_AttributeSmall_OneAndAHalf.Value; } }
        public static Image AttributeSmall_Double { get { return lazy_AttributeSmall_Double.Value; } }

        /// <summary>
        /// The icon's name does not alter the mapping: IconSize.Half still returns
        /// AttributeSmall_Half, and Double returns AttributeSmall_Double.
        /// </summary>
        public static Image AttributeSmallWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return AttributeSmall_Half;
                case IconSize.Normal:
                    return AttributeSmall;
                case IconSize.NormalUnscaled:
                    return AttributeSmall_Unscaled;
                case IconSize.OneAndAHalf:
                    return AttributeSmall_OneAndAHalf;
                case IconSize.Double:
                    return AttributeSmall_Double;
                default:
                    throw new NotSupportedException(string.Format("AttributeSmallWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// BarChart follows the same six-variant layout, with the Raw variant outside the IconSize
        /// mapping.
        /// </summary>
        public static Image BarChart_Raw { get { return lazy_BarChart_Raw.Value; } }
        public static Image BarChart { get { return lazy_BarChart.Value; } }
        public static Image BarChart_Unscaled { get { return lazy_BarChart_Unscaled.Value; } }
        public static Image BarChart_Half { get { return lazy_BarChart_Half.Value; } }
        public static Image BarChart_OneAndAHalf { get { return lazy_BarChart_OneAndAHalf.Value; } }
        public static Image BarChart_Double { get { return lazy_BarChart_Double.Value; } }

        /// <summary>
        /// Example: BarChartWithSize(IconSize.Half) returns BarChart_Half through the first case. A
        /// size that matches no case throws from the default branch instead.
        /// </summary>
        public static Image BarChartWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return BarChart_Half;
                case IconSize.Normal:
                    return BarChart;
                case IconSize.NormalUnscaled:
                    return BarChart_Unscaled;
                case IconSize.OneAndAHalf:
                    return BarChart_OneAndAHalf;
                case IconSize.Double:
                    return BarChart_Double;
                default:
                    throw new NotSupportedException(string.Format("BarChartWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// Each Blank getter is a single field read, so what a caller receives is exactly that
        /// field's Value.
        /// </summary>
        public static Image Blank_Raw { get { return lazy_Blank_Raw.Value; } }
        public static Image Blank { get { return lazy_Blank.Value; } }
        public static Image Blank_Unscaled { get { return lazy_Blank_Unscaled.Value; } }
        public static Image Blank_Half { get { return lazy_Blank_Half.Value; } }
        public static Image Blank_OneAndAHalf { get { return lazy_Blank_OneAndAHalf.Value; } }
        public static Image Blank_Double { get { return lazy_Blank_Double.Value; } }

        /// <summary>
        /// Maps the five handled sizes to the Blank properties by the shared suffix rule; for
        /// example, OneAndAHalf returns Blank_OneAndAHalf.
        /// </summary>
        public static Image BlankWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Blank_Half;
                case IconSize.Normal:
                    return Blank;
                case IconSize.NormalUnscaled:
                    return Blank_Unscaled;
                case IconSize.OneAndAHalf:
                    return Blank_OneAndAHalf;
                case IconSize.Double:
                    return Blank_Double;
                default:
                    throw new NotSupportedException(string.Format("BlankWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// BottomMenuBar's six properties are static, so they are read as Icons.BottomMenuBar and
        /// so on, without any Icons instance.
        /// </summary>
        public static Image BottomMenuBar_Raw { get { return lazy_BottomMenuBar_Raw.Value; } }
        public static Image BottomMenuBar { get { return lazy_BottomMenuBar.Value; } }
        public static Image BottomMenuBar_Unscaled { get { return lazy_BottomMenuBar_Unscaled.Value; } }
        public static Image BottomMenuBar_Half { get { return lazy_BottomMenuBar_Half.Value; } }
        public static Image BottomMenuBar_OneAndAHalf { get { return lazy_BottomMenuBar_OneAndAHalf.Value; } }
        public static Image BottomMenuBar_Double { get { return lazy_BottomMenuBar_Double.Value; } }

        /// <summary>
        /// Example: BottomMenuBarWithSize(IconSize.Double) skips the first four cases and returns
        /// BottomMenuBar_Double.
        /// </summary>
        public static Image BottomMenuBarWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return BottomMenuBar_Half;
                case IconSize.Normal:
                    return BottomMenuBar;
                case IconSize.NormalUnscaled:
                    return BottomMenuBar_Unscaled;
                case IconSize.OneAndAHalf:
                    return BottomMenuBar_OneAndAHalf;
                case IconSize.Double:
                    return BottomMenuBar_Double;
                default:
                    throw new NotSupportedException(string.Format("BottomMenuBarWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// Box is its own icon; BoxArrow, BoxLabel, BoxPencil and BoxPlus below have separate
        /// fields and do not read these.
        /// </summary>
        public static Image Box_Raw { get { return lazy_Box_Raw.Value; } }
        public static Image Box { get { return lazy_Box.Value; } }
        public static Image Box_Unscaled { get { return lazy_Box_Unscaled.Value; } }
        public static Image Box_Half { get { return lazy_Box_Half.Value; } }
        public static Image Box_OneAndAHalf { get { return lazy_Box_OneAndAHalf.Value; } }
        public static Image Box_Double { get { return lazy_Box_Double.Value; } }

        /// <summary>
        /// For IconSize.Normal this returns Box, and for NormalUnscaled it returns Box_Unscaled.
        /// Those two cases stay separate here, as in every WithSize method.
        /// </summary>
        public static Image BoxWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Box_Half;
                case IconSize.Normal:
                    return Box;
                case IconSize.NormalUnscaled:
                    return Box_Unscaled;
                case IconSize.OneAndAHalf:
                    return Box_OneAndAHalf;
                case IconSize.Double:
                    return Box_Double;
                default:
                    throw new NotSupportedException(string.Format("BoxWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// BoxArrow repeats the six-property layout with its own lazy_BoxArrow fields.
        /// </summary>
        public static Image BoxArrow_Raw { get { return lazy_BoxArrow_Raw.Value; } }
        public static Image BoxArrow { get { return lazy_BoxArrow.Value; } }
        public static Image BoxArrow_Unscaled { get { return lazy_BoxArrow_Unscaled.Value; } }
        public static Image BoxArrow_Half { get { return lazy_BoxArrow_Half.Value; } }
        public static Image BoxArrow_OneAndAHalf { get { return lazy_BoxArrow_OneAndAHalf.Value; } }
        public static Image BoxArrow_Double { get { return lazy_BoxArrow_Double.Value; } }

        /// <summary>
        /// Example: BoxArrowWithSize(IconSize.Half) returns BoxArrow_Half. An unmatched value
        /// throws with BoxArrowWithSize named in the message.
        /// </summary>
        public static Image BoxArrowWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return BoxArrow_Half;
                case IconSize.Normal:
                    return BoxArrow;
                case IconSize.NormalUnscaled:
                    return BoxArrow_Unscaled;
                case IconSize.OneAndAHalf:
                    return BoxArrow_OneAndAHalf;
                case IconSize.Double:
                    return BoxArrow_Double;
                default:
                    throw new NotSupportedException(string.Format("BoxArrowWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// BoxLabel_Raw, like the other raw variants, is reached by name only, never through
        /// BoxLabelWithSize.
        /// </summary>
        public static Image BoxLabel_Raw { get { return lazy_BoxLabel_Raw.Value; } }
        public static Image BoxLabel { get { return lazy_BoxLabel.Value; } }
        public static Image BoxLabel_Unscaled { get { return lazy_BoxLabel_Unscaled.Value; } }
        public static Image BoxLabel_Half { get { return lazy_BoxLabel_Half.Value; } }
        public static Image BoxLabel_OneAndAHalf { get { return lazy_BoxLabel_OneAndAHalf.Value; } }
        public static Image BoxLabel_Double { get { return lazy_BoxLabel_Double.Value; } }

        /// <summary>
        /// The mapping is the same five-way suffix rule; for example, NormalUnscaled returns
        /// BoxLabel_Unscaled.
        /// </summary>
        public static Image BoxLabelWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return BoxLabel_Half;
                case IconSize.Normal:
                    return BoxLabel;
                case IconSize.NormalUnscaled:
                    return BoxLabel_Unscaled;
                case IconSize.OneAndAHalf:
                    return BoxLabel_OneAndAHalf;
                case IconSize.Double:
                    return BoxLabel_Double;
                default:
                    throw new NotSupportedException(string.Format("BoxLabelWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// Reading any of these properties asks the matching lazy_BoxPencil field for its Value,
        /// and nothing more.
        /// </summary>
        public static Image BoxPencil_Raw { get { return lazy_BoxPencil_Raw.Value; } }
        public static Image BoxPencil { get { return lazy_BoxPencil.Value; } }
        public static Image BoxPencil_Unscaled { get { return lazy_BoxPencil_Unscaled.Value; } }
        public static Image BoxPencil_Half { get { return lazy_BoxPencil_Half.Value; } }
        public static Image BoxPencil_OneAndAHalf { get { return lazy_BoxPencil_OneAndAHalf.Value; } }
        public static Image BoxPencil_Double { get { return lazy_BoxPencil_Double.Value; } }

        /// <summary>
        /// Example: BoxPencilWithSize(IconSize.OneAndAHalf) returns BoxPencil_OneAndAHalf.
        /// </summary>
        public static Image BoxPencilWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return BoxPencil_Half;
                case IconSize.Normal:
                    return BoxPencil;
                case IconSize.NormalUnscaled:
                    return BoxPencil_Unscaled;
                case IconSize.OneAndAHalf:
                    return BoxPencil_OneAndAHalf;
                case IconSize.Double:
                    return BoxPencil_Double;
                default:
                    throw new NotSupportedException(string.Format("BoxPencilWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// BoxPlus has the same six variants, each backed by its own lazy_ field.
        /// </summary>
        public static Image BoxPlus_Raw { get { return lazy_BoxPlus_Raw.Value; } }
        public static Image BoxPlus { get { return lazy_BoxPlus.Value; } }
        public static Image BoxPlus_Unscaled { get { return lazy_BoxPlus_Unscaled.Value; } }
        public static Image BoxPlus_Half { get { return lazy_BoxPlus_Half.Value; } }
        public static Image BoxPlus_OneAndAHalf { get { return lazy_BoxPlus_OneAndAHalf.Value; } }
        public static Image BoxPlus_Double { get { return lazy_BoxPlus_Double.Value; } }

        /// <summary>
        /// Returns the BoxPlus property whose suffix matches the size, or throws
        /// NotSupportedException for any other value; it never returns the raw variant.
        /// </summary>
        public static Image BoxPlusWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return BoxPlus_Half;
                case IconSize.Normal:
                    return BoxPlus;
                case IconSize.NormalUnscaled:
                    return BoxPlus_Unscaled;
                case IconSize.OneAndAHalf:
                    return BoxPlus_OneAndAHalf;
                case IconSize.Double:
                    return BoxPlus_Double;
                default:
                    throw new NotSupportedException(string.Format("BoxPlusWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The Breakpoint properties are separate from the BreakpointConditional ones that follow,
        /// despite the shared name prefix.
        /// </summary>
        public static Image Breakpoint_Raw { get { return lazy_Breakpoint_Raw.Value; } }
        public static Image Breakpoint { get { return lazy_Breakpoint.Value; } }
        public static Image Breakpoint_Unscaled { get { return lazy_Breakpoint_Unscaled.Value; } }
        public static Image Breakpoint_Half { get { return lazy_Breakpoint_Half.Value; } }
        public static Image Breakpoint_OneAndAHalf { get { return lazy_Breakpoint_OneAndAHalf.Value; } }
        public static Image Breakpoint_Double { get { return lazy_Breakpoint_Double.Value; } }

        /// <summary>
        /// Example: BreakpointWithSize(IconSize.Normal) returns Breakpoint, which reads
        /// lazy_Breakpoint.Value.
        /// </summary>
        public static Image BreakpointWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Breakpoint_Half;
                case IconSize.Normal:
                    return Breakpoint;
                case IconSize.NormalUnscaled:
                    return Breakpoint_Unscaled;
                case IconSize.OneAndAHalf:
                    return Breakpoint_OneAndAHalf;
                case IconSize.Double:
                    return Breakpoint_Double;
                default:
                    throw new NotSupportedException(string.Format("BreakpointWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// BreakpointConditional has its own six fields; none of these getters reads a Breakpoint
        /// field.
        /// </summary>
        public static Image BreakpointConditional_Raw { get { return lazy_BreakpointConditional_Raw.Value; } }
        public static Image BreakpointConditional { get { return lazy_BreakpointConditional.Value; } }
        public static Image BreakpointConditional_Unscaled { get { return lazy_BreakpointConditional_Unscaled.Value; } }
        public static Image BreakpointConditional_Half { get { return lazy_BreakpointConditional_Half.Value; } }
        public static Image BreakpointConditional_OneAndAHalf { get { return lazy_BreakpointConditional_OneAndAHalf.Value; } }
        public static Image BreakpointConditional_Double { get { return lazy_BreakpointConditional_Double.Value; } }

        /// <summary>
        /// Example: BreakpointConditionalWithSize(IconSize.Double) returns
        /// BreakpointConditional_Double. Only an unhandled size reaches the throwing default
        /// branch.
        /// </summary>
        public static Image BreakpointConditionalWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return BreakpointConditional_Half;
                case IconSize.Normal:
                    return BreakpointConditional;
                case IconSize.NormalUnscaled:
                    return BreakpointConditional_Unscaled;
                case IconSize.OneAndAHalf:
                    return BreakpointConditional_OneAndAHalf;
                case IconSize.Double:
                    return BreakpointConditional_Double;
                default:
                    throw new NotSupportedException(string.Format("BreakpointConditionalWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// Bug follows the same six-property, one-field-read-per-getter layout.
        /// </summary>
        public static Image Bug_Raw { get { return lazy_Bug_Raw.Value; } }
        public static Image Bug { get { return lazy_Bug.Value; } }
        public static Image Bug_Unscaled { get { return lazy_Bug_Unscaled.Value; } }
        public static Image Bug_Half { get { return lazy_Bug_Half.Value; } }
        public static Image Bug_OneAndAHalf { get { return lazy_Bug_OneAndAHalf.Value; } }
        public static Image Bug_Double { get { return lazy_Bug_Double.Value; } }

        /// <summary>
        /// The five cases map Half, Normal, NormalUnscaled, OneAndAHalf and Double to Bug_Half,
        /// Bug, Bug_Unscaled, Bug_OneAndAHalf and Bug_Double, in that order.
        /// </summary>
        public static Image BugWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Bug_Half;
                case IconSize.Normal:
                    return Bug;
                case IconSize.NormalUnscaled:
                    return Bug_Unscaled;
                case IconSize.OneAndAHalf:
                    return Bug_OneAndAHalf;
                case IconSize.Double:
                    return Bug_Double;
                default:
                    throw new NotSupportedException(string.Format("BugWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// BuildingBlock exposes the raw variant plus the five sized ones that
        /// BuildingBlockWithSize can return.
        /// </summary>
        public static Image BuildingBlock_Raw { get { return lazy_BuildingBlock_Raw.Value; } }
        public static Image BuildingBlock { get { return lazy_BuildingBlock.Value; } }
        public static Image BuildingBlock_Unscaled { get { return lazy_BuildingBlock_Unscaled.Value; } }
        public static Image BuildingBlock_Half { get { return lazy_BuildingBlock_Half.Value; } }
        public static Image BuildingBlock_OneAndAHalf { get { return lazy_BuildingBlock_OneAndAHalf.Value; } }
        public static Image BuildingBlock_Double { get { return lazy_BuildingBlock_Double.Value; } }

        /// <summary>
        /// Example: BuildingBlockWithSize(IconSize.NormalUnscaled) returns BuildingBlock_Unscaled,
        /// not BuildingBlock.
        /// </summary>
        public static Image BuildingBlockWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return BuildingBlock_Half;
                case IconSize.Normal:
                    return BuildingBlock;
                case IconSize.NormalUnscaled:
                    return BuildingBlock_Unscaled;
                case IconSize.OneAndAHalf:
                    return BuildingBlock_OneAndAHalf;
                case IconSize.Double:
                    return BuildingBlock_Double;
                default:
                    throw new NotSupportedException(string.Format("BuildingBlockWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// BulletBlue, BulletOrange and BulletRed are three separate icons, each with its own six
        /// fields and its own WithSize method.
        /// </summary>
        public static Image BulletBlue_Raw { get { return lazy_BulletBlue_Raw.Value; } }
        public static Image BulletBlue { get { return lazy_BulletBlue.Value; } }
        public static Image BulletBlue_Unscaled { get { return lazy_BulletBlue_Unscaled.Value; } }
        public static Image BulletBlue_Half { get { return lazy_BulletBlue_Half.Value; } }
        public static Image BulletBlue_OneAndAHalf { get { return lazy_BulletBlue_OneAndAHalf.Value; } }
        public static Image BulletBlue_Double { get { return lazy_BulletBlue_Double.Value; } }

        /// <summary>
        /// Example: BulletBlueWithSize(IconSize.Half) returns BulletBlue_Half.
        /// </summary>
        public static Image BulletBlueWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return BulletBlue_Half;
                case IconSize.Normal:
                    return BulletBlue;
                case IconSize.NormalUnscaled:
                    return BulletBlue_Unscaled;
                case IconSize.OneAndAHalf:
                    return BulletBlue_OneAndAHalf;
                case IconSize.Double:
                    return BulletBlue_Double;
                default:
                    throw new NotSupportedException(string.Format("BulletBlueWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// The BulletOrange properties read only lazy_BulletOrange fields; they are not derived
        /// from the other bullet icons.
        /// </summary>
        public static Image BulletOrange_Raw { get { return lazy_BulletOrange_Raw.Value; } }
        public static Image BulletOrange { get { return lazy_BulletOrange.Value; } }
        public static Image BulletOrange_Unscaled { get { return lazy_BulletOrange_Unscaled.Value; } }
        public static Image BulletOrange_Half { get { return lazy_BulletOrange_Half.Value; } }
        public static Image BulletOrange_OneAndAHalf { get { return lazy_BulletOrange_OneAndAHalf.Value; } }
        public static Image BulletOrange_Double { get { return lazy_BulletOrange_Double.Value; } }

        /// <summary>
        /// Uses the same suffix mapping as BulletBlueWithSize, but is a separate switch, so the two
        /// must be kept in step by hand.
        /// </summary>
        public static Image BulletOrangeWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return BulletOrange_Half;
                case IconSize.Normal:
                    return BulletOrange;
                case IconSize.NormalUnscaled:
                    return BulletOrange_Unscaled;
                case IconSize.OneAndAHalf:
                    return BulletOrange_OneAndAHalf;
                case IconSize.Double:
                    return BulletOrange_Double;
                default:
                    throw new NotSupportedException(string.Format("BulletOrangeWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// BulletRed repeats the six-variant layout with its own backing fields.
        /// </summary>
        public static Image BulletRed_Raw { get { return lazy_BulletRed_Raw.Value; } }
        public static Image BulletRed { get { return lazy_BulletRed.Value; } }
        public static Image BulletRed_Unscaled { get { return lazy_BulletRed_Unscaled.Value; } }
        public static Image BulletRed_Half { get { return lazy_BulletRed_Half.Value; } }
        public static Image BulletRed_OneAndAHalf { get { return lazy_BulletRed_OneAndAHalf.Value; } }
        public static Image BulletRed_Double { get { return lazy_BulletRed_Double.Value; } }

        /// <summary>
        /// Example: BulletRedWithSize(IconSize.OneAndAHalf) returns BulletRed_OneAndAHalf. An
        /// unmatched size throws with BulletRedWithSize named in the message.
        /// </summary>
        public static Image BulletRedWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return BulletRed_Half;
                case IconSize.Normal:
                    return BulletRed;
                case IconSize.NormalUnscaled:
                    return BulletRed_Unscaled;
                case IconSize.OneAndAHalf:
                    return BulletRed_OneAndAHalf;
                case IconSize.Double:
                    return BulletRed_Double;
                default:
                    throw new NotSupportedException(string.Format("BulletRedWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// Button is distinct from ButtonAction and ButtonBack below; each reads only its own lazy_
        /// fields.
        /// </summary>
        public static Image Button_Raw { get { return lazy_Button_Raw.Value; } }
        public static Image Button { get { return lazy_Button.Value; } }
        public static Image Button_Unscaled { get { return lazy_Button_Unscaled.Value; } }
        public static Image Button_Half { get { return lazy_Button_Half.Value; } }
        public static Image Button_OneAndAHalf { get { return lazy_Button_OneAndAHalf.Value; } }
        public static Image Button_Double { get { return lazy_Button_Double.Value; } }

        /// <summary>
        /// Example: ButtonWithSize(IconSize.Normal) returns Button, and IconSize.Double returns
        /// Button_Double.
        /// </summary>
        public static Image ButtonWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Button_Half;
                case IconSize.Normal:
                    return Button;
                case IconSize.NormalUnscaled:
                    return Button_Unscaled;
                case IconSize.OneAndAHalf:
                    return Button_OneAndAHalf;
                case IconSize.Double:
                    return Button_Double;
                default:
                    throw new NotSupportedException(string.Format("ButtonWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// ButtonAction has the full set of six variants, each a single read of its lazy_ field's
        /// Value.
        /// </summary>
        public static Image ButtonAction_Raw { get { return lazy_ButtonAction_Raw.Value; } }
        public static Image ButtonAction { get { return lazy_ButtonAction.Value; } }
        public static Image ButtonAction_Unscaled { get { return lazy_ButtonAction_Unscaled.Value; } }
        public static Image ButtonAction_Half { get { return lazy_ButtonAction_Half.Value; } }
        public static Image ButtonAction_OneAndAHalf { get { return lazy_ButtonAction_OneAndAHalf.Value; } }
        public static Image ButtonAction_Double { get { return lazy_ButtonAction_Double.Value; } }

        /// <summary>
        /// Example: ButtonActionWithSize(IconSize.NormalUnscaled) returns ButtonAction_Unscaled.
        /// Any size outside the five cases throws.
        /// </summary>
        public static Image ButtonActionWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ButtonAction_Half;
                case IconSize.Normal:
                    return ButtonAction;
                case IconSize.NormalUnscaled:
                    return ButtonAction_Unscaled;
                case IconSize.OneAndAHalf:
                    return ButtonAction_OneAndAHalf;
                case IconSize.Double:
                    return ButtonAction_Double;
                default:
                    throw new NotSupportedException(string.Format("ButtonActionWithSize does not support size {0}", iconSize));
            }
        }

        /// <summary>
        /// Reads lazy_ButtonBack_Raw.Value, in the same way as the other raw properties.
        /// </summary>
        public static Image ButtonBack_Raw { get { return lazy_ButtonBack_Raw.Value; } }
        /// <summary>
        /// The suffix-free ButtonBack property reads lazy_ButtonBack.Value, following the same
        /// one-line getter pattern.
        /// </summary>
        public static Image ButtonBack { get { return lazy_ButtonBack.Value; } }
    }
}

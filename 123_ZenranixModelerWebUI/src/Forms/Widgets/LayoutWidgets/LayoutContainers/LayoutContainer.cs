/*
 * A layout widget that splits its area into a center region plus optional top, bottom, left and
 * right regions, keeps its settings in undo-aware fields, checks where it is placed and how it may
 * scroll, and writes itself out as nested div markup with a JSON settings attribute. Side regions
 * are switched on and off through GetRegionPointer, which goes through the public properties, so
 * the left and right setters' size-mode adjustment runs there too. Check and Fix both use
 * CheckScrollBehavior. It finds the enclosing region either directly or by following a layout
 * call's argument to the matching placeholder in the called layout. Export picks an outer and an
 * inner axis from LayoutMode. When both axes have regions, the inner ones are wrapped in a second
 * container element with a derived id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;
using Newtonsoft.Json;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.ScrollContainers
{
    [ModelClass("Forms", "ScrollContainer", OldQualifiedNames = new[] { "Forms$BorderContainer", "Forms$LayoutContainer" })]
    [UINameAttribute("Layout container")]
    public class ScrollContainer : Widget, IFormsElementContainer
    {
        public const LayoutModeType DEFAULT_LAYOUT_MODE = LayoutModeType.Headline;
        private const SizeMode DEFAULT_SIZE_MODE = SizeMode.Auto;
        // The pixel and percentage defaults are written into Width whenever WidthMode is switched
        // to that mode. The pixel value is also the initial width.
        public const int DEFAULT_PIXEL_WIDTH = 960;
        public const int DEFAULT_PERCENTAGE_WIDTH = 90;
        public const AlignmentEnum DEFAULT_ALIGNMENT = AlignmentEnum.Center;
        public const ScrollBehavior DEFAULT_SCROLL_BEHAVIOR = ScrollBehavior.PerRegion;
        // A null side region means that side is disabled. GetEnabled tests exactly this, and every
        // side starts out null.
        private readonly UndoAware<ScrollContainerRegion> _left;
        private readonly UndoAware<ScrollContainerRegion> _right;
        private readonly UndoAware<ScrollContainerRegion> _top;
        private readonly UndoAware<ScrollContainerRegion> _bottom;
        // Center is a plain field, not undo-aware. The constructor always creates it, unlike the
        // side regions.
        private ScrollContainerRegion center;
        private readonly UndoAware<LayoutModeType> _layoutMode;
        private readonly UndoAware<SizeMode> _widthMode;
        private readonly UndoAware<int> _width;
        private readonly UndoAware<AlignmentEnum> _alignment;
        private readonly UndoAware<ScrollBehavior> _scrollBehavior;

        // Passes false, so no placeholder is put into the center region.
        [UsedImplicitly]
        protected ScrollContainer(IWidgetContainer container)
            : this(container, false)
        {
        }

        public ScrollContainer(IWidgetContainer container, bool addCenterPlaceholder = true)
            : base(container)
        {
            // The center region is created before the undo-aware fields, so it exists even when no
            // placeholder is added.
            center = new ScrollContainerRegion(this);

            _left = new UndoAware<ScrollContainerRegion>(this, null);
            _right = new UndoAware<ScrollContainerRegion>(this, null);
            _top = new UndoAware<ScrollContainerRegion>(this, null);
            _bottom = new UndoAware<ScrollContainerRegion>(this, null);
            _layoutMode = new UndoAware<LayoutModeType>(this, DEFAULT_LAYOUT_MODE);
            _widthMode = new UndoAware<SizeMode>(this, DEFAULT_SIZE_MODE);
            _width = new UndoAware<int>(this, DEFAULT_PIXEL_WIDTH);
            _alignment = new UndoAware<AlignmentEnum>(this, DEFAULT_ALIGNMENT);
            _scrollBehavior = new UndoAware<ScrollBehavior>(this, DEFAULT_SCROLL_BEHAVIOR);

            if (addCenterPlaceholder)
            {
                // The placeholder name comes from the enum name of Center. SetEnabled instead
                // builds side-region placeholder names from a camel-cased caption.
                UndoManager.JustDo(this, () => center.SetPlaceholder(RegionPosition.Center.ToString()));
            }
        }

        // Returns a getter/setter pair, so SetEnabled and GetEnabled can treat every position
        // alike. The pointers go through the public properties, so setting Left or Right also
        // applies their size-mode rule. Unknown or any other value throws.
        private Pointer<ScrollContainerRegion> GetRegionPointer(RegionPosition position)
        {
            switch (position)
            {
                case RegionPosition.Top:
                    return PointerUtil.New(() => Top, v => Top = v);
                case RegionPosition.Bottom:
                    return PointerUtil.New(() => Bottom, v => Bottom = v);
                case RegionPosition.Left:
                    return PointerUtil.New(() => Left, v => Left = v);
                case RegionPosition.Right:
                    return PointerUtil.New(() => Right, v => Right = v);
                case RegionPosition.Center:
                    return PointerUtil.New(() => Center, v => Center = v);
                default:
                    throw new ArgumentOutOfRangeException("position");
            }
        }

        // DbLeft is the persisted form of the left region. Writing it stores the value as given,
        // without the size-mode adjustment done by Left.
        [ModelProperty("Left", RetentionType.Inline)]
        protected ScrollContainerRegion DbLeft
        {
            get { return _left.Value; }
            set { _left.Value = value; }
        }

        public ScrollContainerRegion Left
        {
            get { return DbLeft; }
            set
            {
                DbLeft = value;
                // Side regions may not keep Auto width. A region assigned with Auto is switched to
                // Pixels, and null simply clears the side.
                if (value != null && value.SizeMode == SizeMode.Auto)
                {
                    value.SizeMode = SizeMode.Pixels;
                }
            }
        }

        // Persisted form of the right region. Like DbLeft, it skips the Auto-to-Pixels switch that
        // Right applies.
        [ModelProperty("Right", RetentionType.Inline)]
        protected ScrollContainerRegion DbRight
        {
            get { return _right.Value; }
            set { _right.Value = value; }
        }

        public ScrollContainerRegion Right
        {
            get { return DbRight; }
            set
            {
                DbRight = value;
                if (value != null && value.SizeMode == SizeMode.Auto)
                {
                    value.SizeMode = SizeMode.Pixels;
                }
            }
        }

        [ModelProperty("Top", RetentionType.Inline)]
        public ScrollContainerRegion Top
        {
            get { return _top.Value; }
            set { _top.Value = value; }
        }

        [ModelProperty("Bottom", RetentionType.Inline)]
        public ScrollContainerRegion Bottom
        {
            get { return _bottom.Value; }
            set { _bottom.Value = value; }
        }

        // Stored under the name CenterRegion. The setter is protected, so outside code cannot
        // replace the center region.
        [ModelProperty("CenterRegion", RetentionType.Inline)]
        public ScrollContainerRegion Center
        {
            get { return center; }
            protected set { center = value; }
        }

        [ModelProperty("LayoutMode", RetentionType.Inline)]
        public LayoutModeType LayoutMode
        {
            get { return _layoutMode.Value; }
            set { _layoutMode.Value = value; }
        }

        [ModelProperty("WidthMode", RetentionType.Inline)]
        protected SizeMode DbWidthMode
        {
            get { return _widthMode.Value; }
            set { _widthMode.Value = value; }
        }

        // Changing the mode also resets Width. For example, switching to Percentage turns a width
        // of 1200 into 90, and switching to Pixels gives 960. Switching to Auto leaves Width as it
        // was, because no case matches.
        public SizeMode WidthMode
        {
            get { return DbWidthMode; }
            set
            {
                DbWidthMode = value;
                switch (value)
                {
                    case SizeMode.Pixels:
                    {
                        Width = DEFAULT_PIXEL_WIDTH;
                        break;
                    }
                    case SizeMode.Percentage:
                    {
                        Width = DEFAULT_PERCENTAGE_WIDTH;
                        break;
                    }
                }
            }
        }

        [ModelProperty("Width", RetentionType.Inline)]
        public int Width
        {
            get { return _width.Value; }
            set { _width.Value = value; }
        }

        [ModelProperty("Alignment", RetentionType.Inline)]
        public AlignmentEnum Alignment
        {
            get { return _alignment.Value; }
            set { _alignment.Value = value; }
        }

        [ModelProperty("ScrollBehavior", RetentionType.Inline)]
        public ScrollBehavior ScrollBehavior
        {
            get { return _scrollBehavior.Value; }
            set { _scrollBehavior.Value = value; }
        }

        public override bool HasTabIndex
        {
            get { return false; }
        }

        public override bool IsLayoutWidget
        {
            get { return true; }
        }

        // After the base repairs, a per-region scroll setting that CheckScrollBehavior rejects is
        // replaced by FullWidget. This clears that error for this widget.
        public override void Fix()
        {
            base.Fix();
            if (CheckScrollBehavior().Failed)
            {
                ScrollBehavior = ScrollBehavior.FullWidget;
            }
        }

        // Center is left out on purpose: it always exists and cannot be enabled or disabled, so
        // asking about it fails the argument check.
        private static readonly HashSet<RegionPosition> allowedEnablePositions = EnumerableUtil.ToSet(new[] {
            RegionPosition.Top,
            RegionPosition.Bottom,
            RegionPosition.Left,
            RegionPosition.Right});

        // A side counts as enabled when its region object is non-null.
        public bool GetEnabled(RegionPosition position)
        {
            Validate.Argument(allowedEnablePositions.Contains(position), "position '" + position + "' not allowed");

            return GetRegionPointer(position).Get() != null;
        }

        public void SetEnabled(RegionPosition position, bool enabled)
        {
            Validate.Argument(allowedEnablePositions.Contains(position), "position '" + position + "' not allowed");

            // Returning early when nothing changes keeps an existing region, and the content
            // inside it, from being replaced by a new empty one.
            if (enabled == GetEnabled(position))
            {
                return;
            }

            var pointer = GetRegionPointer(position);

            if (enabled)
            {
                // The region is attached before its placeholder is set, so it already belongs to
                // this container at that point.
                var region = new ScrollContainerRegion(this);
                pointer.Set(region);
                region.SetPlaceholder(StringUtil.CamelCase(EnumUtil.GetCaption(position)));
            }
            else
            {
                // Disabling drops the whole region object, including any widget it held.
                pointer.Set(null);
            }
        }

        public override string GetHelpPageName()
        {
            return "Layout+Container";
        }

        // Forwards the removal to the MaybeWidget of every existing region, the center included.
        public void RemoveChild(IFormsElement child)
        {
            foreach (MaybeWidget mw in ActiveMaybeWidgets)
            {
                mw.RemoveChild(child);
            }
        }

        private IEnumerable<MaybeWidget> ActiveMaybeWidgets
        {
            get { return Regions.Select(v => v.MaybeWidget); }
        }

        // Lists the regions in the order Left, Right, Top, Bottom, center, skipping disabled
        // sides.
        private IEnumerable<ScrollContainerRegion> Regions
        {
            get
            {
                var lcrs = new List<ScrollContainerRegion> { Left, Right, Top, Bottom, center };
                return lcrs.Where(r => r != null);
            }
        }

        // Compares by reference in the order Top, Bottom, Left, Right, Center. A null argument
        // therefore matches the first disabled side in that order. A region from another container
        // gives Unknown.
        public RegionPosition GetRegionPosition(ScrollContainerRegion region)
        {
            if (region == Top)
            {
                return RegionPosition.Top;
            }

            if (region == Bottom)
            {
                return RegionPosition.Bottom;
            }

            if (region == Left)
            {
                return RegionPosition.Left;
            }

            if (region == Right)
            {
                return RegionPosition.Right;
            }

            if (region == Center)
            {
                return RegionPosition.Center;
            }

            return RegionPosition.Unknown;
        }

        // Toggles between the two modes. Any value other than Headline becomes Headline.
        public void SwitchLayoutMode()
        {
            LayoutMode = LayoutMode == LayoutModeType.Headline ? LayoutModeType.Sidebar : LayoutModeType.Headline;
        }

        // The scroll rule is checked only when the placement is valid, so a misplaced container
        // reports just the placement error. Top and bottom regions are checked on their height,
        // left and right on their width, and then each region's content is checked.
        public override void Check(IProblems problems)
        {
            base.Check(problems);

            if (!IsContainedByLayoutOrLayoutContainer(this))
            {
                problems.LegacyAddError("A layout container can only be used directly in a layout or in another layout container.")
                    .At(this);
            }
            else
            {
                var result = CheckScrollBehavior();

                if (result.Failed)
                {
                    problems.AddErrorIfFailed(result).At(this);
                }
            }

            if (Top != null)
            {
                Top.Check(problems, "Height", "top region");
            }

            if (Left != null)
            {
                Left.Check(problems, "Width", "left region");
            }

            if (Right != null)
            {
                Right.Check(problems, "Width", "right region");
            }

            if (Bottom != null)
            {
                Bottom.Check(problems, "Height", "bottom region");
            }

            foreach (MaybeWidget mw in ActiveMaybeWidgets)
            {
                mw.Check(problems);
            }
        }

        // Only PerRegion can fail, and only when this container sits in another container's
        // region. Example: a nested container with PerRegion inside a top region whose SizeMode is
        // Auto gets the second failure. The same container inside a FullWidget parent gets the
        // first failure, whatever the region.
        private Result CheckScrollBehavior()
        {
            if (ScrollBehavior != ScrollBehavior.PerRegion)
            {
                return Result.Success();
            }

            var region = GetContainingLayoutContainerRegion(this);
            if (region == null)
            {
                return Result.Success();
            }

            if (region.Container.ScrollBehavior == ScrollBehavior.FullWidget)
            {
                return Result.Failure("Cannot use scroll behavior 'Per region' inside a layout container that has " +
                                      "scroll behavior 'full widget'.");
            }

            if (region.IsTopOrBottom && region.SizeMode == SizeMode.Auto)
            {
                return Result.Failure("Cannot use scroll behavior 'Per region' inside a top or bottom layout " +
                                      "container region with height 'Auto'.");
            }

            return Result.Success();
        }

        // Finds the enclosing region in one of two ways. The direct container can be the region.
        // Otherwise, when this element is an argument of a layout call, the first placeholder in
        // the called layout whose name equals the argument's parameter name is found, and the
        // search continues upward from that placeholder. Anything else yields null.
        private static ScrollContainerRegion GetContainingLayoutContainerRegion(IFormsElement element)
        {
            var parentRegion = element.Container as ScrollContainerRegion;
            if (parentRegion != null)
            {
                return parentRegion;
            }

            var call = element.Container as FormCallArgument;
            if (call != null)
            {
                var layoutCall = call.Container as LayoutCall;
                if (layoutCall != null)
                {
                    ILayout layout = layoutCall.Form;
                    if (layout != null)
                    {
                        Placeholder placeholder = layout
                            .GetAllStorageObjects<Placeholder>()
                            .FirstOrDefault(p => p.Name == call.ParameterName);
                        if (placeholder != null)
                        {
                            return GetContainingLayoutContainerRegion(placeholder);
                        }
                    }
                }
            }

            return null;
        }

        // Follows the same path as GetContainingLayoutContainerRegion. A direct Layout or region
        // container counts as valid, placeholders are followed through layout calls, and anything
        // else is invalid.
        private static bool IsContainedByLayoutOrLayoutContainer(IFormsElement element)
        {
            if (element.Container is Layout || element.Container is ScrollContainerRegion)
            {
                return true;
            }

            var call = element.Container as FormCallArgument;
            if (call != null)
            {
                var layoutCall = call.Container as LayoutCall;
                if (layoutCall != null)
                {
                    ILayout layout = layoutCall.Form;
                    if (layout != null)
                    {
                        Placeholder placeholder = layout
                            .GetAllStorageObjects<Placeholder>()
                            .FirstOrDefault(p => p.Name == call.ParameterName);
                        if (placeholder != null)
                        {
                            return IsContainedByLayoutOrLayoutContainer(placeholder);
                        }
                    }
                }
            }

            return false;
        }

        // Headline puts top and bottom on the outer, vertical axis with left and right inside.
        // Sidebar swaps them, so left and right form the outer, horizontal axis.
        public override void WriteWidget(FormWriter formWriter, IExportContext context)
        {
            if (LayoutMode == LayoutModeType.Headline)
            {
                WriteExport(formWriter, context, Top, Bottom, Left, Right);
            }
            else
            {
                WriteExport(formWriter, context, Left, Right, Top, Bottom);
            }
        }

        // With no outer regions, one container on the inner axis holds the inner regions and the
        // center. Otherwise the outer container holds outerFirst, a middle part, and outerLast.
        private void WriteExport(FormWriter formWriter, IExportContext context,
            ScrollContainerRegion outerFirst, ScrollContainerRegion outerLast,
            ScrollContainerRegion innerFirst, ScrollContainerRegion innerLast)
        {
            // Headline means the outer axis stacks top and bottom vertically, and the inner axis
            // is always the other one.
            bool outerVertical = LayoutMode == LayoutModeType.Headline;
            bool innerVertical = !outerVertical;

            if (outerFirst == null && outerLast == null)
            {
                WriteLayoutContainer(formWriter, context,
                    ID,
                    innerVertical,
                    ScrollBehavior,
                    Class,
                    GetExportStyle(),
                    () => WriteInnerRegions(formWriter, context, innerVertical, innerFirst, innerLast));
            }
            else
            {
                WriteLayoutContainer(formWriter, context,
                    ID,
                    outerVertical,
                    ScrollBehavior,
                    Class,
                    GetExportStyle(),
                    () =>
                    {
                        if (outerFirst != null)
                        {
                            WriteRegion(formWriter, context, outerVertical, outerFirst);
                        }

                        // With no inner regions, the center is written directly as a region of the
                        // outer container, with no nested element.
                        if ((innerFirst == null) && (innerLast == null))
                        {
                            WriteRegion(formWriter, context, outerVertical, Center);
                        }
                        else
                        {
                            // The middle wrapper is named middle on a vertical axis and center on
                            // a horizontal one, matching GetRegionName. Inside it, a second
                            // container on the inner axis is written. Its id is derived from this
                            // widget's ID so it differs from the outer one. It has no class or
                            // style of its own and uses the same scroll behavior.
                            WriteRegionDiv(formWriter.Writer,
                                regionName: outerVertical ? "middle" : "center",
                                clazz: "",
                                style: "",
                                writeRegionContents: () =>
                                {
                                    // Could also do alternating outerVertical/!outerVertical nesting
                                    // All overly fancy finesse compared to 'lazy' V / !V double nesting
                                    WriteLayoutContainer(formWriter, context, 
                                        GuidUtil.Create(ID, "DanielSan"), // outerID + something else to make it unique
                                        innerVertical, 
                                        ScrollBehavior, 
                                        "", 
                                        "",
                                        () => WriteInnerRegions(formWriter, context, innerVertical, innerFirst, innerLast));
                                },
                                nested: true);
                        }

                        if (outerLast != null)
                        {
                            WriteRegion(formWriter, context, outerVertical, outerLast);
                        }
                    });
            }
        }

        // Auto width exports only the user's style. Otherwise width and margins come first.
        // Example: Pixels, 960, Center gives width:960px;margin-left:auto;margin-right:auto;
        // followed by Style. Left alignment changes margin-left to 0.
        private string GetExportStyle()
        {
            if (WidthMode == SizeMode.Auto)
            {
                return Style;
            }

            string marginLeft = string.Format("margin-left:{0};", Alignment == AlignmentEnum.Left ? "0" : "auto");
            string marginRight = string.Format("margin-right:{0};", Alignment == AlignmentEnum.Right ? "0" : "auto");

            return string.Format("width:{0};{1}{2}{3}", GetSize(WidthMode, Width), marginLeft, marginRight, Style);
        }

        // The center is always written between the optional inner regions, so every export
        // contains it.
        private void WriteInnerRegions(FormWriter formWriter, IExportContext context, bool vertical, ScrollContainerRegion innerFirst, ScrollContainerRegion innerLast)
        {
            if (innerFirst != null)
            {
                WriteRegion(formWriter, context, vertical, innerFirst);
            }

            WriteRegion(formWriter, context, vertical, Center);

            if (innerLast != null)
            {
                WriteRegion(formWriter, context, vertical, innerLast);
            }
        }

        // Uses the region's own mode and size for its cell dimension.
        private static string GetSize(ScrollContainerRegion region)
        {
            return GetSize(region.SizeMode, region.Size);
        }

        // Auto returns null, so WriteRegion writes no width or height style for that region.
        // Example: Percentage with 25 gives 25%. Any other mode throws.
        private static string GetSize(SizeMode sizeMode, int size)
        {
            switch (sizeMode)
            {
                case SizeMode.Auto:
                    return null;
                case SizeMode.Pixels:
                    return string.Format("{0}px", size);
                case SizeMode.Percentage:
                    return string.Format("{0}%", size);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        // Opens the container div with its export id, type, JSON settings, classes and minified
        // style. Then it runs writeContents while the element is still open, so the regions become
        // its children, and closes the element afterwards.
        private void WriteLayoutContainer(FormWriter formWriter, IExportContext context, Guid id,
            bool vertical, ScrollBehavior scrollBehavior, string clazz, string style, Action writeContents)
        {
            XmlTextWriter writer = formWriter.Writer;
            writer.WriteStartElement("div");
            writer.WriteAttributeString("data-zenranix-id", formWriter.GetExportID(context, id));
            writer.WriteAttributeString("data-zenranix-type", "mxui.widget.LayoutContainer");

            // The JSON holds the axis direction and the list of regions on that axis.
            string widgetProperties = FormWriter.GetWidgetProperties(jsonWriter => WriteJsonConfig(jsonWriter, vertical));
            XmlWriterUtil.WriteAttributeIfNotEmpty(writer, "data-zenranix-props", widgetProperties);

            XmlWriterUtil.WriteAttributeIfNotEmpty(writer, "class", GetExportClass(vertical, clazz, scrollBehavior));
            XmlWriterUtil.WriteAttributeIfNotEmpty(writer, "style", style.Minify());

            writeContents();

            writer.WriteEndElement();
        }

        // Lists only the positions on this element's own axis: top, center and bottom when
        // vertical, otherwise left, center and right. Whether a side is listed depends on whether
        // this widget has it enabled.
        private void WriteJsonConfig(JsonWriter jsonWriter, bool vertical)
        {
            JsonWriterUtil.WriteProperty(jsonWriter, "design", GetDirection(vertical));
            jsonWriter.WritePropertyName("regions");
            jsonWriter.WriteStartArray();
            if (vertical)
            {
                WriteRegionConfig(jsonWriter, RegionPosition.Top, true);
                WriteRegionConfig(jsonWriter, RegionPosition.Center, true);
                WriteRegionConfig(jsonWriter, RegionPosition.Bottom, true);
            }
            else
            {
                WriteRegionConfig(jsonWriter, RegionPosition.Left, false);
                WriteRegionConfig(jsonWriter, RegionPosition.Center, false);
                WriteRegionConfig(jsonWriter, RegionPosition.Right, false);
            }

            jsonWriter.WriteEndArray();
        }

        private void WriteRegionConfig(JsonWriter jsonWriter, RegionPosition position, bool vertical)
        {
            // Center is always listed. A side is listed only when enabled, and that check also
            // makes the later Left or Right dereference non-null.
            if (position == RegionPosition.Center || GetEnabled(position))
            {
                jsonWriter.WriteStartObject();
                JsonWriterUtil.WriteProperty(jsonWriter, "position", GetRegionName(position, vertical));
                if ((position == RegionPosition.Left && Left.Collapsible) ||
                    (position == RegionPosition.Right && Right.Collapsible))
                {
                    // The defaults are false unless otherwise stated.
                    JsonWriterUtil.WriteProperty(jsonWriter, "collapsible", true);
                }
                jsonWriter.WriteEndObject();
            }
        }

        // Joins the classes from GetExportClasses with single spaces.
        private static string GetExportClass(bool vertical, string clazz, ScrollBehavior scrollBehavior)
        {
            return StringUtil.Join(" ", GetExportClasses(vertical, clazz, scrollBehavior));
        }

        private static string GetDirection(bool vertical)
        {
            return vertical ? "vertical" : "horizontal";
        }

        // Example: vertical, PerRegion and an empty class give "mx-layoutcontainer
        // mx-layoutcontainer-vertical mx-layoutcontainer-fixed". A class that is empty after
        // minifying is left out.
        private static IEnumerable<string> GetExportClasses(bool vertical, string clazz, ScrollBehavior scrollBehavior)
        {
            yield return "mx-layoutcontainer";
            yield return string.Format("mx-layoutcontainer-{0}", GetDirection(vertical));

            if (scrollBehavior == ScrollBehavior.PerRegion)
            {
                yield return "mx-layoutcontainer-fixed";
            }

            string minifiedClass = clazz.Minify();
            if (minifiedClass != "")
            {
                yield return minifiedClass;
            }
        }

        // On a vertical axis the center is called middle. Every other case uses the lower-case
        // position name, such as center, top or left.
        private static string GetRegionName(RegionPosition position, bool vertical)
        {
            if (vertical && position == RegionPosition.Center)
            {
                return "middle";
            }

            return position.ToLowerString();
        }

        // A region's size sets the cell width on a horizontal axis and the cell height on a
        // vertical one. The nested flag is set when the region holds another ScrollContainer.
        private static void WriteRegion(FormWriter formWriter, IExportContext context, bool vertical, ScrollContainerRegion region)
        {
            var regionName = GetRegionName(region.Position, vertical);
            string cellWidth = (!vertical ) ? GetSize(region) : null;
            string cellHeight = (vertical) ? GetSize(region) : null;
            WriteRegionDiv(formWriter.Writer, regionName, region.Class, region.Style,
                writeRegionContents: () => WriteRegionWidget(formWriter, context, region), 
                cellWidth: cellWidth, 
                cellHeight: cellHeight, 
                nested: region.Widget is ScrollContainer);
        }

        // An empty region writes no child widget, so only its region divs appear.
        private static void WriteRegionWidget(FormWriter formWriter, IExportContext context, ScrollContainerRegion region)
        {
            if (region.Widget != null)
            {
                region.Widget.WriteWidget(formWriter, context);
            }
        }

        // Writes two divs. The outer one carries the region class, and the width plus region
        // style. Example: cellWidth 200px with an empty style gives width:200px;. The inner
        // wrapper carries the height and the nested marker, and the region contents are written
        // inside it.
        private static void WriteRegionDiv(XmlWriter writer, string regionName, string clazz, string style,
                                           Action writeRegionContents, string cellWidth = null, string cellHeight = null,
                                           bool nested = false)
        {
            writer.WriteStartElement("div");
            writer.WriteAttributeString("class", string.Format("mx-layoutcontainer-{0} {1}", regionName, clazz.Minify()));
            var width = cellWidth == null ? "" : string.Format("width:{0};", cellWidth);
            XmlWriterUtil.WriteAttributeIfNotEmpty(writer, "style", string.Format("{0}{1}", width, style.Minify()).Trim());


            writer.WriteStartElement("div");
            var height = cellHeight == null ? "" : string.Format("height:{0};", cellHeight);
            XmlWriterUtil.WriteAttributeIfNotEmpty(writer, "style", height);
            writer.WriteAttributeString("class", "mx-layoutcontainer-wrapper" + (nested ? " mx-layoutcontainer-nested" : ""));
            writeRegionContents();
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
    }
}

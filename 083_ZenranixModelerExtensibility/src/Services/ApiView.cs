/*
 * Fluent builders for the integration overview's API view. Each With method overwrites one
 * property and each Add method appends to a list, and both return the builder itself. Nested parts
 * (groups, elements, capabilities, icons) are built the same way: a new view is created, passed to
 * the caller's delegate and then added to the parent. ApiView and ApiElementGroupView are also the
 * objects they build, so Build makes no copy, and builder calls made after Build still change the
 * result.
 */
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.ViewSpec;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// An API as an API visualizer describes it for the integration overview (IIntegrationOverviewService.CreateApiBuilder):
    /// the builder keeps what it is given, and is the API it builds.
    /// </summary>
    public class ApiView : IApiBuilder, IApi
    {
        public string Id { get; private set; }
        public string Context { get; private set; }
        public IconView MainIcon { get; private set; }
        public string Title { get; private set; }
        public string Summary { get; private set; }
        /// <summary>
        /// List properties have no setter and start empty; the Add methods append in call order, so
        /// two AddSubtitlePart calls give two parts.
        /// </summary>
        public List<string> SubtitleParts { get; } = new List<string>();
        public List<IconView> DetailIcons { get; } = new List<IconView>();
        public string IdentifierInApp { get; private set; }
        public string UsedInAppTooltip { get; private set; }
        public bool UpdateAvailable { get; private set; }
        public List<IconView> RightIcons { get; } = new List<IconView>();
        public string Details { get; private set; }
        public List<ApiElementGroupView> Groups { get; } = new List<ApiElementGroupView>();

        /// <summary>
        /// Calling a With method again overwrites the earlier value; the last call wins.
        /// </summary>
        public IApiBuilder WithId(string id) { Id = id; return this; }

        public IApiBuilder WithContext(string context) { Context = context; return this; }

        /// <summary>
        /// Each call builds a fresh IconView from the delegate and replaces any earlier main icon.
        /// </summary>
        public IApiBuilder WithMainIcon(Action<IIconBuilder> builder) { MainIcon = IconView.Of(builder); return this; }

        public IApiBuilder WithTitle(string title) { Title = title; return this; }

        public IApiBuilder WithSummary(string summary) { Summary = summary; return this; }

        public IApiBuilder AddSubtitlePart(string subtitlePart) { SubtitleParts.Add(subtitlePart); return this; }

        public IApiBuilder AddDetailIcon(Action<IIconBuilder> builder) { DetailIcons.Add(IconView.Of(builder)); return this; }

        /// <summary>
        /// All three values are set together. Because updateAvailable defaults to false, a later
        /// call that omits it clears an earlier true.
        /// </summary>
        public IApiBuilder WithUsedInApp(string identifierInApp, string tooltip, bool updateAvailable = false)
        {
            (IdentifierInApp, UsedInAppTooltip, UpdateAvailable) = (identifierInApp, tooltip, updateAvailable);
            return this;
        }

        public IApiBuilder AddRightIcon(Action<IIconBuilder> builder) { RightIcons.Add(IconView.Of(builder)); return this; }

        public IApiBuilder WithDetails(string markdown) { Details = markdown; return this; }

        /// <summary>
        /// The group is added only after the delegate returns; if the delegate throws, nothing is
        /// added.
        /// </summary>
        public IApiBuilder AddGroup(Action<IApiElementGroupBuilder> builder)
        {
            var group = new ApiElementGroupView();
            builder(group);
            Groups.Add(group);
            return this;
        }

        /// <summary>
        /// Returns this same instance.
        /// </summary>
        public IApi Build() => this;
    }

    /// <summary>
    /// A group of an API's elements (e.g. its events), as IApiBuilder.AddGroup and CreateApiElementGroupBuilder build it.
    /// </summary>
    public class ApiElementGroupView : IApiElementGroupBuilder, IApiElementGroup
    {
        public IconView Icon { get; private set; }
        public string Title { get; private set; }
        /// <summary>
        /// Filled only through AddElement, in call order.
        /// </summary>
        public List<ApiElementView> Elements { get; } = new List<ApiElementView>();

        public IApiElementGroupBuilder WithIcon(Action<IIconBuilder> builder) { Icon = IconView.Of(builder); return this; }

        public IApiElementGroupBuilder WithTitle(string title) { Title = title; return this; }

        /// <summary>
        /// Same pattern as AddGroup: the element is added after the caller's delegate has filled it
        /// in.
        /// </summary>
        public IApiElementGroupBuilder AddElement(Action<IApiElementBuilder> builder)
        {
            var element = new ApiElementView();
            builder(element);
            Elements.Add(element);
            return this;
        }

        /// <summary>
        /// Returns this same instance, so the group and its builder are one object.
        /// </summary>
        public IApiElementGroup Build() => this;
    }

    /// <summary>
    /// An element of an API (e.g. an event): what it shows, whether the app uses it, and what dragging it hands over.
    /// </summary>
    public class ApiElementView : IApiElementBuilder
    {
        /// <summary>
        /// There is no Build method here; AddElement keeps the view itself as the element.
        /// </summary>
        public string Id { get; private set; }
        public string Context { get; private set; }
        public string DragData { get; private set; }
        public IconView MainIcon { get; private set; }
        public string Title { get; private set; }
        public string Summary { get; private set; }
        public List<IconView> DetailIcons { get; } = new List<IconView>();
        public bool UsedInApp { get; private set; }
        public string UsedInAppTooltip { get; private set; }
        public List<CapabilityView> Capabilities { get; } = new List<CapabilityView>();
        public string Details { get; private set; }
        public List<string> Problems { get; } = new List<string>();

        public IApiElementBuilder WithId(string id) { Id = id; return this; }

        public IApiElementBuilder WithContext(string context) { Context = context; return this; }

        public IApiElementBuilder WithDragData(string dragData) { DragData = dragData; return this; }

        public IApiElementBuilder WithMainIcon(Action<IIconBuilder> builder) { MainIcon = IconView.Of(builder); return this; }

        public IApiElementBuilder WithTitle(string title) { Title = title; return this; }

        public IApiElementBuilder WithSummary(string summary) { Summary = summary; return this; }

        public IApiElementBuilder AddDetailIcon(Action<IIconBuilder> builder) { DetailIcons.Add(IconView.Of(builder)); return this; }

        /// <summary>
        /// The flag and its tooltip are always set together.
        /// </summary>
        public IApiElementBuilder WithUsedInApp(bool usedInApp, string tooltip) { (UsedInApp, UsedInAppTooltip) = (usedInApp, tooltip); return this; }

        public IApiElementBuilder AddCapability(Action<ICapabilityBuilder> builder)
        {
            var capability = new CapabilityView();
            builder(capability);
            Capabilities.Add(capability);
            return this;
        }

        public IApiElementBuilder WithDetails(string markdown) { Details = markdown; return this; }

        /// <summary>
        /// Problems accumulate; nothing removes one once it has been added.
        /// </summary>
        public IApiElementBuilder AddProblem(string problem) { Problems.Add(problem); return this; }
    }

    /// <summary>
    /// What an element can do (e.g. PUB, SUB), and whether it does.
    /// </summary>
    public class CapabilityView : ICapabilityBuilder
    {
        public string Name { get; private set; }
        public string Tooltip { get; private set; }
        /// <summary>
        /// Stays false unless WithActive sets it.
        /// </summary>
        public bool Active { get; private set; }

        public ICapabilityBuilder WithName(string name) { Name = name; return this; }

        public ICapabilityBuilder WithTooltip(string tooltip) { Tooltip = tooltip; return this; }

        public ICapabilityBuilder WithActive(bool active) { Active = active; return this; }
    }

    /// <summary>
    /// An icon: the address of its image and its tooltip.
    /// </summary>
    public class IconView : IIconBuilder
    {
        public string Url { get; private set; }
        public string Tooltip { get; private set; }

        public IIconBuilder WithUrl(string url) { Url = url; return this; }

        public IIconBuilder WithTooltip(string tooltip) { Tooltip = tooltip; return this; }

        /// <summary>
        /// The shared helper for every method that takes an icon delegate: it creates the icon,
        /// lets the delegate fill it in and returns it.
        /// </summary>
        internal static IconView Of(Action<IIconBuilder> builder)
        {
            var icon = new IconView();
            builder(icon);
            return icon;
        }
    }
}

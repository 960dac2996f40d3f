using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// An HTML list (ul) of the items added. An item's content and title are HTML as given: callers encode their own text
    /// and put their images' markup in the content.
    /// </summary>
    public class HtmlListBuilder : IHtmlListBuilder
    {
        private readonly List<HtmlListItemBuilder> items = new List<HtmlListItemBuilder>();

        public IHtmlListBuilder AddItem(Action<IHtmlListItemBuilder> builder)
        {
            var item = new HtmlListItemBuilder();
            builder(item);
            items.Add(item);
            return this;
        }

        public string Build() => "<ul>" + string.Concat(items.Select(item => item.Build())) + "</ul>";
    }

    /// <summary>
    /// An item (li) of an HTML list: its title as the item's title attribute, its content, then its sub-lists.
    /// </summary>
    public class HtmlListItemBuilder : IHtmlListItemBuilder
    {
        private readonly List<HtmlListBuilder> subLists = new List<HtmlListBuilder>();
        private string content;
        private string title;

        public IHtmlListItemBuilder WithContent(string content) { this.content = content; return this; }

        public IHtmlListItemBuilder WithTitle(string title) { this.title = title; return this; }

        public IHtmlListItemBuilder WithSubList(Action<IHtmlListBuilder> builder)
        {
            var subList = new HtmlListBuilder();
            builder(subList);
            subLists.Add(subList);
            return this;
        }

        internal string Build() =>
            (title == null ? "<li>" : $"<li title=\"{title}\">") + content + string.Concat(subLists.Select(list => list.Build())) + "</li>";
    }
}

using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
    /// <summary>
    /// A named group of template items (page templates or building blocks), ordered by its weight.
    /// </summary>
    public sealed class TemplateCategory<TItem>
    {
        public TemplateCategory(string name, int weight, IEnumerable<TItem> items)
        {
            Name = name;
            Weight = weight;
            Items = new List<TItem>(items);
        }

        public string Name { get; }

        public int Weight { get; }

        public IReadOnlyList<TItem> Items { get; }
    }
}

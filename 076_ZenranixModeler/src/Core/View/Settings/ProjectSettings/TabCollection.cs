/*
 * Collects tab names with their weights as parts declare them. A name that is already present
 * keeps its first weight, and later duplicates are ignored.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Core.View.Settings.ProjectSettings
{
    class TabCollection : ITabCollection
    {
        public IDictionary<LocalizableString, double> Tabs { get; } = new Dictionary<LocalizableString, double>();

        public void AddTab(LocalizableString name, double weight)
        {
            Tabs.TryAdd(name, weight);
        }
    }
}

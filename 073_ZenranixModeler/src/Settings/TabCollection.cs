using System.Collections.Generic;

namespace Zenranix.Modeler.Settings
{
	/// <summary>
	/// Collection of tabs
	/// </summary>
	class TabCollection : ITabCollection
	{
		/// <summary>
		/// Name to weight; the first weight added for a name wins, so later parts cannot move an
		/// existing tab.
		/// </summary>
		private readonly IDictionary<string, double> tabs = new Dictionary<string, double>();

		/// <summary>
		/// Add a new tab if it's unknown
		/// </summary>
		/// <param name="name">Name of the tab</param>
		/// <param name="weight">Sorting order weight to place it somewhere relative</param>
		public void AddTab(string name, double weight)
		{
			if (!tabs.ContainsKey(name))
				tabs.Add(name, weight);
		}

		/// <summary>
		/// Gets a dictionary of tabs and weights
		/// </summary>
		public IDictionary<string, double> Tabs
		{
			get { return tabs; }
		}
	}
}

/*
 * Exported to MEF as an IPlugin, gathering every exported IStoriesControlPlugin into one
 * enumerable filled during composition.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenranix.Modeler.Plugins;

namespace Zenranix.Modeler.Sprintr
{
	[Export(typeof(IPlugin))]
	internal class StoriesControlPluginRegistry : PluginBase<StoriesControlPluginRegistry>
	{
		[ImportMany]
		public IEnumerable<IStoriesControlPlugin> Plugins { get; private set; }
	}
}

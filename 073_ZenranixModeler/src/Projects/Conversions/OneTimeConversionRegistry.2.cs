/*
 * Collects one-time conversions from all providers, ordered by provider weight. Init rejects
 * duplicate conversion names.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Conversions
{
	[Service]
	class OneTimeConversionRegistry : PluginBase<OneTimeConversionRegistry>
	{
		readonly IEnumerable<IOneTimeConversionProvider> providers;

		public OneTimeConversionRegistry(IEnumerable<IOneTimeConversionProvider> providers) {
			this.providers = providers;
		}

		/// <summary>
		/// Rebuilt on every access.
		/// </summary>
		public IEnumerable<IOneTimeConversion> OneTimeConversions => providers.OrderBy(c => c.Weight).SelectMany(provider => provider.Conversions);

		public override void Init()
		{
			// ProjectConversion derives each marker ID from the conversion name, so two
			// conversions with the same name would share one marker.
			var duplicates = OneTimeConversions.Duplicates(conversion => conversion.Name).ToList();
			if (duplicates.Any())
				throw new System.InvalidOperationException("Duplicate one-time conversion names: " + duplicates.CommaSeparated());
		}
	}
}

/*
 * Collects one-time conversions from all registered providers, ordered by provider Weight, and
 * refuses to initialise when two conversions share a name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Conversions
{
    [Service]
    internal class OneTimeConversionRegistry : PluginBase<OneTimeConversionRegistry>
    {
        private readonly IEnumerable<IOneTimeConversionProvider> providers;

        public OneTimeConversionRegistry(IEnumerable<IOneTimeConversionProvider> providers)
        {
            this.providers = providers;
        }

        public IEnumerable<IOneTimeConversion> OneTimeConversions => this.providers.OrderBy(c => c.Weight).SelectMany(provider => provider.Conversions);

        public override void Init()
        {
            // Names must be unique because ProjectConversion derives each marker ID from the name;
            // a second conversion with the same name would find the first one's marker and be
            // skipped.
            var duplicates = this.OneTimeConversions.Duplicates(conversion => conversion.Name).ToList();
            if (duplicates.Any())
            {
                throw new InvalidOperationException("Duplicate one-time conversion names: " + duplicates.CommaSeparated());
            }
        }
    }
}

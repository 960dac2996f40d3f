/*
 * Registers the HTTP one-time conversions as a service; Conversions builds a new list on each
 * read, holding only a ConvertHttpConfiguration instance.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [Service]
    internal class HttpConversionProvider : IOneTimeConversionProvider
    {
        public IEnumerable<IOneTimeConversion> Conversions
        {
            get
            {
                return new List<IOneTimeConversion> {
                    new ConvertHttpConfiguration(),
                };
            }
        }

        public int Weight => 1;
    }
}

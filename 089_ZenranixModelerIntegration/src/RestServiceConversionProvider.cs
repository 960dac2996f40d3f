/*
 * Registers, as a service, the one-time conversions for consumed REST services.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [Service]
    class RestServiceConversionProvider : IOneTimeConversionProvider
    {
        public int Weight => 1;

        /// <summary>
        /// Every read of this property builds a new list of fresh conversion instances.
        /// </summary>
        public IEnumerable<IOneTimeConversion> Conversions => new List<IOneTimeConversion>()
        {
            new AddDefaultAcceptHeaderConversion(),
            new AddDefaultContentTypeHeaderConversion(),
            new OldStringBodyToValueTemplateConversion()
        };
    }
}

/*
 * Service that offers the one-time conversion creating view entity source documents, with Weight
 * 1; each read of Conversions builds a new list.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Conversions
{
    [Service]
    public class ViewEntityDocumentConversionProvider : IOneTimeConversionProvider
    {
        public int Weight => 1;

        public IEnumerable<IOneTimeConversion> Conversions => new List<IOneTimeConversion>
        {
            new ViewEntityOqlToSourceDocOqlConversion(),
        };
    }
}

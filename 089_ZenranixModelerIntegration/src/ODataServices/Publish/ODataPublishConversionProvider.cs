/*
 * Supplies the OData publish conversions as one list; a new list of new conversion objects is
 * built each time Conversions is read.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    [Service]
    class ODataPublishConversionProvider : IOneTimeConversionProvider
    {
        public IEnumerable<IOneTimeConversion> Conversions =>
            new List<IOneTimeConversion>()
            {
                new ConvertPublishedODataServiceVersionDefault(),
                new ConvertPublishedODataVersion(),
                new ConvertPublishedODataResourceUpdatable(),
                new ConvertPublishedODataResourceIDs(),
                new ConvertCountable(),
                new ConvertFilterableSortable(),
                new ConvertTopSkipSupported(),
                new ConvertEnumerationAsString(),
                new ConvertNewNamespace(),
                new ConvertPath()
            };

        public int Weight => 1;
    }
}

/*
 * Supplies the OData consume one-time conversions through a provider that reports a weight of 1.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [Service]
    internal class ODataConsumeConversionProvider : IOneTimeConversionProvider
    {
        public IEnumerable<IOneTimeConversion> Conversions
        {
            get
            {
                // Each read of Conversions builds a new list of new conversion instances, in the
                // order written here. ConvertODataUpdatableCapabilities and
                // ConvertODataUpdatableAssociationCapabilities both set the same association
                // updatable flags from the same schema lookup.
                return new List<IOneTimeConversion>
                {
                    new ConvertAttributeCapabilities(),
                    new ConvertConsumedODataServiceName(),
                    new ConvertConsumedODataAttributeRemoteType(),
                    new ConvertODataVersion(),
                    new ConvertCapabilitiesToSource(),
                    new ConvertODataUpdatableCapabilities(),
                    new ConvertODataUpdatableAssociationCapabilities(),
                    new ConvertKeyPartRemoteType(),
                    new ConvertRepresentsStreamForODataMappedValue(),
                    new ConvertCreatableDeletable(),
                    new ConvertNavigability2(),
                    new ConvertEnumerationSource(),
                    new ConvertRemoteEnumerationValue(),
                    new ConvertConfigurationMicroflow(),
                };
            }
        }

        public int Weight { get { return 1; } }
    }
}

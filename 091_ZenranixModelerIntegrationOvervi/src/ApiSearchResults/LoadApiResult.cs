/*
 * Result of loading one API: the Api itself plus its contracts. The contracts list is created
 * lazily, so it is never null when read.
 */
using JetBrains.Annotations;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Zenranix.Common;

using Zenranix.Modeler.DataHubConnector.CatalogNew;

namespace Zenranix.Modeler.IntegrationOverview.ApiSearchResults
{
    [PublicAPI]
    public class LoadApiResult : TextJsonSerializationBase
    {
        private ICollection<Contract> contracts;
        
        public Api Api { get; init; }

        [UsedImplicitly]
        public ICollection<Contract> Contracts
        {
            get => contracts ??= new Collection<Contract>();
            init => contracts = value;
        }
    }
}

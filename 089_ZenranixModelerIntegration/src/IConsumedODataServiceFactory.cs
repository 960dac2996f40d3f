/*
 * Builds consumed OData services for a module, either from an API and its metadata, or from a
 * loaded API result. The second overload takes a schema support check and returns a Result instead
 * of the service.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.IntegrationOverview.ApiSearchResults;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using System;

namespace Zenranix.Modeler.Integration
{
    public interface IConsumedODataServiceFactory
    {
        ConsumedODataService Create(IModule module, Api api, ODataMetadata metadata, IProgressInfo info);
        Result<ConsumedODataService> Create(LoadApiResult loadApiResult, IModule module, Func<ISchema, Result> isSupported, IProgressInfo info);
    }
}

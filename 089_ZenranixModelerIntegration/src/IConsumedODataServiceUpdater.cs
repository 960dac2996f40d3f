/*
 * Updates a consumed OData service from a URI using a yes/no question callback, returning a Result
 * of bool.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public interface IConsumedODataServiceUpdater
    {
        Result<bool> UpdateFromUri(ConsumedODataService service, Uri uri, Func<string, bool> askQuestion);
    }
}

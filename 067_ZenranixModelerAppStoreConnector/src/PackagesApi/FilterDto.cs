/*
 * One filter name and its value, sent as "name=value" in a template query.
 */
using System;
using Zenranix.Common;

namespace Zenranix.Modeler.AppStoreConnector.PackagesApi
{
    public class FilterDto
    {
        [UsedImplicitly] public String FilterName { get; set; }

        [UsedImplicitly] public String Value { get; set; }
    }
}

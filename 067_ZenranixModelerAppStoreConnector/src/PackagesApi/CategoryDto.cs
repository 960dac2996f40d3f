/*
 * One category read from the categories request: its display name and the filters that select its
 * templates.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;

namespace Zenranix.Modeler.AppStoreConnector.PackagesApi
{
    public class CategoryDto
    {
        [UsedImplicitly]
        public String DisplayName { get; set; }

        [UsedImplicitly]
        public List<FilterDto> Filters { get; set; }
    }
}

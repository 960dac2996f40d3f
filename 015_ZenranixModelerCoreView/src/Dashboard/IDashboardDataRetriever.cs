/*
 * Reports dashboard categories and templates through callbacks rather than return values; success
 * receives the items and failure receives a collection of exceptions.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.AppStoreConnector.DataSources;

namespace Zenranix.Modeler.Core.View.Dashboard
{
    public interface IDashboardDataRetriever
    {
        void GetCategories(Action<IEnumerable<MxSubcategory>> onSuccess, Action<IEnumerable<Exception>> onFailure);
        void GetTemplates(string templateCategoryName, Action<IEnumerable<AppTemplateOverviewDataSource>> onSuccess, Action<IEnumerable<Exception>> onFailure);
    }
}

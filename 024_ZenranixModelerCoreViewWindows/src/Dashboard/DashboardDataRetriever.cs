/*
 * Loads app template categories, and the templates of one category, on a background task and
 * reports the result through callbacks. Each public method starts a task that runs its private
 * synchronous counterpart; HandleTaskResult then attaches a continuation that passes either the
 * result to onSuccess or the task's inner exceptions to onFailure. Each load asks the factory for
 * a new provider and blocks on its category request inside the task. When no user is signed in,
 * the loaders return null, and onSuccess receives that null; onFailure is not called. The
 * continuation is given no scheduler, so callers should not assume the callbacks arrive on the UI
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.AppStoreConnector.DataSources;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.AppStoreIntegration;
using Zenranix.Modeler.Core.View.Dashboard;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Windows.Dashboard
{
    [Service]
    internal class DashboardDataRetriever : IDashboardDataRetriever
    {
        private readonly ISignInManager signInManager;
        private readonly IAppTemplateProviderFactory appTemplateProviderFactory;

        /// <summary>
        /// Throws ArgumentNullException if either dependency is null, so both fields are non-null
        /// for the object's whole life.
        /// </summary>
        public DashboardDataRetriever([NotNull] ISignInManager signInManager, [NotNull] IAppTemplateProviderFactory appTemplateProviderFactory)
        {
            if (signInManager == null)
            {
                throw new ArgumentNullException("signInManager");
            }

            if (appTemplateProviderFactory == null)
            {
                throw new ArgumentNullException("appTemplateProviderFactory");
            }

            this.signInManager = signInManager;
            this.appTemplateProviderFactory = appTemplateProviderFactory;
        }
        
        public void GetTemplates(string templateCategoryName, Action<IEnumerable<AppTemplateOverviewDataSource>> onSuccess, Action<IEnumerable<Exception>> onFailure)
        {
            HandleTaskResult(
                Task.Factory.StartNew(() => GetTemplates(templateCategoryName)),
                onSuccess,
                onFailure);
        }

        public void GetCategories(Action<IEnumerable<MxSubcategory>> onSuccess, Action<IEnumerable<Exception>> onFailure)
        {
            HandleTaskResult(
                Task.Factory.StartNew(GetCategories),
                onSuccess,
                onFailure);
        }

        /// <summary>
        /// Reading t.Result rethrows a faulted or cancelled task as an AggregateException, and
        /// onFailure receives its InnerExceptions. onSuccess is called outside the try, so an
        /// exception thrown by onSuccess itself is not routed to onFailure.
        /// </summary>
        private static void HandleTaskResult<T>(Task<T> task, Action<T> onSuccess, Action<IEnumerable<Exception>> onFailure)
        {
            task.ContinueWith(
                t =>
                {
                    // Assigned from the task result before onSuccess is called.
                    T result = default(T);

                    try
                    {
                        result = t.Result;
                    }
                    catch (AggregateException ex)
                    {
                        onFailure(ex.InnerExceptions);
                        return;
                    }

                    // Called only when the task succeeded.
                    onSuccess(result);
                });
        }

        private AppTemplateProvider GetAppTemplateProvider()
        {
            // A new provider is created for every load; nothing is cached between calls.
            return this.appTemplateProviderFactory.Create();
        }

        [CanBeNull]
        private IEnumerable<AppTemplateOverviewDataSource> GetTemplates(string templateCategoryName)
        {
            if (!signInManager.IsUserSignedIn)
            {
                // When signed out, null is returned on purpose, and onSuccess receives it as a "no
                // data" result.
                return null;
            }

            // The templates of a category come with the categories.
            var templates = GetAppTemplateProvider().GetCategoriesAsync().GetAwaiter().GetResult()
                .Where(category => category.Name == templateCategoryName)
                .SelectMany(category => category.AppTemplateOverviewDataSources);
            
            return templates == null
                ? null
                : templates.ToList();
        }

        [CanBeNull]
        private IEnumerable<MxSubcategory> GetCategories()
        {
            if (!signInManager.IsUserSignedIn)
            {
                return null;
            }

            // GetResult blocks this background thread until the provider's request completes and
            // rethrows its exception directly, which the task then carries to onFailure.
            var categories = GetAppTemplateProvider().GetCategoriesAsync().GetAwaiter().GetResult();

            return categories == null
                ? null
                : categories.ToList();
        }
    }
}

/*
 * Builds an app-template catalog from the app store. GetCategoriesAsync fetches the categories
 * through a V3 client, then fetches each category's templates, caches them and turns them into
 * subcategories of numbered template overviews. GetAppAsync answers from that cache by UUID and
 * uses a V2 lookup only on a miss. HandleFailure turns any failed result into an exception.
 */
using Zenranix.Modeler.AppStoreConnector.DataSources;
using Zenranix.Modeler.AppStoreConnector.PackagesApi;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.AppStoreConnector
{
    [Service]
    public class AppTemplateProvider : IAppTemplateProvider
    {
        private readonly IAppStoreClientFactory appStoreClientNewFactory;
        /// <summary>
        /// Templates from the latest GetCategoriesAsync call. It stays empty until categories have
        /// been loaded, so GetAppAsync misses before that.
        /// </summary>
        private readonly List<PackageVersionV3Dto> allTemplates;

        public AppTemplateProvider(IAppStoreClientFactory appStoreClientNewFactory)
        {
            this.appStoreClientNewFactory = appStoreClientNewFactory;
            this.allTemplates = new List<PackageVersionV3Dto>();
        }

        public async Task<IEnumerable<MxSubcategory>> GetCategoriesAsync()
        {
            // Clearing first drops templates left over from an earlier load.
            allTemplates.Clear();
            List<MxSubcategory> categories = new();
            IAppStoreV3Client appStoreClient = this.appStoreClientNewFactory.CreateV3();
            var categoriesResult = await appStoreClient.GetCategoriesAsync(CancellationToken.None).ConfigureAwait(false);

            if (categoriesResult.Failed)
            {
                HandleFailure(categoriesResult);
            }

            for (int i = 0; i < categoriesResult.Value.Count; i++)
            {
                CategoryDto category = categoriesResult.Value[i];
                var templatesResult = await appStoreClient.GetAppTemplatesAsync(category, token: CancellationToken.None).ConfigureAwait(false);

                if (templatesResult.Failed)
                {
                    HandleFailure(templatesResult);
                }

                allTemplates.AddRange(templatesResult.Value);

                // Numbering restarts at 1 in each category, so three templates get 1, 2 and 3. The
                // subcategory itself takes its list position i.
                int templateIndex = 1;

                categories.Add(new(i, category.DisplayName,
                    templatesResult.Value.Select(template => new AppTemplateOverviewDataSource(
                        template.Title,
                        templateIndex++,
                        template.Description,
                        template.LogoUrl,
                        template.StudioProVersion,
                        template.UUID,
                        (template.Screenshots?.Select(s => new Tuple<string, string>(s.Url, s.Type))))))
                );
            }

            return categories;
        }

        public async Task<MxApp> GetAppAsync(string appId)
        {
            var existingTemplate = allTemplates.FirstOrDefault(t => t.UUID == appId);

            if (existingTemplate is not null)
            {
                return new MxApp(existingTemplate.UUID, existingTemplate.Title);
            }

            // On a cache miss the app's id and title come from the fetched template's version UUID
            // and name, not from a template UUID.
            var templateResult = await this.appStoreClientNewFactory.CreateV2().GetAppTemplateAsync(appId);

            if (templateResult.Failed)
            {
                HandleFailure(templateResult);
            }

            return new MxApp(templateResult.Value.Version.VersionUUID, templateResult.Value.Version.Name);
        }

        /// <summary>
        /// Always throws: the stored exception if there is one, otherwise a new exception with the
        /// error message's original value.
        /// </summary>
        private static void HandleFailure<T>(Result<T> result)
        {
            if (result.Exception != null)
            {
                throw result.Exception;
            }

            throw new Exception(result.ErrorMessage.OriginalValue);
        }
    }
}

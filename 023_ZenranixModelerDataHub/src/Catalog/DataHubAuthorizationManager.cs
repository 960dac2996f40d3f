/*
 * Tracks whether the signed-in user can reach the catalog. On each sign-in or sign-out, and
 * whenever CheckDataHubAccessAsync is called, it builds a client through the factory, asks it
 * about access and stores the answer in HasAccess. AccessChanged is raised only when that value
 * flips.
 */
using System;
using System.Threading.Tasks;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UserManagement;

namespace Zenranix.Modeler.DataHub.Catalog
{
    [Service]
    internal class DataHubAuthorizationManager : IDataHubAuthorizationManager
    {
        private readonly ICatalogClientFactory catalogClientFactory;
        private readonly ISignInManager signInManager;

        public event Action AccessChanged;

        public DataHubAuthorizationManager(ICatalogClientFactory catalogClientFactory, ISignInManager signInManager)
        {
            this.catalogClientFactory = catalogClientFactory;
            this.signInManager = signInManager;

            signInManager.UserSignedIn += async () => await CheckDataHubAccessAsync().ConfigureAwait(false);
            signInManager.UserSignedOut += async () => await CheckDataHubAccessAsync().ConfigureAwait(false);
        }

        public bool HasAccess { get; private set; }

        public async Task CheckDataHubAccessAsync()
        {
            // The old value is captured first so the event fires only on a real change, for
            // example false to true after sign-in, and not when a re-check gives the same answer.
            var oldHasAccess = HasAccess;
            if (signInManager.IsUserSignedIn)
            {
                var catalogClient = await catalogClientFactory.CreateAsync().ConfigureAwait(false);
                var hasAccess = await catalogClient.CheckAccessAsync().ConfigureAwait(false);
                HasAccess = hasAccess;
            }
            else
            {
                // Signed out means no access, decided without creating a client or contacting the
                // catalog.
                HasAccess = false;
            }

            if (oldHasAccess != HasAccess)
            {
                AccessChanged?.Invoke();
            }
        }
    }
}

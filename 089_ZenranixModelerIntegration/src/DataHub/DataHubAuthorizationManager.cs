/*
 * Tracks whether the user may use Data Hub features. It re-runs CheckDataHubAccessAsync whenever
 * the sign-in manager reports a sign-in or sign-out. HasAccess reports true in every state.
 */
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using System;
using System.Threading.Tasks;
#pragma warning disable 612

namespace Zenranix.Modeler.Integration.DataHub
{
    [Service]
    internal class DataHubAuthorizationManager : IDataHubAuthorizationManager
    {
        private readonly ICatalogClientFactory catalogClientFactory;
        private readonly ISignInManager signInManager;

        public event Action AccessChanged;

        public DataHubAuthorizationManager(
            ICatalogClientFactory catalogClientFactory,
            ISignInManager signInManager)
        {
            this.catalogClientFactory = catalogClientFactory;
            this.signInManager = signInManager;
            // Both subscriptions are made once in the constructor and never removed, so they last
            // as long as the sign-in manager holds this instance.
            signInManager.UserSignedIn += async () => await CheckDataHubAccessAsync().ConfigureAwait(false);
            signInManager.UserSignedOut += async () => await CheckDataHubAccessAsync().ConfigureAwait(false);
        }

        public bool HasAccess => true;

        public async Task CheckDataHubAccessAsync()
        {
        }
    }
}

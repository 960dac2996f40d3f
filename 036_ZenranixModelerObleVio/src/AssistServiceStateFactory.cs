/*
 * Builds assist service state objects: the three injected services live as long as the factory,
 * and each Create call combines them with the caller's assist service and change detector in a new
 * AssistServiceState.
 */
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio
{
    [Service]
    internal class AssistServiceStateFactory : IAssistServiceStateFactory
    {
        private readonly IMarsApiPingerFactory pingerFactory;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly ISignInManager signInManager;

        public AssistServiceStateFactory(
            IMarsApiPingerFactory pingerFactory,
            IGuiThreadExecutor guiThreadExecutor,
            ISignInManager signInManager
        )
        {
            this.pingerFactory = pingerFactory;
            this.guiThreadExecutor = guiThreadExecutor;
            this.signInManager = signInManager;
        }

        /// <summary>
        /// Each call returns a new instance, so callers share no state object. The pinger factory
        /// itself is handed over, not a pinger.
        /// </summary>
        public IAssistServiceState Create(
            IAssistService assistService,
            IMicroflowContextChangeDetector microflowContextChangeDetector
        )
        {
            return new AssistServiceState(
                assistService,
                pingerFactory,
                guiThreadExecutor,
                signInManager,
                microflowContextChangeDetector
            );
        }
    }
}

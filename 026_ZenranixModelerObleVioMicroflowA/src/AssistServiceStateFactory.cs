/*
 * Builds AssistServiceState objects. The pinger factory, GUI executor and sign-in manager come
 * from its own constructor; the assist service, change detector and editor manager for one
 * microflow come from the caller.
 */
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UserManagement;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    [ServiceAttribute]
    internal class AssistServiceStateFactory: IAssistServiceStateFactory
    {
        private readonly IMarsApiPingerFactory pingerFactory;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly ISignInManager signInManager;

        public AssistServiceStateFactory(IMarsApiPingerFactory pingerFactory,  IGuiThreadExecutor guiThreadExecutor,
            ISignInManager signInManager)
        {
            this.pingerFactory = pingerFactory;
            this.guiThreadExecutor = guiThreadExecutor;
            this.signInManager = signInManager;
        }

        /// <summary>
        /// Each call creates a new state that subscribes to sign-in and editor events; the owning
        /// AssistService disposes it.
        /// </summary>
        public IAssistServiceState Create(IAssistService assistService, IMicroflowContextChangeDetector microflowContextChangeDetector, ITabbedEditorManager tabbedEditorManager)
        {
            return new AssistServiceState(assistService, pingerFactory, guiThreadExecutor, signInManager, microflowContextChangeDetector, tabbedEditorManager);
        }
    }
}

/*
 * Holds the services a sign-in form needs and creates a form from them whenever a redirect handler
 * is supplied, so callers pass only the handler.
 */
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Core.View.MainWindow;

namespace Zenranix.Modeler.UserManagement
{
    [Service]
    internal class SignInFormFactory : ISignInFormFactory
    {
        private readonly IProxySettingsDialogFactory proxySettingsDialogFactory;
        private readonly IUrlOpener urlOpener;
        private readonly IWindowFlasher windowFlasher;
        private readonly IOptionProvider optionProvider;
        private readonly IModelerSettingsManager modelerSettingsManager;

        public SignInFormFactory(IOptionProvider optionProvider, IModelerSettingsManager modelerSettingsManager, 
            IProxySettingsDialogFactory proxySettingsDialogFactory, IUrlOpener urlOpener, IWindowFlasher windowFlasher)
        {
            this.proxySettingsDialogFactory = proxySettingsDialogFactory;
            this.urlOpener = urlOpener;
            this.windowFlasher = windowFlasher;
            this.optionProvider = optionProvider;
            this.modelerSettingsManager = modelerSettingsManager;
        }

        /// <summary>
        /// Every call constructs a new form; the same injected services are passed to each one.
        /// </summary>
        public ISignInForm CreateForm(AuthorizeRedirectHandler authorizeRedirectHandler)
        {
            return new SignInForm(authorizeRedirectHandler, optionProvider, modelerSettingsManager, 
                proxySettingsDialogFactory, urlOpener, windowFlasher);
        }
    }
}

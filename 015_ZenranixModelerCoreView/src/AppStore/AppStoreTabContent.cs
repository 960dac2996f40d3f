/*
 * Defines an Eto control whose work is done by the platform handler that the Eto.Handler attribute
 * registers. The constructor passes the importer, the data-manager factory, the sign-in manager
 * and the importer UI to the handler's Init. The public methods forward subcategory, app and
 * privacy-type requests to the handler unchanged. GetCallback gives the handler the callback
 * instance it uses to reach this control.
 */
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.AppStoreIntegration;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.UserManagement;
using Eto.Forms;
using Control = Eto.Forms.Control;

namespace Zenranix.Modeler.Core.View.AppStore
{
    [Eto.Handler(typeof(AppStoreTabContent.IAppStoreTabContentHandler))]
    public partial class AppStoreTabContent : Control, IDockableWindowContent, IBindable
    {
        protected override object GetCallback()
        {
            return this.callback;
        }

        /// <summary>
        /// This is the handler Eto created for the control, cast to the interface. The cast depends
        /// on the registered platform handler implementing IAppStoreTabContentHandler.
        /// </summary>
        private IAppStoreTabContentHandler Handler
        {
            get { return (IAppStoreTabContentHandler)base.Handler; }
        }

        /// <summary>
        /// The field is initialized in its declaration, which C# runs before the base Control
        /// constructor, so the instance already exists if that constructor calls GetCallback.
        /// </summary>
        private readonly AppStoreTabContentCallback callback = new AppStoreTabContentCallback();

        public AppStoreTabContent(
            IAppStoreAppImporter appStoreAppImporter,
            IAppStoreDataManagerFactory appStoreDataManagerFactory,
            ISignInManager signInManager,
            IAppStoreAppImporterUI appStoreAppImporterUI)
        {
            // Init must run here so the handler has its services before any forwarded call reaches
            // it.
            this.Handler.Init(appStoreAppImporter, appStoreDataManagerFactory, signInManager, appStoreAppImporterUI);
        }

        public void OpenSubCategory(MxSubcategory subCategory)
        {
            this.Handler.OpenSubCategory(subCategory);
        }

        public void OpenApp(string appId)
        {
            this.Handler.OpenApp(appId);
        }

        public void SetPrivacyType(PrivacyType privacyType)
        {
            this.Handler.SetPrivacyType(privacyType);
        }

        private class AppStoreTabContentCallback : Eto.Forms.Control.Callback, IAppStoreTabContentCallback
        {
        }

        /// <summary>
        /// The callback the platform handler gets; it adds nothing to the control's.
        /// </summary>
        public interface IAppStoreTabContentCallback : Control.ICallback
        {
        }

        /// <summary>
        /// This is the contract the platform handler fulfils. Init receives the services once from
        /// the constructor, and each remaining method matches one public forwarding method above.
        /// </summary>
        public interface IAppStoreTabContentHandler : Control.IHandler
        {
            void Init(IAppStoreAppImporter appStoreAppImporter, IAppStoreDataManagerFactory appStoreDataManagerFactory, ISignInManager signInManager, IAppStoreAppImporterUI appStoreAppImporterUI);
            void OpenSubCategory(MxSubcategory subCategory);
            void OpenApp(string appId);
            void SetPrivacyType(PrivacyType privacyType);
        }
    }
}

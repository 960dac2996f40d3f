/*
 * Gives read-only access to the current user's personal certificate store, opened once at
 * construction and kept open for the object's lifetime.
 */
using System.Security.Cryptography.X509Certificates;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [ServiceAttribute]
    public class UserCertificateStore: IUserCertificateStore
    {
        private readonly X509Store store;

        public UserCertificateStore()
        {
            this.store = new X509Store(StoreLocation.CurrentUser);
            this.store.Open(OpenFlags.ReadOnly);
        }

        public X509Certificate2Collection Certificates => this.store.Certificates;
    }
}

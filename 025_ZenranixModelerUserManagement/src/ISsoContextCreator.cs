/*
 * Contract for building retrieve and refresh SSO contexts, each in a blocking and an awaitable
 * form; failures are reported through the returned context's fields.
 */
using System.Threading.Tasks;

namespace Zenranix.Modeler.UserManagement
{
    public interface ISsoContextCreator
    {
        SsoRetrieveContext CreateRetrieveContext();
        Task<SsoRetrieveContext> CreateRetrieveContextAsync();
        SsoRefreshContext CreateRefreshContext();
        Task<SsoRefreshContext> CreateRefreshContextAsync();
    }
}

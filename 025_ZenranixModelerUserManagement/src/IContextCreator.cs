/*
 * Contract for building authorize, retrieve and refresh contexts, with both synchronous and
 * asynchronous refresh creation, plus clearing them.
 */
using System.Threading.Tasks;

namespace Zenranix.Modeler.UserManagement
{
	internal interface IContextCreator
	{
		Task<AuthorizeContext> CreateAuthorizeContextAsync();
		Task<SsoRetrieveContext> CreateRetrieveContextAsync();
		SsoRefreshContext CreateRefreshContext();
		Task<SsoRefreshContext> CreateRefreshContextAsync();
		void Clear();
	}
}

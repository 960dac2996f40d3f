/*
 * Refreshes authentication tokens, either blocking or as a Task, and each form returns a bool.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Threading.Tasks;
using Zenranix.Common;
using Newtonsoft.Json;

namespace Zenranix.Modeler.UserManagement
{
    public interface IAuthenticationTokensRefresher
    {
        bool Refresh();

        Task<bool> RefreshAsync();
    }
}

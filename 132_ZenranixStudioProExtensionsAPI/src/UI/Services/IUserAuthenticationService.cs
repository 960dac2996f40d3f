using System.Security;
using System.Threading.Tasks;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Services
{
	/// <summary>
	/// Provides access to Zenranix user authentication
	/// </summary>
	public interface IUserAuthenticationService
	{
		/// <summary>
		/// Sign in user if the user is not logged in. Retrieves the username and password.
		/// </summary>
		/// <returns>Username and password.</returns>
		Task<(string UserName, SecureString Password)?> RetrieveCredentialsOrSignInAsync();

		/// <summary>
		/// Attempt to retrieve username and password from the secure store. A sign in window is not
		/// shown if the user is not logged in and no values are retreived.
		/// </summary>
		/// <returns>
		/// Username and password if they are saved in the secure store. Null if user is not logged in
		/// and credentials are not saved on disk.
		/// </returns>
		Task<(string UserName, SecureString Password)?> TryRetrieveCredentialsAsync();
		/// <summary>
		/// Gets the name of the current user.
		/// </summary>
		bool TryRetrieveUserName(out string userName);
	}
}

using System.Security;
using Zenranix.StudioPro.ExtensionsAPI.Model;

#nullable enable

namespace Zenranix.StudioPro.ExtensionsAPI.Services
{
	/// <summary>
	/// Service to interact with the Secret Manager of the Studio Pro in a specific model.
	/// </summary>
	public interface ISecretManagerService
	{
		/// <summary>
		/// Retrieves a secret value from the OS secure storage.
		/// </summary>
		/// <param name="model">The model from where the secret belongs to.</param>
		/// <param name="key">The key of the secret.</param>
		/// <returns>The secret value if found; otherwise, <c>null</c>.</returns>
		SecureString? GetValue(IModel model, SecretManagerKey key);

		/// <summary>
		/// Saves a secret value in the OS secure storage. 
		/// </summary> 
		/// <remarks>
		/// If the key doesn't exist, will be created a new secret reference.
		/// </remarks>
		/// <param name="model">The model where the secret belongs to.</param>
		/// <param name="key">The key of the secret.</param>
		/// <param name="value">The value of the secret.</param>
		void SetValue(IModel model, SecretManagerKey key, SecureString value);
	}
}

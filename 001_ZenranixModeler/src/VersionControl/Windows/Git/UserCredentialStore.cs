/*
 * Stores, reads and deletes one user name and password per remote URI in the Windows
 * PasswordVault, and reports each outcome as a Result instead of throwing. The URI's string form
 * is the vault resource key, so Save, Load and Remove only match when they are given the same URI
 * text. Load and Remove find the entry through TryGetCredential.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Zenranix.Modeler.Utility;
using Windows.Security.Credentials;

namespace Zenranix.Modeler.VersionControl.Windows.Git
{
	[Service]
	public class UserCredentialStore : IUserCredentialStore
	{
		private readonly PasswordVault vault;

		public UserCredentialStore()
		{
			vault = new PasswordVault();
		}

		public Result<NetworkCredential> Load(Uri uri)
		{
			try
			{
				PasswordCredential passwordCredential;
				if (!TryGetCredential(uri, out passwordCredential))
				{
					return Result.Failure<NetworkCredential>("Unable to find user credentials for {0}", uri);
				}
				// Credentials returned by FindAllByResource carry no password until
				// RetrievePassword is called, so reading Password before this line would give
				// nothing useful.
				passwordCredential.RetrievePassword();
				return Result.Success(new NetworkCredential(passwordCredential.UserName, passwordCredential.Password));
			}
			catch (Exception e)
			{
				return Result.Failure<NetworkCredential>(e);
			}
		}

		public Result Save(Uri uri, string userName, string password)
		{
			try
			{
				var credential = new PasswordCredential(uri.ToString(), userName, password);
				vault.Add(credential);
				return Result.Success();
			}
			catch (Exception e)
			{
				return Result.Failure(e);
			}
		}

		public Result Remove(Uri uri)
		{
			try
			{
				PasswordCredential passwordCredential;
				if (TryGetCredential(uri, out passwordCredential))
				{
					vault.Remove(passwordCredential);
				}
				return Result.Success();
			}
			catch (Exception e)
			{
				return Result.Failure(e);
			}
		}

		private bool TryGetCredential(Uri uri, out PasswordCredential passwordCredential)
		{
			IReadOnlyList<PasswordCredential> credentials;
			try
			{
				credentials = vault.FindAllByResource(uri.ToString());
			}
			catch (Exception e) when (e.HResult == unchecked((int)0x80070490))
			{
				// The vault reports ELEMENT_NOT_FOUND when no entry matches the resource.
				passwordCredential = null;
				return false;
			}
			// SingleOrDefault throws if the resource has more than one user entry, and Load and
			// Remove then return that exception as a Failure.
			passwordCredential = credentials.SingleOrDefault();

			return passwordCredential != null;
		}
	}
}

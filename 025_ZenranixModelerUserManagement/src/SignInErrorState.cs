/*
 * Lists three sign-in failure states: offline, general error, address already in use.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.UserManagement
{
	public enum SignInErrorState
	{
		Offline,
		Error,
		AddressAlreadyInUse
	}
}

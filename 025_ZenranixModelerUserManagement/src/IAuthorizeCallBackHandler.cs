/*
 * Contract for handling an authorize callback URL with its context, raising success or failure
 * events, and creating redirect handlers asynchronously.
 */
using System;

namespace Zenranix.Modeler.UserManagement
{
	internal interface IAuthorizeCallBackHandler
	{
		string Handle(AuthorizeContext authorizeContext, string callBackUrl);

		event Action AuthorizeCallBackSucceeded;

		event Action<string, string> AuthorizeCallBackFailed;

		System.Threading.Tasks.Task<AuthorizeRedirectHandler> CreateAuthorizeRedirectHandlerAsync();
	}
}

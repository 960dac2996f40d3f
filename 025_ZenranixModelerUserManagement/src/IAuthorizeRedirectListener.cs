/*
 * Contract for an asynchronous listener given a browser-opening action, an authorize-context
 * supplier and a cancellation token.
 */
using System;
using Zenranix.Common;
using System.Threading.Tasks;

namespace Zenranix.Modeler.UserManagement
{
	internal interface IAuthorizeRedirectListener
	{
		Task ListenAsync([NotNull] Action openExternalBrowser,
			[NotNull] Func<AuthorizeContext> getAuthorizeContext,
			System.Threading.CancellationToken cancellationToken);
	}
}

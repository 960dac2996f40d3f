/*
 * Shape of an error body from the repository service, filled by deserialization.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.RepositoryService
{
	[UsedImplicitly]
	public class ErrorResponse
	{
		[PublicAPI]
		public string ErrorCode { get; [UsedImplicitly] set; }

		[PublicAPI]
		public string ErrorMessage { get; [UsedImplicitly] set; }
	}
}

/*
 * Turns platform support into a Result that fails with the first reason's description.
 */
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Utility;
using System.Linq;

namespace Zenranix.Modeler.Integration.OData.Metadata
{
	public static class PlatformSupportExtensions
	{
		public static Result AsResult(this PlatformSupport platformSupport)
		{
			if (!platformSupport.IsSupported)
			{
				return Result.Failure(platformSupport.Reasons.First().Description);
			}
			return Result.Success();
		}
	}
}

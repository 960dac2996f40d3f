/*
 * A one-time project conversion that copies the lock-by-contract flag from operations up to the
 * service version that holds them. Each non-draft version of each published service that is not
 * yet locked takes the flag of its first operation. Draft versions, already locked versions and
 * versions without operations are left unchanged.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
namespace Zenranix.Modeler.Integration
{
	public class ConvertVersionedServiceIsLockedByContract : OneTimeConversionBase
	{
		public override string Name
		{
			get
			{
				return "ConvertVersionedServiceIsLockedByContract";
			}
		}

		public override void Convert(IProject project)
		{
			var allPublishedServices = project.GetDocuments<IPublishedServiceBase>(false, true).ToList();
			foreach (var publishedServiceBase in allPublishedServices)
			{
				foreach (var version in publishedServiceBase.VersionedServices)
				{
					var operation = version.Operations.FirstOrDefault();
					// Only the first operation is consulted. For example, a version whose
					// operations are flagged [locked, unlocked] becomes locked. This step only
					// ever sets the version flag from false to true or leaves it false; it never
					// clears an existing lock.
					if (!version.IsDraft && !version.IsLockedByContract && operation != null)
					{
						version.IsLockedByContract = operation.IsLockedByContract;
					}
				}
			}
		}
	}
}

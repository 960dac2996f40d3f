/*
 * A one-time project conversion. It gathers every operation of every version of each published
 * service document into a list. Then, for each operation already flagged as locked by contract, it
 * calls SetIsLockedByContract with true.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
namespace Zenranix.Modeler.Integration
{
	public class ConvertParamAndReturnTypesForMsd : OneTimeConversionBase
	{
		public override string Name
		{
			get
			{
				return "ConvertParamAndReturnTypesForMsd";
			}
		}

		public override void Convert(IProject project)
		{
			// The ToList materialises all operations before the loop starts, so the loop works
			// over a fixed snapshot.
			var operations = project.GetDocuments<IPublishedServiceBase>(false, true).SelectMany(s => s.VersionedServices).SelectMany(v => v.Operations).ToList();
			foreach (var publishedOperation in operations)
			{
				if (publishedOperation.IsLockedByContract)
				{
					publishedOperation.SetIsLockedByContract(true);
				}
			}
		}
	}
}

/*
 * One-time conversion that, for every version and operation of every published app service, sets
 * the caption to the de-camel-cased name. It also assigns a fixed image, box-plus for versions and
 * hammer for operations, replacing any existing values.
 */
using System.Linq;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
	public class ConvertAppserviceImageAndProperties : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertNewAppserviceProperties"; }
		}

		public override void Convert(Core.IProject project)
		{
			foreach (var appService in project.GetAllStorageObjects<PublishedAppService>().ToList())
			{
				foreach (var versionedService in appService.VersionedServices)
				{
					versionedService.Caption = versionedService.Name.DeCamelCase();
					versionedService.ImageId = SystemModule.BoxPlusImage;

					foreach (var operation in versionedService.Operations)
					{
						operation.Caption = operation.Name.DeCamelCase();
						operation.ImageId = SystemModule.HammerImage;
					}
				}
			}
		}
	}
}

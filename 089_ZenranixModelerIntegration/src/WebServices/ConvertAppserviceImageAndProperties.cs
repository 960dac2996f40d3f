/*
 * Gives every version of every published app service, and each of its operations, a caption made
 * from its name by StringUtil.DeCamelCase and a fixed system image, replacing any caption or image
 * already set.
 */
using System.Linq;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.WebServices
{
	public class ConvertAppserviceImageAndProperties : OneTimeConversionBase
	{
		public override string Name
		{
			get
			{
				return "ConvertNewAppserviceProperties";
			}
		}

		public override void Convert(Core.IProject project)
		{
			// ToList takes a snapshot of the services before any of them is changed.
			foreach (var appService in project.GetAllStorageObjects<PublishedAppService>().ToList())
			{
				foreach (var version in appService.VersionedServices)
				{
					version.Caption = StringUtil.DeCamelCase(version.Name);
					version.ImageId = Projects.SystemModule.BoxPlusImage;
					
					foreach (var action in version.Operations)
					{
						action.Caption = StringUtil.DeCamelCase(action.Name);
						action.ImageId = Projects.SystemModule.HammerImage;
					}

				}

			}
		}
	}
}

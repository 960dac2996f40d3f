/*
 * One-time conversion that walks every published app service and assigns fixed system icons: each
 * versioned service gets the box-plus image, and each of its operations gets the hammer image.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration
{
	public class ConvertAppserviceImageAndProperties : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertNewAppserviceProperties"; }
		}

		public override void Convert(IProject project)
		{
			// The documents are copied into a list before the loops run. ImageId is overwritten
			// every time, so running this again gives the same icons.
			foreach (PublishedAppService service in ProjectUtil.GetDocuments<PublishedAppService>(project, false, true).ToList())
			{
				foreach (VersionedService version in service.VersionedServices)
				{
					version.ImageId = SystemModule.BoxPlusImage;
					foreach (PublishedOperation o in version.Operations)
					{
						o.ImageId = SystemModule.HammerImage;
					}
				}
			}
		}
	}
}

/*
 * Moves each published REST service's old path into ServiceName and rebuilds Path under the rest/
 * prefix, calling FixIDs on each service.
 */
using System;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Update the REST service path based on the service name
	/// </summary>
	public class ConvertPathToServiceName : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertPathToServiceName"; }
		}

		public override void Convert(IProject project)
		{
			foreach (var restService in project.GetDocuments<PublishedRestService>(false, true))
			{
				// Example: Path "orders" becomes ServiceName "orders" and Path "rest/orders"; a
				// null or empty path gives "rest/".
				var path = restService.Path;
				restService.ServiceName = path;
				restService.Path = string.Format("rest/{0}", path);
				FixIDs(restService);
			}
		}
	}
}

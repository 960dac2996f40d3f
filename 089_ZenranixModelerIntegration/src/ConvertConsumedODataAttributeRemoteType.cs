/*
 * A one-time conversion that sets each mapped value's RemoteType from the OriginalType of its
 * matching schema attribute.
 */
using System.Linq;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Integration
{
	public class ConvertConsumedODataAttributeRemoteType : OneTimeConversionBase
	{
		public override string Name => "ConvertConsumedODataAttributeRemoteType";

		public override void Convert(IProject project)
		{
			var values = project.GetAllStorageObjects<ODataMappedValue>();
			foreach (var value in values)
			{
				// Only values whose entity has an OData source are touched. For those, a missing
				// schema entity or attribute writes null, and FixIDs is still called.
				if (value.Container.Container.Source is ODataRemoteEntitySource entitySource)
				{
					var attribute =
						entitySource.SchemaEntity?.Attributes.FirstOrDefault(attr => attr.RemoteName == value.RemoteName);
					value.RemoteType = attribute?.OriginalType;
					FixIDs(value);
				}
			}
		}
	}
}

/*
 * A one-time conversion that calls FixIDs on every stored Attr object in the project, without
 * changing any of their values.
 */
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Integration
{
	public class ConvertAttributeCapabilities : OneTimeConversionBase
	{
		public override string Name => "ConvertAttributeCapabilities";

		public override void Convert(IProject project)
		{
			var values = project.GetAllStorageObjects<Attr>();
			foreach (var value in values)
			{
				FixIDs(value);
			}
		}
	}
}

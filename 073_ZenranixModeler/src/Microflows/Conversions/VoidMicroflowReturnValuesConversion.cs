/*
 * Clears the stored return values of each microflow-based document whose return type is void.
 * Documents with a non-void return type are left untouched.
 */
using System.Linq;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Microflows.Conversions
{
	public class VoidMicroflowReturnValuesConversion : OneTimeConversionBase
	{
		public override string Name => "VoidMicroflowReturnValuesConversion";

		public override void Convert(IProject project)
		{
			project.GetDocuments<MicroflowBase>()
				.Where(x => x.ReturnType.IsVoid)
				.ForEach(flow =>
				{
					flow.ClearReturnValues();
				});
		}
	}
}

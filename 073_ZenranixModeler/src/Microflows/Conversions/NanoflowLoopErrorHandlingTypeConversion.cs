/*
 * For each nanoflow in the project, finds every loop among its stored objects whose error handling
 * type is outside the loop's allowed list, and resets it to that loop's default. A loop in a
 * nanoflow allows only Abort, so a loop holding Rollback or Continue is reset.
 */
using System.Linq;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Microflows.Loops;

namespace Zenranix.Modeler.Microflows.Conversions
{
	public class NanoflowLoopErrorHandlingTypeConversion : OneTimeConversionBase
	{
		public override string Name => "NanoflowLoopErrorHandlingTypeConversion";
		
		public override void Convert(IProject project)
		{
			project.GetDocuments<Nanoflow>()
				.ForEach(nanoflow =>
				{
					nanoflow.GetAllStorageObjects<LoopedActivity>()
						.Where(loop => !loop.GetAllowedErrorHandlingTypes().Contains(loop.ErrorHandlingType))
						.ForEach(loop => loop.ErrorHandlingType = loop.DefaultErrorHandlingType);
				});
		}
	}
}

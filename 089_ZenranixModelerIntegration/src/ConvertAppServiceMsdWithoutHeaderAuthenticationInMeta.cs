using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using System.Linq;


namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Implements the interface directly rather than deriving from OneTimeConversionBase, so FixIDs
	/// is not available here.
	/// </summary>
	internal class ConvertAppServiceMsdWithoutHeaderAuthenticationInMeta: IOneTimeConversion
	{
	
		
		
        /// <summary>
        /// Gets the name of the conversion.
        /// </summary>
        /// <value>The name of the conversion.</value>
        public string Name
        {
            get { return "ConvertAppServiceMsdWithoutHeaderAuthenticationInMeta"; }
        }

        /// <summary>
        /// Performs the conversion.
        /// </summary>
        /// <param name="project">The project.</param>
        public void Convert(IProject project, ConversionMode mode)
        {
            Convert(project);
        }

        public void Convert(IProject project)
        {
			var appServices = ProjectUtil.GetDocuments<ConsumedAppService>(project, false, true).ToList();
			foreach (ConsumedAppService appService in appServices)
			{
				// Adds header authentication metadata to each consumed app service contract.
				MsdLoader.SupplementHeaderAuthenticationMetaData(appService.Msd);
			}
        }

        
	}
}

/*
 * Brings app service contract data into the form that carries type specifications. Consumed app
 * services have their Msd converted by MsdLoader.ConvertTypeSpecification. Published versioned
 * services that are app services and not drafts get the type specification of each parameter type
 * and of each operation return type set on their contract data through
 * MsdUtil.GetTypeSpecification.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;


namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// One time conversion to convert msdVersion 3 to msdVersion 4
    /// </summary>
    public class ConvertToMsdVersion4 : OneTimeConversionBase
    {
        /// <summary>
        /// Gets the name of the conversion.
        /// </summary>
        /// <value>The name of the conversion.</value>
        public override string Name
        {
            get { return "ConvertToMsdVersion4"; }
        }

        /// <summary>
        /// Performs the conversion.
        /// </summary>
        public override void Convert(IProject project)
        {
            var appServices = ProjectUtil.GetDocuments<ConsumedAppService>(project, false, true).ToList();
            foreach (ConsumedAppService appService in appServices)
            {
                MsdLoader.ConvertTypeSpecification(appService.Msd);
            }

            var publishedAppServices = ProjectUtil.GetDocuments<IPublishedServiceBase>(project, false, true).ToList();
            foreach (IPublishedServiceBase service in publishedAppServices)
            {
                foreach (VersionedService versionedService in service.VersionedServices)
                {
                    // Draft versions and versions that are not app services are skipped, so their
                    // contract data is left untouched.
                    if (versionedService.IsAppService && !versionedService.IsDraft)
                    {
                        foreach (PublishedOperation operation in versionedService.Operations)
                        {
                            foreach (IPublishedParameter parameter in operation.Parameters)
                            {
                                // The type specification is written into the parameter's existing
                                // ParameterByContract object rather than a new one.
                                parameter.ParameterByContract.TypeSpecification = MsdUtil.GetTypeSpecification(parameter.Type);
                            }
                            operation.ReturnTypeSpecificationByContract = MsdUtil.GetTypeSpecification(operation.ReturnType);
                        }
                    }
                }
            }
        }
    }
}

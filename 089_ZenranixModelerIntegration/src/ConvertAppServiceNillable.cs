/*
 * For every operation of each published app service, copies the old optional flag into the
 * nillable flag on return data members, parameter data members and the parameters themselves.
 * Members and parameters not locked by contract then lose their optional flag. Locked ones keep it
 * and have SetIsLockedByContract(true) called on them. Data members are handled recursively
 * through association children.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// One time conversion to convert IsOptional to IsNillable for data members and parameters of the operations exposed by an app service.
    /// </summary>
    public class ConvertAppserviceNillable : OneTimeConversionBase
    {
        /// <summary>
        /// Gets the name of the conversion.
        /// </summary>
        /// <value>The name of the conversion.</value>
        public override string Name
        {
            get { return "ConvertAppserviceNillable"; }
        }

        /// <summary>
        /// Performs the conversion.
        /// </summary>
        /// <param name="project">The project.</param>
        public override void Convert(IProject project)
        {
            IEnumerable<PublishedAppService> services = ProjectUtil.GetDocuments<PublishedAppService>(project, false, true);
            var publishedAppServices = services.ToList();
            // Operations from all versions of all services are flattened into one list before any
            // change is made.
            var operations = publishedAppServices.SelectMany(s => s.VersionedServices).SelectMany(v => v.Operations).ToList();
            foreach (PublishedOperation operation in operations)
            {
                foreach (IDataMember dataMember in operation.OldStorageReturnMembers)
                {
                    ConvertDataMember(dataMember);
                }
                IList<IPublishedParameter> parameters = operation.Parameters;
                foreach (IPublishedParameter parameter in parameters)
                {
                    foreach (IDataMember dataMember in parameter.OldStorageMembers)
                    {
                        ConvertDataMember(dataMember);
                    }

                    // IsNillable must be read from IsOptional before IsOptional is cleared below;
                    // swapping the two steps would make every unlocked parameter non-nillable.
                    // Example: optional and unlocked gives nillable true and optional false;
                    // optional and locked gives nillable true with optional still true.
                    parameter.IsNillable = parameter.IsOptional;
                    if (!parameter.IsLockedByContract)
                    {
                        parameter.IsOptional = false;
                    }
                    else
                    {
                        parameter.SetIsLockedByContract(true);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same rule as for parameters to one member, then to all child members of an
        /// association, depth first.
        /// </summary>
        private void ConvertDataMember(IDataMember dataMember)
        {
            dataMember.IsNillable = dataMember.IsOptional;
            if (!dataMember.IsLockedByContract)
            {
                dataMember.IsOptional = false;
            }
            else
            {
                dataMember.SetIsLockedByContract(true);
            }
            var dataAssociation = dataMember as IDataAssociation;
            if (dataAssociation == null)
            {
                return;
            }
            foreach (IDataMember childDataMember in dataAssociation.ChildMembers)
            {
                ConvertDataMember(childDataMember);
            }
        }
    }
}

/*
 * One-time project conversion that passes every Entity storage object in the project to the
 * inherited FixIDs; the using alias fixes Entity to the domain-model type.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Entity = Zenranix.Modeler.DomainModels.Entity;

namespace Zenranix.Modeler.Integration
{
    public class ConvertEntityCapabilities : OneTimeConversionBase
    {
        public override string Name => "ConvertEntityCapabilities";

        public override void Convert(IProject project)
        {
            foreach (var entity in project.GetAllStorageObjects<Entity>())
            {
                FixIDs(entity);
            }
        }
    }
}

/*
 * Runs once to rebuild the parameter identifiers of every microflow call and nanoflow call in
 * storage, so that each mapping's ParameterId is tied to the identifier of the flow that the call
 * targets. Only the parameter name is carried over from the old identifier, and calls whose target
 * identifier is null are left unchanged.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Microflows.Conversions
{
    public class FixParameterMappingsConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get
            {
                return "FixParameterMappingsConversion";
            }
        }

        public override void Convert(IProject project)
        {
            foreach (var call in project.GetAllStorageObjects<MicroflowCall>())
            {
                var microflowIdentifier = call.MicroflowId;
                if (microflowIdentifier != null)
                {
                    foreach (var parameterMapping in call.ParameterMappings)
                    {
                        // For a call to microflow M with a mapping for a parameter named amount,
                        // the new identifier pairs M with amount and replaces the old identifier
                        // object.
                        parameterMapping.ParameterId = new MicroflowParameterIdentifier(microflowIdentifier, parameterMapping.ParameterId.Name);
                    }
                }
            }
            foreach (var call in project.GetAllStorageObjects<NanoflowCall>())
            {
                var nanoflowIdentifier = call.NanoflowId;
                if (nanoflowIdentifier != null)
                {
                    foreach (var parameterMapping in call.ParameterMappings)
                    {
                        // Same rebuild as for microflow calls, using the nanoflow identifier
                        // instead.
                        parameterMapping.ParameterId = new NanoflowParameterIdentifier(nanoflowIdentifier, parameterMapping.ParameterId.Name);
                    }
                }
            }
        }
    }
}

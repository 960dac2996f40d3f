/*
 * One-time conversion that resets the error handling type of actions and exclusive splits inside
 * each nanoflow to their default type, when the current type is not among the types allowed for
 * that object.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Conversions
{
    public class NanoflowErrorHandlingTypeConversion : OneTimeConversionBase
    {
        public override string Name => nameof(NanoflowErrorHandlingTypeConversion);

        public override void Convert(IProject project)
        {
            // Only Nanoflow documents are visited, so the error handling types in microflows stay
            // as they are.
            project.GetDocuments<Nanoflow>(false, true).ForEach(nanoflow =>
            {
                nanoflow.GetAllStorageObjects<MicroflowAction>()
                        .Where(mfa => !mfa.GetAllowedErrorHandlingTypes().Contains(mfa.ErrorHandlingType))
                        .ForEach(mfa => mfa.ErrorHandlingType = mfa.DefaultErrorHandlingType);

                // Exclusive splits get the same check as actions, each against its own allowed
                // list and its own default.
                nanoflow.GetAllStorageObjects<ExclusiveSplit>()
                        .Where(split => !split.GetAllowedErrorHandlingTypes().Contains(split.ErrorHandlingType))
                        .ForEach(split => split.ErrorHandlingType = split.DefaultErrorHandlingType);
            });
        }
    }
}

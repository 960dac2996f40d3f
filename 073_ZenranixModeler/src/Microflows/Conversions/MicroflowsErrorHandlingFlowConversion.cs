/*
 * One-time conversion that removes the error-handler mark from sequence flows whose origin can
 * throw errors but does not throw a custom error.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows.Conversions
{
    class MicroflowsErrorHandlingFlowConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "MicroflowsErrorHandlingFlowConversion"; }
        }

        public override void Convert(Modeler.Core.IProject project)
        {
            foreach (var flow in project.GetAllStorageObjects<SequenceFlow>().Where(flow => flow.InternalIsErrorHandler()))
            {
                var origin = flow.Origin as ICanThrowError;
                // A flow keeps its error-handler mark when its origin is not an ICanThrowError, or
                // when that origin has ThrowsCustomError set.
                if (origin != null && !origin.ThrowsCustomError)
                    flow.UnsetAsErrorHandler();
            }
        }
    }
}

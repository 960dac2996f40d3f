/*
 * Works out, for each microflow called from the UI, which associations it follows, and returns one
 * parameter-usage record per microflow. The microflows are analyzed in parallel, all sharing a
 * single processor. Each analysis runs inside the unlocker so that the implementations of
 * protected modules can be read. A microflow that is too complex to analyze gets a record with
 * null associations.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.MicroflowAnalysis;
using Zenranix.Modeler.WebUI.Export.Util;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Export.MicroflowAnalysis
{
    [Service]
    internal class MicroflowAnalyzer : IMicroflowAnalyzer
    {
        private readonly IProtectedModulesUnlocker protectedModulesUnlocker;

        public MicroflowAnalyzer(IProtectedModulesUnlocker protectedModulesUnlocker)
        {
            this.protectedModulesUnlocker = protectedModulesUnlocker;
        }

        public IEnumerable<MicroflowParameterUsage> Analyze(IEnumerable<IMicroflow> microflows)
        {
            var processor = new MicroflowAnalysisProcessor();
            // ToArray runs the parallel query at once instead of deferring it. Without AsOrdered,
            // the order of the results need not match the input order.
            return microflows.AsParallel().Select(AnalyzeMicroflow)
                .ToArray();
            MicroflowParameterUsage AnalyzeMicroflow(IMicroflow microflow)
            {
                try
                {
                    var context =
                        protectedModulesUnlocker.UnlockImplementation(() =>
                            processor.Process(
                                StatefulMicroflowCall.ForMicroflowCalledFromUI(microflow.Cast<MicroflowBase>())));
                    return new MicroflowParameterUsage(microflow, context.FollowedAssociations);
                }
                catch (TooComplexToAnalyzeException)
                {
                    // Passing null, not an empty sequence, keeps a failed analysis apart from one
                    // that followed no associations.
                    return new MicroflowParameterUsage(microflow, (IEnumerable<DirectedAssociation>)null);
                }
            }
        }
    }
}

/*
 * Rejects a microflow when the shared filter context lists it as referencing a calculated
 * attribute or an entity that has one; reading Value may trigger the one-time project-wide scan
 * the first time any microflow reaches this filter.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.MXP006MicroflowConvertibleToNanoflow.Filters
{
    [Service]
    class NoCalculatedAttributesInMicroflowFilter : IMXP006MicroflowConvertibleToNanoflowFilter
    {
        public bool Filter(IMicroflow microflow, 
            StaticCodeAnalysisContext context, 
            MXP006FilterContext m2FilterContext)
        {
            return !m2FilterContext.MicroflowIdsWithCalculatedAttributesReferences.Value.Contains(microflow.Identifier);
        }

        public MXP006FilterCost Cost => MXP006FilterCost.High;
    }
}

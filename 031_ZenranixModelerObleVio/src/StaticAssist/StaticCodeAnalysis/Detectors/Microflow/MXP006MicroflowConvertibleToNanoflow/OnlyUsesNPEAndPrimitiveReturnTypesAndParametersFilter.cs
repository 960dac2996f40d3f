/*
 * Accepts a microflow for the MXP006 check only when its return type and every parameter type are
 * primitive or are an object or list of a non-persistable entity. Filter ignores the shared filter
 * context. It checks the return type first and checks the parameters only if the return type
 * passes. Entity types are resolved through the project in the analysis context.
 */
using System.Collections.Generic;
using System.Linq;
using MoreLinq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.MXP006MicroflowConvertibleToNanoflow.Filters;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.MXP006MicroflowConvertibleToNanoflow
{
    [Service]
    internal class OnlyUsesNPEAndPrimitiveReturnTypesAndParametersFilter : IMXP006MicroflowConvertibleToNanoflowFilter
    {
        public bool Filter(IMicroflow microflow, StaticCodeAnalysisContext context, MXP006FilterContext m2FilterContext)
        {
            return OnlyHasAcceptableReturnTypeAndParameters(microflow, context);
        }

        private bool OnlyHasAcceptableReturnTypeAndParameters(IMicroflow microflow, StaticCodeAnalysisContext context)
        {
            DataType returnType = microflow.ReturnType;
            return HasAcceptableReturnTypes(returnType, context) && HasAcceptableParameters(microflow, context);
        }

        private static bool HasAcceptableReturnTypes(DataType returnType, StaticCodeAnalysisContext context)
        {
            // Void counts as acceptable, so a microflow that returns nothing passes this half of
            // the check.
            if (returnType.IsPrimitive || returnType == DataType.Void)
            {
                return true;
            }

            // Any return type that is not primitive, not void and not an object or list is
            // rejected here.
            return returnType.IsObjectOrList && IsNonPersistableObjectOrList(returnType, context);
        }

        private bool HasAcceptableParameters(IMicroflow microflow, StaticCodeAnalysisContext context)
        {
            (IEnumerable<IMicroflowParameter> objectTypeParameters, IEnumerable<IMicroflowParameter> primitiveTypeParameters) =
                microflow.GetParameters().Partition(a => a.Type.IsObjectOrList);

            // Parameters that are not object or list must all be primitive, so any other type
            // fails. All returns true on an empty sequence, so a microflow with no parameters
            // passes.
            return primitiveTypeParameters.All(p => p.Type.IsPrimitive) &&
                   objectTypeParameters.All(p => IsNonPersistableObjectOrList(p.Type, context));
        }
        
        private static bool IsNonPersistableObjectOrList(DataType dataType, StaticCodeAnalysisContext context)
        {
            if (dataType.IsObjectOrList)
            {
                IEntity entity = context.Project.Resolve(dataType.EntityId);
                // An entity that cannot be resolved gives null and is treated as unacceptable, the
                // same as a persistable one.
                return entity != null && !entity.Persistable;
            }

            return false;
        }

        /// <summary>
        /// The declared cost is Medium, lower than the page-button filter's VeryHigh.
        /// </summary>
        public MXP006FilterCost Cost => MXP006FilterCost.Medium;
    }
}

/*
 * Accepts a microflow only when its return type and all its parameters are primitives or objects
 * and lists of non-persistable entities. Void is also allowed as a return type. Entity types are
 * resolved through the project, so an entity id that resolves to nothing counts as unacceptable.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.SA006MicroflowConvertibleToNanoflow.Filters;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Utility;
using MoreLinq;
using System.Linq;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.SA006MicroflowConvertibleToNanoflow
{
  [Service]
  internal class OnlyUsesNPEAndPrimitiveReturnTypesAndParametersFilter : ISA006MicroflowConvertibleToNanoflowFilter
  {
    public bool Filter(IMicroflow microflow, StaticCodeAnalysisContext context, SA006FilterContext m2FilterContext)
    {
      return OnlyHasAcceptableReturnTypeAndParameters(microflow, context);
    }

    private bool OnlyHasAcceptableReturnTypeAndParameters(IMicroflow microflow, StaticCodeAnalysisContext context)
    {
      return HasAcceptableReturnTypes(microflow.ReturnType, context) &&
            HasAcceptableParameters(microflow, context);
    }

    private static bool HasAcceptableReturnTypes(DataType returnType, StaticCodeAnalysisContext context)
    {
      // Primitive and void returns pass without looking up any entity.
      if (returnType.IsPrimitive || returnType == DataType.Void)
      {
        return true;
      }

      // A return type that is neither primitive, void, nor an object or list yields false.
      return returnType.IsObjectOrList && IsNonPersistableObjectOrList(returnType, context);
    }

    private bool HasAcceptableParameters(IMicroflow microflow, StaticCodeAnalysisContext context)
    {
      // Partition splits the parameters into those whose type is an object or list and all the
      // others.
      var (objectParameters, primitiveParameters) =
        microflow.GetParameters().Partition(a => a.Type.IsObjectOrList);

      // The non-object group must still be primitive, so any other kind of type fails. For
      // example, a parameter typed as a persistable entity fails the second check.
      return primitiveParameters.All(p => p.Type.IsPrimitive) &&
        objectParameters.All(p => IsNonPersistableObjectOrList(p.Type, context));
    }

    private static bool IsNonPersistableObjectOrList(DataType dataType, StaticCodeAnalysisContext context)
    {
      if (dataType.IsObjectOrList)
      {
        var entity = context.Project.Resolve<IEntity>(dataType.EntityId);
        // A null entity, from an unresolvable id, fails just as a persistable one does.
        return entity != null && !entity.Persistable;
      }

      return false;
    }

    public M2FilterCost Cost
    {
      get
      {
        return M2FilterCost.Medium;
      }
    }
  }

}

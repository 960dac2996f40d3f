/*
 * Accepts a microflow when its return type and each parameter are primitive, or are objects or
 * lists the rules allow. Object and list types are always allowed when no navigation profile is
 * offline. When any profile is offline, they must resolve to non-persistable entities.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Navigation;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.WebUI.Projects;
using MoreLinq;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Microflow.MXP006MicroflowConvertibleToNanoflow.Filters;

[Service]
internal class OnlyUsesNPEAndPrimitiveReturnTypesAndParametersFilter : IMXP006MicroflowConvertibleToNanoflowFilter
{
    public bool Filter(Zenranix.Modeler.Microflows.Microflow microflow, BestPracticeBotContext context, MXP006FilterContext filterContext) =>
        OnlyHasAcceptableReturnTypeAndParameters(microflow, context);

    private static bool OnlyHasAcceptableReturnTypeAndParameters(IMicroflow microflow, BestPracticeBotContext context) =>
        HasAcceptableReturnTypes(microflow.ReturnType, context) && HasAcceptableParameters(microflow, context);

    /// <summary>
    /// Void and primitive returns pass at once; object or list returns go through the entity check.
    /// </summary>
    private static bool HasAcceptableReturnTypes(DataType returnType, BestPracticeBotContext context) =>
        returnType.IsPrimitive || returnType == DataType.Void || returnType.IsObjectOrList && IsAcceptableObjectOrList(returnType, context);

    /// <summary>
    /// Parameters are split into object-or-list types and the rest; every one of the rest must be
    /// primitive, so any other kind rejects the microflow.
    /// </summary>
    private static bool HasAcceptableParameters(IMicroflow microflow, BestPracticeBotContext context)
    {
        var (entities, primitives) = microflow.GetParameters()
            .Partition(a => a.Type.IsObjectOrList);

        return primitives.All(p => p.Type.IsPrimitive)
            && entities.All(p => IsAcceptableObjectOrList(p.Type, context));
    }

    /// <summary>
    /// Example: with an offline profile, a persistable entity parameter is rejected, and a
    /// non-persistable one is accepted.
    /// </summary>
    private static bool IsAcceptableObjectOrList(DataType dataType, BestPracticeBotContext context)
    {
        if (!dataType.IsObjectOrList) return false;

        return !HasOfflineProfile(context) || IsNonPersistableEntity(dataType, context);
    }

    /// <summary>
    /// An entity id that does not resolve gives null, and null is not equal to false, so the type
    /// is rejected.
    /// </summary>
    private static bool IsNonPersistableEntity(DataType dataType, BestPracticeBotContext context) =>
        context.Project.Resolve(dataType.EntityId)?.Persistable == false;

    public MXP006FilterCost Cost => MXP006FilterCost.Medium;

    /// <summary>
    /// Re-reads the navigation on each call, once for the return type and once per object or list
    /// parameter.
    /// </summary>
    private static bool HasOfflineProfile(BestPracticeBotContext context)
    {
        var navigation = context.Project.GetNavigation();

        return navigation.NativeProfiles.Union<NavigationProfileBase>(navigation.Profiles)
            .Any(p => p.GetIsOffline());
    }
}

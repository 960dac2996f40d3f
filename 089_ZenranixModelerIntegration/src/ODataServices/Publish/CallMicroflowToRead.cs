/*
 * Holds and validates the microflow that answers read requests for a published OData entity set.
 * Check requires a microflow to be selected. When the microflow resolves and the entity type has
 * an id, each parameter must have one of three system types, with no type repeated, and the return
 * type must be a list of the set's entity. It also keeps the set's Countable query option
 * consistent with whether the microflow takes a parameter usable as an OData response. A transient
 * MicroflowRuntime property exposes the same identifier.
 */
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration.ODataServices.Publish;

[ModelClass("ODataPublish", "CallMicroflowToRead", IndependentProperties = true, SdkName = "ODataPublish$CallMicroflowToRead")]
public sealed class CallMicroflowToRead : ReadMode, IHasUsages, IStorageObject
{
    private readonly UndoAware<MicroflowIdentifier> _microflowId;
    /// <summary>
    /// Each of these types may appear at most once among the microflow's parameters, and any other
    /// type, entity types included, is an error.
    /// </summary>
    public static IEnumerable<DataType> AllowedParameterTypes { get; } = new DataType[3]
    {
        SystemModuleDataTypes.HttpRequestType,
        SystemModuleDataTypes.ODataResponseType,
        SystemModuleDataTypes.HttpResponseType
    };

    /// <summary>
    /// Assigns the field directly, replacing the wrapper created by the chained constructor, so a
    /// null id is accepted here.
    /// </summary>
    public CallMicroflowToRead(
      EntitySet container,
      MicroflowIdentifier microflowId)
      : this(container) => this._microflowId = new UndoAware<MicroflowIdentifier>(this, microflowId);

    private MicroflowIdentifier GetMicroflowRuntimeId() => this.MicroflowId;

    public override void Check(IProblems problems)
    {
        base.Check(problems);
        // Reported but not returned on; the null test below then ends the method for a missing
        // microflow.
        if (this.MicroflowId == null)
        {
            problems.AddError(ProblemDescriptions.CE0026__NO_MICROFLOW_SELECTED).At(this);
        }
        IMicroflow microflow = this.MicroflowId is null ? null : IdentifierUtil.Resolve(this.MicroflowId, this);
        if (microflow == null || this.Container.EntityType.EntityId == null)
        {
            return;
        }

        IList<IMicroflowParameter> parameters = microflow.GetParameters();
        // Groups parameters by data type, e.g. two HttpRequest parameters, or one entity
        // parameter, produce this single error.
        if ((parameters.GroupBy((IMicroflowParameter p) => p.Type)).Any((IGrouping<DataType, IMicroflowParameter> g) => g.Count<IMicroflowParameter>() > 1 || !CallMicroflowToRead.AllowedParameterTypes.Contains<DataType>(g.Key)))
        {
            problems.AddError(ProblemDescriptions.CE9439__PUBLISHED_ODATA_READ_ARGUMENT_COUNT_AND_TYPE).At(this).At(microflow);
        }
        // The return type must equal a list of the set's entity, and the message shows the actual
        // and expected types.
        if (microflow.ReturnType != DataType.List(this.Container.EntityType.EntityId))
        {
            problems.AddError(ProblemDescriptions.CE9438__PUBLISHED_ODATA_READ_RETURN_TYPE(microflow.ReturnType.ToString(), "List of " + this.Container.EntityType.EntityId.FullName)).At(this).At(microflow);
        }
        // Taken as the microflow supporting counts when any parameter can be used as an OData
        // response.
        bool flag = parameters.Any(p => p.Type.CanBeUsedAs(this, SystemModuleDataTypes.ODataResponseType));
        // Two opposite mismatches are reported: a counting microflow on a non-countable set, or a
        // countable set whose microflow has no such parameter; matching states return without
        // error.
        if (flag && !this.Container.QueryOptions.Countable)
        {
            problems.AddError(ProblemDescriptions.CE6961__COUNTABLE_MICROFLOW_NON_COUNTABLE_ENTITY).At(this).At(microflow);
        }
        else
        {
            if (flag || !this.Container.QueryOptions.Countable)
            {
                return;
            }

            problems.AddError(ProblemDescriptions.CE6962__COUNTABLE_ENTITY_NON_COUNTABLE_MICROFLOW).At(this).At(microflow);
        }
    }

    public CallMicroflowToRead(EntitySet container)
      : base(container) => this._microflowId = new UndoAware<MicroflowIdentifier>(this, null);

    [ModelProperty("Microflow", RetentionType.Full, SdkName = "microflow", Optional = true)]
    public MicroflowIdentifier MicroflowId
    {
        get => this._microflowId.Value;
        set => this._microflowId.Value = value;
    }

    /// <summary>
    /// Transient model property that mirrors MicroflowId through GetMicroflowRuntimeId.
    /// </summary>
    [ModelProperty("MicroflowRuntime", RetentionType.Transient, SdkName = "microflowRuntime")]
    private MicroflowIdentifier MicroflowRuntimeId => this.GetMicroflowRuntimeId();

    public void CollectUsages(AddUsageCallback addUsage) => addUsage(this, MicroflowId, "Microflow", null, () => this.Container.Container.AuthenticationTypes.Count > 0);
}

/*
 * Validates and stores a microflow chosen to perform an insert, update or delete on a published
 * OData entity set, keeping the microflow reference in an undoable property. The Check override
 * resolves the microflow and compares its parameter entity types with the set's entity and the
 * system HTTP request and response entities. Which parameters are allowed depends on whether the
 * entity is persistable and on the capability being checked. The microflow must also return
 * nothing. Usage collection reports the microflow together with a condition on the owning
 * service's authentication types.
 */
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration.ODataServices.Publish;

[ModelClass("ODataPublish", "CallMicroflowToChange", IndependentProperties = true, SdkName = "ODataPublish$CallMicroflowToChange")]
public sealed class CallMicroflowToChange : ChangeMode, IHasUsages, IStorageObject
{
    /// <summary>
    /// Starts as null when built from the container alone, and the public setter rejects null, so
    /// only that constructor leaves it unset.
    /// </summary>
    private readonly UndoAware<MicroflowIdentifier> _microflowId;
    /// <summary>
    /// Chains to the container constructor so the wrapper exists first, then assigns through the
    /// setter, so a null id throws ArgumentNullException.
    /// </summary>
    public CallMicroflowToChange(
      EntitySet container,
      MicroflowIdentifier microflowId) : this(container) => this.MicroflowId = microflowId;

    internal override void Check(IProblems problems, ChangeMode.Capability capability)
    {
        base.Check(problems, capability);
        IMicroflow microflow = this.MicroflowId is null ? null : IdentifierUtil.Resolve(this.MicroflowId, this);
        // Without a resolved microflow or an entity id there is nothing to compare, so every check
        // below, including the return-type check, is skipped.
        if (microflow == null || this.Container.EntityType.EntityId == null)
        {
            return;
        }

        bool isPersistent = this.Container.EntityType.Entity?.Persistable ?? false;
        bool isForInsert = capability == ChangeMode.Capability.Insert;
        EntityIdentifier[] array = microflow.GetParameters().Select(p => p.Type.EntityId).ToArray();
        EntityIdentifier containerEntityId = this.Container.EntityType.EntityId;
        EntityIdentifier httpRequestId = SystemModule.HttpRequestId;
        EntityIdentifier httpResponseId = SystemModule.HttpResponseId;
        // Lowercases the first letter of the capability's caption for use in messages, e.g. a
        // caption "Insert" becomes "insert".
        string persistableCapability = StringUtil.LowerCaseFirst(EnumUtil.GetCaption<ChangeMode.Capability>(capability));
        EntityIdentifier[] AllowedParameterTypes = new EntityIdentifier[3]
        {
            containerEntityId,
            httpRequestId,
            httpResponseId
        };
        // Invalid when any entity type appears more than once or is not one of the three allowed
        // types, e.g. (Order, Order) or (Order, Customer) fails while (Order, HttpRequest) passes.
        bool invalidParameters = array.GroupBy((EntityIdentifier p) => p).Any((IGrouping<EntityIdentifier, EntityIdentifier> g) => g.Count<EntityIdentifier>() > 1 || !AllowedParameterTypes.Contains<EntityIdentifier>(g.Key));
        bool containerParameter = array.Contains<EntityIdentifier>(containerEntityId);
        bool hasHttpRequest = array.Contains<EntityIdentifier>(httpRequestId);
        if (isPersistent)
        {
            // Persistable entities always need the set's own entity as a parameter, whatever the
            // capability.
            if (invalidParameters || !containerParameter)
            {
                problems.AddError(ProblemDescriptions.CE6587__CAPABILITY_MICROFLOW_PARAMETERS(persistableCapability, containerEntityId.ToString())).At(this).At(microflow);
            }
        }
        else if (isForInsert)
        {
            // A non-persistable insert needs either the set's entity or an HTTP request parameter.
            if (invalidParameters || !(containerParameter | hasHttpRequest))
            {
                problems.AddError(ProblemDescriptions.CE6598__CAPABILITY_MICROFLOW_PARAMETERS_NON_PERSISTABLE_INSERT(containerEntityId.ToString())).At(this).At(microflow);
            }
        }
        else if (invalidParameters || containerParameter)
        {
            // For a non-persistable update or delete, the set's entity must not be a parameter at
            // all.
            problems.AddError(ProblemDescriptions.CE6599__CAPABILITY_MICROFLOW_PARAMETERS_NON_PERSISTABLE_OTHER(persistableCapability)).At(this).At(microflow);
        }
        // Applied in every branch, so a change microflow that returns a value is an error even
        // when its parameters pass.
        if (microflow.ReturnType != DataType.Void)
        {
            problems.AddError(ProblemDescriptions.CE6588__CAPABILITY_MICROFLOW_RETURN_TYPE(persistableCapability)).At(this).At(microflow);
        }
    }

    public CallMicroflowToChange(EntitySet container)
      : base(container) => this._microflowId = new UndoAware<MicroflowIdentifier>(this, null);

    [ModelProperty("Microflow", RetentionType.Partial, SdkName = "microflow")]
    public MicroflowIdentifier MicroflowId
    {
        get => this._microflowId.Value;
        set
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            this._microflowId.Value = value;
        }
    }

    /// <summary>
    /// The final callback tells whether the service two containers up has at least one
    /// authentication type.
    /// </summary>
    public void CollectUsages(AddUsageCallback addUsage) => addUsage(this, MicroflowId, "Microflow", null, () => this.Container.Container.AuthenticationTypes.Count > 0);
}

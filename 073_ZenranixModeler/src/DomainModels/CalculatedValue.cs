/*
 * Marks an attribute whose value is computed by a microflow rather than stored. It holds the
 * microflow identifier and a PassEntity flag, both in undo-aware wrappers. Check validates the
 * setup in steps: the attribute's type must be one of the supported types, a microflow must be
 * chosen, the microflow and those it reaches must be side-effect free, its signature must match
 * the parameters and return type derived here, and none of those microflows may use this
 * attribute. Such attributes refuse filtering and sorting.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using System.Collections;
using Zenranix.Common;
using ValueType = Zenranix.Modeler.DomainModels.ValueType;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClassAttribute("DomainModels", "CalculatedValue", SdkName = "DomainModels$CalculatedValue")]
    public sealed class CalculatedValue : ValueType, IHasUsages
    {
        /// <summary>
        /// By default the microflow receives the owning entity object as its one parameter.
        /// </summary>
        public const bool DEFAULT_PASS_ENTITY = true;

        #region Private fields

        /// <summary>
        /// Both settings sit in UndoAware wrappers bound to this object, so assignments go through
        /// the wrapper's Value.
        /// </summary>
        private readonly UndoAware<MicroflowIdentifier> _microflowId;
        private readonly UndoAware<bool> _passEntity;

        #endregion

        #region Constructors

        public CalculatedValue(Attr container, MicroflowIdentifier microflowId) : base(container)
        {
            _microflowId = new UndoAware<MicroflowIdentifier>(this, microflowId);
            _passEntity = new UndoAware<bool>(this, DEFAULT_PASS_ENTITY);
        }

        /// <summary>
        /// Starts with no microflow selected, which Check reports as CE0026 until one is chosen.
        /// </summary>
        [UsedImplicitly]
        private CalculatedValue(Attr container) : this(container, null)
        {
        }

        #endregion

        #region Public members

        /// <summary>
        /// Reads resolve the stored identifier against this object; writes store the identifier of
        /// the given microflow.
        /// </summary>
        public IMicroflow Microflow
        {
            get { return MicroflowId.Resolve(this); }
            set { MicroflowId = value.Apply(v => v.Identifier); }
        }

        #endregion

        #region Storage handling

        /// <summary>
        /// UndoAware wrapper for Microflow.
        /// </summary>
        [ModelProperty("Microflow", Storage.RetentionType.Stored, SdkName = "microflow", Optional = true)]
        public MicroflowIdentifier MicroflowId
        {
            get { return _microflowId.Value; }
            set { _microflowId.Value = value; }
        }

        [ModelProperty("PassEntity", Storage.RetentionType.Stored, SdkName = "passEntity")]
        public bool PassEntity
        {
            get { return _passEntity.Value; }
            set { _passEntity.Value = value; }
        }

        #endregion

        #region ValueType override

        /// <summary>
        /// Because both fail, AttributeCapabilities.CanBeUsedInOql is false for calculated
        /// attributes.
        /// </summary>
        public override Result IsFilterable
        {
            get { return Result.Failure(", because this is a calculated attribute."); }
        }

        public override Result IsSortable
        {
            get { return Result.Failure(", because this is a calculated attribute."); }
        }

        /// <summary>
        /// After a missing microflow it returns early, because every later step needs a resolved
        /// microflow.
        /// </summary>
        public override void Check(IProblems problems)
        {
            CheckAttributeType(problems);

            if (MicroflowId == null)
            {
                problems.AddError(ProblemDescriptions.CE0026__NO_MICROFLOW_SELECTED).At(this);
                return;
            }

            var microflow = MicroflowId.Resolve(this);
            // The side-effect and recursion checks cover the selected microflow and the ones it
            // calls directly.
            var reachableMicroflows = MicroflowUtil.GetReachableMicroflows(microflow, this);
            MicroflowUtil.CheckSideEffectFree(this, reachableMicroflows, problems, "it is used as the source of an attribute");

            // Only parameter types are compared, not names. Example: with PassEntity true on an
            // entity Order and a Decimal attribute, the microflow must take one Order object and
            // return the type derived from the attribute.
            var checkSignatureResult = microflow.CheckSignature(GetParameters().Select(nt => nt.Type).ToList(), GetReturnType());
            problems.AddErrorIfFailed(checkSignatureResult).AtProperty(this, "Microflow").At(microflow);

            // Passes the same reachable set that the side-effect check used.
            CheckRecursiveCalculatedAttribute(problems, reachableMicroflows.Values);
        }

        #endregion

        #region Internal logic

        internal void CheckAttributeType(IProblems problems)
        {
            var containingAttribute = Container.Type;
            if (!SupportsType(containingAttribute))
                problems.AddError(ProblemDescriptions.CE0027__ATTRIBUTE_OF_TYPE_CANNOT_BE_CALCULATED_BY_MICROFLOW(Description.Type(containingAttribute, false))).At(this);
        }

        /// <summary>
        /// Lookup is by exact runtime type, so types outside this list, such as binary, hashed
        /// string or autonumber attributes, get CE0027.
        /// </summary>
        private static readonly ISet<Type> allowedAttributeTypes = new[] {
            typeof(BooleanAttributeType),
            typeof(DateTimeAttributeType),
            typeof(DecimalAttributeType),
            typeof(EnumerationAttributeType),
            typeof(IntegerAttributeType),
            typeof(LongAttributeType),
            typeof(StringAttributeType),
        }.ToSet();
        internal static bool SupportsType(IAttributeType attributeType)
        {
            return allowedAttributeTypes.Contains(attributeType.GetType());
        }

        /// <summary>
        /// Holds one entry, named after the entity, when PassEntity is set; otherwise the list is
        /// empty.
        /// </summary>
        public List<NameAndType> GetParameters()
        {
            var parameters = new List<NameAndType>();

            if (PassEntity) {
                var entity = Container.Container;
                parameters.Add(new NameAndType(entity.Name, DataType.Object(entity)));
            }

            return parameters;
        }

		public DataType GetReturnType()
        {
			return DataType.FromAttribute(Container);
        }

        /// <summary>
        /// Each use of this attribute found inside a reachable microflow yields its own CE0028
        /// error, located at that use and at this value.
        /// </summary>
        private void CheckRecursiveCalculatedAttribute(IProblems problems, IEnumerable<IMicroflowBase> visitedMicroflows)
        {
            foreach (var microflow in visitedMicroflows)
            {
                var recursiveUsages = Usages.Collect(microflow).FindUsagesOf(this, Container.Identifier, false);
                foreach (var recursiveUsage in recursiveUsages)
                {
                    problems.AddError(ProblemDescriptions.CE0028__CANNOT_BE_USED_DURING_ITS_OWN_CALCULATION(this.TypeAndName(false, true))).At(recursiveUsage.Origin).At(this);
                }
            }
        }

        #endregion

        #region IHasUsages member

        /// <summary>
        /// Reports the microflow reference as a usage under the "Microflow" property.
        /// </summary>
        public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, MicroflowId, "Microflow");
        }

        #endregion

        public override string GetHelpPageName()
        {
            return "attributes";
        }
    }
}

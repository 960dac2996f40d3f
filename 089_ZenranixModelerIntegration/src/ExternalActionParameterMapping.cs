/*
 * Models one parameter of a CallExternalAction: its name, type, may-be-empty flag, argument
 * expression and included associations, each held in undo-aware storage. The matching schema
 * parameter is found by name in the container's SchemaAction. IsAligned and Check compare this
 * mapping against that schema parameter. Postprocess and CollectUsages hand work on to the
 * argument expression, and Postprocess builds the expression context from the parameter type.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.IntegrationOverview;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Represents a parameter inside a <see cref="CallExternalAction"/>
    /// </summary>
    [ModelClass("Microflows", "ExternalActionParameterMapping", SdkName = "Microflows$ExternalActionParameterMapping", IndependentProperties = true)]
    public sealed class ExternalActionParameterMapping : DocumentObject<CallExternalAction>, INamedParameterMapping, IHasIncludedAssociations, IPostprocess
    {
        public const string DEFAULT_PARAMETER_NAME = "";
        public const bool DEFAULT_CAN_BE_EMPTY = false;

        public ExternalActionParameterMapping(CallExternalAction container)
            : base(container)
        {
            _parameterName = new UndoAware<string>(this, DEFAULT_PARAMETER_NAME, false);
            // The type starts as UnknownType rather than null, so Type can be read before a real
            // type is set.
            _parameterType = new UndoAware<DataTypeStorage>(this, new UnknownType(this), false);
            _canBeEmpty = new UndoAware<bool>(this, DEFAULT_CAN_BE_EMPTY, false);
            // The argument starts as null. Check reports a missing argument only while a schema
            // parameter with this name exists.
            _argument = new UndoAware<MicroflowExpression>(this, null, false);
            includedAssociations = new UndoAwareList<IncludedAssociation>(this);
        }

        [ModelProperty("ParameterName", RetentionType.Normal, SdkName = "parameterName")]
        public string ParameterName
        {
            get { return _parameterName.Value; }
            set { _parameterName.Value = value; }
        }

        /// <summary>
        /// Stored as DataTypeStorage and exposed through Type. The setter rejects null and sets the
        /// storage's Container to this mapping, so each assigned storage object is owned by this
        /// mapping.
        /// </summary>
        [ModelProperty("ParameterType", RetentionType.UntransactedNested, SdkName = "parameterType")]
        private DataTypeStorage ParameterTypeStorage
        {
            get { return _parameterType.Value; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }
                _parameterType.Value = value;
                value.Container = this;
            }
        }

        public Zenranix.Modeler.Common.DataType Type
        {
            get { return ParameterTypeStorage.ToDataType(); }
            // The new storage is built through FromDataType on the current storage, then passes
            // through the null check and container assignment above.
            set { ParameterTypeStorage = ParameterTypeStorage.FromDataType(value); }
        }

        [ModelProperty("CanBeEmpty", RetentionType.Normal, SdkName = "canBeEmpty")]
        public bool CanBeEmpty
        {
            get { return _canBeEmpty.Value; }
            set { _canBeEmpty.Value = value; }
        }

        [ModelProperty("Argument", RetentionType.Normal, SdkName = "argument", Optional = true)]
        public MicroflowExpression Argument
        {
            get { return _argument.Value; }
            set { _argument.Value = value; }
        }

        [ModelProperty("IncludedAssociations", RetentionType.Normal, SdkName = "includedAssociations")]
        public IList<IncludedAssociation> IncludedAssociations => includedAssociations;

        /// <summary>
        /// Recomputed on every read by scanning the schema parameters for the first exact name
        /// match. It is null when there is no schema action or no parameter with that name.
        /// </summary>
        private IActionParameter SchemaParameter => Container.SchemaAction?.Parameters.FirstOrDefault(p => p.Name == ParameterName);

        /// <summary>
        /// Without a schema parameter the mapping is never aligned. An inconsistent type counts as
        /// aligned. Otherwise the schema type must be aligned with Type (a null schema type passes)
        /// and CanBeEmpty must match. Example: a consistent aligned type with schema CanBeEmpty
        /// true and mapping false gives false.
        /// </summary>
        public bool IsAligned => SchemaParameter != null && (Type.IsConsistent(this)
                ? (SchemaParameter.ZenranixType?.IsAlignedWith(Type, this, Container.ConsumedODataServiceId) ?? true) && SchemaParameter.CanBeEmpty == CanBeEmpty
                : true);

        /// <summary>
        /// The entity for included associations comes from the parameter type and is null for types
        /// without an entity.
        /// </summary>
        DomainModels.IEntity IHasIncludedAssociations.Entity => Type.EntityId?.Resolve(this);

        public void Check(IProblems problems)
        {
            if (SchemaParameter != null)
            {
                // A schema parameter with no Zenranix type is reported with its original type
                // name.
                if (SchemaParameter.ZenranixType == null)
                {
                    problems.AddError(ProblemDescriptions.CE7253__ACTION_PARAMETER_TYPE_NOT_SUPPORTED(SchemaParameter.OriginalType, ParameterName)).At(this);
                }

                if (Argument == null)
                {
                    problems.AddError(ProblemDescriptions.CE7254__ACTION_PARAMETER_HAS_NO_ARGUMENT(ParameterName)).At(this);
                }
            }

            // The argument is checked against Container.Container, with a label naming the
            // parameter, even when no schema parameter matches.
            Argument?.Check(Container.Container, problems, "Parameter '" + ParameterName + "'");
        }

        public void Postprocess()
        {
            if (Argument != null)
            {
                // The context is created from this parameter's Type, so the argument is
                // post-processed with the parameter type as its context.
                var context = Container.CreateExpressionContext(Type);
                Argument.PostProcess(context);
            }
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            if (Argument != null)
            {
                // Usages found in the argument are recorded against this mapping under the
                // property name Argument.
                Argument.CollectUsages(addUsage, this, "Argument");
            }
        }

        private readonly UndoAware<string> _parameterName;
        private readonly UndoAware<DataTypeStorage> _parameterType;
        private readonly UndoAware<bool> _canBeEmpty;
        private readonly UndoAware<MicroflowExpression> _argument;
        private readonly UndoAwareList<IncludedAssociation> includedAssociations;
    }
}

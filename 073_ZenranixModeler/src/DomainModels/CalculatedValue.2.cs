/*
 * Lets a microflow supply an attribute's value. Check verifies that the attribute's type is one of
 * seven supported types and that a microflow is selected. It also verifies that every microflow
 * reachable from it is free of side effects, that its signature matches GetParameters and
 * GetReturnType, and that none of those microflows uses this attribute. Calculated attributes are
 * neither filterable nor sortable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "CalculatedValue",
		SdkName = "DomainModels$CalculatedValue")]
	public sealed class CalculatedValue : ValueType, IHasUsages
	{
		public const bool DEFAULT_PASS_ENTITY = true;

		/// <summary>
		/// Matched by exact runtime type, so AutoNumber, Binary and HashedString types, and any
		/// subclass of a listed type, are rejected.
		/// </summary>
		private static readonly ISet<Type> allowedAttributeTypes = new HashSet<Type>
			{
				typeof(BooleanAttributeType),
				typeof(DateTimeAttributeType),
				typeof(DecimalAttributeType),
				typeof(EnumerationAttributeType),
				typeof(IntegerAttributeType),
				typeof(LongAttributeType),
				typeof(StringAttributeType),
			};

		private readonly UndoAware<MicroflowIdentifier> _microflowId;
		private readonly UndoAware<bool> _passEntity;

		public IMicroflow Microflow
		{
			get { return MicroflowId.Resolve<IMicroflow>(this); }
			set { MicroflowId = value.Apply(v => v.Identifier); }
		}

		public override bool IsFilterable
		{
			get { return false; }
		}

		public override bool IsSortable
		{
			get { return false; }
		}

		public override void Check(IProblems problems)
		{
			CheckAttributeType(problems);

			// Without a microflow only this error is reported, because the side-effect, signature
			// and recursion checks need a resolved microflow.
			if (MicroflowId == null)
			{
				problems.AddError(ProblemDescriptions.CE0026__NO_MICROFLOW_SELECTED).At(this);
			}
			else
			{
				IMicroflow microflow = MicroflowId.Resolve<IMicroflow>(this);
				IDictionary<IDocumentObject, IMicroflowBase> reachableMicroflows = MicroflowUtil.GetReachableMicroflows(microflow, this);

				MicroflowUtil.CheckSideEffectFree(this, reachableMicroflows, problems, "it is used as the source of an attribute");

				// Expected parameters come from GetParameters and the return type from the
				// attribute. Toggling PassEntity or changing the attribute type can therefore make
				// an existing microflow fail this check.
				Result result = MicroflowUtil.CheckSignature(microflow, GetParameters().Select(nt => nt.Type).ToList(), GetReturnType());

				problems.AddErrorIfFailed(result).AtProperty(this, "Microflow").At(microflow);
				CheckRecursiveCalculatedAttribute(problems, reachableMicroflows.Values);
			}
		}

		internal void CheckAttributeType(IProblems problems)
		{
			IAttributeType attributeType = Container.Type;

			if (!SupportsType(attributeType))
			{
				problems.AddError(ProblemDescriptions.CE0027__ATTRIBUTE_OF_TYPE_CANNOT_BE_CALCULATED_BY_MICROFLOW(Utility.Description.Type(attributeType, false))).At(this);
			}
		}

		internal static bool SupportsType(IAttributeType attributeType)
		{
			return allowedAttributeTypes.Contains(attributeType.GetType());
		}

		public List<NameAndType> GetParameters()
		{
			List<NameAndType> parameters = new List<NameAndType>();

			// Example: with PassEntity true on an attribute of entity Order, the list holds one
			// parameter named Order with Order's object type. With PassEntity false, the list is
			// empty.
			if (PassEntity)
			{
				IEntity entity = Container.Container;
				parameters.Add(new NameAndType(entity.Name, DataType.Object(entity)));
			}

			return parameters;
		}

		public DataType GetReturnType()
		{
			return DataType.FromAttribute(Container);
		}

		private void CheckRecursiveCalculatedAttribute(IProblems problems, IEnumerable<IMicroflowBase> visitedMicroflows)
		{
			foreach (IMicroflowBase microflow in visitedMicroflows)
			{
				// Adds one error for each usage of this attribute found in any reachable
				// microflow, placed both at the usage and at this value.
				foreach (Usage usage in Usages.Collect(microflow).FindUsagesOf(this, Container.Identifier, false, false))
				{
					problems.AddError(ProblemDescriptions.CE0028__CANNOT_BE_USED_DURING_ITS_OWN_CALCULATION(Utility.Description.TypeAndName(this, false, true))).At(usage.Origin).At(this);
				}
			}
		}

		/// <summary>
		/// Leaves the microflow unset, so Check reports CE0026 until one is chosen.
		/// </summary>
		[UsedImplicitly]
		private CalculatedValue(Attr container)
			: this(container, null)
		{
		}

		public CalculatedValue(Attr container, MicroflowIdentifier microflowId)
			: base(container)
		{
			_microflowId = new UndoAware<MicroflowIdentifier>(this, microflowId);
			// PassEntity starts at DEFAULT_PASS_ENTITY, so by default the microflow is expected to
			// take the owning entity as its one parameter.
			_passEntity = new UndoAware<bool>(this, DEFAULT_PASS_ENTITY);
		}

		[ModelProperty("Microflow", RetentionType.ModelAndExport, SdkName = "microflow", Optional = true)]
		public MicroflowIdentifier MicroflowId
		{
			get { return _microflowId.Value; }
			set { _microflowId.Value = value; }
		}

		[ModelProperty("PassEntity", RetentionType.ModelAndExport, SdkName = "passEntity")]
		public bool PassEntity
		{
			get { return _passEntity.Value; }
			set { _passEntity.Value = value; }
		}

		public void CollectUsages(UsagesInfo usages)
		{
			usages.AddUsage(this, MicroflowId, "Microflow");
		}

		public override string GetHelpPageName()
		{
			return "attributes";
		}
	}
}

/*
 * Models a decision that routes control by the runtime entity type of one object variable.
 * SplitVariableName names that variable, and a lookup among ScopeVariables gives ConditionType.
 * GenerateCaseValues, GetCaseValueProblem and Check each start from that type, resolve its entity,
 * and compare the entity's specializations with the InheritanceCase values on outgoing sequence
 * flows. Undo-aware fields hold the stored properties. A lazily resolved breakpoint manager,
 * shared by all instances, adds its variables, usages, postprocessing and checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows.Flows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Microflows
{
	[ModelClass("Microflows", "InheritanceSplit", SdkName = "Microflows$InheritanceSplit")]
	[UINameAttribute("Object type decision")]
	public sealed class InheritanceSplit : MicroflowObject, ISplit, ICopyable, IHasUsages, IPostprocess
	{
		public const string DEFAULT_SPLIT_VARIABLE_NAME = "";
		public const string DEFAULT_CAPTION = "";
		public const string DEFAULT_DOCUMENTATION = "";

		private readonly UndoAware<string> _splitVariableName;
		private readonly UndoAware<string> _caption;
		private readonly UndoAware<string> _documentation;

		[UINameProperty]
		public string Name =>
			Caption;

		/// <summary>
		/// Falls back to DataType.Unknown when no scope variable has the split variable's name, so
		/// callers test IsObject before using EntityId.
		/// </summary>
		public DataType ConditionType =>
			ScopeVariables.Find(v => v.Name == SplitVariableName)?.DataType ??
			DataType.Unknown;

		/// <summary>
		/// Builds one case for each specialization of the variable's entity, the entity itself
		/// included, plus an else case whose value is null. For an entity A with specializations B
		/// and C that gives four cases. Returns an empty set when the type is not an object or the
		/// entity does not resolve.
		/// </summary>
		public HashSet<CaseValue> GenerateCaseValues()
		{
			var result = new HashSet<CaseValue>();

			if (ConditionType.IsObject)
			{
				var entity = ConditionType.EntityId.Resolve(this);
				if (entity != null)
				{
					foreach (var spec in entity.SortedSpecializationsIncludingSelf())
					{
						result.Add(new InheritanceCase(null, spec.Identifier));
					}

					result.Add(new InheritanceCase(null, null)); // Else
				}
			}

			return result;
		}

		/// <summary>
		/// Annotation flows are always accepted. A sequence flow that already comes in is accepted
		/// only if its origin is in the same container. A new sequence flow is accepted only while
		/// there is no incoming sequence flow.
		/// </summary>
		public override bool AcceptsIncomingFlow(Flow flow)
		{
			if (flow is AnnotationFlow)
			{
				return true;
			}

			if (!(flow is SequenceFlow sequenceFlow))
			{
				return false;
			}
			var incoming = GetIncomingSequenceFlows();
			if (incoming.Contains(sequenceFlow))
			{
				if (sequenceFlow.Origin.Container != Container)
				{
					return false;
				}

				return true;
			}

			return incoming.Count == 0;
		}

		/// <summary>
		/// Rejects annotation flows and flows whose destination sits in another container; a flow
		/// that has no destination yet is accepted.
		/// </summary>
		public override bool AcceptsOutgoingFlow(Flow flow)
		{
			if (flow is AnnotationFlow)
			{
				return false;
			}

			if (flow.Destination == null)
			{
				return true;
			}

			if (flow.Destination.Container != Container)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Checks run in this order: a case that is not an InheritanceCase, then a value claimed by
		/// two or more outgoing sequence flows, then a value outside the entity's specializations.
		/// The null else value passes once the duplicate check is done. Nothing is reported while
		/// the type is not an object or the entity cannot be resolved.
		/// </summary>
		public Option<ProblemDescription> GetCaseValueProblem(CaseValue caseValue)
		{
			if (!ConditionType.IsObject)
			{
				return Option.None;
			}

			var inheritanceCase = caseValue as InheritanceCase;
			if (inheritanceCase == null)
			{
				return ProblemDescriptions.CE0772__SELECTED_VALUE_NOT_VALID;
			}

			var entity = ConditionType.EntityId.Resolve(this);
			if (entity == null)
			{
				return Option.None;
			}

			var outgoingFlows = GetOutgoingSequenceFlows();
			var hasDuplicate = false;
			// The first flow holding the value only sets the flag and a second one returns the
			// duplicate error, so a value used by exactly one flow passes.
			foreach (var outgoingFlow in outgoingFlows)
			{
				if (outgoingFlow.CaseValues.Contains(caseValue))
				{
					if (hasDuplicate)
					{
						return ProblemDescriptions.CE0771__VALUE_ALREADY_HANDLED_BY_ANOTHER_SEQUENCE_FLOW;
					}

					hasDuplicate = true;
				}
			}

			if (inheritanceCase.ValueId == null)
			{
				return Option.None;
			}

			var specializationEntity = inheritanceCase.ValueId.Resolve(this);
			if (!entity.SpecializationsIncludingSelf().Contains(specializationEntity))
			{
				return ProblemDescriptions.CE0774__VALUE_IS_NOT_ENTITY(ConditionType.EntityId.ToString());
			}

			return Option.None;
		}

		/// <summary>
		/// Reports one missing flow when there is no outgoing sequence flow other than an error
		/// handler.
		/// </summary>
		public override IReadOnlyList<MissingMicroflowObjectFlow> GatherMissingFlows()
		{
			var missing = new List<MissingMicroflowObjectFlow>();

			if (GetOutgoingSequenceFlows(true).Count == 0)
			{
				missing.Add(new MissingMicroflowObjectFlow());
			}

			return missing;
		}

		/// <summary>
		/// Yields a pointer that reads and writes SplitVariableName, followed by the breakpoint
		/// manager's variables for this split.
		/// </summary>
		public IEnumerable<Pointer<string>> Variables
		{
			get
			{
				return
					ObjectUtil.Singleton(PointerUtil.New(() => SplitVariableName, v => SplitVariableName = v))
						.Concat(breakpointManager.Value.GetVariables(this));
			}
		}

		public bool CanBeCopied()
		{
			return true;
		}

		public ICopyable GetCopy()
		{
			return Replicator.MakeCopy(this, Container, typeof(MicroflowObjectCollection));
		}

		public void Postprocess()
		{
			breakpointManager.Value.Postprocess(this);
		}

		/// <summary>
		/// Resolved on first use and shared by every InheritanceSplit instance.
		/// </summary>
		private static readonly Lazy<IBreakpointManager> breakpointManager =
			new Lazy<IBreakpointManager>(DIContainer.ServiceLocator.ObsoleteResolve<IBreakpointManager>);

		void IHasUsages.CollectUsages(AddUsageCallback addUsage)
		{
			breakpointManager.Value.CollectUsages(addUsage, this);
		}

		/// <summary>
		/// Errors come in this order: no variable name, no scope variable of that name, or a
		/// variable that is not an object. For a resolved entity, every specialization must be
		/// covered by some case and an else case must exist. The early returns skip the breakpoint
		/// manager's check.
		/// </summary>
		public override void Check(IProblems problems)
		{
			if (SplitVariableName == "")
			{
				problems.AddError(ProblemDescriptions.CE0029__OBJECT_PROPERTY_REQUIRED).At(this);
			}
			else
			{
				var foundVariable = ScopeVariables.Find(v => v.Name == SplitVariableName);
				if (foundVariable == null)
				{
					problems.AddError(ProblemDescriptions.CE0087__DOESNT_EXIST(SplitVariableName)).At(this);
					return;
				}
				else
				{
					if (foundVariable.DataType.Kind != DataTypeKind.Object)
					{
						problems.AddError(ProblemDescriptions.CE0088__MUST_BE_OF_TYPE_OBJECT(SplitVariableName)).At(this);
						return;
					}
					else
					{
						var entity = foundVariable.DataType.EntityId.Resolve(this);
						if (entity == null)
						{
							return;
						}

						var outgoingFlows = GetOutgoingSequenceFlows();
						var possibleValues = entity.SpecializationsIncludingSelf();
						var foundElse = false;
						// Each non-null case removes its entity and all of that entity's
						// specializations from the remaining set. For example, with A over B over
						// C, a case for B covers B and C, and A is reported unless it has its own
						// case.
						foreach (InheritanceCase inheritanceCase in
						         outgoingFlows.SelectMany(f => f.CaseValues).OfType<InheritanceCase>())
						{
							var specializationId = inheritanceCase.ValueId;
							if (specializationId == null)
							{
								foundElse = true;
								continue;
							}

							var specializationEntity = specializationId.Resolve(this);
							if (specializationEntity != null)
							{
								foreach (var spec in specializationEntity.SpecializationsIncludingSelf())
								{
									possibleValues.Remove(spec);
								}
							}
						}

						if (!foundElse)
						{
							problems.AddError(
					ProblemDescriptions.CE0089__VALUE_SHOULD_BE_CONFIGURED_FOR_OUTGOING_FLOW("(empty)")).At(this);
						}

						foreach (var specializationValue in possibleValues)
						{
							problems.AddError(
								ProblemDescriptions.CE0090__VALUE_SHOULD_BE_CONFIGURED_FOR_OUTGOING_FLOW(
									specializationValue.Identifier.ToString())).At(this);
						}
					}
				}
			}

			breakpointManager.Value.Check(this, problems);
		}

		[ModelProperty("SplitVariableName", RetentionType.Always, SdkName = "splitVariableName")]
		public string SplitVariableName
		{
			get { return _splitVariableName.Value; }
			set { _splitVariableName.Value = value; }
		}

		[ModelProperty("Caption", RetentionType.Always, SdkName = "caption")]
		public string Caption
		{
			get { return _caption.Value; }
			set { _caption.Value = value; }
		}

		[ModelProperty("Documentation", RetentionType.Default, SdkName = "documentation")]
		public string Documentation
		{
			get { return _documentation.Value; }
			set { _documentation.Value = value; }
		}

		public override string GetHelpPageName()
		{
			return "object-type-decision";
		}

		[Browsable(false)]
		public override bool IsResizable
		{
			get { return true; }
		}

		/// <summary>
		/// The initial size of 90 by 60 is applied through UndoManager.JustDo after the undo-aware
		/// fields are created.
		/// </summary>
		public InheritanceSplit(IMicroflowObjectCollection container, Location relativeMiddlePoint)
			: base(container, relativeMiddlePoint)
		{
			_splitVariableName = new UndoAware<string>(this, DEFAULT_SPLIT_VARIABLE_NAME);
			_caption = new UndoAware<string>(this, DEFAULT_CAPTION);
			_documentation = new UndoAware<string>(this, DEFAULT_DOCUMENTATION);
			UndoManager.JustDo(this, () =>
				SizeStorage = new Dimensions(90, 60));
		}

		/// <summary>
		/// Marked UsedImplicitly; creates the split from just a container and places it at
		/// Location.Empty.
		/// </summary>
		[UsedImplicitly]
		private InheritanceSplit(IMicroflowObjectCollection container)
			: this(container, Location.Empty)
		{ }
	}
}

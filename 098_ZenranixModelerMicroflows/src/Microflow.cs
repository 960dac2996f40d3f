/*
 * Models a microflow document and holds its settings, most of them in undo-aware wrappers created
 * in the constructor and published as model properties: allowed module roles, exposure as
 * microflow or workflow action, concurrency handling, URL, URL search parameters and a stable id.
 * The raw URL text lives in UrlStorage, and a lazily built parsed container mirrors it; the Url
 * setter and OnParameterChanged keep the two in step. Check adds microflow-specific validation
 * after the base check. Other methods walk the activities to report called microflows, committing
 * actions and side effects, or report usages and translatable texts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.ExposedActions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Url;
using Zenranix.Modeler.Utility;
namespace Zenranix.Modeler.Microflows
{
	[DebuggerDisplay("Microflow {Name}")]
	[ModelClass("Microflows", "Microflow", SdkName = "Microflows$Microflow")]
	public sealed class Microflow : ServerSideMicroflow, IMicroflow, IModuleRoleSelectorDocument, IHasUrl, IExposableAction, IHasUsages, IHasTexts
	{
		/// <summary>
		/// Stays null until ParsedUrlContainer is first read; from then on it is the cached parse
		/// of Url.
		/// </summary>
		private Microflows.ParsedMicroflowUrlContainer _parsedUrlContainer;
		/// <summary>
		/// Returned as-is by GetAllowedReturnTypes; the file entry is a single value combining the
		/// BinaryFile and File flags.
		/// </summary>
		private static readonly DataTypeKind[] ALLOWED_MICROFLOW_RETURN_TYPES = new DataTypeKind[]
		{
			DataTypeKind.Void,
			DataTypeKind.Boolean,
			DataTypeKind.DateTime,
			DataTypeKind.Decimal,
			DataTypeKind.Enum,
			DataTypeKind.Integer,
			DataTypeKind.ListOf,
			DataTypeKind.Long,
			DataTypeKind.Object,
			DataTypeKind.String,
			DataTypeKind.Float,
			DataTypeKind.BinaryFile | DataTypeKind.File,
			DataTypeKind.Image
		};

		/// <summary>
		/// Matches the literal true that the constructor passes as the initial value of
		/// _allowConcurrentExecution.
		/// </summary>
		public const bool DEFAULT_ALLOW_CONCURRENT_EXECUTION = true;

		/// <summary>
		/// Matches the empty initial value the constructor gives _url; Check skips the end-event
		/// rule when Url is null or empty.
		/// </summary>
		public const string DEFAULT_URL = "";

		/// <summary>
		/// One list instance, exposed both through AllowedRoleIds and through the model property
		/// AllowedModuleRoleIdsStorage.
		/// </summary>
		private readonly UndoAwareList<ModuleRoleIdentifier> allowedModuleRoleIds;

		private readonly UndoAware<MicroflowActionInfo> _microflowActionInfo;

		private readonly UndoAware<MicroflowActionInfo> _workflowActionInfo;

		private readonly UndoAware<bool> _allowConcurrentExecution;

		/// <summary>
		/// A plain field rather than an undo-aware wrapper; it is replaced only through
		/// ConcurrencyErrorMessageText, which rejects null.
		/// </summary>
		private Text concurrencyErrorMessageText;

		private readonly UndoAware<MicroflowIdentifier> _concurrencyErrorMicroflowId;

		private readonly UndoAware<string> _url;

		private readonly UndoAwareList<MicroflowParameterIdentifier> urlSearchParameterIds;

		private readonly UndoAware<Guid> _stableId;

		public IList<ModuleRoleIdentifier> AllowedRoleIds => allowedModuleRoleIds;

		/// <summary>
		/// The first read builds the container and parses the current Url, so it can never be out
		/// of date on first use.
		/// </summary>
		public ParsedUrlContainer ParsedUrlContainer
		{
			get
			{
				if (_parsedUrlContainer != null)
				{
					return _parsedUrlContainer;
				}
				_parsedUrlContainer = new Microflows.ParsedMicroflowUrlContainer(this);
				_parsedUrlContainer.Update(Url);
				return _parsedUrlContainer;
			}
		}

		public string Url
		{
			get
			{
				return UrlStorage;
			}
			// The raw text is stored before re-parsing, so that Update sees the new value; on a
			// first access the container is built from the new Url and then updated once more with
			// the same text.
			set
			{
				UrlStorage = value;
				ParsedUrlContainer.Update(UrlStorage);
			}
		}

		/// <summary>
		/// Replaces the whole set instead of merging: the existing ids are cleared, then the given
		/// ones are added.
		/// </summary>
		public void SetAllowedRoles(IEnumerable<ModuleRoleIdentifier> roleIds)
		{
			allowedModuleRoleIds.Clear();
			allowedModuleRoleIds.AddRange(roleIds);
		}

		public string ConcurrencyErrorMessage
		{
			get
			{
				return ConcurrencyErrorMessageText.CurrentText;
			}
			set
			{
				ConcurrencyErrorMessageText.CurrentText = value;
			}
		}

		/// <summary>
		/// Exposure is derived only from whether the info object is set, so assigning null to
		/// MicroflowActionInfo removes it.
		/// </summary>
		public bool IsExposedAsMicroflowAction
		{
			get
			{
				return MicroflowActionInfo != null;
			}
		}

		public bool IsExposedAsWorkflowAction
		{
			get
			{
				return WorkflowActionInfo != null;
			}
		}

		/// <summary>
		/// Built fresh on each read from the module identifier and the current name, so renaming or
		/// moving the microflow changes the result.
		/// </summary>
		public MicroflowIdentifier Identifier
		{
			get
			{
				return new MicroflowIdentifier(base.GetModule().Identifier, base.Name);
			}
		}

		/// <summary>
		/// Reports this microflow plus each microflow it calls directly; calls whose target does
		/// not resolve are skipped, and the set removes repeats. For example, a microflow that
		/// calls A twice and B once returns {this, A, B}.
		/// </summary>
		public IEnumerable<IMicroflow> GetCalledMicroflows()
		{
			HashSet<IMicroflow> hashSet = new HashSet<IMicroflow>(new IMicroflow[]
			{
				this
			});
			foreach (ActionActivity actionActivity in GetAll<ActionActivity>())
			{
				MicroflowCallAction microflowCallAction = (actionActivity as ActionActivity).Action as MicroflowCallAction;
				if (microflowCallAction != null && microflowCallAction.MicroflowCall.Microflow != null)
				{
					Microflow microflow = microflowCallAction.MicroflowCall.Microflow;
					hashSet.Add(microflow);
				}
			}
			return hashSet;
		}

		public Result CheckSignature(IList<DataType> declaredParameterTypes, DataType declaredReturnType)
		{
			return MicroflowExtension.CheckSignature(this, declaredParameterTypes, declaredReturnType);
		}

		/// <summary>
		/// Looks exactly one level into each called microflow. An unresolved callee gives CE0120;
		/// each side-effect action inside a resolved callee gives one CE0121, so a callee with
		/// three such actions yields three errors. All errors are placed at the call action, and
		/// this microflow's own actions are not inspected here.
		/// </summary>
		public void CheckSideEffectFree(IProblems problems, string why)
		{
			string arg = Description.TypeAndName(this, true, true);
			foreach (MicroflowCallAction microflowCallAction in from a in GetAll<ActionActivity>()
			select (a as ActionActivity).Action as MicroflowCallAction into a
			where a != null
			select a)
			{
				MicroflowBase microflow = microflowCallAction.MicroflowCall.Microflow;
				if (microflow == null)
				{
					problems.AddError(ProblemDescriptions.CE0120__MICROFLOW_WITH_SIDE_EFFECTS_NOT_ALLOWED_IN_OR_SUBFLOW_THEREOF_BECAUSE(arg, why)).At(microflowCallAction);
				}
				else
				{
					foreach (ActionActivity actionActivity in microflow.GetAll<ActionActivity>())
					{
						MicroflowAction action = (actionActivity as ActionActivity).Action;
						// Comparing with true means only a definite true counts as a side effect.
						if (action != null && action.HasSideEffect == true)
						{
							problems.AddError(ProblemDescriptions.CE0121__ACTION_WITH_SIDE_EFFECTS_NOT_ALLOWED_IN_OR_SUBFLOW_THEREOF_BECAUSE(arg, why)).At(microflowCallAction);
						}
					}
				}
			}
		}

		/// <summary>
		/// Pairs each committing action with its entity: commit actions only when they run events,
		/// change and create actions only when Commit is Yes, and in every case only when an entity
		/// is set.
		/// </summary>
		public IEnumerable<ValueTuple<IEntity, IDocumentObject>> GetCommits()
		{
			List<ValueTuple<IEntity, IDocumentObject>> result = new List<ValueTuple<IEntity, IDocumentObject>>();
			ForeachObjectDo(null, delegate(IMicroflowObject obj)
			{
				ActionActivity actionActivity = obj as ActionActivity;
				if (actionActivity == null)
				{
					return;
				}
				MicroflowAction action = actionActivity.Action;
				CommitAction commitAction = action as CommitAction;
				if (commitAction != null)
				{
					if (commitAction.Entity != null && commitAction.WithEvents)
					{
						result.Add(new ValueTuple<IEntity, IDocumentObject>(commitAction.Entity, commitAction));
					}
					// Returning once a type has matched skips the remaining casts for this object.
					return;
				}
				ChangeAction changeAction = action as ChangeAction;
				if (changeAction != null)
				{
					if (changeAction.Entity != null && changeAction.Commit == CommitEnum.Yes)
					{
						result.Add(new ValueTuple<IEntity, IDocumentObject>(changeAction.Entity, changeAction));
					}
					return;
				}
				CreateChangeAction createChangeAction = action as CreateChangeAction;
				if (createChangeAction != null && createChangeAction.Entity != null && createChangeAction.Commit == CommitEnum.Yes)
				{
					result.Add(new ValueTuple<IEntity, IDocumentObject>(createChangeAction.Entity, createChangeAction));
				}
			});
			return result;
		}

		protected override DataType GetDefaultReturnType()
		{
			return DataType.Void;
		}

		public override DataTypeKind[] GetAllowedReturnTypes()
		{
			return ALLOWED_MICROFLOW_RETURN_TYPES;
		}

		/// <summary>
		/// An action type is allowed when its AllowedIn flags include Microflows.
		/// </summary>
		public override bool ActionIsAllowed(IMicroflowActionType actionType)
		{
			return actionType.AllowedIn.HasFlag(AllowedIn.Microflows);
		}

		public override IMicroflowExpressionContext CreateExpressionContext(IEnumerable<Variable> variables, params DataType[] expectedTypes)
		{
			return new MicroflowExpressionContext(this, variables, expectedTypes);
		}

		public override IMicroflowExpressionContext CreateExpressionContext(IEnumerable<Variable> variables, Func<DataType, Option<ProblemDescription>> checkTypeFunc)
		{
			return new MicroflowExpressionContext(this, variables, checkTypeFunc);
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);
			// When concurrent execution is off, a configured error microflow must pass the
			// signature check against no parameters and DataType.Unknown as return type; without
			// one, the error message text must not be empty.
			if (!AllowConcurrentExecution)
			{
				if (ConcurrencyErrorMicroflowId != null)
				{
					IMicroflow microflow = ConcurrencyErrorMicroflowId.Resolve<IMicroflow>(this);
					Result result = microflow.CheckSignature(new List<DataType>(), DataType.Unknown);
					problems.AddErrorIfFailed(result).AtProperty(this, "Error microflow").At(microflow);
				}
				else
				{
					this.ConcurrencyErrorMessageText.ErrorIfEmpty(problems, this, "", "If concurrent execution is disallowed, either an error message or microflow must be set.", Array.Empty<object>());
				}
			}
			this.CheckSecuritySettings(problems, this, this.AllowedRoleIds, Identifier);
			// The parameter and return-type checks run only when the module's export level is
			// Public, and CheckProtectedModuleRequirements also requires this microflow's own
			// export level to be Public.
			if (base.GetModule().ModuleSettings.ExportLevel == ModuleExportLevel.Public)
			{
				this.CheckProtectedModuleRequirements(problems);
			}
			// With a URL, every end event needs at least one incoming flow, and all of its
			// incoming flows must come from show-page actions. The warning is added once per
			// failing end event, so two failing end events give two warnings.
			List<EndEvent> list = ObjectCollection.Objects.OfType<EndEvent>().ToList<EndEvent>();
			if (!string.IsNullOrEmpty(Url))
			{
				foreach (EndEvent endEvent in list)
				{
					List<SequenceFlow> incomingSequenceFlows = endEvent.GetIncomingSequenceFlows(true);
					if (incomingSequenceFlows.Count == 0 || !incomingSequenceFlows.All(delegate(SequenceFlow flow)
					{
						ActionActivity actionActivity = flow.Origin as ActionActivity;
						return actionActivity != null && actionActivity.Action is IShowPageAction;
					}))
					{
						problems.AddWarning(ProblemDescriptions.CW9509__MICROFLOW_WITH_URL_SHOULD_END_WITH_SHOW_PAGE_ACTION).At(this);
					}
				}
			}
			// Runs even when Url is empty.
			this.ParsedUrlContainer.Check(problems, Url);
		}

		private void CheckProtectedModuleRequirements(IProblems problems)
		{
			if (base.ExportLevel == ExportLevel.Public)
			{
				// Each parameter type and the return type must point to public targets.
				using (IEnumerator<IMicroflowParameter> enumerator = GetParameters().GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						IMicroflowParameter microflowParameter = enumerator.Current;
						ProtectedModuleCheckUtil.CheckTypeTargetIsPublic(problems, microflowParameter, microflowParameter.Type);
					}
				}
				ProtectedModuleCheckUtil.CheckTypeTargetIsPublic(problems, this, ReturnType);
			}
		}

		private IList<UserRoleIdentifier> GetAllowedUserRoleIds()
		{
			return SecuredElementUtil.GetAllowedUserRoleIds(this);
		}

		private IList<UrlSegment> GetUrlSegments()
		{
			return ParsedUrlContainer.GetUrlSegments();
		}

		/// <summary>
		/// Rebuilds the URL text from the parsed container and assigns it through Url, which parses
		/// it again.
		/// </summary>
		public void OnParameterChanged()
		{
			Url = ParsedUrlContainer.ToString();
		}

		/// <summary>
		/// Adds the ordinary usages, then one usage per identifier found in the URL. Each
		/// identifier's Changed event is wired to OnParameterChanged, so a change to it rewrites
		/// the URL; every call to this method adds that handler again.
		/// </summary>
		void IHasUsages.CollectUsages(AddUsageCallback addUsage)
		{
			CollectUsages(addUsage);
			foreach (Identifier identifier in ParsedUrlContainer.CollectIdentifiers())
			{
				identifier.Changed += new Action(OnParameterChanged);
				addUsage(this, identifier, "URL", null, null, true, false);
			}
		}

		/// <summary>
		/// Delegates to the main constructor with an empty name.
		/// </summary>
		[UsedImplicitly]
		private Microflow(IFolder container) : this(container, "")
		{
		}

		/// <summary>
		/// Sets the initial values: no action infos, concurrent execution allowed, empty URL and a
		/// new Guid for each instance. The return type storage is set to Void through
		/// UndoManager.JustDo.
		/// </summary>
		public Microflow(IFolder container, string name) : base(container, name)
		{
			this.allowedModuleRoleIds = new UndoAwareList<ModuleRoleIdentifier>(this);
			this._microflowActionInfo = new UndoAware<MicroflowActionInfo>(this, null, false);
			this._workflowActionInfo = new UndoAware<MicroflowActionInfo>(this, null, false);
			this._allowConcurrentExecution = new UndoAware<bool>(this, true, false);
			this.concurrencyErrorMessageText = new Text(this);
			this._concurrencyErrorMicroflowId = new UndoAware<MicroflowIdentifier>(this, null, false);
			this._url = new UndoAware<string>(this, "", false);
			this.urlSearchParameterIds = new UndoAwareList<MicroflowParameterIdentifier>(this);
			this._stableId = new UndoAware<Guid>(this, Guid.NewGuid(), false);
			UndoManager.JustDo<DataTypeStorage>(this, () => MicroflowReturnTypeStorage = new VoidType(this));
		}

		[ModelProperty("AllowedModuleRoles", RetentionType.Document, SdkName = "allowedModuleRoles", IsPublic = true)]
		private IList<ModuleRoleIdentifier> AllowedModuleRoleIdsStorage
		{
			get
			{
				return allowedModuleRoleIds;
			}
		}

		/// <summary>
		/// A non-null value is given this microflow as its Container; the same holds for
		/// WorkflowActionInfo.
		/// </summary>
		[ModelProperty("MicroflowActionInfo", RetentionType.Document, SdkName = "microflowActionInfo", IsPublic = true, Optional = true)]
		public MicroflowActionInfo MicroflowActionInfo
		{
			get
			{
				return _microflowActionInfo.Value;
			}
			set
			{
				_microflowActionInfo.Value = value;
				if (value != null)
				{
					value.Container = this;
				}
			}
		}

		[ModelProperty("WorkflowActionInfo", RetentionType.Document, SdkName = "workflowActionInfo", IsPublic = true, Optional = true)]
		public MicroflowActionInfo WorkflowActionInfo
		{
			get
			{
				return _workflowActionInfo.Value;
			}
			set
			{
				_workflowActionInfo.Value = value;
				if (value != null)
				{
					value.Container = this;
				}
			}
		}

		/// <summary>
		/// Transient and computed on each read by SecuredElementUtil from this microflow.
		/// </summary>
		[ModelProperty("ModelerAllowedUserRoles", RetentionType.Transient, SdkName = "allowedUserRoles")]
		private IList<UserRoleIdentifier> AllowedUserRoleIds
		{
			get
			{
				return GetAllowedUserRoleIds();
			}
		}

		[ModelProperty("AllowConcurrentExecution", RetentionType.Synchronized, SdkName = "allowConcurrentExecution")]
		public bool AllowConcurrentExecution
		{
			get
			{
				return _allowConcurrentExecution.Value;
			}
			set
			{
				_allowConcurrentExecution.Value = value;
			}
		}

		[ModelProperty("ConcurrenyErrorMessage", RetentionType.Synchronized, SdkName = "concurrencyErrorMessage")]
		public Text ConcurrencyErrorMessageText
		{
			get
			{
				return concurrencyErrorMessageText;
			}
			// Null is rejected so that ConcurrencyErrorMessage can always read CurrentText; the
			// new text is given this microflow as its Container.
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				concurrencyErrorMessageText = value;
				value.Container = this;
			}
		}

		[ModelProperty("ConcurrencyErrorMicroflow", RetentionType.Synchronized, SdkName = "concurrencyErrorMicroflow", Optional = true)]
		public MicroflowIdentifier ConcurrencyErrorMicroflowId
		{
			get
			{
				return _concurrencyErrorMicroflowId.Value;
			}
			set
			{
				_concurrencyErrorMicroflowId.Value = value;
			}
		}

		[ModelProperty("Url", RetentionType.Synchronized, SdkName = "url")]
		private string UrlStorage
		{
			get
			{
				return _url.Value;
			}
			set
			{
				_url.Value = value;
			}
		}

		/// <summary>
		/// Transient and derived on each read from the parsed URL container.
		/// </summary>
		[ModelProperty("UrlSegments", RetentionType.Transient, SdkName = "urlSegments")]
		private IList<UrlSegment> UrlSegments
		{
			get
			{
				return GetUrlSegments();
			}
		}

		[ModelProperty("UrlSearchParameters", RetentionType.Synchronized, SdkName = "urlSearchParameters")]
		public IList<MicroflowParameterIdentifier> UrlSearchParameterIds
		{
			get
			{
				return urlSearchParameterIds;
			}
		}

		/// <summary>
		/// Marked as the identifier property; its initial value is the Guid created in the
		/// constructor.
		/// </summary>
		[ModelProperty("StableId", RetentionType.Document, SdkName = "stableId", IsIdentifier = true)]
		public Guid StableId
		{
			get
			{
				return _stableId.Value;
			}
			set
			{
				_stableId.Value = value;
			}
		}

		/// <summary>
		/// Reports each allowed module role, the concurrency error microflow id, which is passed
		/// even when unset, and each URL search parameter.
		/// </summary>
		public void CollectUsages(AddUsageCallback addUsage)
		{
			foreach (ModuleRoleIdentifier identifier in AllowedModuleRoleIdsStorage)
			{
				addUsage(this, identifier, "Allowed module roles", null, null, true, false);
			}
			addUsage(this, ConcurrencyErrorMicroflowId, "Concurrency error microflow", null, null, true, false);
			foreach (MicroflowParameterIdentifier identifier2 in this.UrlSearchParameterIds)
			{
				addUsage(this, identifier2, "Url search parameters", null, null, true, false);
			}
		}

		/// <summary>
		/// Adds the concurrency error message as a translatable text occurrence when it is set.
		/// </summary>
		public void CollectTexts(TextOccurrences occurrences)
		{
			if (this.ConcurrencyErrorMessageText != null)
			{
				occurrences.AddOccurrence(this, this.ConcurrencyErrorMessageText);
			}
		}

		public override string GetHelpPageName()
		{
			return "microflows";
		}
	}
}

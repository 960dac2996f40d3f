/*
 * Supplies a page widget's data by calling a nanoflow, storing the nanoflow id and its parameter
 * mappings directly in undo-aware fields. It implements the page-call interface, so shared
 * utilities can create, add and remove mappings and resolve the callee through it. Check validates
 * the return type like the microflow source does, then walks nested nanoflow calls recursively and
 * warns about client-side-effect actions in the data-source nanoflow and in its subnanoflows.
 * Export writes the type, the entity path and argMap, then the nanoflow call itself. After
 * insertion, OnPostInsert hands the mappings to ParameterResolutionUtil, and CollectUsages reports
 * the referenced nanoflow.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.NanoflowSettings;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.Undo;
using Newtonsoft.Json;
using Zenranix.Modeler.Microflows.Actions;
using System.Linq;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using MoreLinq.Extensions;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources
{
	 
	[UINameAttribute("Nanoflow"), ModelClass("Forms", "NanoflowSource", SdkName = "Pages$NanoflowSource")]
	public sealed class NanoflowSource : DataSource, IHasNanoflowSettings, IPageFlowCall<Nanoflow, NanoflowParameterMapping>, IPostInsert, IMicroflowBaseSource, IHasUsages
	{
		
		private readonly UndoAware<NanoflowIdentifier> _nanoflowId;
		private readonly UndoAwareList<NanoflowParameterMapping> parameterMappings;
		
		/// <summary>
		/// Chains to the other constructor first, so the undo-aware fields exist before NanoflowId
		/// is assigned.
		/// </summary>
		public NanoflowSource(IDataSourceContainer container, NanoflowIdentifier nanoflowId) : this(container)
		{
			this.JustDo(() => NanoflowId = nanoflowId);
		}

		public NanoflowSource(IDataSourceContainer container) : base(container)
		{
			// The id starts out null, so a new source is empty.
			_nanoflowId = new UndoAware<NanoflowIdentifier>(this, null, false);
			parameterMappings = new UndoAwareList<NanoflowParameterMapping>(this);
		}

		/// <summary>
		/// The property is optional, and a null value makes IsEmpty true.
		/// </summary>
		[ModelProperty("Nanoflow", RetentionType.Keep, SdkName = "nanoflow", Optional = true)]
		public NanoflowIdentifier NanoflowId
		{
			get => _nanoflowId.Value;
			set => _nanoflowId.Value = value;
		}

		[ModelProperty("ParameterMappings", RetentionType.Copy, SdkName = "parameterMappings")]
		public IList<NanoflowParameterMapping> ParameterMappings => parameterMappings;
		
		/// <summary>
		/// Null when no nanoflow is set or when the id does not resolve.
		/// </summary>
		public override EntityIdentifier EntityId => NanoflowId.Resolve(this).Apply(nf => nf.ReturnType.EntityId, null);

		public override bool IsEmpty => NanoflowId == null;

		/// <summary>
		/// Same order as the microflow source: base check, nanoflow settings check, missing id,
		/// list or object return-type mismatch, then warnings, which do not make the result false.
		/// </summary>
		public override bool Check(IProblems problems)
		{
			if (!base.Check(problems))
			{
				return false;
			}

			NanoflowSettingsUtil.CheckNanoflow(this, problems);

			if (NanoflowId == null)
			{
				return false;
			}

			var nanoflow = NanoflowId.Resolve(this);
			var nanoflowName = NanoflowId.ToString(GetModule());
			if (this.Container.DataSourceIsList)
			{
				if (!nanoflow.ReturnType.IsList)
				{
					problems.AddError(ProblemDescriptions.CE0553__NANOFLOW_DOES_NOT_RETURN_LIST(nanoflowName))
						.At(this)
						.At(nanoflow);
					return false;
				}
			}

			if (!this.Container.DataSourceIsList)
			{
				if (!nanoflow.ReturnType.IsObject)
				{
					problems.AddError(ProblemDescriptions.CE0554__NANOFLOW_DOES_NOT_RETURN_OBJECT(nanoflowName))
						.At(this)
						.At(nanoflow);
					return false;
				}
			}

			// Covers side-effect actions in this nanoflow and in every nanoflow it reaches through
			// calls.
			foreach (ActionActivity actionActivity in CollectActionsWithClientSideEffect(nanoflow))
			{
				// An activity whose owning flow is the data-source nanoflow itself gets the direct
				// description, and any other activity is reported as part of a subnanoflow.
				string description = actionActivity.GetMicroflow() == nanoflow ? "The nanoflow is used as a data source" : $"The nanoflow is used as a subnanoflow in the '{nanoflow.Identifier}' nanoflow that is used as a data source";

				problems.AddWarning(
						ProblemDescriptions.CE0555__USING_NANOFLOW_CONTAINING_ACTION_ACTIVITY_WITH_SIDE_EFFECT_AS_DATA_SOURCE(description,
							this.Container.TypeAndName(true)))
					.At(actionActivity)
					.At(this);
			}
			return true;
		}

		/// <summary>
		/// Starts the recursive walk with an empty visited list and an empty result list.
		/// </summary>
		private static List<ActionActivity> CollectActionsWithClientSideEffect(Nanoflow nanoflow)
		{
			return CollectActionsWithClientSideEffect(nanoflow, new List<NanoflowIdentifier>(), new List<ActionActivity>());
		}

		/// <summary>
		/// The visited list ensures each nanoflow is scanned once, even when calls form a cycle.
		/// For example, if A calls B and holds side-effect action X, and B calls A and holds Y,
		/// then A adds X, B adds Y, the call back to A is skipped, and the result is [X, Y].
		/// </summary>
		private static List<ActionActivity> CollectActionsWithClientSideEffect(Nanoflow nanoflow, List<NanoflowIdentifier> visitedNanoflows, List<ActionActivity> actions)
		{
			if (!visitedNanoflows.Contains(nanoflow.Identifier))
			{
				visitedNanoflows.Add(nanoflow.Identifier);
				// Keeps activities whose action has a client-side effect or calls a nanoflow with
				// a target, then splits them: NanoflowCallAction activities are followed into
				// their callee, and the rest go into the result.
				var (nanoflowCallActions, actionsWithSideEffect) = nanoflow.GetAllStorageObjects<ActionActivity>().Where(actionActivity => actionActivity.Action?.HasClientSideEffect == true || (actionActivity.Action is NanoflowCallAction campc && campc.NanoflowCall.TargetFlow != null)).Partition(actionActivity => actionActivity.Action is NanoflowCallAction);
				actions.AddRange(actionsWithSideEffect);
				foreach (ActionActivity nanoflowCallActivity in nanoflowCallActions)
				{
					CollectActionsWithClientSideEffect((nanoflowCallActivity.Action as NanoflowCallAction).NanoflowCall.TargetFlow, visitedNanoflows, actions);
				}
			}
			return actions;
		}
		
		protected override LocalizableString GetDescriptionDetails()
		{
			if (this.NanoflowId != null)
			{
				return Localizations.I18n(", by nanoflow '{0}'", this.NanoflowId.Name);
			}
			return LocalizableString.Empty;
		}
		
		/// <summary>
		/// When Entity resolves, the expected return type is List(Entity) for a list container and
		/// Object(Entity) otherwise, with Unknown as the fallback.
		/// </summary>
		private FlowSettingsConfig DataSourceFlowConfig => new FlowSettingsConfig("Data source nanoflow") { ReturnType = Entity.Apply(e => this.Container.DataSourceIsList ? DataType.List(Entity) : DataType.Object(Entity), DataType.Unknown), RequiredMessage = "No nanoflow configured for the data source of this " + this.Container.Type(true) + ". Select a nanoflow or change the data source." };
		
		public override object GetConnectorObject() => null;

		public FlowSettingsConfig GetConfig() => DataSourceFlowConfig;

		public override void WriteProperties(IExportContext context, JsonWriter writer)
		{
			writer.WriteProperty("type", "nanoflow");
			writer.WriteProperty("path", Entity.FullName);
			writer.WriteStartObjectProperty("argMap");
			// Builds argMap from this source's own ParameterMappings.
			ParameterResolutionUtil.WriteParameterResolution<Nanoflow, IMicroflowParameter, NanoflowParameterMapping>(this, writer, context);
			writer.WriteEndObject();
			// Written after argMap is closed, using the resolved nanoflow.
			NanoflowSettingsUtil.WriteNanoflowCall(this.NanoflowId.Resolve(this), writer, context, this, false);

		}

		public IIdentifier<Nanoflow> CalleeId => NanoflowId;

		/// <summary>
		/// Restricts callees to the nanoflow document type.
		/// </summary>
		public IDocumentType AllowedCalleeType => DIContainer.ServiceLocator.ObsoleteResolve<DocumentTypeRegistry>().Get<Nanoflow>();

		/// <summary>
		/// New mappings are always NanoflowParameterMapping, bound to this source.
		/// </summary>
		IPageVariableMapping IPageDocumentCall.CreateMapping(IIdentifier parameterId)
		{
			return new NanoflowParameterMapping(this, parameterId);
		}

		/// <summary>
		/// The mapping must be a NanoflowParameterMapping, because any other type fails the cast.
		/// </summary>
		void IPageDocumentCall.AddMapping(IPageVariableMapping mapping)
		{
			ParameterMappings.Add((NanoflowParameterMapping)mapping);
		}

		void IPageDocumentCall.RemoveMapping(IPageVariableMapping mapping)
		{
			ParameterMappings.Remove((NanoflowParameterMapping)mapping);
		}

		IEnumerable<IPageVariableMapping> IPageDocumentCall.ParameterMappings => ParameterMappings;

		/// <summary>
		/// Null when no nanoflow is set.
		/// </summary>
		ICallableDocument IPageDocumentCall.Callee => CalleeId?.Resolve(this);

		/// <summary>
		/// A data source nanoflow gets no parameter mapped implicitly to a variable other than the
		/// default one.
		/// </summary>
		bool IPageDocumentCall.AllowImplicitNonDefaultMapping => false;

		/// <summary>
		/// Once the source is inserted, the parameter mappings are resolved against the nanoflow's
		/// parameters.
		/// </summary>
		void IPostInsert.OnPostInsert()
		{
			ParameterResolutionUtil.OnPostInsert<IMicroflowParameter, Nanoflow, NanoflowParameterMapping>(this);
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// Reports the nanoflow id as a usage under the property name "Nanoflow".
			addUsage(this, NanoflowId, "Nanoflow", null, () => true, true, false);
		}

		public override string GetHelpPageName()
		{
			return "data-sources";
		}
	}
}

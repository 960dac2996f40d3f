/*
 * Supplies a page widget's data by calling a microflow, with the microflow choice and its
 * parameter mappings held in a MicroflowSettings object that points back at this source as its
 * Container. The shown entity is taken from the microflow's return type, and FlowSettingsConfig
 * states the return type expected for the container. Check confirms that the return type is a list
 * or a single object, as the container needs, and warns about client-side-effect actions in called
 * microflows. WriteProperties exports the type, the entity path, a registered runtime operation id
 * and an argument map built from the settings.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.Undo;
using Newtonsoft.Json;
using Zenranix.Modeler.WebUI.RuntimeOperationSchemas;
using Zenranix.Modeler.Microflows.Actions;
using System.Linq;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using System;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources
{
	 
	[UINameAttribute("Microflow"), ModelClass("Forms", "MicroflowSource", SdkName = "Pages$MicroflowSource")]
	public sealed class MicroflowSource : DataSource, IGridSource, IMicroflowSettingsContainer, IMicroflowBaseSource
	{
		/// <summary>
		/// Never null once constructed, because every constructor and the setter reject null.
		/// </summary>
		private MicroflowSettings microflowSettings;

		/// <summary>
		/// Wraps the identifier in new settings whose first argument is null, then uses the private
		/// constructor.
		/// </summary>
		public MicroflowSource(IDataSourceContainer container, MicroflowIdentifier microflowId) : this(container, new MicroflowSettings(null, microflowId))
		{
		}

		private MicroflowSource(IDataSourceContainer container, [NotNull] MicroflowSettings microflowSettings) : base(container)
		{
			if (microflowSettings == null)
			{
				throw new ArgumentNullException(nameof(microflowSettings));
			}
			this.microflowSettings = microflowSettings;
			// The field was assigned directly above, so the setter's back-link step did not run;
			// this line sets the settings' Container to this source instead.
			this.JustDo(() => MicroflowSettings.Container = this);
		}

		/// <summary>
		/// Starts with settings whose microflow id is null, so IsEmpty is true until a microflow is
		/// chosen.
		/// </summary>
		[UsedImplicitly]
		private MicroflowSource(IDataSourceContainer container) : this(container, new MicroflowSettings(null, null))
		{
		}

		[ModelProperty("MicroflowSettings", RetentionType.Keep, SdkName = "microflowSettings")]
		public MicroflowSettings MicroflowSettings
		{
			get => microflowSettings;
			// Replacing the settings also re-parents the new object onto this source.
			private set
			{
				if (value == null)
				{
					throw new ArgumentNullException(nameof(value));
				}
				microflowSettings = value;
				value.Container = this;
			}
		}

		/// <summary>
		/// When Entity resolves, the expected return type is List(Entity) for a list container and
		/// Object(Entity) otherwise, and DataType.Unknown is the fallback when there is no entity;
		/// the required message names the container type.
		/// </summary>
		public FlowSettingsConfig FlowSettingsConfig => new FlowSettingsConfig("Data source microflow") { ReturnType = Entity.Apply(e => Container.DataSourceIsList ? DataType.List(Entity) : DataType.Object(Entity), DataType.Unknown), RequiredMessage = "No microflow configured for the data source of this " + Container.Type(true) + ". Select a microflow or change the data source." };

		private IEntity Entity => EntityId.Resolve(this);


		/// <summary>
		/// Null when the microflow id is missing or does not resolve, because the fallback passed
		/// to Apply is null.
		/// </summary>
		public override EntityIdentifier EntityId => MicroflowSettings.MicroflowId.Resolve(this).Apply(mf => mf.ReturnType.EntityId, null);


		public override bool IsEmpty => MicroflowSettings.MicroflowId == null;
		
		/// <summary>
		/// Stops at the first failed step: the base check, the settings check (whose problems are
		/// recorded even when no microflow is set), then a missing or unresolved microflow, then a
		/// return-type mismatch; side-effect warnings do not turn the result false.
		/// </summary>
		public override bool Check(IProblems problems)
		{
			if (!base.Check(problems))
			{
				return false;
			}
			microflowSettings.Check(problems);

			if (MicroflowSettings.MicroflowId == null)
			{
				return false;
			}
			// A resolved identifier is taken to be a Microflow here; the cast fails if it
			// resolves to another document type.
			var microflow = (Microflow)MicroflowSettings.MicroflowId.Resolve(this);
			if (microflow == null)
			{
				return false;
			}
			// The name is formatted relative to this source's module for use in the messages.
			var microflowName = microflow.Identifier.ToString(GetModule());
			// For example, a list container whose microflow returns a single object gets CE0551
			// and the check returns false.
			if (Container.DataSourceIsList)
			{
				if (!microflow.ReturnType.IsList)
				{
					problems.AddError(ProblemDescriptions.CE0551__MICROFLOW_DOES_NOT_RETURN_LIST(microflowName))
						.At(this)
						.At(microflow);
					return false;
				}
			}

			if (!Container.DataSourceIsList)
			{
				if (!microflow.ReturnType.IsObject)
				{
					problems.AddError(ProblemDescriptions.CE0552__MICROFLOW_DOES_NOT_RETURN_OBJECT(microflowName))
						.At(this)
						.At(microflow);
					return false;
				}
			}

			// Goes through the microflows from GetCalledMicroflows and their action activities
			// with a non-null action, adding one warning for each action that has a client-side
			// effect.
			foreach (Zenranix.Modeler.Microflows.Actions.MicroflowAction action in microflow.GetCalledMicroflows().Cast<Microflow>().SelectMany(sourceMicroflow => sourceMicroflow.GetAll<ActionActivity>().Where(activity => activity.Action != null).Select(actionActivity => actionActivity.Action).Where(action => action.HasClientSideEffect)))
			{
				problems.AddWarning(
					ProblemDescriptions.CW0040__ACTION_ACTIVITY_HAS_SIDE_EFFECT(Container.TypeAndName(true)))
					.At(action)
					.At(this);
			}
			return true;
		}

		protected override LocalizableString GetDescriptionDetails()
		{
			if (MicroflowSettings.MicroflowId != null)
			{
				return Localizations.I18n(", by microflow '{0}'", MicroflowSettings.MicroflowId.Name);
			}
			return LocalizableString.Empty;
		}

		public override object GetConnectorObject() => null;

		/// <summary>
		/// Resolved once for the type and shared by every instance.
		/// </summary>
		private static readonly IRuntimeOperationRegistry runtimeOperationRegistry = DIContainer.ServiceLocator.ObsoleteResolve<IRuntimeOperationRegistry>();

		public override void WriteProperties(IExportContext context, JsonWriter writer)
		{
			writer.WriteProperty("type", "microflow");
			writer.WriteProperty("path", Entity.FullName);
			// The operation id comes from registering this source with the registry for the
			// current export context.
			writer.WriteProperty("operationId", runtimeOperationRegistry.Register(this, context));
			writer.WriteStartObjectProperty("argMap");
			// Fills argMap from the parameter mappings held in MicroflowSettings.
			ParameterResolutionUtil.WriteParameterResolution<IMicroflowBase, IMicroflowParameter, MicroflowParameterMapping>(MicroflowSettings, writer, context);
			writer.WriteEndObject();
		}

		public IEnumerable<ControlBars.ItemType> GetAllowedButtonTypes()
		{
			return AvailableButtonTypes.GetAllowedButtonTypesFor<MicroflowSource>();
		}

		public override string GetHelpPageName()
		{
			return "data-sources";
		}
	}
}

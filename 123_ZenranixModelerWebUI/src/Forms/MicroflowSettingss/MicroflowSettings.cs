/*
 * Holds how a page element calls a microflow: the microflow by identifier, one mapping per
 * microflow parameter, and the client-side options for validation, progress display and
 * asynchronous running. The identifier resolves to a Microflow on each read.
 * SetMicroflowAndFixParameters and FixParameters keep the mapping list aligned by parameter name,
 * and Check reports a missing, unknown or out-of-date call. Config objects passed in by the caller
 * decide when an empty call is an error and which options WriteProperties puts into the JSON for
 * the client. Controls and tasks are built by MicroflowSettingsUtil.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.WebUI.Forms.Actions;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.WebUI.Forms.MicroflowSettingss
{
    /// <summary>
    /// The microflow a button, event or data source calls: the microflow, the values of its
    /// parameters, which validations run first, the progress bar and message, whether it runs
    /// asynchronously, and the confirmation asked first.
    /// </summary>
    [ModelClass("Forms", "MicroflowSettings", SdkName = "Pages$MicroflowSettings")]
    public sealed class MicroflowSettings : DocumentObject<IDocumentObject>, IPageDocumentCall<IMicroflowBase, IMicroflowParameter, MicroflowParameterMapping>
    {
        private readonly UndoAware<MicroflowIdentifier> _microflowId;
        private readonly UndoAwareList<MicroflowParameterMapping> parameterMappings;
        private readonly UndoAware<FormValidations> _formValidations;
        private readonly UndoAware<ProgressBarType> _progressBar;
        private readonly UndoAware<Text> _progressMessage;
        private readonly UndoAware<bool> _asynchronous;
        private readonly UndoAware<PassEntityType> _passEntity;

        // The storage makes a stored one from its container alone; the rest is read in after.
        private MicroflowSettings(IDocumentObject container) : this(container, null)
        {
        }

        /// <summary>
        /// The defaults are all validations, no progress bar, no message and synchronous running.
        /// Mappings start empty even when a microflow is given.
        /// </summary>
        public MicroflowSettings(IDocumentObject container, MicroflowIdentifier microflowId = null) : base(container)
        {
            _microflowId = new UndoAware<MicroflowIdentifier>(this, microflowId);
            parameterMappings = new UndoAwareList<MicroflowParameterMapping>(this);
            _formValidations = new UndoAware<FormValidations>(this, FormValidations.All);
            _progressBar = new UndoAware<ProgressBarType>(this, ProgressBarType.None);
            _progressMessage = new UndoAware<Text>(this, null);
            _asynchronous = new UndoAware<bool>(this, false);
            _passEntity = new UndoAware<PassEntityType>(this, PassEntityType.None);
        }

        [ModelProperty("Microflow", RetentionType.Model, SdkName = "microflow", Optional = true, IsPublic = true)]
        public MicroflowIdentifier MicroflowId
        {
            get { return _microflowId.Value; }
            set { _microflowId.Value = value; }
        }

        [CanBeNull]
        public Microflow Microflow => MicroflowId.ApplyResolve(this) as Microflow;

        [ModelProperty("ParameterMappings", RetentionType.Owned, SdkName = "parameterMappings")]
        public IList<MicroflowParameterMapping> ParameterMappings => parameterMappings;

        [ModelProperty("FormValidations", RetentionType.Persistent, SdkName = "formValidations")]
        public FormValidations FormValidations
        {
            get { return _formValidations.Value; }
            set { _formValidations.Value = value; }
        }

        [ModelProperty("ProgressBar", RetentionType.Persistent, SdkName = "progressBar")]
        public ProgressBarType ProgressBar
        {
            get { return _progressBar.Value; }
            set { _progressBar.Value = value; }
        }

        [ModelProperty("ProgressMessage", RetentionType.Owned, SdkName = "progressMessage", Optional = true)]
        public Text ProgressMessage
        {
            get { return _progressMessage.Value; }
            set
            {
                _progressMessage.Value = value;
                // The call owns the text, so an assigned text is re-parented to this call.
                // Assigning null leaves the previous text's container as it was.
                if (value != null)
                    value.Container = this;
            }
        }

        [ModelProperty("Asynchronous", RetentionType.Persistent, SdkName = "asynchronous")]
        public bool Asynchronous
        {
            get { return _asynchronous.Value; }
            set { _asynchronous.Value = value; }
        }

        /// <summary>
        /// Which object the microflow was given before microflows had parameter mappings.
        /// </summary>
        [ModelProperty("PassEntity", RetentionType.Persistent)]
        public PassEntityType PassEntity
        {
            get { return _passEntity.Value; }
            set { _passEntity.Value = value; }
        }

        /// <summary>
        /// Selects the microflow and gives it a mapping for each of its parameters (keeping those
        /// of parameters that remain).
        /// </summary>
        public void SetMicroflowAndFixParameters(IMicroflowBase microflow)
        {
            // Anything that is not an IMicroflow, including null, clears the identifier, and
            // FixParameters then removes every mapping. The identifier is set first because the
            // new mappings are built from MicroflowId.
            MicroflowId = (microflow as IMicroflow)?.Identifier;
            FixParameters();
        }

        /// <summary>
        /// The form the buttons call with their microflow config: the config's entities do not
        /// change which mappings the microflow's parameters get.
        /// </summary>
        public void SetMicroflowAndFixParameters(MicroflowSettingsConfig config, IMicroflowBase microflow)
        {
            // The config is not read, so both overloads end in the same state.
            SetMicroflowAndFixParameters(microflow);
        }

        public IIdentifier<IMicroflowBase> CalleeId => MicroflowId;

        public IDocumentType AllowedCalleeType => DIContainer.ServiceLocator.ObsoleteResolve<DocumentTypeRegistry>().Get<Microflow>();

        IPageVariableMapping IPageDocumentCall.CreateMapping(IIdentifier parameterId)
        {
            return new MicroflowParameterMapping(this, parameterId);
        }

        void IPageDocumentCall.AddMapping(IPageVariableMapping mapping)
        {
            parameterMappings.Add((MicroflowParameterMapping)mapping);
        }

        void IPageDocumentCall.RemoveMapping(IPageVariableMapping mapping)
        {
            parameterMappings.Remove((MicroflowParameterMapping)mapping);
        }

        IEnumerable<IPageVariableMapping> IPageDocumentCall.ParameterMappings => parameterMappings;

        ICallableDocument IPageDocumentCall.Callee => Microflow;

        /// <summary>
        /// A microflow call gets no parameter mapped implicitly to a variable other than the
        /// default one.
        /// </summary>
        bool IPageDocumentCall.AllowImplicitNonDefaultMapping => false;

        /// <summary>
        /// After insertion the parameter mappings are brought in line with the microflow's
        /// parameters.
        /// </summary>
        void IPostInsert.OnPostInsert()
        {
            ParameterResolutionUtil.OnPostInsert<IMicroflowParameter, IMicroflowBase, MicroflowParameterMapping>(this);
        }

        public void FixParameters()
        {
            // This is the same reconciliation as for a snippet call. With no resolvable microflow
            // the list is empty and all mappings are removed. Otherwise mappings for vanished
            // names go and names without a mapping get one. Example: parameters Order and Customer
            // with an existing mapping for Order adds only Customer.
            var parameters = Microflow?.GetParameters() ?? new List<IMicroflowParameter>();
            var names = parameters.Select(p => p.Name).ToSet();
            ListUtil.RemoveAll(parameterMappings, mapping => !names.Contains(mapping.ParameterId.Name));
            foreach (var parameter in parameters.Where(p => parameterMappings.All(mapping => mapping.ParameterId.Name != p.Name)))
                parameterMappings.Add(new MicroflowParameterMapping(this, new MicroflowParameterIdentifier(MicroflowId, parameter.Name)));
        }

        public void Check(IProblems problems)
        {
            // The requirement and property name come from the container's FlowSettingsConfig when
            // the container is an IMicroflowSettingsContainer. Otherwise the call counts as
            // optional and errors are placed on "Microflow".
            Check(problems, Container, (Container as IMicroflowSettingsContainer)?.FlowSettingsConfig);
        }

        public void Check(IProblems problems, IDocumentObject owner, FlowSettingsConfig config)
        {
            CheckMicroflow(problems, config?.RequiredMessage, config?.PropertyName ?? "Microflow");
        }

        public void Check(IProblems problems, IDocumentObject owner, MicroflowSettingsConfig config)
        {
            // This config kind supplies EffectiveRequiredMessage as the requirement.
            CheckMicroflow(problems, config?.EffectiveRequiredMessage, config?.PropertyName ?? "Microflow");
        }

        private void CheckMicroflow(IProblems problems, string requiredMessage, string propertyName)
        {
            // An empty call is an error only when a required message is given, and that message is
            // the whole error text.
            if (MicroflowId == null)
            {
                if (!string.IsNullOrEmpty(requiredMessage))
                    problems.LegacyAddError("{0}", requiredMessage).At(this);
                return;
            }
            var microflow = Microflow;
            if (microflow == null)
            {
                // Placed on the given property, so the error lands on the field that holds the
                // microflow.
                problems.LegacyAddError("The microflow '{0}' does not exist.", MicroflowId.ToString()).AtProperty(this, propertyName);
                return;
            }
            var parameterNames = microflow.GetParameters().Select(p => p.Name).ToSet();
            // SetEquals ignores order and duplicates, so mappings A, B for parameters B, A pass. A
            // missing or extra name fails and asks for the call to be updated, which FixParameters
            // does.
            if (!parameterNames.SetEquals(parameterMappings.Select(mapping => mapping.ParameterId.Name)))
                problems.LegacyAddError("The parameters of microflow '{0}' have changed. Update the parameters of the call.", microflow.Name).AtProperty(this, propertyName);
        }

        /// <summary>
        /// With security on, only the users allowed to run the microflow can use the caller.
        /// </summary>
        public bool CheckSecurity(ISecurityCheckInfo info)
        {
            var microflow = Microflow;
            // When no microflow resolves there is nothing to restrict, so the check passes.
            return microflow == null || microflow.OverlapsWithUserRole(info.UserRole);
        }

        /// <summary>
        /// The call's controls in a properties form (MicroflowSettingsUtil.CollectControls).
        /// </summary>
        public void CollectControls(IGroup grp, string caption = "Microflow", MicroflowSettingsConfig config = null)
        {
            MicroflowSettingsUtil.CollectControls(this, grp, caption, config);
        }

        /// <summary>
        /// The call's tasks in the given category (MicroflowSettingsUtil.RegisterTasks).
        /// </summary>
        public void RegisterTasks(TaskRegistry registry, MicroflowSettingsConfig config, string categoryName = "")
        {
            MicroflowSettingsUtil.RegisterTasks(this, registry, config, categoryName);
        }

        public void RegisterTasks(TaskRegistry registry, bool omitActionName = false)
        {
            MicroflowSettingsUtil.RegisterTasks(this, registry, omitActionName);
        }

        public void WritePropertiesObject(JsonWriter writer, string languageCode, string propertyName, MicroflowSettingsConfig config = null)
        {
            // With no microflow selected this writes an empty object under the property name.
            writer.WritePropertyName(propertyName);
            writer.WriteStartObject();
            WriteProperties(writer, languageCode, config);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Writes the microflow's properties into the object being written, e.g. the parameters of
        /// an on-click action.
        /// </summary>
        public void WriteProperties(JsonWriter writer, Zenranix.Modeler.WebUI.Forms.Exporter.IExportContext context)
        {
            // A null config writes every option.
            WriteProperties(writer, context.LanguageCode, null);
        }

        private void WriteProperties(JsonWriter writer, string languageCode, MicroflowSettingsConfig config)
        {
            // Nothing is written without a microflow.
            if (MicroflowId != null)
            {
                writer.WriteProperty("microflow", MicroflowId.FullName);
                if (config == null || config.SupportsValidation)
                    writer.WriteProperty("validate", FormValidations.ToString().ToLowerInvariant());
                if (config == null || config.SupportsProgress)
                {
                    // Blocking maps to "modal", None to "none", and every other value to
                    // "nonmodal".
                    writer.WriteProperty("progress", ProgressBar == ProgressBarType.None ? "none" : ProgressBar == ProgressBarType.Blocking ? "modal" : "nonmodal");
                    // A message is written only when a progress bar is shown, and in the requested
                    // language.
                    if (ProgressBar != ProgressBarType.None && ProgressMessage != null)
                        writer.WriteProperty("progressMsg", ProgressMessage.Get(languageCode));
                }
                if (config == null || config.SupportsAsynchronous)
                    writer.WriteProperty("async", Asynchronous);
            }
        }
    }
}

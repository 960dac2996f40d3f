/*
 * Makes a page action that calls a microflow, keeping the chosen microflow and its options in one
 * owned MicroflowSettings object. Checks, role lookup and export all read that object. Check
 * validates it against the container's flow config, and GetAllowedRoles takes the microflow's
 * roles. The two writers emit the microflow id, the validation mode, the async flag and the mapped
 * parameters as JSON.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    /// <summary>
    /// Calls a microflow on the server, with the values of its parameters.
    /// </summary>
    [ModelClass("Forms", "MicroflowClientAction", SdkName = "Pages$MicroflowClientAction")]
    [UIName("Call a microflow")]
    public sealed class CallMicroflowClientAction : ClientAction, IMicroflowSettingsContainer, IMicroflowBaseCallClientAction
    {
        /// <summary>
        /// Wrapped in UndoAware so that replacing the settings object can be undone.
        /// </summary>
        private readonly UndoAware<MicroflowSettings> _microflowSettings;

        // The storage makes a stored one from its container alone; the rest is read in after.
        private CallMicroflowClientAction(IActionContainer container) : this(container, null)
        {
        }

        public CallMicroflowClientAction(IActionContainer container, MicroflowIdentifier microflowId = null) : base(container)
        {
            // The wrapper is created with null first, because the property setter on the next line
            // needs it to exist.
            _microflowSettings = new UndoAware<MicroflowSettings>(this, null);
            MicroflowSettings = new MicroflowSettings(this, microflowId);
            // Only a new action with a microflow has its parameter mappings fixed, and this runs
            // inside JustDo.
            if (microflowId != null)
                UndoManager.JustDo(this, () => MicroflowSettings.FixParameters());
        }

        [ModelProperty("MicroflowSettings", RetentionType.Owned, SdkName = "microflowSettings", IsPublic = true)]
        public MicroflowSettings MicroflowSettings
        {
            get { return _microflowSettings.Value; }
            set
            {
                _microflowSettings.Value = value;
                // The new settings get this action as their container. Setting null clears the
                // value and leaves the old settings' container unchanged.
                if (value != null)
                    value.Container = this;
            }
        }

        protected override string ActionType => "callMicroflow";

        public FlowSettingsConfig FlowSettingsConfig
        {
            get
            {
                var config = Container.GetActionConfig(this).FlowConfig;
                // ??= fills in the message only when the config has none, so a message the
                // container supplies wins. It writes into the config object that is returned.
                config.RequiredMessage ??= "No microflow is selected for this action.";
                return config;
            }
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            MicroflowSettings.Check(problems, this, FlowSettingsConfig);
        }

        /// <summary>
        /// Only the users who may run the microflow see the action's container.
        /// </summary>
        public override IEnumerable<UserRoleIdentifier> GetAllowedRoles()
        {
            var microflow = MicroflowSettings.Microflow;
            // Returns null both when no microflow is set and when project security checks nothing;
            // otherwise it returns the microflow's allowed user roles.
            if (microflow == null || GetProject().Security.SecurityLevel == SecurityLevel.CheckNothing)
                return null;
            return microflow.GetAllowedUserRoleIds();
        }

        protected override void WriteActionConfig(JsonWriter writer, IExportContext context)
        {
            // operationId is written as null when no microflow is set.
            writer.WriteProperty("operationId", MicroflowSettings.MicroflowId?.FullName);
            // FormValidations is written as its enum name in lower case.
            writer.WriteProperty("validate", MicroflowSettings.FormValidations.ToString().ToLowerInvariant());
            writer.WriteProperty("async", MicroflowSettings.Asynchronous);
        }

        protected override void WriteArgMap(JsonWriter writer, IExportContext context)
        {
            // Mappings without a variable are skipped, so their parameters are absent from the
            // argument map.
            foreach (var mapping in MicroflowSettings.ParameterMappings.Where(m => m.Variable != null))
                WriteParameter(mapping.ParameterId.Name, mapping.Variable.GetExportId(context), mapping.Variable.Source.ToString(), writer);
        }
    }
}

using System.Collections.Generic;
using Newtonsoft.Json;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    /// <summary>
    /// What happens when a button is clicked or a widget's event fires: open a page, call a
    /// microflow or nanoflow, save, cancel, delete, create an object, close the page, open a link,
    /// or nothing. The action container (button, event property) says what it offers through
    /// GetActionConfig.
    /// </summary>
    [ModelClass("Forms", "ClientAction", SdkName = "Pages$ClientAction")]
    public abstract class ClientAction : DocumentObject<IActionContainer>, ICheckable
    {
        public const bool DEFAULT_DISABLED_DURING_EXECUTION = true;

        private readonly UndoAware<bool> _disabledDuringExecution;

        protected ClientAction(IActionContainer container) : base(container)
        {
            _disabledDuringExecution = new UndoAware<bool>(this, DEFAULT_DISABLED_DURING_EXECUTION);
        }

        /// <summary>
        /// Whether the container (the button) is disabled while the action runs.
        /// </summary>
        [ModelProperty("DisabledDuringExecution", RetentionType.Document, SdkName = "disabledDuringExecution", IsPublic = true)]
        public bool DisabledDuringExecution
        {
            get { return _disabledDuringExecution.Value; }
            set { _disabledDuringExecution.Value = value; }
        }

        /// <summary>
        /// The action's name in the export, e.g. "openPage", "callMicroflow".
        /// </summary>
        protected abstract string ActionType { get; }

        public virtual void Check(IProblems problems)
        {
        }

        /// <summary>
        /// The user roles that may run the action; null when it is not restricted.
        /// </summary>
        public virtual IEnumerable<UserRoleIdentifier> GetAllowedRoles()
        {
            return null;
        }

        public virtual bool NeedsNamedUser => false;

        /// <summary>
        /// Whether the action's class is marked ForbiddenOffline (it cannot run in an offline app).
        /// </summary>
        public bool IsForbiddenOffline() => ForbiddenOfflineAttribute.IsForbiddenOffline(this);

        /// <summary>
        /// A condition under which the container is shown only, on top of the user roles; none by
        /// default.
        /// </summary>
        public virtual Option<MicroflowExpression> AdditionalVisibilityConstraint => Option.None;

        /// <summary>
        /// Writes the action as the client reads it: its type, its configuration, the arguments it
        /// passes and whether the container is disabled while it runs.
        /// </summary>
        public void WriteProperties(JsonWriter writer, IExportContext context)
        {
            writer.WriteStartObject();
            writer.WriteProperty("type", ActionType);
            writer.WritePropertyName("config");
            writer.WriteStartObject();
            WriteActionConfig(writer, context);
            writer.WriteEndObject();
            writer.WritePropertyName("argMap");
            writer.WriteStartObject();
            WriteArgMap(writer, context);
            writer.WriteEndObject();
            if (Container.GetActionConfig(this).SupportsDisabledDuringAction)
                writer.WriteProperty("disabledDuringExecution", DisabledDuringExecution);
            writer.WriteEndObject();
        }

        protected virtual void WriteActionConfig(JsonWriter writer, IExportContext context)
        {
        }

        protected virtual void WriteArgMap(JsonWriter writer, IExportContext context)
        {
        }

        /// <summary>
        /// One argument: the widget (export id) that holds the object and where in it the object
        /// comes from.
        /// </summary>
        protected static void WriteParameter(string name, string widgetId, string source, JsonWriter writer)
        {
            writer.WriteStartObjectProperty(name);
            writer.WriteProperty("widget", widgetId);
            writer.WriteProperty("source", source);
            writer.WriteEndObject();
        }

        /// <summary>
        /// The object of the context the action is in (the enclosing data view, the grid
        /// selection); nothing when there is none.
        /// </summary>
        protected void WriteContextParameter(string name, JsonWriter writer, IExportContext context)
        {
            var (widgetId, source) = ParameterResolutionUtil.ResolveContextParameter(this, context);
            if (widgetId != null)
                WriteParameter(name, widgetId, source, writer);
        }
    }
}

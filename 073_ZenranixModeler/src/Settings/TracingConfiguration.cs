/*
 * Holds per-configuration tracing options: whether tracing is on, the service name to report, and
 * the endpoint to send traces to. Each is an UndoAware value owned by this object and read and
 * written only through its property.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
    [ModelClass("Settings", "TracingConfiguration", SdkName = "Settings$TracingConfiguration")]
    public sealed class TracingConfiguration : DocumentObject<Configuration>
    {
        /// <summary>
        /// A new configuration starts with tracing off, the ZenranixApp service name, and a local
        /// HTTP endpoint.
        /// </summary>
        public const bool DEFAULT_ENABLED = false;
        public const string DEFAULT_SERVICE_NAME = "ZenranixApp";
        public const string DEFAULT_ENDPOINT = "http://localhost:4318/v1/traces";

        private readonly UndoAware<bool> _enabled;
        private readonly UndoAware<string> _serviceName;
        private readonly UndoAware<string> _endpoint;

        /// <summary>
        /// The container must be a Configuration, so this object only exists under one.
        /// </summary>
        public TracingConfiguration(Configuration container) : base(container)
        {
            _enabled = new UndoAware<bool>(this, DEFAULT_ENABLED);
            _serviceName = new UndoAware<string>(this, DEFAULT_SERVICE_NAME);
            _endpoint = new UndoAware<string>(this, DEFAULT_ENDPOINT);
        }

        [ModelProperty("Enabled", RetentionType.Always, SdkName = "enabled")]
        public bool Enabled
        {
            get { return _enabled.Value; }
            set { _enabled.Value = value; }
        }

        [ModelProperty("ServiceName", RetentionType.Always, SdkName = "serviceName")]
        public string ServiceName
        {
            get { return _serviceName.Value; }
            set { _serviceName.Value = value; }
        }

        [ModelProperty("Endpoint", RetentionType.Always, SdkName = "endpoint")]
        public string Endpoint
        {
            get { return _endpoint.Value; }
            set { _endpoint.Value = value; }
        }
    }
}

/*
 * Builds the JVM command-line arguments used to start the runtime from the project configuration.
 * It sets the log level, the native library path under the deployment directory, UTF-8 file
 * encoding and the temp directory, then adds an optional heap cap, an optional OpenTelemetry agent
 * and any extra user parameters. GetJavaArgsList returns each argument as its own string, and
 * GetJavaArgs joins them with single spaces into one command-line fragment.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;

namespace Zenranix.Modeler.Runners
{
    public static class RunUtil
    {
        public static IEnumerable<string> GetJavaArgsList(IConfiguration config, string javaExePath)
        {
            var result = new List<string>();
            var project = config.GetProject();
            string deploymentDir = project.DeploymentDir;
            result.Add(SystemProperty("MX_LOG_LEVEL", "INFO"));
            // Converted to forward slashes so the JVM property gets the same form whatever
            // separator Path.Combine produced.
            var javaLibraryPath = PathUtil.ToUnixStyle(Path.Combine(deploymentDir, "model", "lib", "userlib"));
            result.Add(SystemProperty("java.library.path", javaLibraryPath));
            result.Add(SystemProperty("file.encoding", "UTF-8"));
            result.Add(SystemProperty("java.io.tmpdir", PathUtil.ToUnixStyle(Locations.GetJavaTempDirectory(project))));

            // Zero means no -Xmx flag at all, leaving the JVM's own default; a value of 512
            // becomes -Xmx512M.
            if (config.MaxJavaHeapSize != 0)
            {
                result.Add($"-Xmx{config.MaxJavaHeapSize}M");
            }

            var tracing = config.Tracing;
            // The property pattern is also false when Tracing is null, so a missing tracing
            // section adds no agent flags.
            if (tracing is { Enabled: true })
            {
                var agentsPath = Path.Combine(Locations.ZenranixInstallDir, "runtime", "agents");
                var agentPath = Path.Combine(agentsPath, "opentelemetry-javaagent.jar");
                var extensionPath = Path.Combine(agentsPath, "zenranix-opentelemetry-agent-extension.jar");
                result.Add(Quote($"-javaagent:{agentPath}"));
                result.Add(SystemProperty("otel.javaagent.extensions", extensionPath));

                // Whitespace-only values trim to empty and the property is left out rather than
                // passed blank.
                var endpoint = config.Tracing.Endpoint.Trim();
                if (endpoint != "")
                {
                    result.Add(SystemProperty("otel.exporter.otlp.traces.endpoint", endpoint));
                }

                var serviceName = config.Tracing.ServiceName.Trim();
                if (serviceName != "")
                {
                    result.Add(SystemProperty("otel.service.name", serviceName));
                }
            }

            // Added unquoted as one entry, so a value such as "-Xss2m -Dfoo=bar" stays separate
            // flags once the list is joined with spaces.
            if (config.ExtraJvmParameters.Trim() != "")
            {
                result.Add(config.ExtraJvmParameters.Trim());
            }
            return result;
        }

        /// <summary>
        /// The whole -Dname=value pair is quoted, so a value containing spaces stays one argument,
        /// for example "-Djava.library.path=C:/a b/userlib".
        /// </summary>
        private static string SystemProperty(string name, string value)
        {
            return Quote("-D" + name + "=" + value);
        }

        private static string Quote(string path)
        {
            return "\"" + path + "\"";
        }

        public static string GetJavaArgs(IConfiguration config, string javaExePath)
        {
            return GetJavaArgsList(config, javaExePath).Separated(" ");
        }
    }
}

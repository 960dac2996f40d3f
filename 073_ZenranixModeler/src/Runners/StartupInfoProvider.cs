using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.RuntimeConnector;
using Zenranix.Modeler.ScheduledEvents;
using Zenranix.Modeler.Settings;
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;
using System.IO;
using System.Linq;
using static Zenranix.Modeler.Projects.Locations;

namespace Zenranix.Modeler.Runners
{
    [Service]
    public class StartupInfoProvider : IStartupInfoProvider
    {
        #region Fields

        private readonly ISecretManager secretManager;

        #endregion

        #region Constructor
        public StartupInfoProvider(ISecretManager secretManager)
        {
            this.secretManager = secretManager ;
        }
        #endregion

        /// <summary>
        /// Builds the runtime startup settings from the project and its configuration. Both
        /// arguments must be non-null, or ArgumentNullException is thrown.
        /// </summary>
        public StartupInfo GetStartupInfo([NotNull] IProject project, [NotNull] IConfiguration configuration)
        {
            if (project == null) throw new ArgumentNullException(nameof(project));
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            var security = project.Security;
            // Holds the negation of RuntimePortOnlyLocal. When the port is not local-only, "*" is
            // passed to StartupInfo; otherwise an empty string is passed.
            var runtimePortOnlyLocal = !configuration.RuntimePortOnlyLocal;

            // Every database asks to sync (the built DatabaseType has no in-memory type, whose
            // databases never asked). The admin password is left null whenever security is off.
            var result = new StartupInfo(RuntimeDir, configuration.RuntimePortNumber, runtimePortOnlyLocal ? "*" : "", project.DeploymentDir)
            {
                AskToSyncDatabase = true,
                AdminPassword = security.SecurityLevel != SecurityLevel.CheckNothing ? security.AdminPassword.ToSecureString() : null,
            };
            // These fixed keys use Add on a fresh dictionary. Any key added later with Add throws
            // ArgumentException if a custom setting already used that name.
            result.Configuration.Add("DatabaseName", configuration.DatabaseName);
            result.Configuration.Add("DatabasePassword", configuration.DatabasePassword);
            result.Configuration.Add("DatabaseType", configuration.DatabaseType.ToString().ToUpperInvariant());
            result.Configuration.Add("DatabaseHost", configuration.DatabaseUrl);
            result.Configuration.Add("DatabaseUserName", configuration.DatabaseUserName);
            result.Configuration.Add("DatabaseUseIntegratedSecurity", configuration.DatabaseUseIntegratedSecurity.ToString());
            result.Configuration.Add("ApplicationRootUrl", configuration.ApplicationRootUrl);
            foreach (CustomSetting customSetting in configuration.CustomSettings)
            {
                // The indexer is used here, so a custom setting replaces a built-in key of the
                // same name. Among duplicate custom names, the last one wins.
                result.Configuration[customSetting.Name] = customSetting.Value;
            }

            // Client certificates are listed twice, once as paths and once as passwords, from the
            // same filtered list. Entry i of each list therefore refers to the same certificate.
            AddCertificateSettings(project, result.Configuration, CertificateType.Authority, "CACertificates", cert => GetFilePath(project, cert));
            AddCertificateSettings(project, result.Configuration, CertificateType.Client, "ClientCertificates", cert => GetFilePath(project, cert));
            AddCertificateSettings(project, result.Configuration, CertificateType.Client, "ClientCertificatePasswords", GetPassword);

            AddConstants(project, configuration, result);

            // Only enabled scheduled events are collected, across all modules.
            var scheduledEvents = project.GetModules()
                .SelectMany(m => m.GetDocuments<IScheduledEvent>().Where(se => se.Enabled))
                .ToList();
            // "None" with no key for the ids when nothing is enabled. Otherwise "Specified" plus a
            // comma-separated id list, such as "id1,id2".
            result.Configuration.Add("ScheduledEventExecution", scheduledEvents.Any() ? "Specified" : "None");
            if (scheduledEvents.Any()) {
                var scheduledEventIds = scheduledEvents.Select(se => se.Identifier.ToString());
                result.Configuration.Add("MyScheduledEvents", string.Join(",", scheduledEventIds));
            }

            return result;
        }

        /// <summary>
        /// Appends the selected value of every certificate of the given type to the key,
        /// comma-separated. When there are no such certificates, the key is left untouched.
        /// Example: an existing value "a" and certificates x and y give "a,x,y". A blank existing
        /// value is replaced rather than prefixed.
        /// </summary>
        private static void AddCertificateSettings(IProject project, Dictionary<string, string> configuration, CertificateType certificateType, string key, Func<ICertificate, string> certificateSelectMethod)
        {
            List<ICertificate> relevantCertificates = project.Settings.CertificateSettings.Certificates.Where(c => c.Type == certificateType).ToList();
            if (relevantCertificates.Any())
            {
                var existing = configuration.ContainsKey(key) ? configuration[key] : "";
                if (!string.IsNullOrWhiteSpace(existing))
                {
                    existing += ",";
                }

                configuration[key] = existing + string.Join(",", relevantCertificates.Select(certificateSelectMethod));
            }
        }

        /// <summary>
        /// Walks the modules in their ordered sequence. A constant with no configured value falls
        /// back to its DefaultValue. A configured value is read through the secret manager.
        /// </summary>
        private void AddConstants(IProject project, IConfiguration configuration, StartupInfo result)
        {
            foreach (var module in project.GetOrderedModules(ModuleTypeFilter.All))
            {
                foreach (var constant in module.GetDocuments<IConstant>())
                {
                    var value = configuration.ConstantValues.FirstOrDefault(v => v.ConstantId.Resolve(v) == constant);
                    string valueString = value == null ? constant.DefaultValue : value.GetStringValue(this.secretManager);

                    result.Constants.Add(constant.Identifier.ToString(), valueString);
                }
            }
        }

        /// <summary>
        /// Returns &lt;DeploymentDir&gt;/model/certificates/&lt;thumbprint&gt;. It throws
        /// InvalidOperationException when the certificate has no thumbprint.
        /// </summary>
        private static string GetFilePath(IProject project, ICertificate certificate)
        {
            string thumbprint = certificate.GetCertificate().Thumbprint ?? throw new InvalidOperationException("certificate thumbprint needed to get file path");
            return Path.Combine(project.DeploymentDir,"model", "certificates", thumbprint);
        }

        private static string GetPassword(ICertificate certificate)
        {
            return "1";
        }
    }
}

/*
 * Collects everything the runtime needs at startup for a project into a StartupInfo: port and
 * binding, admin password, database and application settings, certificate lists, constant values
 * and enabled scheduled events. Values come from the project's active configuration and security
 * settings. Later steps may overwrite or append to keys written by earlier ones, so the order of
 * steps in GetStartupInfo matters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.RALMETIXConnector;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.ScheduledEvents;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Runners
{
    [Service]
    public class StartupInfoProvider : IStartupInfoProvider
    {
        public StartupInfo GetStartupInfo([NotNull]IProject project)
        {
            if (project == null) 
                throw new ArgumentNullException(nameof(project));
            var config = project.Settings.ConfigurationSettings.ActiveConfiguration;
            var security = project.Security;

            // When RuntimePortOnlyLocal is false the StartupInfo gets "*", and when it is true it
            // gets an empty string.
            var local = !config.RuntimePortOnlyLocal;

            // The admin password is passed only when the security level is not CheckNothing, and
            // is null otherwise. Database sync is offered only when a database type is set.
            var info = new StartupInfo(Locations.RuntimeDir, config.RuntimePortNumber, local ? "*" : "", project.DeploymentDir)
            {
                AskToSyncDatabase = config.DatabaseType != DatabaseType.None,
                AdminPassword = security.SecurityLevel != SecurityLevel.CheckNothing ? 
                    SecureStringUtil.ToSecureString(security.AdminPassword) : null
            };

            info.Configuration.Add("DatabaseName", config.DatabaseName);
            info.Configuration.Add("DatabasePassword", config.DatabasePassword);
            info.Configuration.Add("DatabaseType", config.DatabaseType.ToString().ToUpperInvariant());
            info.Configuration.Add("DatabaseHost", config.DatabaseUrl);
            info.Configuration.Add("DatabaseUserName", config.DatabaseUserName);
            info.Configuration.Add("DatabaseUseIntegratedSecurity", config.DatabaseUseIntegratedSecurity.ToString());
            info.Configuration.Add("ApplicationRootUrl", config.ApplicationRootUrl);

            // The indexer, unlike Add, replaces existing keys, so a custom setting named, for
            // example, DatabaseName overrides the value set above.
            foreach (var s in config.CustomSettings)
            {
                info.Configuration[s.Name] = s.Value;
            }

            // Authority certificates become file paths under CACertificates. Client certificates
            // fill both ClientCertificates and ClientCertificatePasswords from the same filtered
            // list, so the nth path and the nth password belong to the same certificate.
            AddCertificateSettings(project, info.Configuration, CertificateType.Authority, "CACertificates", cert => GetFilePath(project, cert));
            AddCertificateSettings(project, info.Configuration, CertificateType.Client, "ClientCertificates", cert => GetFilePath(project, cert));
            AddCertificateSettings(project, info.Configuration, CertificateType.Client, "ClientCertificatePasswords", GetPassword);

            var modules = project.GetModules(ModuleCategory.SystemAndAppStoreAndUser);
            foreach (var module in modules)
            {
                foreach (var constant in module.GetDocuments<IConstant>(false))
                {
                    // A configuration override for the constant wins; otherwise the constant's
                    // default value is used.
                    var cv = config.ConstantValues.FirstOrDefault(v => v.ConstantId.Resolve(v) == constant);
                    var value = cv == null ? constant.DefaultValue : cv.Value;
                    info.Constants.Add(constant.Identifier.ToString(), value);
                }
            }

            // The list is built once so that Any and Select don't query the project again. With no
            // enabled events, ScheduledEventExecution is None and MyScheduledEvents is not added.
            var scheduledEvents = project.GetDocuments<ScheduledEvent>(false, false).Where(se => se.Enabled).ToList();
            info.Configuration.Add("ScheduledEventExecution", scheduledEvents.Any() ? "Specified" : "None");
            if (scheduledEvents.Any())
            {
                var seConfig = scheduledEvents.Select(se => se.Identifier.ToString());
                info.Configuration.Add("MyScheduledEvents", string.Join(",", seConfig));
            }

            return info;
        }

        private static void AddCertificateSettings(IProject project, Dictionary<string, string> configuration, CertificateType certificateType, string key, Func<ICertificate, string> certificateSelectMethod)
        {
            var certificates = project.Settings.CertificateSettings.Certificates.Where(c => c.Type == certificateType).ToList();
            
            if (certificates.Any())
            {
                // Existing text under the key, for example from a custom setting, is kept and
                // extended: "a" with two certificates becomes "a,p1,p2". A comma is inserted only
                // if the existing value has non-whitespace text.
                var value = configuration.ContainsKey(key) ? configuration[key] : "";
                if (!string.IsNullOrWhiteSpace(value))
                {
                    value += ",";
                }
                configuration[key] = value + string.Join(",", certificates.Select(certificateSelectMethod));
            }
        }

        private static string GetFilePath(IProject project, ICertificate certificate)
        {
            // A certificate without a thumbprint stops creation of the startup info with
            // InvalidOperationException, because the thumbprint is used as the file name.
            var thumbprint = certificate.GetCertificate().Thumbprint ?? throw new InvalidOperationException("certificate thumbprint needed to get file path");
            return Path.Combine(project.DeploymentDir, "model", "certificates", thumbprint);
        }

        private static string GetPassword(ICertificate certificate)
        {
            return "1";
        }
    }
}

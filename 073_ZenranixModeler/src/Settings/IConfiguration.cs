/*
 * Declares one named run configuration within the configuration settings. It holds the name, the
 * root URL, and the runtime and admin ports with their local-only flags. It also holds the Java
 * heap and JVM parameters, the database type, location and credentials, custom settings, constant
 * values and tracing. Check reports problems and also takes a secret manager.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Settings
{
    [ModelInterface("Settings", "Configuration")]
    public interface IConfiguration : IDocumentObject<IConfigurationSettings>, INamedDocumentObject
    {
        void Check(IProblems problems, ISecretManager secretManager);

        string Name { get; set; }
        string ApplicationRootUrl { get; set; }
        int RuntimePortNumber { get; set; }
        int AdminPortNumber { get; set; }
        bool RuntimePortOnlyLocal { get; set; }
        bool AdminPortOnlyLocal { get; set; }
        int MaxJavaHeapSize { get; set; }
        string ExtraJvmParameters { get; set; }

        // Database
        DatabaseType DatabaseType { get; set; }
        string DatabaseUrl { get; set; }
        string DatabaseName { get; set; }
        bool DatabaseUseIntegratedSecurity { get; set; }
        string DatabaseUserName { get; set; }
        string DatabasePassword { get; set; }

        IList<CustomSetting> CustomSettings { get; }
        IList<ConstantValue> ConstantValues { get; }

        TracingConfiguration Tracing { get; set; }
    }
}

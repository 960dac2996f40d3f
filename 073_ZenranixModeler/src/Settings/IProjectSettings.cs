/*
 * The project settings document, made up of settings parts. GetPart and FindPart each look up a
 * part by its type. Typed properties give direct access to eight specific parts, and SettingsParts
 * is the mutable list of parts held.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Settings.WebUI;

namespace Zenranix.Modeler.Settings
{
    public interface IProjectSettings : IDocument
    {
        T GetPart<T>() where T : IProjectSettingsPart;

        T FindPart<T>() where T : IProjectSettingsPart;

        IConfigurationSettings ConfigurationSettings { get; }
        IRuntimeSettings RuntimeSettings { get; }
        IModelerProjectSettings ModelerProjectSettings { get; }
        ILanguageSettings LanguageSettings { get; }
        ICertificateSettings CertificateSettings { get; }
        IJarDeploymentSettings JarDeploymentSettings { get; }
        IDistributionSettings DistributionSettings { get; }
        IWebUISettings WebUISettings { get; }

        IList<IProjectSettingsPart> SettingsParts { get; }
    }
}

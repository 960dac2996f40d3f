/*
 * Defines the project settings document as a container of IProjectSettingsPart objects. It offers
 * typed shortcuts to five parts, the full parts list, and a generic GetPart lookup. Providers are
 * marked RegisterAll, and each creates one part for a given container.
 */
using System.Collections.Generic;
using System.Windows;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Documents;
using Zenranix.Modeler.Pages;
using Zenranix.Modeler.Sharing.Export;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Thumbnails;
using Zenranix.Modeler.Toolbar;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
    public interface IProjectSettings : IDocument
    {
        #region Methods
        /// <summary>
        /// T is constrained to IProjectSettingsPart, so only part types can be requested.
        /// </summary>
        T GetPart<T>() where T:IProjectSettingsPart;
        #endregion

        #region Properties
        IConfigurationSettings ConfigurationSettings { get; }
        IRuntimeSettings RuntimeSettings { get; }
        IModelerProjectSettings ModelerProjectSettings { get; }
        ILanguageSettings LanguageSettings { get; }
        ICertificateSettings CertificateSettings { get; }
        IList<IProjectSettingsPart> SettingsParts { get; }
        #endregion
    }

    [RegisterAll]
    public interface IProjectSettingsPartProvider
    {
        /// <summary>
        /// CreatePart is marked NotNull, so every provider must return a part for the container it
        /// is given.
        /// </summary>
        [NotNull]
        IProjectSettingsPart CreatePart(IProjectSettings container);
    }
}

using System;
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Sprintr.Api;

namespace Zenranix.Modeler.ProjectHandling.Creators
{
    /// <summary>
    /// The settings of a new app: those chosen in the app settings dialog, or those taken from a
    /// Marketplace app, and what to do with the project once it is created.
    /// </summary>
    public class AppSettings
    {
        public string AppName { get; set; }

        /// <summary>
        /// Whether the app is stored online (Team Server) rather than only on disk.
        /// </summary>
        public bool IsSprintrProject { get; set; }

        public Language DefaultLanguage { get; set; }

        public string ProjectDirectory { get; set; }

        /// <summary>
        /// The metadata tags of the Marketplace app the project is made from; null for a blank app.
        /// </summary>
        public List<KeyValuePair<string, string>> AppMetaData { get; set; }

        public RepositoryType RepositoryType { get; set; }

        /// <summary>
        /// Runs once the project is created, with its Team Server project when it is stored online.
        /// </summary>
        public Action<IProject, SprintrConnector.ISprintrProject> OnProjectCreated { get; set; }
    }
}

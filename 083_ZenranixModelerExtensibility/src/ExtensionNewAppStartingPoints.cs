/*
 * Turns every starting point declared by the loaded NewAppStartingPointExtensions of the C#
 * registries into an IDE starting point. Each one carries an AppTemplate whose callback first
 * hands the declaring extension the project then open in the project manager, and then runs the
 * extension's own AfterAppCreated step. The list is built anew on every GetStartingPoints call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.View.Dashboard.StartingPoints;
using Zenranix.Modeler.Extensibility.Model;
using Zenranix.Modeler.Extensibility.Registries;
using Zenranix.Modeler.ProjectHandling.Creators;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.UI.StartingPoints;

namespace Zenranix.Modeler.Extensibility
{
    /// <summary>
    /// The new app's starting points of the loaded extensions' NewAppStartingPointExtensions: each makes a blank app,
    /// then hands the extension the new app (its CurrentApp) and runs its step after the app is created.
    /// </summary>
    [Service]
    public class ExtensionNewAppStartingPointProvider : INewAppStartingPointProvider
    {
        private readonly IEnumerable<IExtensionRegistry> extensionRegistries;
        private readonly IProjectManager projectManager;

        public ExtensionNewAppStartingPointProvider(IEnumerable<IExtensionRegistry> extensionRegistries, IProjectManager projectManager)
        {
            this.extensionRegistries = extensionRegistries;
            this.projectManager = projectManager;
        }

        /// <summary>
        /// projectManager.Project is read inside the callback, so it is the project open when the
        /// app has been created, not when the list was built. HandTo receives only the one
        /// extension that declared this starting point.
        /// </summary>
        public IReadOnlyList<INewAppStartingPoint> GetStartingPoints() =>
            extensionRegistries.OfType<CSharpExtensionRegistry>()
                .SelectMany(registry => registry.LoadedExtensionsOf<NewAppStartingPointExtension>())
                .SelectMany(extension => extension.GetNewAppStartingPoints().Select(startingPoint => (INewAppStartingPoint)new StartingPoint(startingPoint.Name, startingPoint.Identifier, () =>
                {
                    ExtensionModel.HandTo(projectManager.Project, new[] { extension });
                    // The extension's step is optional; when it is null, only the hand-over
                    // happens.
                    startingPoint.AfterAppCreated?.Invoke();
                })))
                .ToList();

        private class StartingPoint : INewAppStartingPoint
        {
            public StartingPoint(string name, string identifier, Action afterAppCreated)
            {
                Name = name;
                Identifier = identifier;
                AfterAppCreated = afterAppCreated;
                // The lambda reads the AfterAppCreated property when the template fires, so a
                // value assigned through the setter later is the one that runs. If the property is
                // set to null, the template does nothing.
                Template = AppTemplate.ForStartingPoint(() => AfterAppCreated?.Invoke());
            }

            public string Name { get; }

            public string Identifier { get; }

            public AppTemplate Template { get; }

            public Action AfterAppCreated { get; set; }
        }
    }
}

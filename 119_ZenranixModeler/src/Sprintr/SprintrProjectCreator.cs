/*
 * Creates a portal project with a fixed summary, then adds it to the connector's cache, which
 * raises ProjectsChanged. If CreateProject throws, AddProject is never reached and the cache stays
 * unchanged.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;

namespace Zenranix.Modeler.Sprintr
{
    using Zenranix.Modeler.SprintrConnector;
    using Zenranix.Modeler.Utility;

    [Service]
    internal class SprintrProjectCreator : ISprintrProjectCreator
    {
        private readonly ISprintrConnector sprintrConnector;

        public SprintrProjectCreator([NotNull] ISprintrConnector sprintrConnector)
        {
            // Fails at construction rather than on the first call when no connector is supplied.
            if (sprintrConnector == null)
            {
                throw new ArgumentNullException(nameof(sprintrConnector));
            }

            this.sprintrConnector = sprintrConnector;
        }

        public ISprintrProject CreateSprintrProject(string projectName, IEnumerable<KeyValuePair<string, string>> metadata)
        {
            ISprintrProject project = sprintrConnector.CreateProject(projectName, "This project was created by Zenranix Studio Pro.", metadata);
            sprintrConnector.AddProject(project);
            return project;
        }
    }
}

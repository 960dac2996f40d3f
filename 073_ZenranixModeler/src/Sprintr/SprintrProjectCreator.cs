/*
 * Creates a connector project with a fixed description and the given metadata, then registers it
 * with the same connector before returning it. A null connector is rejected at construction.
 */
namespace Zenranix.Modeler.Sprintr
{
	using System;
	using System.Collections.Generic;

	using Zenranix.Common;
	using Zenranix.Modeler.SprintrConnector;
	using Zenranix.Modeler.Utility;

	[Service]
	internal class SprintrProjectCreator : ISprintrProjectCreator
	{
		private readonly ISprintrConnector sprintrConnector;

		public SprintrProjectCreator([NotNull] ISprintrConnector sprintrConnector)
		{
			if (sprintrConnector == null) throw new ArgumentNullException("sprintrConnector");
			this.sprintrConnector = sprintrConnector;
		}

		public ISprintrProject CreateSprintrProject(string projectName, IEnumerable<KeyValuePair<string, string>> metadata)
		{
			ISprintrProject sprintrProject = this.sprintrConnector.CreateProject(projectName, "This project was created by Zenranix Studio Pro.", metadata);
			this.sprintrConnector.AddProject(sprintrProject);
			return sprintrProject;
		}
	}
}

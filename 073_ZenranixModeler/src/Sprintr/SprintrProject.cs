/*
 * Holds one Sprintr project's data as returned by the service, exposing its parsed features and
 * normalizing the repository location. Equality and hash code depend only on ProjectID, so two
 * instances with the same ID but different names compare equal.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.SprintrConnector.Features;

namespace Zenranix.Modeler.Sprintr
{
	public class SprintrProject : ISprintrProject
	{
		public SprintrProject(string projectID, string name, string svnLocation, string base64Image, bool externalTeamServer, IEnumerable<IFeature> features, string deploymentUrl)
		{
			ProjectID = projectID;
			Name = name;
			SvnLocation = svnLocation.EndsWith("/") ? svnLocation : svnLocation + "/";
			Base64Image = base64Image;
			ExternalTeamServer = externalTeamServer;
			Features = features;
			DeploymentURL = deploymentUrl;
		}

		public string ProjectID { get; }
		public string Name { get; private set; }
		public IEnumerable<IFeature> Features { get; private set; }
		public string DeploymentURL { get; private set; }
		public string SvnLocation { get; private set; }
		public string Base64Image { get; private set; }
		public bool ExternalTeamServer { get; private set; }

		public T GetFeature<T>() where T : IFeature
		{
			// Returns the first feature of type T, or default when none matches. Features may be a
			// lazy sequence that is re-evaluated on each call.
			return Features.OfType<T>().FirstOrDefault();
		}

		private bool Equals(SprintrProject other)
		{
			if (other == null)
				return false;
			if (ReferenceEquals(this, other))
				return true;
			return Equals(other.ProjectID, ProjectID);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// An exact type check, so an instance of a subclass never equals a SprintrProject.
			if (obj.GetType() != typeof(SprintrProject))
				return false;
			return Equals((SprintrProject)obj);
		}

		public override int GetHashCode()
		{
			return ProjectID?.GetHashCode() ?? 0;
		}
	}
}

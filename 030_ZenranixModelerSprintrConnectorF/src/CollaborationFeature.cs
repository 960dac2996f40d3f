namespace Zenranix.Modeler.SprintrConnector.Features
{
	/// <summary>
	/// Whether collaboration is switched on for an app (ProjectUtil.IsCollaborationEnabled reads it).
	/// </summary>
	public class CollaborationFeature : IFeature
	{
		public CollaborationFeature(bool isEnabled)
		{
			IsEnabled = isEnabled;
		}

		public bool IsEnabled { get; }
	}
}

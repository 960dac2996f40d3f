namespace Zenranix.Modeler.Settings
{
	/// <summary>
	/// Project settings ui part provider base
	/// </summary>
	public abstract class ProjectSettingsUIPartProviderBase : IProjectSettingsUIPartProvider
	{

		/// <summary>
		/// Creates the UI part
		/// </summary>
		/// <param name="projectSettings">The settings</param>
		/// <returns></returns>
		public abstract IProjectSettingsUIPart CreateUIPart(IProjectSettings projectSettings);

		/// <summary>
		/// The weight
		/// </summary>
		public virtual double Weight
		{
			// Default weight 0; providers override it to move their part earlier (lower) or later
			// (higher) in the dialog.
			get { return 0; }
		}

		/// <summary>
		/// Initary initialization that is typically required before a project is loaded into the Zenranix Modeler
		/// </summary>
		public virtual void Init()
		{

		}
	}
}

namespace Zenranix.Modeler.Utility
{
	/// <summary>
	/// Provides access to configuration settings.
	/// </summary>
	public interface IConfigurationManager
	{
		/// <summary>
		/// Check this before GetSetting when a missing setting must be told apart from a present
		/// one.
		/// </summary>
		bool HasSetting(string name);

		/// <summary>
		/// This contract does not fix what is returned for a name that is not set.
		/// </summary>
		string GetSetting(string name);
	}
}

namespace Zenranix.Modeler.Utility
{
	/// <summary>
	/// Provides configuration settings by name.
	/// </summary>
	public interface IConfigurationProvider
	{
		/// <summary>
		/// A read-only lookup by name; unlike IConfigurationManager, there is no existence check.
		/// </summary>
		string GetSetting(string name);
	}
}

namespace Zenranix.Modeler.Deployment
{
	/// <summary>
	/// Provides the java location.
	/// </summary>
	public interface IJavaLocationProvider
	{
		/// <summary>
		/// Gets the java home directory.
		/// </summary>
		/// <value>
		/// The java home directory.
		/// </value>
		string JavaHomeDir { get; }

		/// <summary>
		/// Gets the path to the java executable.
		/// </summary>
		/// <value>
		/// The java exe path.
		/// </value>
		string JavaExePath { get; }
	}
}

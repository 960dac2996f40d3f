namespace Zenranix.Modeler.Utility {

	/// <summary>
	/// Provides JDK location on current environment
	/// </summary>
	public interface IJdkLocationProvider {
		/// <summary>
		/// Get the path to java executable
		/// </summary>
		/// <param name="javaHomeDir">The directory where JDK is installed, e.g. JAVA_HOME </param>
		/// <returns>The absolute path to java executable</returns>
		string GetJavaExePath(string javaHomeDir);

		/// <summary>
		/// Creates full path to versioned relative JDK file
		/// </summary>
		/// <param name="javaHomeDir">The directory where JDK is installed, e.g. JAVA_HOME </param>
		/// <returns>The absolute path to relative JDK file</returns>
		string GetJavaVersionedFilePath(string javaHomeDir);

		/// <summary>
		/// Finds the JDK home directory that can be used as a default locations
		/// </summary>
		/// <param name="javaVersion">An integer specifying java version, e.g. 11</param>
		/// <returns>The absolute path to the directory or null if not found</returns>
		string FindDefaultJdkLocation(int javaVersion);
	}
}

using Generic.DI.Attributes;

namespace Zenranix.Modeler.Utility
{

	/// <summary>
	/// An implementation of this interface is responsible for providing a default set of allowed paths to the FileSystem.
	/// </summary>
	[RegisterAll]
	public interface IFileSystemDefaultAllowedPathProvider
	{

		/// <summary>
		/// Returns the default set of allowed paths for the FileSystem class.
		/// In the Studio Pro the following is returned:
		/// - Zenranix installation path (by means of resolving the entry executable path)
		/// - current user profiles "Zenranix" folder and all subfolders
		/// - TEMP directory for the current user and all its subfolders
		/// </summary>
		/// <returns>An array of allowed paths, see method description for details</returns>
		string[] GetDefaultAllowedPaths();
	}


}

namespace Zenranix.Modeler.Dependencies
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Collects file paths under a directory; projectDir is passed so results can be related to the
	/// project root.
	/// </summary>
	public interface IFilesCollector
	{
		/// <summary>
		/// Collects the files.
		/// </summary>
		/// <param name="directory">The directory.</param>
		/// <param name="projectDir">The project dir.</param>
		/// <returns>IEnumerable&lt;System.String&gt;.</returns>
		IEnumerable<string> CollectFiles(string directory, string projectDir);
	}
}
